/*
 * One gate row in the StarTipPanel sweep chooser. Init stores the gate and a sweep count, shows
 * the gate's name, stamina cost and count, and reads whether the gate can be swept. That state
 * decides both the label text and whether Click sends anything.
 */
using UnityEngine;

public class StarGate : MonoBehaviour
{
    public UILabel chapterName;
    public UILabel costNum;
    public UILabel Times;
    public GameObject btn;

    private GatePro pro;
    private int times;
    /// <summary>
    /// Read once in Init, and Click uses this cached value rather than checking again.
    /// </summary>
    GateDataManager.GateSweepState sweepState;
    private GatePro gate;
    private int num;

    internal void Init(GatePro item,int times)
    {
        this.times = times;
        this.pro = item;
        gate = item;
        num = times;
        chapterName.text = item.tName;
        costNum.text = item.tCostMuscle.ToString();
        // The line below overwrites this text when the gate cannot be swept.
        Times.text = string.Format(LabelDescManager.GetStr("StarGate_ChallengeCount"), times);
        sweepState = Singleton<UserDataManager>.Instance.mGateDataManager.IsGateCanSweep(item.tId);
        if (sweepState != GateDataManager.GateSweepState.CanSweep)
        {
            Times.text = LabelDescManager.GetStr("StarGateSweepNotOpen");
        }
    }

    void Start()
    {
        UIEventListener.Get(btn).onClick = this.Click;
    }
    
    void Click(GameObject go)
    {
        if (sweepState != GateDataManager.GateSweepState.CanSweep)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("StarGateSweepNotOpenTips"));
            return;
        }
        // The product is zero when the count passed in is zero. StarSoulNeed gives zero when
        // stamina covers not even one run of its first gate, and the player is then offered a
        // stamina purchase.
        if (times * pro.tCostMuscle == 0)
        {
            int num = Singleton<UserDataManager>.Instance.mUserAttr.RecoverMuscleNeedGold();
            int max = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_BUY_NUM);
            string str = LabelDescManager.GetStr("StarGate_MuscleTips");
            GlobalModule.Instance.ShowTips(string.Format(str, "[FF0000]", num, "[00FF00]", max), () =>
            {
                // On confirm, a stamina purchase is sent, followed by a single sweep of this gate.
                Singleton<SendPacket>.Instance.USER_MUSCLE_BUY();
                Singleton<SendPacket>.Instance.GATE_SWEEP(gate.tId, 1);
            });
            // This stat packet goes out as soon as the prompt opens, whether or not the player
            // confirms. It reports the next purchase number, which is the current count plus one.
            Singleton<SendPacket>.Instance.BUY_ACTION_TRACT_CLICK(StatShopBuyTypeEnum.StatShopBuyTypeEnumMuscle,
                Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE_BUY_NUM) + 1);
        }
        else if (Singleton<UserDataManager>.Instance.troopDataManager.IsUserCanFighting(times * pro.tCostMuscle))
        {
            // num is set to the same count as times in Init.
            Singleton<SendPacket>.Instance.GATE_SWEEP(gate.tId, this.num);
        }
    }
}
