/*
 * Fills one guild-member row from a LeagueUser: nickname, level, the position name from
 * mLeaguePositionPro, and battle effect.
 */
using UnityEngine;

public class GuildMemeberElem : MonoBehaviour {
	
	public UILabel userNameLabel;

	public UILabel userLvLabel;

	public UILabel userPostLabel;
	public UILabel fightingEffectLabel;
	
	
	public void Init(LeagueUser  leagueUser)
	{
		userNameLabel.text = leagueUser.tNickName;

		userLvLabel.text = leagueUser.tLv.ToString();

		userPostLabel.text = leagueUser.mLeaguePositionPro.tName;

		fightingEffectLabel.text= leagueUser.tBattleEffect.ToString();
	}
}
