/*
 * Shows one member's details along with promote, demote and kick buttons. Init(LeagueUser) stores
 * the member and fills the header. Each time the panel is enabled, the parameterless Init fills
 * the troop grid from troopDataManager.mEnemyTroopSeatDataList, and SetName chooses which buttons
 * show and what they say, based on the member's position and the viewer's own position and
 * permissions. Each button asks for confirmation before sending the matching packet for the stored
 * member's user id. Position-change replies rerun SetName.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildMemberDetail : MonoBehaviour {
    public UISprite UserHead;
    public UILabel UserName;
    public UILabel UserLv;
    public UILabel Gongxian;
    public UIGrid gird;
    public UIButton shengzhi;
    public UILabel shengzhiLabel;
    public UIButton jiangzhi;
    public UILabel jiangzhiLabel;
    public UIButton qingli;
    public GameObject prefab;
    public GameObject CloseObj;

    private LeagueUser user;
    //按钮上提示文字
    private string shengZhi = LabelDescManager.GetStr("GuildMemberDetail_shengZhi");
    private string jiangZhi = LabelDescManager.GetStr("GuildMemberDetail_jiangZhi");
    private string huizhang = LabelDescManager.GetStr("GuildMemberDetail_huizhang");
    private string fuhuizhang = LabelDescManager.GetStr("GuildMemberDetail_fuhuizhang");
    private string ganbu = LabelDescManager.GetStr("GuildMemberDetail_ganbu");
    private string chengyuan = LabelDescManager.GetStr("GuildMemberDetail_chengyuan");
    private string queding = LabelDescManager.GetStr("GuildMemberDetail_queding");
    private string tichu = LabelDescManager.GetStr("GuildMemberDetail_tichu");
    /// <summary>
    /// SetName fills these with the target position names. The promote and demote confirmation
    /// texts use them, so they must be set before those buttons are clicked.
    /// </summary>
    string upToStr = string.Empty;
    string downToStr = string.Empty;
    void Start() {
        UIEventListener.Get(CloseObj).onClick = Close;
        EventDelegate.Add(shengzhi.onClick,ShengZhi);
        EventDelegate.Add(jiangzhi.onClick,JiangZhi);
        EventDelegate.Add(qingli.onClick,TiChu);
    }

    /// <summary>
    /// Hides the panel right after sending the kick, without waiting for a reply.
    /// </summary>
    void TiChu() {

        GlobalModule.Instance.ShowTips(tichu,  ()=> {
            Singleton<SendPacket>.Instance.LEAGUE_KICK(user.tUserId);
            gameObject.SetActive(false);
        });
    }
    void JiangZhi() {
        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("GuildMemberDetail_DownSeatTips"), downToStr),  ()=> {
            Singleton<SendPacket>.Instance.LEAGUE_POSITION_DOWN(user.tUserId);
        });
    }

    void ShengZhi() {

        GlobalModule.Instance.ShowTips(string.Format(LabelDescManager.GetStr("GuildMemberDetail_UpSeatTips"), upToStr),  ()=> {
            Singleton<SendPacket>.Instance.LEAGUE_POSITION_UP(user.tUserId);
        }); ;

    }

    /// <summary>
    /// Button visibility depends on the target's position id and on the viewer's own position and
    /// permissions. Cases that return early skip the permission-based toggles at the end.
    /// </summary>
    void SetName() {
        // Viewing your own details hides every action button.
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().tUserId == user.tUserId) {
            qingli.gameObject.SetActive(false);
            shengzhi.gameObject.SetActive(false);
            jiangzhi.gameObject.SetActive(false);
            return;
        } else {
            shengzhi.gameObject.SetActive(true);
            jiangzhi.gameObject.SetActive(true);
            qingli.gameObject.SetActive(true);

        }
        bool qingliBool = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfKickOut;
        bool upBool = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfUpPos;
        Debuger.Log("user.mLeaguePositionPro.tId " + user.mLeaguePositionPro.tId);
        // 1001 and 2001 are marked in the case comments. 3001 promotes to fuhuizhang and demotes
        // to chengyuan; 4001 promotes to ganbu and has no demotion.
        switch (user.mLeaguePositionPro.tId) {
            case 1001://会长
                upToStr = string.Empty;
                downToStr = string.Empty;
                shengzhi.gameObject.SetActive(false);
                jiangzhi.gameObject.SetActive(false);
                qingli.gameObject.SetActive(false);
                return;
            // Only viewer 1001 may act on a 2001 member. For any other viewer, all three buttons
            // are hidden.
            case 2001://副会长
                if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tId != 1001) {
                    qingli.gameObject.SetActive(false);
                    shengzhi.gameObject.SetActive(false);
                    jiangzhi.gameObject.SetActive(false);
                    return;
                } else {
                    shengzhiLabel.text = shengZhi + huizhang;
                    jiangzhiLabel.text = jiangZhi + ganbu;
                    upToStr = huizhang;
                    downToStr = ganbu;
                }
                break;
            // When a 2001 viewer opens a 3001 member, only the promote button is hidden. Demote
            // and kick remain visible from the earlier SetActive(true) calls, whatever the
            // viewer's permissions.
            case 3001:
                if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tId == 2001) {
                    upToStr = fuhuizhang;
                    downToStr = chengyuan;
                    shengzhiLabel.text = shengZhi + fuhuizhang;
                    jiangzhiLabel.text = jiangZhi + chengyuan;
                    shengzhi.gameObject.SetActive(false);
                    return;
                } else {
                    upToStr = fuhuizhang;
                    downToStr = chengyuan;
                    shengzhiLabel.text = shengZhi + fuhuizhang;
                    jiangzhiLabel.text = jiangZhi + chengyuan;
                }
                break;
            // The 4001 position has no demotion. Kick and promote follow the viewer's permissions.
            case 4001:
                upToStr = ganbu;
                downToStr = string.Empty;
                shengzhiLabel.text = shengZhi + ganbu;
                jiangzhi.gameObject.SetActive(false);
                qingli.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfKickOut);
                shengzhi.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfUpPos);
                return;
        }
        // Reached for 2001 viewed by 1001, for 3001 viewed by anyone but 2001, and for any
        // unlisted id. Demote visibility follows the promote permission.
        qingli.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfKickOut);
        shengzhi.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfUpPos);
        jiangzhi.gameObject.SetActive(Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfUpPos);
    }

    void Init() {
        foreach (Transform tran in gird.transform) {
            Destroy(tran.gameObject);
        }

        Dictionary<int, TroopSeatData> dic = Singleton<UserDataManager>.Instance.troopDataManager.mEnemyTroopSeatDataList;
        foreach (KeyValuePair<int, TroopSeatData> pair in dic) {
            GameObject go = NGUITools.AddChild(gird.gameObject, prefab);
            GuildHeroHead head = go.GetComponent<GuildHeroHead>();
            // Each troop head is initialised with the member's level, so the stored user must be
            // set before this runs.
            head.Init(pair.Value, user.tLv);
        }
        gird.repositionNow = true;
    }

    void Close(GameObject go) {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Fills only the header. The buttons and troop grid are refreshed the next time the panel is
    /// enabled.
    /// </summary>
    internal void Init(LeagueUser user) {
        this.user = user;
        KitBagAtlasManager.Instance.SetSprite(UserHead, user.mHeadImgHeroPro.tImgName);
        UserName.text = LabelDescManager.GetStr("guildManager_Application_nicheng") + " " + user.tNickName;
        UserLv.text = "LV: " + user.tLv;
        Gongxian.text = string.Format(LabelDescManager.GetStr("GuildMemberDetail_Contribute"), " " + user.tContribute + "/" + user.tContributeSum);
    }

    /// <summary>
    /// Button setup is skipped until a member has been stored through Init(LeagueUser).
    /// </summary>
    void OnEnable() {
        Init();
        if (user != null) {
            SetName();
        }
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable() {
        PacketManager.OnReceiveEvent -= OnReceive;
    }
    void OnReceive(Opcodes protocolID) {
        switch (protocolID) {
            case Opcodes.LEAGUE_POSITION_UP:
            case Opcodes.LEAGUE_POSITION_DOWN:
                SetName();
                break;
        }
    }
}
