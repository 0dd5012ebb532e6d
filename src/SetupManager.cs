/*
 * Runs the player profile and settings popup. Start wires the buttons through UIEventListener,
 * shows or hides platform-specific controls, and then calls Init, which fills the labels from the
 * UserDataManager singleton and its downloaded tables. GetChange sets the avatar sprite on this
 * panel and on the lobby's head picture, and keeps the image name that ImgReturn returns. While
 * the panel is enabled it listens on PacketManager for the nickname-change reply, which refreshes
 * the name and hides the rename panel. The logout button hands off to the current platform's SDK,
 * and a few platforms load the Login scene instead.
 */
using UnityEngine;
using Kit.IO;


public class SetupManager : MonoBehaviour
{
    /// <summary>
    /// 名字
    /// </summary>
    public UILabel nameLab;
    /// <summary>
    /// 领主等级
    /// </summary>
    public UILabel expLab;
    /// <summary>
    /// 大将等级
    /// </summary>
    public UILabel maxLvLab;
    /// <summary>
    /// CardId
    /// </summary>
    public UILabel IDLab;
    /// <summary>
    /// 爵位
    /// </summary>
    public UILabel jueweiLab;
    /// <summary>
    /// 军力
    /// </summary>
    public UILabel muscleLab;
    /// <summary>
    /// 战斗力
    /// </summary>
    public UILabel fightLab;
    /// <summary>
    /// 头像边框
    /// </summary>
    public UISprite heroCase;
    /// <summary>
    /// 头像图片
    /// </summary>
    public UISprite heroImg;
    #region 功能按钮
    /// <summary>
    /// 关闭界面
    /// </summary>
    public GameObject closeBtn;
    /// <summary>
    /// 兑换
    /// </summary>
    public GameObject exchangeBtn;
    /// <summary>
    /// 替换头像
    /// </summary>
    public GameObject replaceBtn;
    /// <summary>
    /// 系统设置
    /// </summary>
    public GameObject systemBtn;
    /// <summary>
    /// 邀请
    /// </summary>
    public GameObject friendBtn;

    /// <summary>
    /// 头像替换界面
    /// </summary>
    public GameObject headPhotoPanel;
    /// <summary>
    /// 声音设置界面
    /// </summary>
    public GameObject soundPanel;
    /// <summary>
    /// 兑换界面
    /// </summary>
    public GameObject ExchangePanel;
    /// <summary>
    /// bug反馈按钮
    /// </summary>
    public GameObject bugReportBtn;
    /// <summary>
    /// bug反馈界面
    /// </summary>
    public GameObject bugReportPanel;
    public GameObject GonggaoBtn;
    public GameObject gameLoginBta;
    public GameObject userCenterBtn;
    public UIInput exchangeIn;
    public GameObject hgUrlObj;
    public GameObject reNameBtn;
    public GameObject reNamePanel;
    
    #endregion

    /// <summary>
    /// The avatar's hero definition, chosen in Init; GetChange reads its colour for the frame, so
    /// Init has to run before GetChange.
    /// </summary>
    private HeroPro heroPro;
    /// <summary>
    /// The last sprite name passed to GetChange, handed back by ImgReturn.
    /// </summary>
    private string Img;

    // Use this for initialization
    void Start()
    {
        // Placeholder text for the exchange code input is looked up in the localized string table
        // by key.
        exchangeIn.defaultText = LabelDescManager.GetStr("Resources_PopView_Lobby@SetupPanel_ExchangePanel_BackGround_Input_Label");
        UIEventListener.Get(exchangeBtn).onClick = GetClickExchangeBtn;
        UIEventListener.Get(friendBtn).onClick = GetClickFriendBtn;
        UIEventListener.Get(replaceBtn).onClick = GetClickReplaceBtn;
        UIEventListener.Get(systemBtn).onClick = GetClickSystemBtn;
        UIEventListener.Get(closeBtn).onClick = GetClose;
        UIEventListener.Get(bugReportBtn).onClick = ShowBugReport;
        UIEventListener.Get(GonggaoBtn).onClick = ShowGonggao;
        UIEventListener.Get(gameLoginBta).onClick = ShowGameLogin;
        // The rename button and panel may be left unassigned, so both are null-checked here and in
        // OnRecive.
        if (reNameBtn != null)
        {
            // This handler is added with +=, keeping any existing onClick handlers, while the
            // buttons above use =, which replaces them.
            UIEventListener.Get(reNameBtn).onClick+=ReName;
        }
        // The user centre button is wired only on the PP platform; on every other platform it is
        // hidden.
        if (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum == PlatEnum.PlatEnumPP)
        {
            UIEventListener.Get(userCenterBtn).onClick += UserCenter;
        }
        else
        {
            userCenterBtn.gameObject.SetActive(false);
        }
        
        // hgUrlObj is shown only when isHG() is true and hidden otherwise; when it is not
        // assigned, nothing happens.
        if (hgUrlObj !=null && GlobalModule.Instance.mPlatDataManager.isHG())
        {
            hgUrlObj.gameObject.SetActive(true);

        }
        else if (hgUrlObj != null)
        {
            hgUrlObj.gameObject.SetActive(false);     
        }
        if (reNamePanel != null)
        {
            reNamePanel.SetActive(false);
             
        }

        // Init runs last, after every handler is attached and the optional objects have been set
        // up.
        Init();
    }

    void ReName(GameObject go)
    {
        reNamePanel.SetActive(true);
    }
    void UserCenter(GameObject go)
    {
        PPBonjour.showCenterView();
    }
    void ShowGonggao(GameObject go)
    {
        PopViewManager.CreatePopPanel("Lobby/Announcement");
    }

    #region 消息监听
    /// <summary>
    /// Only SET_CHANGE_NICKNAME is handled: the rename panel closes and the name label is read
    /// again from mUserAttr.tNickName; every other opcode is ignored.
    /// </summary>
    void OnRecive(Opcodes codes)
    {
        switch (codes)
        {
            case Opcodes.SET_CHANGE_NICKNAME:
                if (reNamePanel != null)
                {
                    reNamePanel.SetActive(false);
                }
                nameLab.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
                break;
            default:
                break;
        }
    }
    #endregion



    #region OnEnable , OnDisable
    void OnEnable()
    {
        // Subscribing on enable and unsubscribing on disable keeps a hidden panel from reacting to
        // packets and keeps handlers from stacking up when the panel is shown again.
        PacketManager.OnReceiveEvent += OnRecive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnRecive;
    }

    #endregion

    #region 初始化界面

    private void Init()
    {
        //是否需要显示兑换按钮
        bool isExchangeBtnNeedShow = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_SETUP_EXCHANGEBTN_IS_NEED_SHOW) == 1;   
        // The exchange button is shown only when the config value is exactly 1; any other value
        // hides it.
        exchangeBtn.SetActive(isExchangeBtnNeedShow);
        

        #region 展示界面相关
        nameLab.text = Singleton<UserDataManager>.Instance.mUserAttr.tNickName;
        // The player level attribute ATTR_LV is shown on maxLvLab and also picks the experience
        // cap below.
        int currmaxlvLab = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        int maxHeroLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_HERO_LV_MAX_LIMIT_BY_HOUCE);
        maxLvLab.text = LabelDescManager.GetStr("SetupManager_HeroLv") + currmaxlvLab;
        IDLab.text = LabelDescManager.GetStr("SetupManager_CardId") + Singleton<UserDataManager>.Instance.mUserAttr.tUserId;
        // At or above the table's mUserMaxLv, both placeholders of the experience text become
        // "Max" and no level table lookup happens.
        if (currmaxlvLab >= Singleton<UserDataManager>.Instance.downLoadDataManager.mUserMaxLv)
        {
            expLab.text = string.Format(LabelDescManager.GetStr("SetupManager_UserExp"), "Max", "Max");
        }
        else
        {
            // The level table is indexed by the current level value, e.g. level 10 reads entry
            // 10's tExp as the cap shown beside ATTR_EXP.
            int expMaxValue = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[currmaxlvLab].tExp;  
            expLab.text = string.Format(LabelDescManager.GetStr("SetupManager_UserExp"), Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_EXP).ToString(), expMaxValue.ToString());
        }
        int imgID1 = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_HEAD_IMG_ID);
        // GetHeroProNotErr can return null for an unknown head image id; hero 1101 is then used,
        // so GetChange always has a hero.
        heroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroProNotErr(imgID1);
        if (heroPro == null)
            heroPro = Singleton<UserDataManager>.Instance.downLoadDataManager.GetHeroPro(1101);

        int muscleValue = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);
        // Maximum muscle is the configured initial value minus 1 plus the level, e.g. an initial
        // value of 100 at level 20 gives 119.
        int maxmuscleValue = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1 + Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);
        muscleLab.text = string.Format(LabelDescManager.GetStr("SetupManager_MuscleNum"), muscleValue, maxmuscleValue);

        jueweiLab.text = LabelDescManager.GetStr("SetupManager_JueWei") + Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName;
        // The label text and the summed battle effect are concatenated and passed to string.Format
        // as the whole format string, with no arguments.
        fightLab.text = string.Format(LabelDescManager.GetStr("SetupManager_FightNum") + Singleton<UserDataManager>.Instance.troopDataManager.GetSumBattleEffect(true));
        // Applying the avatar is the last step, so heroPro is already set when GetChange reads its
        // colour.
        GetChange(heroPro.tImgName);

        #endregion
    }
    #endregion

    #region 头像替换
    /// <summary>
    /// Sets the avatar sprite on this panel and the frame sprite; the frame comes from heroPro as
    /// set by Init, not from the heroimg argument.
    /// </summary>
    public void GetChange(string heroimg)
    {
        Img =heroimg;
        KitBagAtlasManager.Instance.SetSprite(heroImg, Img);

        KitBagAtlasManager.Instance.SetSprite(heroCase, heroPro.GetBackgroundSpriteName(heroPro.tColorType));

        // The lobby's head picture gets the same sprite, so the avatar outside this popup matches.
        KitBagAtlasManager.Instance.SetSprite(LobbyManager.Instance.headPic, heroimg);
    }

    //头像赋予后返回
    public string ImgReturn()
    {
        return Img;

    } 

    #endregion

    #region 点击事件
    private void GetClickReplaceBtn(GameObject sender)
    {
        // Sub-panels open by activating their objects; nothing here closes them.
        headPhotoPanel.SetActive(true);
    }
    private void GetClickSystemBtn(GameObject sender)
    {
        soundPanel.SetActive(true);
    }
    private void GetClickExchangeBtn(GameObject sender)
    {
        ExchangePanel.SetActive(true);
    }
    /// <summary>
    /// 展示bug反馈界面
    /// </summary>
    /// <param name="sender"></param>
    void ShowBugReport(GameObject sender)
    {
        // On the HG platform, bug reports open an external web page in the browser instead of the
        // in-game report panel.
        if (GlobalModule.Instance.mPlatDataManager.isHG())
        {

            Application.OpenURL("http://m.support.example/smart/qna.do");
        }
        else
        {
            bugReportPanel.gameObject.SetActive(true);
        }
    }
    private void GetClose(GameObject sender)
    {
        // The popup is closed through PopViewManager, which is given this panel's own object.
        PopViewManager.ClosePopPanel(gameObject);
    }
    private void GetClickFriendBtn(GameObject sender)
    {
        PopViewManager.CreatePopPanel("Lobby/InvitePanel");
    }

    /// <summary>
    /// Only the PP branch and the default branch load the Login scene here; every other platform
    /// calls only its SDK's logout.
    /// </summary>
    void ShowGameLogin(GameObject sender)//显示游戏登录界面
    {
        switch (GlobalModule.Instance.mPlatDataManager.CurrentPlatEnum)
        {
            case PlatEnum.PlatEnumTorreTor:
                LJSDK.Instance.Logout("Logout");
                break;
            case PlatEnum.PlatEnumBDY:
                    BdGameSdk.BdLogOut();
                break;//Logout
            case PlatEnum.PlatWdj:
                WdjGameSdk.LogOut();
                break;//Logout
            case PlatEnum.PlatEnumKaiying:
                KaiYingConnect.KaiyingLogOut();
                break;
            case PlatEnum.PlatEnumPP:
                PPBonjour.PPlogout();
                GlobalModule.Instance.LoadLevel("Login");
                break;
            case PlatEnum.PlatEnum1SDK:
                OneSdkBridge.Instance.Logout();
                break;
            case PlatEnum.PlatEnumTbt:
                TbtSdkCallBack.TBLogout();
                break;
            case PlatEnum.PlatEnumQihoo360:
                QihooBridge.Logout();
                break;
            case PlatEnum.PlatEnumPubGame:
                 PubGameBridge.Instance.Logout();
                 break;
            default:
                GlobalModule.Instance.LoadLevel("Login");
                break;

        }
    }
    #endregion
}
