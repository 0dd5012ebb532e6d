/*
 * Writes one hero-ranking row. The league column shows the own league's name when the entry's
 * league id equals selfLeagueId, and the enemy league's name otherwise.
 */
using UnityEngine;


public class GuildWarHeroRankElem : MonoBehaviour {

	public UILabel rankLabel;

	public UILabel userNickNameLabel;

	public UILabel killCountLabel;

	public UILabel contributeLabel;

	public UILabel leagueLabel;
	// Use this for initialization
	void Start () {
	
	}

	public void Init(int rank, LeagueWarBattleRank leagueWarBattleRank, int selfLeagueId)
	{
		// rank arrives 1-based from the manager.
		rankLabel.text = rank.ToString();

		userNickNameLabel.text = leagueWarBattleRank.mAtkNickName;

		killCountLabel.text = leagueWarBattleRank.mWinNum.ToString();

		contributeLabel.text = leagueWarBattleRank.mAddScoreSum.ToString();

		leagueLabel.text = leagueWarBattleRank.tLeagueId==selfLeagueId?Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mLeagueWarData.tLeagueName:Singleton<UserDataManager>.Instance.mLeagueWarDataManager.mEnemyWarData.tLeagueName;
	}
	// Update is called once per frame
	void Update () {
	
	}
}
