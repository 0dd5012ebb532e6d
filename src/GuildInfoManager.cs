/*
 * Shows another guild's details and its member list, sorted by one of three criteria. Init fills
 * the labels and starts with level sorting; OnRankBtn changes the sort. Both sort
 * mOtherLeagueUserList in place with a comparer from the league data manager, then fill a pool of
 * member rows. The button for the active criterion is disabled and its label turned green, so the
 * button state also marks the selection.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildInfoManager : MonoBehaviour
{

    public GameObject backBtn;



    public GameObject guildGuildMemeberElemPrefab;

    public UILabel guildNameLabel;
    public UILabel guildIdLabel;
    public UILabel guildNumLabel;
    public UILabel guildLvLabel;
    public UILabel guildMoneyLabel;
    public UILabel guildNoticeLabel;

    public UIButton lvRank;
    public UILabel lvRankLabel;

    public UIButton jobRank;
    public UILabel jobRankLabel;

    public UIButton fightRank;
    public UILabel fightRankLabel;

    private List<GuildMemeberElem> guildMemberElemList;
    public UIGrid memberListGrid;

    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(this.backBtn).onClick += new UIEventListener.VoidDelegate(Close);
        UIEventListener.Get(this.lvRank.gameObject).onClick += new UIEventListener.VoidDelegate(OnRankBtn);
        UIEventListener.Get(this.jobRank.gameObject).onClick += new UIEventListener.VoidDelegate(OnRankBtn);
        UIEventListener.Get(this.fightRank.gameObject).onClick += new UIEventListener.VoidDelegate(OnRankBtn);
    }

    public void Init(League league)
    {
        this.guildNameLabel.text = league.tName;
        this.guildIdLabel.text = league.tLeagueId.ToString();
        this.guildNumLabel.text = league.tNowUserNum.ToString();
        this.guildLvLabel.text = league.tLv.ToString();
        this.guildMoneyLabel.text = league.tRankId.ToString();

        this.guildNoticeLabel.text = league.tNoticeStr;


            List<LeagueUser> tempList = Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueUserList;
            jobRank.isEnabled = true;
            jobRankLabel.color = Color.white;

            fightRank.isEnabled = true;
            fightRankLabel.color = Color.white;

            // Level ordering is the default, so its button starts disabled and green while the
            // other two stay clickable.
            lvRank.isEnabled = false;
            lvRankLabel.color = Color.green;


            // Sorting changes the order of the list held by the data manager itself, not a copy.
            tempList.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByLvAndAtt);

            if (this.guildMemberElemList == null)
            {
                this.guildMemberElemList = new List<GuildMemeberElem>();
            }

            // Rows are pooled by position: existing rows are shown again, missing ones are created
            // from the prefab under the grid, and each is filled with the user at that position;
            // surplus rows are hidden.
            int i = 0;
            foreach (LeagueUser guildUser in tempList)
            {
                if (i < guildMemberElemList.Count)
                {
                    guildMemberElemList[i].gameObject.SetActive(true);
                }
                else
                {
                    GameObject memberElem = NGUITools.AddChild(this.memberListGrid.gameObject, this.guildGuildMemeberElemPrefab);
                    GuildMemeberElem guildMemeberElem = memberElem.GetComponent<GuildMemeberElem>();
                    guildMemberElemList.Add(guildMemeberElem);
                }

                guildMemberElemList[i].Init(guildUser);
                i++;
            }

            for (int j = i; j < guildMemberElemList.Count; j++)
            {
                guildMemberElemList[j].gameObject.SetActive(false);
            }

            this.memberListGrid.repositionNow = true;
            // The grid's parent must hold a UIScrollView; ResetPosition brings the list back to
            // its start after a refill.
            memberListGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
        
    }

    private void Close(GameObject sender)
    {
        // The panel is hidden rather than destroyed, and the creation popup's back button is shown
        // again if that popup exists.
        gameObject.SetActive(false);


        if (GuildCreateManager.Instance != null)
        {
            GuildCreateManager.Instance.backBtn.gameObject.SetActive(true);
        }
    }

    private void OnRankBtn(GameObject btn)
    {
        // All three buttons are reset first so only the clicked one ends up disabled.
        lvRank.isEnabled = true;
        lvRankLabel.color = Color.white;

        jobRank.isEnabled = true;
        jobRankLabel.color = Color.white;

        fightRank.isEnabled = true;
        fightRankLabel.color = Color.white;

        btn.GetComponent<UIButton>().isEnabled = false;

        List<LeagueUser> tempList = Singleton<UserDataManager>.Instance.mLeagueDataManager.mOtherLeagueUserList;
        // The clicked button is matched by GameObject to choose the comparer; a button matching
        // none leaves the list order unchanged.
        if (btn == lvRank.gameObject)
        {
            lvRankLabel.color = Color.green;
             tempList.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByLvAndAtt);
        }
        else if (btn == jobRank.gameObject)
        {
            jobRankLabel.color = Color.green;
             tempList.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByJob);
        }
        else if (btn == fightRank.gameObject)
        {
            fightRankLabel.color = Color.green;

             tempList.Sort(Singleton<UserDataManager>.Instance.mLeagueDataManager.LeagueSortByFight);
        }

        if (this.guildMemberElemList == null)
        {
            this.guildMemberElemList = new List<GuildMemeberElem>();
        }

        // Same row pooling as Init, applied to the newly sorted order.
        int i = 0;
        foreach (LeagueUser guildUser in tempList)
        {
            if (i < guildMemberElemList.Count)
            {
                guildMemberElemList[i].gameObject.SetActive(true);
            }
            else
            {
                GameObject memberElem = NGUITools.AddChild(this.memberListGrid.gameObject, this.guildGuildMemeberElemPrefab);
                GuildMemeberElem guildMemeberElem = memberElem.GetComponent<GuildMemeberElem>();
                guildMemberElemList.Add(guildMemeberElem);
            }

            guildMemberElemList[i].Init(guildUser);
            i++;
        }

        for (int j = i; j < guildMemberElemList.Count; j++)
        {
            guildMemberElemList[j].gameObject.SetActive(false);
        }

        this.memberListGrid.repositionNow = true;
        memberListGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
    }
}
