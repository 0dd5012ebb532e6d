/*
 * Coordinates the team-battle event panels behind a shared glass overlay: the wenhao part, the
 * question part, the treasure boxes, the boss, and the quit and leave dialogs. Each Show method
 * except ShowLeavePart first calls HideAll so its panel opens alone, then activates that panel and
 * the glass. ShowMonster opens a fight confirmation popup instead, and ShowLeavePart opens on top
 * of whatever is showing. Clicking the glass closes the open panel, but only once that panel
 * allows it. The quit and leave buttons send their requests to the server.
 */
using UnityEngine;
using System.Collections.Generic;

public class TeamBattleEvent : MonoBehaviour
{
    //组队竞技 文号部分
    public TeamBattleWenhao wenhaoPart;

    //组队竞技 答题部分
    public TeamBattleAnswer datiPart;

    //组队竞技 宝箱部分
    public TeamBattleBox boxPart;

    //组队竞技 boss部分
    public TeamBattleBoss bossPart;

    /// <summary>
    /// Overlay shared by every panel. OnGlass handles clicks on it, and TeamBattleAnswer and
    /// TeamBattleBox also hide it when they close.
    /// </summary>
    public GameObject glass;

    public GameObject quitePart;

    public UILabel quiteLabel;

    public GameObject qiutBtn;

    public UIGrid grid;

    public GameObject rewardPrefab;

    //离开房间
    public GameObject leavePart;

    public GameObject yesBtn;

    public GameObject noBtn;
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(glass).onClick = OnGlass;

        UIEventListener.Get(qiutBtn).onClick = OnQiutBtn;

        UIEventListener.Get(yesBtn).onClick = OnLeaveYesBtn;
        UIEventListener.Get(noBtn).onClick = OnLeaveNoBtn;
    }

    public void ShowTips(TeamBattleActionTypeEnum type)
    {
    }

    //显示答题界面
    public void ShowDatiPart()
    {
        HideAll();

        datiPart.gameObject.SetActive(true);
        // Blocks closing by a glass click until the answer result has been shown.
        datiPart.canHide = false;
        glass.SetActive(true);

        datiPart.SetAnswerPart();

    }

    //显示文号部分
    public void ShowWenhaoPart(int type)
    {
        HideAll();

        wenhaoPart.gameObject.SetActive(true);

        wenhaoPart.ShowWenhao(type);
        
        glass.SetActive(true);
    }

    //显示怪物
    public void ShowMonster()
    {
        HideAll();

        LeagueBossPro pro = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mLeagueBossPro;
        EnsurePopManager pop = PopViewManager.CreatePopPanel("Lobby/EnsureFightingPop")
                        .GetComponent<EnsurePopManager>();
        // Monster events skip the panels. HideAll has left the glass off, and the popup handles
        // the fight choice.
        pop.InitMutiEliteSmaillBoss(pro);
    }
    //显示箱子

    public void ShowBoxPart()
    {
        HideAll();

        boxPart.gameObject.SetActive(true);

        //显示箱子
        glass.SetActive(true);
    }

    //boss部分
    public void ShowBossPart()
    {
        HideAll();
        bossPart.gameObject.SetActive(true);
        bossPart.ShowBoss();
        glass.SetActive(true);
    }

    //退出部分
    public void ShowQuitePart(bool finish)
    {
        HideAll();
        AudioManager.Instance.PlayAudio(4009);
        if (finish == true)
        {
            quiteLabel.text = LabelDescManager.GetStr("TeamBattleEvent_ShowQuitePart_yes");
        }
        else
        {
            quiteLabel.text = LabelDescManager.GetStr("TeamBattleEvent_ShowQuitePart_no");
        }
        // Adds one grid item per reward collected from all bosses, each labelled with the name, X
        // and the count.
        List<RewardGoodPro> list = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetAllBossReward();

        quitePart.SetActive(true);
        glass.SetActive(true);

        foreach (RewardGoodPro model in list)
        {
            GameObject tmp = NGUITools.AddChild(grid.gameObject, rewardPrefab);
            UILabel nameLabel = tmp.GetComponentInChildren<UILabel>();
            nameLabel.text = model.mCard.GetName() + "X" + model.mRewardNum.ToString();
            UISprite sprite = tmp.GetComponent<UISprite>();
            KitBagAtlasManager.Instance.SetSprite(sprite, model.mCard.GetImg());

        }
    }

    //离开房间部分
    public void ShowLeavePart()
    {
        // HideAll is not called, so the leave dialog appears over the current panel.
        leavePart.SetActive(true);
        glass.SetActive(true);
    }

    public void OnQiutBtn(GameObject quiteBtn)
    {
        Singleton<SendPacket>.Instance.TEAM_BATTLE_ENTER_LOBBY();
    }

    public void OnLeaveYesBtn(GameObject leaveBtn)
    {

        Singleton<SendPacket>.Instance.TEAM_BATTLE_EXIT();
    }

    public void OnLeaveNoBtn(GameObject leaveBtn)
    {
        // Cancelling closes only the dialog and the glass.
        leavePart.SetActive(false);
        glass.SetActive(false);
    }

    //隐藏所有的部分
    public void HideAll()
    {
        wenhaoPart.gameObject.SetActive(false);

        datiPart.gameObject.SetActive(false);

        boxPart.gameObject.SetActive(false);

        bossPart.gameObject.SetActive(false);

        glass.SetActive(false);
        quitePart.SetActive(false);

        leavePart.SetActive(false);
    }

    public void OnGlass(GameObject glass)
    {
        // Checks panels in a fixed order and closes at most one per click. The answer panel closes
        // only when canHide is set, the wenhao panel always, and the boxes only after the close
        // button has appeared following a reward. The boss and quit panels ignore the click.
        if (datiPart.gameObject.activeSelf == true)
        {
            //关闭答题界面
            if (datiPart.canHide == true)
            {
                // The parameter is the clicked glass object itself.
                glass.SetActive(false);
                datiPart.HidePart();
            }

        }
        else if (wenhaoPart.gameObject.activeSelf == true)
        {
            //WenhaoPart
            glass.SetActive(false);

            wenhaoPart.gameObject.SetActive(false);

            wenhaoPart.HideWenhao();

        }
        else if (boxPart.gameObject.activeSelf == true)
        {
            if (boxPart.closeBtn.activeSelf == true)
            {
                boxPart.gameObject.SetActive(false);

                boxPart.closeBtn.SetActive(false);

                // Does the same as TeamBattleBox.OnCloseBtn, resetting every box so it is closed
                // and clickable next time.
                foreach (TeamBattleBoxPrefab a in boxPart.boxList)
                {
                    a.ReSetBox();
                }

                glass.SetActive(false);
            }

           

        }
    }
}
