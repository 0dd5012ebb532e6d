/*
 * Shows a boss's details while its fight is not open: the battle window, a hint that depends on
 * whether the boss is already chosen, its reward items, and a button that asks the server to make
 * this boss the guild's target. GuildBossManager calls Init whenever it draws a boss with fighting
 * closed. The button sends LEAGUE_BOSS_SET, and GuildBossManager's OnReceive handles the reply.
 */
using UnityEngine;
using System.Collections.Generic;


public class GuildBossUnOpenInfo : MonoBehaviour {

    public UIButton openBossBtn;

    public UILabel openBossLabel;

    public UIGrid rewardGrid;
    public UILabel openTimeLabel;

    public GameObject rewardPrefab;
    private List<GoodPrefab> goodPrefabTmpList;

    private LeagueBossPro currentBossPro;

	// Use this for initialization
	void Start () {
        UIEventListener.Get(this.openBossBtn.gameObject).onClick += new UIEventListener.VoidDelegate(this.OnChooseBoss);
	}

    public void Init(LeagueBossPro bossPro, bool isChoosed)
    {
        currentBossPro = bossPro;

        DateActionData dateActionData = Singleton<UserDataManager>.Instance.mLeagueDataManager.GetDateActionData(DateActionProIdEnum.DateActionProIdEnumLeagueBattle);

        
        // Start and end times of the league battle action are converted by TimeManager and shown
        // as hours and minutes only.
        string startTime = TimeManager.GetTime(dateActionData.mStartTime.ToString()).ToString("HH:mm");

        string endTime = TimeManager.GetTime(dateActionData.mEndTime.ToString()).ToString("HH:mm");

        this.openTimeLabel.text = string.Format(LabelDescManager.GetStr("GuildBossPanel_BossOpenTime"), startTime, endTime);
		
		if (isChoosed)
		{
			this.openBossLabel.text = LabelDescManager.GetStr("GuildBossPanel_UnOpenTips_Choosed_Challenge");
		}
		else
		{
			this.openBossLabel.text = LabelDescManager.GetStr("GuildBossPanel_UnOpenTips_Choose_Challenge");
		}



        LeaguePositionIdEnum postitionId = (LeaguePositionIdEnum)Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tId;


        // The button is enabled only for members with the boss-setting permission, on a boss that
        // is not already chosen and whose required level the guild has reached.
        if (Singleton<UserDataManager>.Instance.mLeagueDataManager.GetSelfLeagueUser().mLeaguePositionPro.tPermissionOfSettingBoss)
        {
            if (isChoosed == false && Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeague.tLv >= bossPro.tNeedLv)
            {
                this.openBossBtn.isEnabled = true;
            }
            else
            {
                this.openBossBtn.isEnabled = false;
            }
        }
        else
        {
            this.openBossBtn.isEnabled = false;
        }
        InitReward(bossPro.mRewardGoodList);
    }


    /// <summary>
    /// Reuses pooled items by position and adds new ones only when the list is longer; with 3
    /// rewards and a pool of 5, items 0 to 2 are reinitialised and items 3 and 4 are hidden.
    /// </summary>
    public void InitReward(List<RewardGoodPro> rewardGoodProList)
    {
        if (this.goodPrefabTmpList == null)
        {
            this.goodPrefabTmpList = new List<GoodPrefab>();
        }
        int i = 0;
        foreach (RewardGoodPro rewardPro in rewardGoodProList)
        {
            if (i < goodPrefabTmpList.Count)
            {
                this.goodPrefabTmpList[i].gameObject.SetActive(true);
                this.goodPrefabTmpList[i].Init(rewardPro.mCard);
            }
            else
            {
                GameObject rewardGood = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab);

                GoodPrefab goodPrefab = rewardGood.GetComponent<GoodPrefab>();
                goodPrefab.Init(rewardPro.mCard);
                this.goodPrefabTmpList.Add(goodPrefab);
            }

            i++;
        }

        for (int j = i; j < this.goodPrefabTmpList.Count; j++)
        {
            this.goodPrefabTmpList[j].gameObject.SetActive(false);
        }

        // Asks the grid to lay out the visible items again after the count may have changed.
        this.rewardGrid.repositionNow = true;
    }

    private void OnChooseBoss(GameObject sender)
    {
        Singleton<SendPacket>.Instance.LEAGUE_BOSS_SET(this.currentBossPro.tLeagueBossProId);
    }




}
