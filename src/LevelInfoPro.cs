/// <summary>
/// Holds one player level's table values; the muscle gained is linear, for example init 50, args 2
/// and level 10 give 70.
/// </summary>
public class LevelInfoPro
{
	public int tLv;
	public int tExp;
	public int tUnLockTroopNum;
	public int tMuscleInit;
	public int tMuscleArgs;
	public int tHeroLvUpCostExploit;
	public int tEquipLvUpCostSliver;
	public int tEquipAllLvUpCostSliver;
	public int tSearchNumMax;

	public int LvUpGetMuscle
	{
		get
		{
			return tMuscleInit + tLv * tMuscleArgs;
		}
	}
}
