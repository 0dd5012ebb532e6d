/*
 * One board cell in the team-battle map, showing the event image for its seat and playing a
 * looping overlay animation while a player stands on it. SetInfo picks the sprite from the event
 * data and the boss type. InitAnima prepares the overlay for the event kind but leaves it hidden.
 * ChangePlayer counts standing players and starts or stops the animation. The Timer coroutine
 * drives the animation by cycling a frame index through 1, 2 and 3 every 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class TeamBattleCell : MonoBehaviour
{
    public UISprite cellSprite;

    TeamBattleEventPro teamBattleEventPro;

    //存储键值 = coord tSeatId
    public int seatKey;
    
    //格子的动作
    public UISprite sprite;

    /// <summary>
    /// Current animation frame, from 1 to 3. ShowAnima sets it to 3 so the first Timer tick wraps
    /// to 1.
    /// </summary>
    int dex;

    /// <summary>
    /// Keeps the Timer coroutine restarting. StopAnima clears it, and the loop ends after the
    /// pending tick.
    /// </summary>
    bool canPlay = false;

    //当前有几个队员在这个格子里面
    int currentPlayer =0;

    // Use this for initialization
    void Start()
    {

    }


    public void InitInfo(Vector3 pos,int depth)
    {
        this.transform.localPosition = pos;
        cellSprite.depth = depth;
    }
    public void SetInfo(TeamBattleEventPro teamBattleEventPro)
    {
        this.teamBattleEventPro = teamBattleEventPro;

        TeamBattleBossPro bossPro =  Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamBattleBossPro;

        //前缀
        string prefix = bossPro.tType == 1 ? "pt_" : "mw_";

        cellSprite.spriteName = prefix + teamBattleEventPro.tImg;

        this.gameObject.SetActive(true);

        InitAnima();



    }

    //初始化动画
    private void InitAnima()
    {

        // Draws the overlay above the cell, except in the box case, which sits just one layer
        // above the cell sprite.
        sprite.depth = 60;

        switch (teamBattleEventPro.tImg)
        {
            case "zhandou":
                
                sprite.spriteName = "hit1";
                sprite.transform.localPosition = Vector3.zero;
                sprite.width =146;
                sprite.height = 112;
                break;
            case "baoxiang":
                sprite.spriteName = "smallBox";
                sprite.transform.localPosition = new Vector3(0,50,0);
                sprite.width =126;
                sprite.height = 172;
                sprite.depth = cellSprite.depth + 1;
                break;
            case "suiji":
                sprite.spriteName = "wenhao";
                sprite.width =34;
                sprite.height = 46;
                break;
            default:
                
                break;

        }


        // Prepared but hidden until a player stops here.
        sprite.gameObject.SetActive(false);
    }

    //开始动画
    private void ShowAnima()
    {
        dex = 3;
        canPlay = true;
        // Only these three event kinds animate; other cells leave the overlay hidden.
        if (teamBattleEventPro.tImg == "zhandou" || teamBattleEventPro.tImg == "baoxiang" || teamBattleEventPro.tImg == "suiji")
        {
          sprite.gameObject.SetActive(true);
          StartCoroutine(Timer());
        }




    

    }


    //改变人物时候进行判断是否有人踩到格子上
    public void ChangePlayer()
    {
        Dictionary<int, TeamBattlePlayer> playerList = TeamBattleGame.instance.teamBattleGameMap.playerPrefabDic;
        List<TeamBattleEventPro> list = Singleton<UserDataManager>.Instance.mTeamBattleDataManager.mTeamBattleEventProList;
        
        int count = 0;
        foreach (TeamBattlePlayer player in playerList.Values)
        {
            // A player counts only when stopped on its seat, on the same layer as the local
            // player, active, and on the event whose seat id matches this cell's key. currentSeat
            // indexes the event list.
            if (player.StopSeat == player.currentSeat && player.flood == Singleton<UserDataManager>.Instance.mTeamBattleDataManager.GetSelfTeamRoomSeat().tInLayer && player.gameObject.activeSelf == true && list[player.currentSeat].tSeatId == seatKey)
            {
                count ++;
            }
        }

        // The animation starts when the first player arrives and stops when the last one leaves.
        // The overlay's active state prevents a second start while it is already playing.
        if (count >0 && this.sprite.gameObject.activeSelf == false)
        {
            ShowAnima();
        }
        else if (count ==0 && this.sprite.gameObject.activeSelf == true)
        {
            StopAnima();
        }

    }
    //停止动画
    private void StopAnima()
    {
        canPlay = false;
        sprite.gameObject.SetActive(false);
    }

    private IEnumerator Timer()
    {
        yield return new WaitForSeconds(0.2f);

        // Frames run 1, 2, 3, 1 and so on, so a full cycle takes 0.6 seconds.
        if (dex == 3)
        {
            dex = 1;
        }
        else
        {
            dex ++;
        }
        
        switch (teamBattleEventPro.tImg)
        {
            case "zhandou":
                AnimaAttack();
                break;
            case "suiji":
                AnimaRandom();
                break;
            case "baoxiang":
                AnimaBox();
                break;
            default:
                // Unknown event kinds hide the overlay, and the loop keeps running while canPlay
                // is set.
                sprite.gameObject.SetActive(false);
                break;
        }

        if (canPlay)
        {
            StartCoroutine(Timer());
        }


    }


    private void  AnimaAttack()
    {
       
        switch (dex)
        {
            case 1:
                sprite.spriteName = "hit1";
                break;
            case 2:
                sprite.spriteName = "hit2";
                break;
            case 3:
                sprite.spriteName = "hit3";
                break;
        }
     
    }

    private void AnimaRandom()
    {
        // Swings the question mark from tilted left, to upright at the top, to tilted right.
        switch (dex)
        {
            case 1:
                sprite.transform.localPosition = new Vector3(-50,64,0);
                sprite.transform.localRotation = Quaternion.Euler(new Vector3(0,0,45));
                break;
            case 2:
                sprite.transform.localPosition = new Vector3(0,80,0);
                sprite.transform.localRotation = Quaternion.Euler(new Vector3(0,0,0));
                break;
            case 3:
                sprite.transform.localPosition = new Vector3(50,64,0);
                sprite.transform.localRotation = Quaternion.Euler(new Vector3(0,0,-45));
                break;
        }
    }

    Vector3 boxOpenPos = new Vector3(0, 50, 0);
    private void AnimaBox()
    {
        // Frame 1 shows the closed big box at the origin. Frames 2 and 3 hold the open small box
        // raised by boxOpenPos, so it stays open twice as long.
        switch (dex)
        {
            case 1:
                sprite.width =96;
                sprite.height = 72;
                sprite.transform.localPosition = Vector3.zero;
                sprite.spriteName = "bigBox";
                break;
            case 2:
                sprite.width =126;
                sprite.height = 172;
                sprite.transform.localPosition = boxOpenPos;
                sprite.spriteName = "smallBox";
                break;
            case 3:
                sprite.width =126;
                sprite.height = 172;
                sprite.transform.localPosition =boxOpenPos;
                sprite.spriteName = "smallBox";
                break;
        }
    }

}
