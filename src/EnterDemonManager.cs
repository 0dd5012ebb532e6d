/*
 * A pop-up panel that gates entry into a demon activity. Init fills two labels: a description
 * holding the attack cooldown, and the count of bag item 414. The enter button sends a DEVIL_ENTER
 * request, but only while that count is above zero. The server's DEVIL_ENTER reply arrives through
 * PacketManager while the panel is enabled. It closes the panel and moves PlotManager from the
 * activity panel to the demon panel. Init must run before any click, because both EnterFighting
 * and EnterDemon read the stored show data.
 */
using UnityEngine;

public class EnterDemonManager : MonoBehaviour {
    public UILabel descLabel;
    public UILabel keyCountLabel;
    public GameObject enterFightingBtn;
    public GameObject closeBtn;

    /// <summary>
    /// Set by Init and read by EnterFighting (for the activity id) and by EnterDemon. It stays null
    /// until Init runs.
    /// </summary>
    private ActivityDevilShowData activityDevilShowData;

    void Start()
    {
        // Handlers are added with +=, so other listeners already attached to these buttons keep
        // firing.
        UIEventListener.Get(enterFightingBtn).onClick += new UIEventListener.VoidDelegate(this.EnterFighting);
        UIEventListener.Get(closeBtn).onClick += new UIEventListener.VoidDelegate(this.Close);
    }

    /// <summary>
    /// Init the EnterDemonManager from the specified activityDevilShowData.
    /// </summary>
    /// <param name="activityDevilShowData">Activity devil show data.</param>
    public void Init(ActivityDevilShowData activityDevilShowData)
    {
        this.activityDevilShowData = activityDevilShowData;
        // The cooldown comes from downloaded config. It is formatted with the "mm" pattern before
        // going into the localized description.
        int atkCd = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_ELITE_ATK_CD);
        string timeStr = TimeManager.GetTimeString(atkCd, "mm");
        descLabel.text = string.Format(LabelDescManager.GetStr ("EnterDemonPanel_Desc"), timeStr);

        // Read once here and never refreshed while the panel stays open.
        int count = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, 414);
        keyCountLabel.text = string.Format(LabelDescManager.GetStr ("EnterDemonPanel_KeyCount"), count);
    }

    void EnterFighting(GameObject sender)
    {
        // Counted again at click time, so the check uses the bag's current count rather than the
        // one Init displayed.
        int keyCount = Singleton<UserDataManager>.Instance.mKitBagDataManager.GetGoodsNum(TableType.TABLE_TYPE_NORMA_ITEM, 414);
        if (keyCount <= 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("EnterDemonPanel_KeyNotEnoughTips"));
            return;
        }
        // This only sends the request. Switching the view waits for the DEVIL_ENTER reply in
        // OnReceive.
        Singleton<SendPacket>.Instance.DEVIL_ENTER(activityDevilShowData.mActivityDevilPro.tId);
    }

    void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        // Unsubscribing here keeps a hidden panel from reacting to later DEVIL_ENTER replies.
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void Close(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    /// <summary>
    /// Handles received packets.
    /// </summary>
    /// <param name="opCodes">Op codes.</param>
    void OnReceive(Opcodes opCodes)
    {
        switch (opCodes)
        {
            case Opcodes.DEVIL_ENTER:
                // Any DEVIL_ENTER reply received while enabled takes this path, whichever
                // component sent the request.
                PopViewManager.ClosePopPanel(this.gameObject);
                EnterDemon();
                break;
        }
    }

    /// <summary>
    /// Enters the demon.
    /// </summary>
    private void EnterDemon()
    {
        // Follows the same sequence as PlotBtnScript.EnterDemon, except that the name comes from
        // the stored show data's mActivityPro.
        PopViewAnimManager.PlayOut (PlotManager.Instance.activity.gameObject,
                                   PopViewInOutAnim.RightToLeft, 0.4f);
        PopViewAnimManager.PlayIn (PlotManager.Instance.demon.gameObject,
                                  PopViewInOutAnim.FadeIn, 0.4f);
        PlotManager.Instance.demon.GetComponent<DemonManager>().Init(activityDevilShowData, activityDevilShowData.mActivityPro.tName);
        PlotManager.Instance.currentObj = PlotManager.Instance.demon.gameObject;
        // Hides the parent of muscleLabel, as every demon entry path does.
        PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(false);
    }
}
