/*
 * Drives the guild application review panel, paging through join requests with two
 * ApplicationListInit pages that leapfrog each other inside a container moved by rootTween. The
 * page marked isCenter is the visible one; paging puts the other page 880 units beside it, fills
 * it with the new page and tweens the container so that page lands at x 0. Agree and DisAgree send
 * the ticked rows of the visible page, and a LEAGUE_AGREE_REQ reply resets the panel to page 1.
 */
using UnityEngine;
using System.Collections.Generic;

public class GuildApplication : MonoBehaviour
{
    public List<ApplicationListInit> lists = new List<ApplicationListInit>();
    public UIButton tongyi;
    public UIButton jujue;
    public GameObject prefab;
    public GameObject back;

    public GameObject moveLeftBtn;
    public GameObject moveRightBtn;
    public GameObject closeBtn;
    public UILabel pageLabel;

    public TweenPosition rootTween;

    private int currentPage;
    private int totalPage;

    /// <summary>
    /// Setting the page through this property also refreshes the "current/total" label, so
    /// totalPage must be set first, as Init does.
    /// </summary>
    int CurrrentPage
    {
        get { return currentPage; }
        set
        {
            currentPage = value;
            pageLabel.text = currentPage + "/" + totalPage;
        }
    }

    float startDuration;

    void Start()
    {
        UIEventListener.Get(back).onClick = Close;
        EventDelegate.Add(tongyi.onClick, Agree);
        EventDelegate.Add(jujue.onClick, DisAgree);
        startDuration = rootTween.duration;
        UIEventListener.Get(moveLeftBtn).onClick += MoveLeft;
        UIEventListener.Get(moveRightBtn).onClick += MoveRight;
        UIEventListener.Get(closeBtn).onClick += Close;
    }

    private void DisAgree()
    {
        List<LeagueReq> list = new List<LeagueReq>();
        ApplicationListInit listInit = lists.Find((o) => { return o.isCenter; });
        if (listInit == null)
        {
            return;
        }
        // GetComponentsInChildren skips inactive objects by default, so rows hidden by
        // ApplicationListInit are not collected.
        ApplicationPrefab[] childPrefabs = listInit.GetComponentsInChildren<ApplicationPrefab>();
        for (int i = 0; i < childPrefabs.Length; i++)
        {
            if (childPrefabs[i].toggle.value)
            {
                list.Add(childPrefabs[i].Req);
            }
        }
        if (list.Count == 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildApplication_AgreeRequestListNoSelectUser"));
            return;
        }
        // Sends flag 0 here and 1 in Agree; unlike Agree, the panel stays open after a rejection.
        Singleton<SendPacket>.Instance.LEAGUE_AGREE_REQ(list, 0);
    }

    private void Agree()
    {
        List<LeagueReq> list = new List<LeagueReq>();
        ApplicationListInit listInit = lists.Find((o) => { return o.isCenter; });
        if (listInit == null)
        {
            return;
        }
        ApplicationPrefab[] childPrefabs = listInit.GetComponentsInChildren<ApplicationPrefab>();
        for (int i = 0; i < childPrefabs.Length; i++)
        {
            if (childPrefabs[i].toggle.value)
            {
                list.Add(childPrefabs[i].Req);
            }
        }
        if (list.Count == 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildApplication_AgreeRequestListNoSelectUser"));
            return;
        }
        Singleton<SendPacket>.Instance.LEAGUE_AGREE_REQ(list, 1);
        this.gameObject.SetActive(false);
    }
      ///初始化1个
    void Init()
    {
        int mCount = Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueReqList.Count;
        // Ceiling division with a floor of one page: 45 requests give 44 / 20 + 1 = 3, and an
        // empty list gives -1 / 20 + 1 = 1 because integer division truncates toward zero.
        totalPage = (Singleton<UserDataManager>.Instance.mLeagueDataManager.mLeagueReqList.Count - 1) / ApplicationListInit.onePageCount + 1;
        CurrrentPage = 1;
        lists[0].Init(1, this);
        lists[0].isCenter = true;
        lists[1].isCenter = false;
        //设置两个的位置
        Vector3 endPos;
        // Page slots start 880 apart and the container goes back to x 0, so after any earlier
        // paging the first page is again the one on screen.
        endPos=lists[0].transform.localPosition;
        endPos.x=0;
        lists[0].transform.localPosition=endPos;
        endPos.x = 880;
        lists[1].transform.localPosition = endPos;
        //设置tween的起始位置--为了保证动画播完后依旧会在第一个，要移动这个容器的坐标至开始的坐标
        Vector3 pos = rootTween.transform.localPosition;
        pos.x = 0;
        rootTween.transform.localPosition = pos;
    }

    void Close(GameObject go)
    {
        this.gameObject.SetActive(false);
    }

    void MoveLeft(GameObject sender)
    {
        if (currentPage == 1)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_FirstPage"));
            return;
        }
        CurrrentPage--;
        ApplicationListInit center = lists.Find((o) => o.isCenter);
        ApplicationListInit waitToCenter = lists.Find((o) => !o.isCenter);
        // The incoming page is placed 880 units left of the visible one before it is filled with
        // the previous page's requests.
        Vector3 isCenterPos = waitToCenter.transform.localPosition;
        isCenterPos.x = center.transform.localPosition.x - 880;
        waitToCenter.transform.localPosition = isCenterPos;
        waitToCenter.Init(currentPage, this);
        Move();
        center.isCenter = false;
        waitToCenter.isCenter = true;
    }

  

    void MoveRight(GameObject sender)
    {
        if (currentPage == totalPage)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("GuildListPageControl_EndPage"));
            return;
        }
        ApplicationListInit center = lists.Find((o) => o.isCenter);
        ApplicationListInit waitToCenter = lists.Find((o) => !o.isCenter);

        // If neither page is marked visible, lists[0] is taken as visible and lists[1] as
        // incoming.
        if (center == null)
        {
            center = lists[0];
            waitToCenter = lists[1];
        }
        CurrrentPage++;
        Vector3 pos = waitToCenter.transform.localPosition;
        pos.x = center.transform.localPosition.x + 880;
        waitToCenter.transform.localPosition = pos;
        waitToCenter.Init(currentPage, this);
        Move();
        center.isCenter = false;
        waitToCenter.isCenter = true;
    }

    ///一个Tween对应移动至一页
    void Move()
    {
        int groupNum = (currentPage - 1);
        // Target x is the negative offset of the current page: page 3 moves the container to
        // -1760, where that page's slot sits at screen x 0.
        int to = -groupNum * 880;
        rootTween.from = rootTween.transform.localPosition;
        rootTween.to.x = to;
        float duration = Mathf.Abs(rootTween.from.x - rootTween.to.x) / 880 * startDuration;
        // Restarts the tween from the container's present position, so a page change during an
        // unfinished tween continues from where it stopped.
        rootTween.ResetToBeginning();
        rootTween.PlayForward();
    }

    void OnEnable()
    {
        // Init runs on every enable, so reopening the panel always shows page 1 with fresh data.
        Init();
        PacketManager.OnReceiveEvent += OnReceive;
    }

    void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
            case Opcodes.LEAGUE_AGREE_REQ:
                Init();
                break;
        }
    }
}
