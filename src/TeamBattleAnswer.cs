/*
 * Shows the current team-battle question with three answer buttons, sends the chosen answer number
 * to the server, and then shows a right-or-wrong tip and closes itself. SetAnswerPart fills the
 * labels from the team-battle data. A Select method marks its tick and locks all three buttons.
 * AnswerReward then sets canHide and starts a five-second countdown that ends in HidePart. canHide
 * is shared with the event panel's glass click, which can close this panel early only after
 * AnswerReward has run.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamBattleAnswer : MonoBehaviour {

    public UILabel topicLabel;

    public UIButton answer1;
    public UIButton answer2;
    public UIButton answer3;

    public UILabel answerLabel1;
    public UILabel answerLabel2;
    public UILabel answerLabel3;

    public UISprite answergou1;
    public UISprite answergou2;
    public UISprite answergou3;

    /// <summary>
    /// Stays false while the player can still answer. HidePart does nothing until AnswerReward sets
    /// it, and HidePart clears it again.
    /// </summary>
    public bool canHide = false;


    //设置答题部分信息
    public void SetAnswerPart()
    {
        Question tmp = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mQuestion;
        topicLabel.text = tmp.tQuestion;
        
        // The question must carry at least three answers; entries 0 to 2 map to buttons 1 to 3.
        answerLabel1.text = tmp.tAnswer[0];
        answerLabel2.text = tmp.tAnswer[1];
        answerLabel3.text = tmp.tAnswer[2];

        this.gameObject.SetActive(true);
    }

    //关闭答题部分
    public void HidePart()
    {
        if (canHide == true)
        {
            canHide =false;
            // Restores the unanswered state, with ticks hidden and buttons enabled, so the next
            // SetAnswerPart starts clean.
            answergou1.gameObject.SetActive(false);
            answergou2.gameObject.SetActive(false);
            answergou3.gameObject.SetActive(false);
            answer1.enabled = true;
            answer2.enabled = true;
            answer3.enabled = true;

            this.gameObject.SetActive(false);
        }
    }

    //答案选项 1
    public void SelectAnswer1()
    {
        answergou1.gameObject.SetActive(true);
        // The server receives the 1-based choice number, matching the button.
        Singleton<SendPacket>.Instance.TEAM_BATTLE_ANSWER(1);
        ButEnabled();
    }

     //答案选项 2
    public void SelectAnswer2()
    {
        answergou2.gameObject.SetActive(true);
        Singleton<SendPacket>.Instance.TEAM_BATTLE_ANSWER(2);
        ButEnabled();
    }

     //答案选项 3
    public void SelectAnswer3()
    {
        answergou3.gameObject.SetActive(true);
        Singleton<SendPacket>.Instance.TEAM_BATTLE_ANSWER(3);
        ButEnabled();
    }

    private void ButEnabled()
    {
        // Disabling the UIButton components stops a second answer from being sent.
        answer1.enabled = false;
        answer2.enabled = false;
        answer3.enabled = false;
    }

    //答对给予奖励
    public void AnswerReward()
    {
        canHide = true;
        string message = string.Empty;
        if (Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mIsAnswerRight == true)
        {
            AudioManager.Instance.PlayAudio(1000);
            int count = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mGemEffectProList.Count;
            // The reward text uses the description of the last gem effect in the list.
            string desc = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mGemEffectProList[count -1].GetDesc();
            message = string.Format(LabelDescManager.GetStr("TeamBattleAnswer_AnswerReward_yes"), desc);
        }
        else
        {
            message = string.Format(LabelDescManager.GetStr("TeamBattleAnswer_AnswerReward_no"));
        }

        GlobalModule.Instance.ShowTextTips(message);

        // Starting from 0, CloseTime closes the panel after five one-second waits.
        StartCoroutine(CloseTime(0));

    }

    private IEnumerator CloseTime(int num)
    {
        yield return new WaitForSeconds(1);
        // Each pass waits one second and restarts itself with num+1. Calls with 0, 1, 2, 3 and 4
        // give five seconds in total before the glass is hidden and HidePart runs. HidePart does
        // nothing if a glass click already closed the panel.
        if (num != 4)
        {
            num ++;
            StartCoroutine(CloseTime(num));
        }
        else
        {
            TeamBattleGame.instance.teamBattleEvent.glass.SetActive(false);
            HidePart();    
        }
        
    }
}
