/// <summary>
/// Skill description entry of a hero (HeroPro.skillInfoList). Nothing fills or reads one yet.
/// </summary>
public class SkillInfo
{
}
