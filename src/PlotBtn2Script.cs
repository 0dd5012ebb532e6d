/*
 * A list entry for one advanced elite stage. Init copies the name, recommendation, reward text,
 * remaining and maximum cross counts and the hero portrait from the show data. The enter button
 * opens the "Lobby/EnsureFightingPop" pop-up and passes InitAdvance the elite, activity id,
 * advance id and entry id. Init must run before a click, because GetOnclick reads the stored data.
 */
using UnityEngine;

public class PlotBtn2Script : MonoBehaviour {
    public GameObject enterBtn;
    public UILabel nameLab;
    public UILabel LvLab;
    public UILabel bewriteLab;
    public UILabel timeLab;
    public UISprite heroPortraitSprite;

    public ActivityAdvanceEliteShowData mActivityAdvanceEliteShowData;

    /// <summary>
    /// 初始化
    /// </summary>
    void Start ()
    {
        // Assigned with =, replacing any earlier click handler.
        UIEventListener.Get (enterBtn).onClick = GetOnclick;
    }

    public void Init (ActivityAdvanceEliteShowData activityAdvanceEliteShowData)
    {
        mActivityAdvanceEliteShowData = activityAdvanceEliteShowData;
        nameLab.text = mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.mElitePro.tName;
        LvLab.text = mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tRecommentStr;
        bewriteLab.text = mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tRewardStr;
        // For example, 2 remaining crosses with a maximum of 3 gives the prefix followed by "2/3".
        timeLab.text = LabelDescManager.GetStr ("PlotBtn2Script_Init_timeLab") + mActivityAdvanceEliteShowData.GetRemainCrossNum () + "/" + mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tCrossMaxNum;

        KitBagAtlasManager.Instance.SetSprite (heroPortraitSprite, activityAdvanceEliteShowData.mActivityAdvanceElitePro.mElitePro.GetMainHeroPro().tImgName);
    }

    /// <summary>
    /// 创建弹出框配置提示信息和剩余挑战次数和回复文字说明
    /// </summary>
    /// <param name="sender">Sender.</param>
    void GetOnclick (GameObject sender)
    {
        EnsurePopManager tEnsurePopManager = PopViewManager.CreatePopPanel ("Lobby/EnsureFightingPop").GetComponent<EnsurePopManager>();
        // Each click creates a new pop-up instance.
        tEnsurePopManager.InitAdvance (mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.mElitePro, mActivityAdvanceEliteShowData.tActivityId, mActivityAdvanceEliteShowData.tAdvanceId,mActivityAdvanceEliteShowData.mActivityAdvanceElitePro.tId);
    }
}
