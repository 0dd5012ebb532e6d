/*
 * Runs the popup shown to a player with no guild, offering create, join and ask buttons. popStack
 * records which panel is on top, with centerPanel pushed first in Awake. Opening the settings or
 * guild list panel pushes it, and Close pops one entry: it closes only that child, or the whole
 * popup when centerPanel comes off. Joining takes two steps: JoinGuild sends a list request and
 * sets isWaitJoinGuild, and OnReceive opens the list panel when the reply arrives. The static
 * Instance, set in Start, lets other panels reach this one.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GuildCreateManager : CommonSecondPop
{
    public GameObject createGuildBtn;
    public GameObject joinGuildBtn;
    public GameObject askGuildBtn;

    public static GuildCreateManager Instance;

    public CreateGuildSettingsManager settingsPanel;
    public GuildListPageControl guildListManger;

    public Stack popStack;

    private bool isWaitJoinGuild = false;

    protected override void Awake()
    {
        base.Awake();

        // centerPanel goes on the stack first so the final Close can recognise the base panel.
        this.currentShow = this.centerPanel;

        popStack = new Stack();
        popStack.Push(centerPanel);
    }
    // Use this for initialization
    void Start()
    {
        Instance = this;
        UIEventListener.Get(this.createGuildBtn).onClick += new UIEventListener.VoidDelegate(this.CreateGuild);
        UIEventListener.Get(this.joinGuildBtn).onClick += new UIEventListener.VoidDelegate(this.JoinGuild);
        UIEventListener.Get(this.askGuildBtn).onClick += new UIEventListener.VoidDelegate(this.AskIntoGuild);
    }

    private void CreateGuild(GameObject sender)
    {
        int limitLv = Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_LEAGUE_CREATE_LIMIT);
        // Players below the configured level get a tip naming that level, and no panel opens.
        if (Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV) < limitLv)
        {
            GlobalModule.Instance.ShowTextTips(string.Format(LabelDescManager.GetStr("GuildCreateManager_LeagueCreateLvLimit"), limitLv));
            return;
        }

        // Child panels are created on first use and kept, so later clicks reuse the same instance.
        if (this.settingsPanel == null)
        {
            this.settingsPanel = PopViewManager.CreateChildPopPanel("Lobby/CreateGuildSettingsPanel", transform).GetComponent<CreateGuildSettingsManager>();
        }

        popStack.Push(this.settingsPanel.gameObject);

        PopViewAnimManager.PlayIn(settingsPanel.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null, string.Empty);
    }


    private void JoinGuild(GameObject sender)
    {
        // Which list is requested depends on isHG: the top list when true, nearby guilds
        // otherwise.
        Singleton<SendPacket>.Instance.LEAGUE_GET_LIST(GlobalModule.Instance.mPlatDataManager.isHG() ? LeagueListGetEnum.LeagueListGetEnumUseTopList
            : LeagueListGetEnum.LeagueListGetEnumUseNearby, 0);
        
        this.isWaitJoinGuild = true;
    }
    private void AskIntoGuild(GameObject sender)
    {
        GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("PopJumpControl_OnClick_None"));
    }

    protected override void Close(GameObject sender)
    {
        // The stack expects every open panel to have been pushed; popping centerPanel ends the
        // popup, and anything else is only animated out.
        GameObject temp = popStack.Pop() as GameObject;
        if (temp == centerPanel)
        {
            // The play-out is given this gameObject and "Destroy" so the popup is removed after
            // the animation, and the lobby menu scroll view is shown again.
            PopViewAnimManager.PlayOut(this.centerPanel, PopViewInOutAnim.DownToUp, 0.5f, this.gameObject, "Destroy");
            if (downTween != null)
            {
                this.downTween.PlayReverse();
            }

            LobbyManager.Instance.ShowMenuScrollView(0.3f);
			AudioManager.Instance.PlayAudio(1005);
        }
        else
        {
            this.OtherPlayOutAnim(temp);

			AudioManager.Instance.PlayAudio(1015);
        }
    }

    public override void OtherPlayOutAnim(GameObject target)
    {
        PopViewAnimManager.PlayOut(target, PopViewInOutAnim.LeftToRight, 0.5f, null, string.Empty);
    }

    protected override void OnReceive(Opcodes protocolID)
    {
        switch (protocolID)
        {
            case Opcodes.LEAGUE_CREATE:
                // A successful creation swaps this popup for the guild manager panel.
                PopViewManager.ClosePopPanel(gameObject);
                PopViewManager.CreatePopPanel("Lobby/guildManager");
                break;
            case Opcodes.LEAGUE_GET_LIST:
                // The flag limits handling to replies to this panel's own request, and is cleared
                // so one reply opens the list once.
                if (this.isWaitJoinGuild)
                {
                    this.isWaitJoinGuild = false;
                    // When isHG is true, the list opens without the empty-list check.
                    if (GlobalModule.Instance.mPlatDataManager.isHG())
                    {
                        if (this.guildListManger == null)
                        {
                            this.guildListManger = PopViewManager.CreateChildPopPanel("Lobby/GuildListPanel", transform).GetComponent<GuildListPageControl>();
                        }

                        popStack.Push(this.guildListManger.gameObject);

                        PopViewAnimManager.PlayIn(guildListManger.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null, string.Empty);
                        this.guildListManger.Init(GlobalModule.Instance.mPlatDataManager.isHG());

                        return;
                    }

                    // With no guilds a tip is shown, but the list panel still opens.
                    if (Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueCountTotal == 0)
                    {
                        GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("CreateGuildPanel_NoExistsGuild"));
                    }

                    if (this.guildListManger == null)
                    {
                        this.guildListManger = PopViewManager.CreateChildPopPanel("Lobby/GuildListPanel", transform).GetComponent<GuildListPageControl>();
                    }

                    popStack.Push(this.guildListManger.gameObject);
                    this.guildListManger.Init(GlobalModule.Instance.mPlatDataManager.isHG());
                    PopViewAnimManager.PlayIn(guildListManger.gameObject, PopViewInOutAnim.RightToLeft, 0.4f, null, string.Empty);
                }
                break;
        }
    }


    
   
    private void OnDistroy()
    {
        Instance = null;
    }
}
