/*
 * Fills one boss-battle result row with a player's nickname and the boss damage value.
 */
using UnityEngine;

public class BossBattleResult : MonoBehaviour 
{
    public UILabel nameLabel;
    public UILabel battleValueLabel;

    public void Init(BossBattleHistory history)
    {
        nameLabel.text = history.tNickName;
        battleValueLabel.text = history.tBossAtkHp.ToString();
    }
}
