/// <summary>
/// Holds the skill resolved by InitSkillChangeMsg, or null when none.
/// </summary>
public class SkillChangeMsg
{
	public SkillPro mSkillPro;
}
