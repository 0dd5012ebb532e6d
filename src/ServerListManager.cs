/*
 * Drives the server selection popup. Init splits all servers into pages of limitNum and adds one
 * group button per page. When the player has a recent-login list, it also adds a group at index 0,
 * and it fills serversGrid with a reused pool of ServerInfo buttons. ProcessSelectedServerList
 * switches the shown list for a group index. Clicking a server copies its connection and table
 * data into the login state, saves some of it to PlayerPrefs and closes the popup. A coroutine
 * refreshes the next-server opening time label every second.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ServerListManager : MonoBehaviour {
    public GameObject ServerListPop;
    List<ServerData> theLastNewServer = new List<ServerData>();
    public GameObject ServerBtn;
    public GameObject lastServerBtn;
    public GameObject classListBtn;
    public UIGrid classListGrid;
    public UIGrid serversGrid;
    List<ServerInfo> selectedServerObjList = new List<ServerInfo>();
    public UILabel areaLab;
    public UILabel serverTimeLabel;
    List<ClassListBtnScript> serverListGrouping = new List<ClassListBtnScript>();
    public UIScrollBar serverScrollBar;
    /// <summary>
    /// Servers per page: page n covers indexes (n-1)*10 through n*10-1 of allServerList.
    /// </summary>
    int limitNum =10;
    public ServerListManager instance;
    public GameObject LastLoadingServerObj;
    List<ServerData> lastLoginServerList;
    List<ServerData> allServerList;
    ClassListBtnScript lastLogin;
	void Start () {
    }
    /// <summary>
    /// Ensures the recent-login group button is created only once, so repeated Init calls reuse the
    /// same button.
    /// </summary>
    int isLoad = 0;
    /// <summary>
    /// num is the page count; min and max are the allServerList index range currently shown, with
    /// max exclusive.
    /// </summary>
    int num, min, max;
    public void Init()
    {
        instance = this;
        lastLoginServerList = UserDataManager.Instance.recommendServerManager.GetLastLoginServerList();
        allServerList =UserDataManager.Instance.recommendServerManager.GetAllServerListList();
        AllServerListBetween(allServerList);
        classListGrid.repositionNow = true;

        // Stopping the coroutine by name first keeps repeated Init calls from running two
        // countdown loops.
        StopCoroutine("ServerOpenTimeCount");
        StartCoroutine("ServerOpenTimeCount");
    }

    IEnumerator ServerOpenTimeCount()
    {
        // Seconds until the next server opens; this is negative once it has opened.
        int openTime = UserDataManager.Instance.recommendServerManager.tNextOpenZoneTime - TimeManager.GetEpochSyn();
        bool isNeedShow = UserDataManager.Instance.recommendServerManager.tIsNeedShowNextServerOpenTime;
        if (!isNeedShow)
        {
            serverTimeLabel.gameObject.SetActive(false);
            yield break;
        }
        else
        {
            serverTimeLabel.gameObject.SetActive(true);
        }
        string timeStr = string.Empty;
        // After opening, the label shows elapsed time in the after format; before opening, it
        // shows remaining time in the before format. For example, 3600 seconds left is passed as
        // 3600 with "HH:mm:ss".
        if (openTime < 0)
        {
            timeStr = TimeManager.GetTimeString(-openTime, "HH:mm:ss");
            serverTimeLabel.text = string.Format(UserDataManager.Instance.recommendServerManager.tAfterOpenZoneFormat, timeStr);
        }
        else
        {
            timeStr = TimeManager.GetTimeString(openTime, "HH:mm:ss");
            serverTimeLabel.text = string.Format(UserDataManager.Instance.recommendServerManager.tBeforeOpenZoneFormat, timeStr);
        }
        
        // Instead of looping, the coroutine restarts itself after a second. Both settings are
        // therefore re-read on every tick, and a false flag ends the cycle by hiding the label.
        yield return new WaitForSeconds(1);
        if (isNeedShow)
        {
            StopCoroutine("ServerOpenTimeCount");
            StartCoroutine("ServerOpenTimeCount");
        }
    }
    void InstantiateList(int num, int min, int max)
    {
        InstantiateList(num, min, max, false);
    }

    void InstantiateList(int num, int min, int max, bool showEnd)
    {
        if (selectedServerObjList == null)
        {
            selectedServerObjList = new List<ServerInfo>(); 
        }
        for (int i = min; i < max; i++)
        {
            // Maps a global index to a pool slot. With num 3, min 20 and max 25, i from 20 to 24
            // gives j from 0 to 4; this holds only when min equals (num-1)*limitNum.
            int j = i - (num - 1) * limitNum;
           
            if (j < selectedServerObjList.Count)
            {
                selectedServerObjList[j].gameObject.SetActive(true);
                // Names count down from max-min to 1. In the 25-server example, index 20 becomes
                // "0005" and index 24 becomes "0001".
                selectedServerObjList[j].name = (max - i).ToString("0000");
                selectedServerObjList[j].Init(allServerList[i]);
                
            }
            else
            {
                // A new slot is cloned from ServerBtn only when the pool is shorter than the page.
                GameObject serverBtnObj = Instantiate(ServerBtn) as GameObject;
                serverBtnObj.transform.parent = serversGrid.transform;
                serverBtnObj.transform.localScale = Vector3.one;
                serverBtnObj.name =( max - i).ToString("0000");
                ServerInfo serverInfo = serverBtnObj.GetComponent<ServerInfo>();
                serverInfo.Init(allServerList[i]);
                selectedServerObjList.Add(serverInfo);
                UIEventListener.Get(serverBtnObj).onClick = SetServerInfo;
            }
        }
        // Hides the pool slots past this page's length; for example, slots 5 to 9 after a page of
        // 10 shrinks to 5.
        for (int i = max - min; i < selectedServerObjList.Count; i++)
        {
            selectedServerObjList[i].gameObject.SetActive(false);
            selectedServerObjList[i].name = "ServerBtn";
        }
        serversGrid.repositionNow = true;
        UIScrollView scrollView = serversGrid.GetComponentInParent<UIScrollView>();
        // With more than 8 entries and showEnd set, the scroll position is left as is. Otherwise
        // the view and scrollbars reset to the start.
        if (max - min > 8 && showEnd)
        {
        }
        else 
        {
            scrollView.ResetPosition();
            scrollView.UpdateScrollbars();
        }
    }
    IEnumerator ShowEnd()
    {
        // After two frames, springs the panel down by one grid cell height.
        yield return null;
        yield return null;
        SpringPanel.Begin(serversGrid.transform.parent.gameObject, new Vector3(0, serversGrid.cellHeight, 0), 7);
    }
    void InstantiateLastLoginList(List<ServerData> serverDataList)
    {
        // Uses the same slot reuse as InstantiateList, but entry i of the list always goes into
        // slot i.
        for (int i = 0; i < serverDataList.Count; i++)
        {
            if (selectedServerObjList != null && i < selectedServerObjList.Count)
            {
                selectedServerObjList[i].gameObject.SetActive(true);
                selectedServerObjList[i].name = (serverDataList.Count - i).ToString("0000");
                selectedServerObjList[i].Init(serverDataList[i]);
            }
            else
            {
                GameObject serverBtnObj = Instantiate(ServerBtn) as GameObject;
                serverBtnObj.transform.parent = serversGrid.transform;
                serverBtnObj.transform.localScale = Vector3.one;
                serverBtnObj.name = i.ToString("0000");
                ServerInfo serverInfo = serverBtnObj.GetComponent<ServerInfo>();
                serverInfo.Init(serverDataList[i]);
                selectedServerObjList.Add(serverInfo);
                UIEventListener.Get(serverBtnObj).onClick = SetServerInfo;
            }
        }
        for (int i = serverDataList.Count; i < selectedServerObjList.Count; i++)
        {
            selectedServerObjList[i].gameObject.SetActive(false);
            selectedServerObjList[i].name = "ServerBtn";
        }
        serversGrid.repositionNow = true;
        UIScrollView scrollView = serversGrid.GetComponentInParent<UIScrollView>();
        scrollView.ResetPosition();
    }
    void AllServerListBetween(List<ServerData> serverDataList)
    {
        // Ceiling division: 25 servers gives 24/10+1 = 3 pages and 10 gives 1. An empty list still
        // gives 1, because -1/10 truncates to 0.
        num = (serverDataList.Count - 1) / limitNum + 1;
        int listBuildNum = num;
        ClassListBtnScript classListBtnObj=null;

		// For international version.
		bool UseInternationName = GlobalModule.Instance.mLanguageControlManager.mLanguageEnumCur == LanguageEnum.LanguageEnumEnglishSanguo;

        for (int i = 0; i < num; i++)
        {
			// For i = 1, the label shows 11 and 20 around the localized suffix. When the language
			// is LanguageEnumEnglishSanguo it reads S11--S20 instead. The upper end is not clamped
			// to the server count.
			string areaName = ((i + 1) * limitNum - limitNum + 1) + LabelDescManager.GetStr("ServerListManager_AllServerListBetween_name") + "--" + ((i + 1) * limitNum) + LabelDescManager.GetStr("ServerListManager_AllServerListBetween_name");
			// For international version international name is string.
			if(UseInternationName)
			{
				areaName = "S"+((i + 1) * limitNum - limitNum + 1) + "--S" + ((i + 1) * limitNum);
			}

            if (i < serverListGrouping.Count)
            {
                serverListGrouping[i].gameObject.SetActive(true);
                serverListGrouping[i].Init(i+1, areaName, this);
            }
            else
            {
                GameObject classListBtnGo = NGUITools.AddChild(classListGrid.gameObject, classListBtn);
                // Group names count down from num, so 3 pages produce 0003Server, 0002Server and
                // 0001Server in that order.
                classListBtnGo.name = listBuildNum.ToString("0000") + "Server";
                ClassListBtnScript script = classListBtnGo.GetComponent<ClassListBtnScript>();
                serverListGrouping.Add(script);
                script.Init(i + 1, areaName, this);
            }
            listBuildNum--;
            // After the loop this holds the last page's button, which is selected below when there
            // is no recent-login list.
            classListBtnObj = serverListGrouping[i];
        }
        for (int i = num; i < serverListGrouping.Count; i++)
        {
            serverListGrouping[i].gameObject.SetActive(false);
        }

        LastLoadingServerObj.SetActive(true);
        if (lastLoginServerList.Count == 0)
        {
            // 如果没有上次登录的区
            min = num * limitNum -limitNum;
            max = num * limitNum > allServerList.Count ? allServerList.Count : num * limitNum;
            areaLab.text = string.Format(LabelDescManager.GetStr("ServerListManager_AllServerListBetween_lastLoginServerList_areaLab"), (num * limitNum - limitNum + 1).ToString(), (num * limitNum).ToString());
            // The quick-pick button shows the last entry of allServerList here; in the other
            // branch it shows the first recent server.
            lastServerBtn.GetComponent<ServerInfo>().Init(allServerList[allServerList.Count - 1]);
            UIEventListener.Get(lastServerBtn).onClick = SetServerInfo;
            classListBtnObj.GetComponent<UIToggle>().value = true;
            InstantiateList(num, min, max, true);
            // 最近登录区隐藏
            if (lastLogin != null)
            {
                lastLogin.gameObject.SetActive(false);
            }
        }
        else
        {
            GameObject recomObj=null;
            string recomName = LabelDescManager.GetStr("ServerListManager_AllServerListBetween_recomName");
            lastServerBtn.GetComponent<ServerInfo>().Init(lastLoginServerList[0]);
            UIEventListener.Get(lastServerBtn).onClick = SetServerInfo;
            InstantiateLastLoginList(lastLoginServerList);     
            areaLab.text = LabelDescManager.GetStr("ServerListManager_AllServerListBetween_lastLoginServerList_recomObj_areaLab");

            // The recent group is created once, named 0000Server, and initialised with index 0 on
            // every pass.
            if (isLoad == 0)
            {
                isLoad =1;
                recomObj = NGUITools.AddChild(classListGrid.gameObject, classListBtn);
                recomObj.name = "0000Server";
                ClassListBtnScript script = recomObj.GetComponent<ClassListBtnScript>();
                lastLogin = script;
            }
            lastLogin.Init(0, recomName, this);
            lastLogin.gameObject.SetActive(true);
            lastLogin.GetComponent<UIToggle>().value = true;
        }
        classListGrid.repositionNow = true;
        classListGrid.GetComponentInParent<UIScrollView>().ResetPosition();
    }
    public void ProcessSelectedServerList(int dex)
    {
        // dex is the index given to a group button's Init: 1 to num for pages, and 0 for the
        // recent-login group.
        if (dex != 0)
        {
            int j = (dex * limitNum) > allServerList.Count ? allServerList.Count : (dex * limitNum);
            min = (dex * limitNum - limitNum);
            // With 25 servers, dex 2 gives min 10 and max 20, and dex 3 gives 20 and 25.
            int max = (dex * limitNum) > allServerList.Count ? allServerList.Count : (dex * limitNum);
            areaLab.text = string.Format(LabelDescManager.GetStr("ServerListManager_AllServerListBetween_lastLoginServerList_areaLab"), (dex * limitNum - limitNum + 1).ToString(), (dex * limitNum).ToString());
            InstantiateList(dex, min, max);
        }
        else
        {
            if (lastLoginServerList.Count == 0)
            {
                // Without a recent-login list, group 0 passes just the last server's index range.
                InstantiateList(dex, allServerList.Count-1, allServerList.Count);
            }
            else
            {
                InstantiateLastLoginList(lastLoginServerList);
            }
            areaLab.text = LabelDescManager.GetStr("ServerListManager_AllServerListBetween_lastLoginServerList_recomObj_areaLab");
        }
    }
	// Set server info and close the server list.
    private void SetServerInfo(GameObject sender)
    {
        // The clicked object must carry a ServerInfo; its data sets the login connection and the
        // table download fields.
        ServerData data = sender.GetComponent<ServerInfo>().data;
        LoginManager.Instance.serverIp = data.tIp;
        LoginManager.Instance.serverPort = data.tPort;
        LoginManager.Instance.serverId = data.tId;
        UserDataManager.Instance.recommendServerManager.tServerStatusStr = data.tServerStatusStr;
        UserDataManager.Instance.recommendServerManager.tTableUrl = data.tTableUrl;
        UserDataManager.Instance.recommendServerManager.tTableVersionId = data.tTableVersionId;
        UserDataManager.Instance.recommendServerManager.tServerVersionId = data.tServerVersionId;
        UserDataManager.Instance.recommendServerManager.tNewTableUrl = data.tNewTableUrl;
        // The id, address and port persist in PlayerPrefs under these keys.
        PlayerPrefs.SetInt("serverId",data.tId);
        PlayerPrefs.SetString("lastServerIpAddr", data.tIp);
        PlayerPrefs.SetInt("lastServerPort",data.tPort);
        LoginManager.Instance.serverNameLabel.text = data.tName;
        // The status string doubles as the sprite name, for example "xin".
        LoginManager.Instance.serverStateSprite.spriteName = data.tServerStatusStr;
        ServerListPop.SetActive(false);
    }
}
