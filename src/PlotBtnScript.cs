/*
 * A menu button for one activity. Init shows the name, opening time and reward text, marks
 * finished devil or claimed treasure entries with passSprite, dims the button when the activity is
 * not open, and crops a hero texture around the head. A click runs EnterActivity. It checks
 * IsCanEnter, answers blocking errors with tips or the EnterDemonPanel pop-up, and otherwise
 * switches PlotManager's visible panel by activity type and sets currentObj. Two server replies,
 * received while enabled, feed back in: TREASURE_GET_REWARD reruns Init, and PRACTICE_TOWER_ENTER
 * reruns EnterActivity.
 */
using UnityEngine;

/// <summary>
/// 剧情的menu 按钮
/// </summary>
public class PlotBtnScript : MonoBehaviour {

    public GameObject plotBtn2;
    public GameObject enterBtn;
    public UITexture heroImg;
    public UILabel nameLab, bewriteLab, titleLab, timeLab;

    private ActivityPro mActivityPro;
    private UIButton mButton;

    public ActivityShowData mActivityShowData;

    public UISprite passSprite;

    // Use this for initialization
    void Start ()
    {
        UIEventListener.Get (enterBtn).onClick = GetOnclick;
    }

    /// <summary>
    /// Init the specified activityShowData.
    /// </summary>
    /// <param name="activityShowData">Activity show data.</param>
    public void Init(ActivityShowData activityShowData){
        // Hidden first, so a button that is initialized again loses a stale mark.
        passSprite.gameObject.SetActive (false);
        Errcode enumerate = activityShowData.IsCanEnter();
        // Only these two codes show the pass mark.
        if (enumerate == Errcode.ERR_DEVIL_FINISH_ALREADY || enumerate == Errcode.ERR_TREASURE_HAS_GET_REWARD) {
            passSprite.gameObject.SetActive (true);
        }
        if (mButton == null) {
            mButton = this.GetComponent<UIButton> ();
        }

        mActivityShowData = activityShowData;
        mActivityPro = activityShowData.mActivityPro;
        heroImg.mainTexture = null;
        nameLab.text = mActivityPro.tName;
        timeLab.text = mActivityPro.tOpenStr;
        bewriteLab.text = mActivityPro.tRewardStr;
        // Only ERR_ACTIVITY_NOT_OPEN dims the button to half alpha. Every other result, including
        // finished ones, keeps full alpha.
        if (activityShowData.IsCanEnter () != Errcode.ERR_ACTIVITY_NOT_OPEN) {
            SetButtonAlpha (1f);
        } else {
            SetButtonAlpha (0.5f);
        }

        SetTex ();
    }

    private void SetButtonAlpha(float value)
    {
        // Adds a UIWidget if none exists, so the alpha always has a target.
        UIWidget widget = NGUITools.AddMissingComponent<UIWidget> (this.gameObject);
        widget.alpha = value;
    }

    /// <summary>
    /// 设置活动子面板的贴图
    /// </summary>
    public void SetTex()
    {
        Texture tTexture = null;

        HeroPro tHeroPro = mActivityPro.mHeroPro;

        tTexture = Resources.Load ("HeroTex/" + tHeroPro.GetImg ()) as Texture;
        float texHeight = 500;

        float offsetY = tTexture.height;

        float pixelY = tHeroPro.tHeadPixelY;

        float textureHeight = heroImg.height;

        // The source height is fixed at 500. For example, with tHeadPixelY 300, a widget height of
        // 200 and a texture height of 500: v = clamp(200, 0, 300) = 200 and uvy = 200*500/250000 =
        // 0.4.
        float v = Mathf.Clamp (pixelY - textureHeight / 2, 0, texHeight - textureHeight);
        float uvy = Mathf.Clamp01 (v * offsetY / (texHeight * texHeight));

        heroImg.mainTexture = tTexture;

        // The visible band is widgetHeight/500 of the texture, so 200/500 = 0.4 in the example.
        heroImg.uvRect = new Rect (0, uvy, 1, textureHeight / texHeight);
    }

    void GetOnclick (GameObject sender)
    {
        EnterActivity ();
    }

    void OnEnable() {
        PacketManager.OnReceiveEvent += OnRecesive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnRecesive;
    }

    void OnRecesive(Opcodes opcode) {
        switch (opcode) {
        case Opcodes.TREASURE_GET_REWARD:
            // Every enabled button re-initializes on this reply, not only the treasure one.
            Init (mActivityShowData);
            break;
        case Opcodes.PRACTICE_TOWER_ENTER:
            if(mActivityShowData.mActivityPro.tType == ActivityTypeEnum.ACTIVITY_TYPE_PRACTICE_TOWER) {
                // EnterActivity checks mPracticeTowerStatus again. If it still reads NotEnter,
                // another enter request is sent.
                EnterActivity ();
            }
            break;
        }
    }

    public void EnterActivity() {
        // Shown at the start of every attempt, including attempts that fail below.
        PlotManager.Instance.titleLabel.transform.parent.gameObject.SetActive(true);
        // Any error other than PROC_CLIENT_SUCCESS stops entry: the country requirement shows a tip, a devil that
        // needs a key opens the key pop-up, and anything else shows the error code.
        Errcode enumerate = mActivityShowData.IsCanEnter();
        if (enumerate != Errcode.PROC_CLIENT_SUCCESS) {
            if(enumerate == Errcode.ERR_ACTIVITY_CAN_NOT_ENTER) {
                // The activity's cannot-enter text is filled with GetNotThisCountryNum for the
                // needed country and with that country's name.
                string strText = string.Format(mActivityShowData.mActivityPro.tCannotEnterDesc, Singleton<UserDataManager>.Instance.troopDataManager.GetNotThisCountryNum(mActivityShowData.mActivityPro.tCountryNeed), Singleton<UserDataManager>.Instance.downLoadDataManager.mCountryProList[mActivityShowData.mActivityPro.tCountryNeed].tName);
                GlobalModule.Instance.ShowTextTips(strText);
            } else if (enumerate == Errcode.ERR_DEVIL_NEED_ENTER) {    // 如果进入恶鬼
                ActivityDevilShowData temp = mActivityShowData as ActivityDevilShowData;
                EnterDemonManager tEnterDemonManager = PopViewManager.CreatePopPanel ("Lobby/EnterDemonPanel").GetComponent<EnterDemonManager>();
                tEnterDemonManager.Init(temp);
            } else {
                Singleton<PacketManager>.Instance.ShowErrCode(enumerate);

            }
            return;
        }
        // Switches on the mActivityPro cached by Init.
        switch (mActivityPro.tType) {
        case ActivityTypeEnum.ACTIVITY_TYPE_ADVANCE:
            ActivityAdvanceShowData tActivityAdvanceShowData = mActivityShowData as ActivityAdvanceShowData;
            PopViewAnimManager.PlayOut (PlotManager.Instance.activity.gameObject,PopViewInOutAnim.RightToLeft,0.4f);  
            PopViewAnimManager.PlayIn (PlotManager.Instance.advance.gameObject, PopViewInOutAnim.RightToLeft, 0.4f);
            PlotManager.Instance.currentObj = PlotManager.Instance.advance.gameObject;
            PlotManager.Instance.advance.GetComponent<AdvanceManager>().Init(tActivityAdvanceShowData);

            // Advance is the only path that shows muscleLabel's parent. The others hide it.
            PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(true);
            break;
        case ActivityTypeEnum.ACTIVITY_TYPE_DEVIL:
            // Reached only when IsCanEnter succeeds. The ERR_DEVIL_NEED_ENTER path reaches the
            // demon panel through EnterDemonManager after the DEVIL_ENTER reply.
            EnterDemon();
            PlotManager.Instance.titleLabel.gameObject.SetActive (false);
            break;
        case ActivityTypeEnum.ACTIVITY_TYPE_TREASURE:
            PlotManager.Instance.titleLabel.gameObject.SetActive (false);
            ActivityTreasureShowData temp = mActivityShowData as ActivityTreasureShowData;
            // The treasure panel is activated before Init and its zoom-in, and it receives the
            // activity panel as its third argument.
            PlotManager.Instance.treasure.gameObject.SetActive (true);
            PlotManager.Instance.treasure.Init (temp,mActivityPro.tName,PlotManager.Instance.activity);
            PopViewAnimManager.PlayIn (PlotManager.Instance.treasure.gameObject, PopViewInOutAnim.ZoomIn, 0.4f);
            PopViewAnimManager.PlayOut (PlotManager.Instance.activity.gameObject,PopViewInOutAnim.RightToLeft,0.4f);
            PlotManager.Instance.currentObj = PlotManager.Instance.treasure.gameObject;
            PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive (false);
            break;
        case ActivityTypeEnum.ACTIVITY_TYPE_PRACTICE_TOWER:
            // Three outcomes: not yet entered sends a request, which continues in OnRecesive;
            // entered with a full troop opens the tower panel; otherwise a tip is shown.
            if(Singleton<UserDataManager>.Instance.mPracticeDataManager.mPracticeTowerStatus == PracticeTowerStatus.PracticeTowerStatusNotEnter) {
                Singleton<SendPacket>.Instance.PRACTICE_TOWER_ENTER();
            }
            else if(Singleton<UserDataManager>.Instance.troopDataManager.IsHeroFull()) {
                PlotManager.Instance.titleLabel.gameObject.SetActive (false);
                PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(false);
                PopViewAnimManager.PlayOut (PlotManager.Instance.activity.gameObject,PopViewInOutAnim.RightToLeft,0.4f);
                PopViewAnimManager.PlayIn (PlotManager.Instance.practiceTower.gameObject, PopViewInOutAnim.FadeIn, 0.4f);
                PlotManager.Instance.practiceTower.Init(mActivityShowData.mActivityPro);
                PlotManager.Instance.currentObj = PlotManager.Instance.practiceTower.gameObject;
            }
            else {
                GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("PracticeTowerTroopNotFullTips"));
            }
              break;
        default:
            // Other types only log, and the activity panel stays visible.
            Debuger.LogError (" not support this enum");
            break;
        }
    }

    /// <summary>
    /// Enters the demon.
    /// </summary>
    private void EnterDemon()
    {
        // Reads the activity name from mActivityPro, set by Init.
        ActivityDevilShowData temp = this.mActivityShowData as ActivityDevilShowData;
        PopViewAnimManager.PlayOut (PlotManager.Instance.activity.gameObject,
                                   PopViewInOutAnim.RightToLeft, 0.4f);
        PopViewAnimManager.PlayIn (PlotManager.Instance.demon.gameObject,
                                  PopViewInOutAnim.FadeIn, 0.4f);
        PlotManager.Instance.demon.GetComponent<DemonManager>().Init(temp, mActivityPro.tName);
        PlotManager.Instance.currentObj = PlotManager.Instance.demon.gameObject;
        PlotManager.Instance.muscleLabel.transform.parent.gameObject.SetActive(false);
    }
}
