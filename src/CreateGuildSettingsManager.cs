/*
 * Drives the guild-creation form. Start fills the silver and gold button captions with their
 * configured costs and hooks up the buttons and the name input. Each edit to the name input caps
 * its length. Each create button checks the name against the word filter, reads the chosen
 * entry-condition toggle, checks the player's balance and a numeric level, and only then sends a
 * create request for that currency.
 */
using UnityEngine;

public class CreateGuildSettingsManager : MonoBehaviour 
{
    public UIInput guildNameInput;
    public UIInput guildNewsInput;
    public UIInput lvInput;

    public GameObject createBySliverBtn;
    public GameObject createByGoldBtn;
    public UILabel silverCreateBtnLabel;
    public UILabel goldCreateBtnLabel;
	// Use this for initialization
	void Start () 
	{
        // Each caption is a localized format string filled with the cost as formatted by
        // GetCountString.
        int goldNeedNum =
            Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
                IntProEnum.INT_LEAGUE_CREATE_NEED_GOLD);
        string str = LabelDescManager.GetStr("CreateGuildSettingsPanel_CreateByGold");
        goldCreateBtnLabel.text = string.Format(str, UserDataManager.GetCountString(goldNeedNum));
        int silverNeedNum =
            Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
                IntProEnum.INT_LEAGUE_CREATE_NEED_SLIVER);
        silverCreateBtnLabel.text = string.Format(LabelDescManager.GetStr("CreateGuildSettingsPanel_CreateBySilver"), UserDataManager.GetCountString(silverNeedNum));
        UIEventListener.Get(createBySliverBtn).onClick += CreateBySliver;
        UIEventListener.Get(createByGoldBtn).onClick += CreateByGold;
        // The length limits are reapplied on every change of the name input.
        guildNameInput.onChange.Add(new EventDelegate(OnInputChange));
    }

    void OnInputChange()
    {
        string tmpStr = guildNameInput.value;
        // Any character above 0x2fff selects the shorter limit of 7; otherwise the limit is 14. A
        // longer value is cut to its first six characters, so a nine-character name becomes six.
        if (IsEastern(tmpStr))
        {
            guildNameInput.characterLimit = 7;
            if (tmpStr.Length > 7)
            {
                guildNameInput.value = tmpStr.Substring(0, 6);
            }
        }
        else
        {
            guildNameInput.characterLimit = 14;
        }
    }

    // 是否是东亚文字
    public bool IsEastern(string str)
    {
        // Scans every character without stopping early and returns true if any one exceeds 0x2fff.
        // An empty string gives false.
        var len = str.Length;
        var rtnVal = false;

        for (var i = 0; i < len; i++)
        {
            var chValue = str[i];
            if (chValue > 0x2fff)
            {
                rtnVal = true;
            }
        }
        return rtnVal;
    }

    private void CreateBySliver(GameObject sender)
    {
        if (!CheckInputValueOk())
        {
            return;
        }
        // The entry condition is the toggleId of the active toggle in group 22, cast to
        // LeagueEnterConditionEnum.
        int selectTp = UIToggle.GetActiveToggle(22).GetComponent<ToggleId>().toggleId;
        int needNum =
                Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
                    IntProEnum.INT_LEAGUE_CREATE_NEED_SLIVER);
        int lv;
        // lvInput must hold an integer; on empty or other text nothing is sent.
        if (GlobalModule.Instance.IsRequestEnough(AttrType.ATTR_SILVER, needNum) && int.TryParse(lvInput.value, out lv))
        {
            Singleton<SendPacket>.Instance.LEAGUE_CREATE(LeagueCreateModeEnum.LeagueCreateModeEnumSliver, guildNameInput.value, guildNewsInput.value, (LeagueEnterConditionEnum)selectTp, lv);
        }
    }
    private void CreateByGold(GameObject sender)
    {
        // Unlike the silver path, this path reads the toggle before the name check.
        int selectTp = UIToggle.GetActiveToggle(22).GetComponent<ToggleId>().toggleId;
        if (!CheckInputValueOk())
        {
            return;
        }
        int needNum =
                Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(
                    IntProEnum.INT_LEAGUE_CREATE_NEED_GOLD);
        int lv;
        // Gold balance is checked through IsGoldEnough rather than IsRequestEnough, and lvInput
        // must parse as an integer here too.
        if (GlobalModule.Instance.IsGoldEnough(needNum) && int.TryParse(lvInput.value, out lv))
        {
            Singleton<SendPacket>.Instance.LEAGUE_CREATE(LeagueCreateModeEnum.LeagueCreateModeEnumGold, guildNameInput.value, guildNewsInput.value, (LeagueEnterConditionEnum)selectTp, lv);
        }
    }

    //检查输入名字的合法性
    private bool CheckInputValueOk()
    {
        // When ShieldContent returns true, the name is rejected: a tip is shown and no request
        // goes out.
        if (Singleton<WordsShielding>.Instance.ShieldContent(guildNameInput.value))
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("CreateGuildSettingsManager_Tips"));
            return false;
        }
        return true;
    }
}
