/*
 * Fills the plunder result panel from the stored plunder battle-over message and the fight's enemy
 * HP rate, then counts the silver and exploit labels up from zero, frame by frame. Init must run
 * before Update, because Update reads the two counters that Init creates.
 */
using UnityEngine;

public class SettlePlunder : MonoBehaviour {
    public UILabel scoreLabel;
    public UILabel banneretLabel;
    
    public UILabel sliverLabel;
    public UILabel forageLabel;
    public UILabel exploitsLabel;
    public UILabel remainDescLabel;    //剩余敌兵
    public UIProgressBar sourceBar;
 
    private RewardIntShowValue expValue;
    private RewardIntShowValue exploitsValue;   //功勋
    private RewardIntShowValue coinValue;
       
    public void Init() {

        PlunderBattleOverMsg plunderMsg = Singleton<UserDataManager>.Instance.mPlunderDataManager.mPlunderBattleOverMsg;

        // A gain of zero takes the green branch and shows "+0"; a loss arrives negative, so -15 is
        // negated and shown as "-15" in red.
        if (plunderMsg.mIncScore >= 0) {
            scoreLabel.text = "[00FF00]: +" + plunderMsg.mIncScore;
        }
        else {
            scoreLabel.text = "[FF0000]: -" + (-plunderMsg.mIncScore);
        }
        banneretLabel.text = "[D9D919]" + Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName.Trim();
        coinValue = new RewardIntShowValue();
        coinValue.maxValue = plunderMsg.mIncSliver;
        sliverLabel.text = ": + 0";   

        exploitsValue = new RewardIntShowValue();
        exploitsValue.maxValue = plunderMsg.mIncExploit;
        exploitsLabel.text = ": + 0";   //功勋

        // The HP rate is scaled by 1/1000 for the bar and by 1/10 for the percentage: a rate of
        // 250 gives a bar value of 0.75 and a label of 100 - 25 = 75%.
        sourceBar.value = 1 - FightingManager.Instance.enemyHpRate * 0.001f;
        remainDescLabel.text = LabelDescManager.GetStr("SettlePlunder_Init_remainDescLabel") + (100 - (int)(FightingManager.Instance.enemyHpRate * 0.1f)) + "%";
    }

    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (exploitsValue.maxValue > exploitsValue.currentValue) {
            // Each frame adds speed times frame time plus one, so the count rises by at least one
            // per frame; the clamp stops it exactly at maxValue, and the int cast drops the
            // fraction.
            exploitsValue.currentValue = (int)Mathf.Clamp(exploitsValue.currentValue + exploitsValue.speed * Time.deltaTime + 1, 1, exploitsValue.maxValue);
            exploitsLabel.text = ": + " + exploitsValue.currentValue.ToString();
        }

        if (coinValue.maxValue > coinValue.currentValue) {
            coinValue.currentValue = (int)Mathf.Clamp(coinValue.currentValue + coinValue.speed * Time.deltaTime + 1, 1, coinValue.maxValue);
            sliverLabel.text = ": + " + coinValue.currentValue.ToString();
        }
    }
}
