using UnityEngine;

/// <summary>
/// Result of a "?" tile on the team raid board: type 1 moved the piece (TEAM_BATTLE_FRONT_OR_BACK,
/// steps forward or, negative, back), any other type changed its life (TEAM_BATTLE_LIFE_CHANGE).
/// </summary>
public class TeamBattleWenhao : MonoBehaviour
{
    public UILabel descLabel;
    public UILabel valueLabel;

    public void ShowWenhao(int type)
    {
        TeamBattleDataManager manager = Singleton<UserDataManager>.Instance.mTeamBattleDataManager;
        int value = type == 1 ? manager.mUnknowMoveStep : manager.mUnkonwChangeLife;
        descLabel.text = LabelDescManager.GetStr(type == 1 ? "TeamBattleWenhao_Move" : "TeamBattleWenhao_Life");
        valueLabel.text = (value > 0 ? "+" : string.Empty) + value;
    }

    public void HideWenhao()
    {
        descLabel.text = string.Empty;
        valueLabel.text = string.Empty;
    }
}
