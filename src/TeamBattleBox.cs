/*
 * Builds four clickable treasure boxes. A click locks every box and asks the server for a
 * lucky-box reward. ShowReward then opens the clicked box and reveals the close button, which
 * resets all boxes.
 */
using UnityEngine;
using System.Collections.Generic;
public class TeamBattleBox : MonoBehaviour {
    public UIGrid uiGrid;

    public GameObject boxPrefab;

    public GameObject closeBtn;

    public List<TeamBattleBoxPrefab> boxList;

    /// <summary>
    /// The box last clicked. ShowReward opens it, so ShowReward must follow an OnBoxBtn call.
    /// </summary>
    TeamBattleBoxPrefab currentBox;
	// Use this for initialization
	void Start () {

        InitBox();

        UIEventListener.Get(closeBtn).onClick = OnCloseBtn;

        // Runs after InitBox, so the four created boxes get the click handler too.
        foreach (TeamBattleBoxPrefab a in boxList)
        {
             UIEventListener.Get(a.gameObject).onClick = OnBoxBtn;
        }
	}

    //初始化宝箱
    private void InitBox()
    {
        for (int i = 0 ;i < 4; i++)
        {
           TeamBattleBoxPrefab a = NGUITools.AddChild(uiGrid.gameObject,boxPrefab).GetComponent<TeamBattleBoxPrefab>();
            boxList.Add(a);           
        }
        closeBtn.SetActive(false);
    }



    public void OnCloseBtn(GameObject closeBtn)
    {
        // The parameter hides the field of the same name. It is the clicked button, and it is
        // hidden again here.
        closeBtn.SetActive(false);

        foreach(TeamBattleBoxPrefab box in boxList)
        {
            box.ReSetBox();
        }

        TeamBattleGame.instance.teamBattleEvent.glass.SetActive(false);
        this.gameObject.SetActive(false);
    }


    public void OnBoxBtn(GameObject boxBtn)
    {
        currentBox = boxBtn.GetComponent<TeamBattleBoxPrefab>();

        foreach (TeamBattleBoxPrefab a in boxList)
        {
             // Disabling every collider blocks another pick until ReSetBox turns them back on.
             a.gameObject.collider.enabled = false;
        }

        //向服务端发送请求
        Singleton<SendPacket>.Instance.TEAM_BATTLE_FINISH_LUCKY_BOX();
 
    }
    //展示奖励
    public void ShowReward()
    {

        currentBox.ShowReward();
        closeBtn.SetActive(true);
    }



}
