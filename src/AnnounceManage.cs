/*
 * Fills a popup with one item per downloaded announcement and layers its panels. On closing, it
 * may open the VIP sign-in panel, at most once while the static flag stays set.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnnounceManage : MonoBehaviour {

    public GameObject prefab;
    public GameObject grid;
    public GameObject CloseBtn;
    //VIP表可能公告后面弹某些提示
    static bool haveOpen = false;
	// Use this for initialization
	void Start () {
        Init();
        UIEventListener.Get(CloseBtn).onClick = Close;
        UIPanel pnl=this.GetComponent<UIPanel>();
        // Taking the next unused depth puts this popup above panels already open; the grid's panel
        // goes one higher so items draw over it.
        pnl.depth = UIPanel.nextUnusedDepth;
        NGUITools.FindInParents<UIPanel>(grid).depth = pnl.depth + 1;
	}
    void Close(GameObject go)
    {

        PopViewManager.CloseSecondPopPanel(this.gameObject);
        //是否有VIP功能打开，且该玩家VIP等级满足开放效果
        if (Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.IntBaseProEnumVIPSignIsOpen) == 1 && Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_VIP_LV) > 0 && Singleton<UserDataManager>.Instance.mSignInDataManager.GetVipWaitOpenNum() > 0 && !haveOpen)
        {
            // Only reached when VIP sign-in is enabled, VIP level is above 0, a VIP reward is
            // waiting, and the panel has not yet opened.
            GameObject mobj = PopViewManager.CreatePopPanel(PopViewEnum.Lobby_RegisterPanel);
            mobj.GetComponent<RegisterManager>().initState = RegisterManager.RegistState.Vip;
            haveOpen = true;
        }
    }
    void Init()
    {
        Dictionary<int, AnnouncementPro> dic = Singleton<UserDataManager>.Instance.downLoadDataManager.mAnnouncementProDic;
        foreach (KeyValuePair<int, AnnouncementPro> pair in dic)
        {
            GameObject item = NGUITools.AddChild(grid, prefab);
            // The ID is zero-padded to seven digits, so tId 42 gives the name "0000042".
            item.name = pair.Value.tId.ToString("0000000");
            AnnouncePrefab announce = item.GetComponent<AnnouncePrefab>();
            announce.Init(pair.Value);
        }
        
    }

}
