using UnityEngine;

/// <summary>
/// One boss stage in the team raid lobby: its name and entry level. A click selects it (the lobby
/// then shows its rewards and lights it).
/// </summary>
public class MultiPlayerGatePlefab : MonoBehaviour
{
    public UILabel nameLabel;
    public UILabel lvLabel;
    public UISprite light;

    [HideInInspector]
    public TeamBattleBossPro teamBattleBossPro;

    private System.Action<TeamBattleBossPro> onSelect;

    public void InitLabel(TeamBattleBossPro teamBattleBossPro, System.Action<TeamBattleBossPro> onSelect)
    {
        this.teamBattleBossPro = teamBattleBossPro;
        this.onSelect = onSelect;
        nameLabel.text = teamBattleBossPro.tName;
        lvLabel.text = teamBattleBossPro.tEnterLv.ToString();
        UIEventListener.Get(gameObject).onClick = OnGateBtn;
    }

    public void OnGateBtn(GameObject sender)
    {
        onSelect(teamBattleBossPro);
    }
}
