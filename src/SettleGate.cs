using UnityEngine;

/// <summary>
/// Result panel of a campaign gate: the gate's name and, after a win, one star per point of the
/// fight score (the score the result sends to the server); a loss shows none.
/// </summary>
public class SettleGate : MonoBehaviour
{
    public UILabel gateNameLabel;
    public GameObject[] stars;

    public void Init()
    {
        GatePro gatePro;
        Singleton<UserDataManager>.Instance.downLoadDataManager.gateProList.TryGetValue(GlobalModule.Instance.currentGate, out gatePro);
        gateNameLabel.text = gatePro != null ? gatePro.tName : string.Empty;
        int starNum = FightingManager.Instance.IsWin ? FightingManager.Instance.GetFightScore() : 0;
        for (int i = 0; i < stars.Length; i++)
        {
            stars[i].SetActive(i < starNum);
        }
    }
}
