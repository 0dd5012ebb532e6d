/*
 * Positions and fills one row of the war map. The two city slots take the own entry (slot 0) and
 * the enemy entry (slot 1) at the same index of the two war lists.
 */
using UnityEngine;

public class GuildWarCityPair : MonoBehaviour {

	public GuildWarCityInfo[] cityInfos;
	private int nearPos = 185;
	private int farPos = 360;


	// Use this for initialization
	void Start () {
	
	}

	public void Init(int index)
	{
		// The zero-padded name keeps row order under name-based sorting.
		name = index.ToString("000000");

		// Even rows sit 185 from center and odd rows 360, so rows zigzag.
		if(index%2 == 0)
		{
			cityInfos[0].transform.localPosition = new Vector3(-nearPos, 0, 0);
			cityInfos[1].transform.localPosition = new Vector3(nearPos, 0, 0);
		}
		else
		{
			cityInfos[0].transform.localPosition = new Vector3(-farPos, 0, 0);
			cityInfos[1].transform.localPosition = new Vector3(farPos, 0, 0);
		}

		// An index past the end of a list passes null, which hides that slot.
		if(Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarUserDataList.Count>index)
		{
			cityInfos[0].Init(Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarUserDataList[index]);
		}
		else
		{
			cityInfos[0].Init(null);
		}

		if(Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyLeagueWarUserDataList.Count>index)
		{
			cityInfos[1].Init(Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyLeagueWarUserDataList[index]);
		}
		else
		{
			cityInfos[1].Init(null);
		}
	}
}
