/*
 * Drives the team-battle boss panel: the boss portrait and name, its remaining health, the damage
 * each player has dealt, the reward list, and an attack button whose effect depends on the current
 * action type. ShowBoss reads the current boss from the team-battle data and calls SetHurt,
 * ShowReward, SetBlood and ChangeAttackBtn in turn. SetHurt and SetBlood are public, so they can
 * be refreshed on their own. When the boss is finished and the action is to move to the next map,
 * a six-second countdown sends the move request by itself. HideBoss plays the position, scale and
 * alpha tweens in either direction.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamBattleBoss : MonoBehaviour {

    //boss纹理
    public UITexture bossTexture;

    //boss血槽
    public UISlider bloodSlider;
    public UILabel bloodLabel;

    //爪牙
    public UIGrid rewardGrid;
    public GameObject rewardPrefab;
    public UIScrollView rewardScrollView;

    public GameObject attackBtn;
    /// <summary>
    /// Holds one label per damage-history entry, filled in order by SetHurt.
    /// </summary>
    public List<UILabel> attackLabelList;

    public UILabel bossNameLabel;

    public GameObject glass;

    public GameObject closeBtn;

    public UILabel attackLabel;
    public UILabel timeLabel;

    //胜利倒计时
    int timeDown = 0;
    /// <summary>
    /// Pool of reward items created under rewardGrid, reused across ShowBoss calls instead of being
    /// recreated.
    /// </summary>
    List<GameObject> rewardTmpList;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(attackBtn).onClick = OnAttackBoss;
        UIEventListener.Get(closeBtn).onClick = OnCloseBtn;
      
    }

    //展示boss信息
    public void ShowBoss()
    {
        TeamBossHp hpInfo = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
        HeroPro tmpHero = hpInfo.mLeagueBossPro.GetMainHeroPro();

        foreach (UILabel label in attackLabelList)
        {
            // Clears every label first, so entries from a previous boss don't linger when the new
            // history is shorter.
            label.text = string.Empty;
        } 

        //显示主角
        bloodSlider.value = 1;
        bossTexture.mainTexture = Resources.Load(string.Format("HeroTex/{0}", tmpHero.GetImg())) as Texture;
        bossNameLabel.text = string.Format(LabelDescManager.GetStr("TeamBattleBoss_ShowBoss"),tmpHero.GetName());


        //设置伤害列表
        SetHurt();

        //显示爪牙奖励
        ShowReward();

        //设置boss血量
        SetBlood();

        //改变战斗按钮
        ChangeAttackBtn();
    }

    //设置伤害列表
    public void SetHurt()
    {
        TeamBossHp hpInfo = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
        List<TeamBossBeatHistory> list = hpInfo.mTeamBossBeatHistory;
       
        int count = 0;
        // History entry i goes to label i, so attackLabelList must hold at least as many labels as
        // the history has entries.
        foreach (TeamBossBeatHistory model in list)
        {
          attackLabelList[count].text = string.Format("{0}:  {1}",model.tNickName,model.mHpTotal);
        
          count ++;
        }

    }

    //显示爪牙奖励
    private void ShowReward()
    {
        TeamBossHp hpInfo = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
        List<RewardGoodPro> list = hpInfo.mLeagueBossPro.mRewardGoodList;
   

        if (rewardTmpList == null)
        {
            rewardTmpList = new List<GameObject>();
        }

        int count = 0;
        foreach (RewardGoodPro model in list)
        {
            GameObject tmp;
            // Reuses pooled items before creating new ones. With a pool of 5 and 3 rewards, it
            // reuses 3 and the loop below hides the other 2; with 7 rewards, it reuses 5 and adds
            // 2.
            if (count < rewardTmpList.Count)
            {
                tmp = rewardTmpList[count];
                tmp.SetActive(true);
            }
            else
            {
                tmp = NGUITools.AddChild(rewardGrid.gameObject, rewardPrefab);
                rewardTmpList.Add(tmp);
                
            }

            UILabel nameLabel = tmp.GetComponentInChildren<UILabel>();
            nameLabel.text = model.mCard.GetName() + "X" + model.mRewardNum.ToString();
            UISprite sprite = tmp.GetComponent<UISprite>();
            KitBagAtlasManager.Instance.SetSprite(sprite, model.mCard.GetImg());
            // Hooks the item into the scroll view so dragging it scrolls the list.
            tmp.GetComponent<UIDragScrollView>().scrollView = rewardScrollView;

            count ++;

        }

        for (int i = count; i < rewardTmpList.Count; i++)
        {
            rewardTmpList[i].SetActive(false);
        }

        // Asks the grid to lay out again so hidden items leave no gaps.
        rewardGrid.repositionNow = true;
    }

    //设置boss血量
    public void SetBlood()
    {
        TeamBossHp hpInfo = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();

        int count = 0;
        // Remaining health is the sum of all entries in mHp. For example, [300, 200] against a
        // total of 1000 gives a slider value of 0.5 and the text 500/1000.
        foreach(int num in hpInfo.mHp)
        {
            count += num;
        }

        int total = hpInfo.mLeagueBossPro.GetTotalHp();
        
        bloodSlider.value = count * 1.0f / (total * 1.0f);
        bloodLabel.text = string.Format("{0}/{1}",count.ToString(),total.ToString());
    }

    //对boss进行攻击
    public void OnAttackBoss(GameObject btn)
    {
        TeamRoomSeat selfSeat = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetSelfTeamRoomSeat();

        // A player with no life left only gets a tip, and nothing is sent.
        if(selfSeat.tLife == 0)
        {

            string message= LabelDescManager.GetStr("TeamBattleBoss_OnAttackBoss_die");
                 
            GlobalModule.Instance.ShowTextTips(message);

            return;
        }
        TeamBattleActionTypeEnum tmp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamBattleActionTypeEnum;
        // BeatBoss opens the fight confirmation popup and NextMap sends the move request at once.
        // Dice moves on only if this boss is finished; otherwise it shows a tip.
        if (tmp == TeamBattleActionTypeEnum.TeamBattleActionTypeEnumBeatBoss)
        {
            EnsurePopManager pop = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop")
                            .GetComponent<EnsurePopManager>();

            pop.InitMutiEliteBoss();
        }
        else if (tmp == TeamBattleActionTypeEnum.TeamBattleActionTypeEnumNextMap)
        {
            Singleton<SendPacket>.Instance.TEAM_BATTLE_FINISH_MOVE_NEXT();
        }
        else if (tmp == TeamBattleActionTypeEnum.TeamBattleActionTypeEnumDice)
        {

   

            TeamBossHp hpInfo = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
            if (hpInfo.mIsEndBoss == true)
            {
                Singleton<SendPacket>.Instance.TEAM_BATTLE_FINISH_MOVE_NEXT();
            }
            else
            {
                string message= LabelDescManager.GetStr("TeamBattleBoss_OnAttackBoss");
                 
                GlobalModule.Instance.ShowTextTips(message);
            }
            
        }
       
    }
    //改变战斗按钮 
    public void ChangeAttackBtn()
    {
        TeamBossHp hpInfo = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetCurBossHp();
        // The button becomes a pulsing next button with a countdown only when the boss is finished
        // and the action is NextMap. Every other case shows the attack text with no timer and no
        // pulse.
        if (hpInfo.mIsEndBoss == true )
        {
            if (Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamBattleActionTypeEnum == TeamBattleActionTypeEnum.TeamBattleActionTypeEnumNextMap)
            {
                attackLabel.text = LabelDescManager.GetStr("TeamBattleBoss_ChangeAttackBtn_next");
                // TimeDown shows 5, 4, 3, 2, 1, 0 one second apart and sends the move request on
                // reaching 0, six seconds after this call.
                timeDown = 6;
                StartCoroutine(TimeDown());
                tweenScaleAttBtn.enabled = true;
            }
            else
            {
                attackLabel.text = LabelDescManager.GetStr("TeamBattleBoss_ChangeAttackBtn_att");
                timeLabel.text = string.Empty;
                tweenScaleAttBtn.enabled = false;
            }
        }
        else
        {
            attackLabel.text = LabelDescManager.GetStr("TeamBattleBoss_ChangeAttackBtn_att");
            timeLabel.text = string.Empty;
            tweenScaleAttBtn.enabled = false;
        }

    }

    //倒计时
    private IEnumerator TimeDown()
    {
        yield return new WaitForSeconds(1);
        timeDown--;
        timeLabel.text = timeDown.ToString();
        // Restarts itself each second until the count reaches zero.
        if (timeDown != 0)
        {
            StartCoroutine(TimeDown());
        }
        else
        {
            //跳转地图
            Singleton<SendPacket>.Instance.TEAM_BATTLE_FINISH_MOVE_NEXT();
        }
    }

    public TweenAlpha tweenAlpha;

    public TweenPosition tweenPosition;

    public TweenScale tweenScale;

    public TweenScale tweenScaleAttBtn;

  
    /// <summary>
    /// Resetting first lets the tweens replay from their start on each call, since from and to are
    /// rewritten below.
    /// </summary>
    public void HideBoss(bool show)
    {
        tweenPosition.ResetToBeginning();
        tweenScale.ResetToBeginning();
        tweenAlpha.ResetToBeginning();

        // true flies the panel in from offset (200,150,0), growing from zero scale and fading in,
        // and shows the glass. false plays the reverse and hides the glass.
        if(show == true)
        {
            tweenAlpha.from = 0;
            tweenAlpha.to = 1;
            tweenPosition .from = new Vector3(200,150,0);
            tweenPosition .to = new Vector3(0,0,0);
            tweenScale.from = new Vector3(0,0,0);
            tweenScale.to = new Vector3(1,1,1);

            glass.SetActive(true);
        }
        else
        {
            tweenAlpha.from = 1;
            tweenAlpha.to = 0;
            tweenPosition .from = new Vector3(0,0,0);
            tweenPosition .to = new Vector3(200,150,0);
            tweenScale.from = new Vector3(1,1,1);
            tweenScale.to = new Vector3(0,0,0);  
            glass.SetActive(false);
        }

        tweenAlpha.PlayForward();
        tweenPosition .PlayForward();
        tweenScale.PlayForward();
        
    }

    //关闭boss部分
    public void CloseBoss()
    {
        
        this.gameObject.SetActive(false);
        glass.SetActive(false);
    }

   
    /// <summary>
    /// The close button only plays the hide animation, and the object stays active, unlike with
    /// CloseBoss.
    /// </summary>
    public void OnCloseBtn(GameObject btn)
    {
        HideBoss(false);
    }
}
