/*
 * Runs the lobby tutorial. Create queues the sorted GuidePro rows for the saved guide id, or for
 * the trigger guide when that id is 0. PlayQueue takes the next row, and FindGameObject then looks
 * up its target by tag, retrying for a while. ShowLead reparents this object onto the target and
 * shows a hand and a speech bubble. Clicking the target moves this object back under PopViewParent
 * and advances. An empty queue reports the lobby guide finished, then hides this object or queues
 * the next guide's rows. The skip button clears the guide and destroys this object.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
public class NoviceLead : MonoBehaviour {
    public GameObject hand;
    /// <summary>
    /// Set in Awake only when empty; cleared on destroy, on skip and when a target is never found.
    /// </summary>
    public static NoviceLead instance;
    public GameObject Left;
    public GameObject Right;
    public UILabel laber1;
    public UILabel laber2;
    public TweenPosition handMove;
    public GameObject cd;
    public GameObject cd2;
    public UIPlayTween tween;
    public GameObject colider;
    public GameObject HandGb;
    public GameObject overBtn;
    public TweenAlpha tweenAlpha;

    public UIPanel mPanel;

    private Queue<GuidePro> leadQueue = new Queue<GuidePro>();
    /// <summary>
    /// True only until the first row after Create has played; that row closes all popups unless its
    /// target tag is "Gate".
    /// </summary>
    private bool isFirst;
    /// <summary>
    /// Send type of the last played row, checked once the queue runs empty.
    /// </summary>
    private GuideSendTypeEnum guideType;
    /// <summary>
    /// The current row; ShowLead reads its mValue and mValueStr.
    /// </summary>
    private GuidePro guidePro;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        // Both speech bubbles stay hidden until ShowLead picks a side.
        Left.SetActive(false);
        Right.SetActive(false);
        mPanel = GetComponent<UIPanel>();
    }

    void OnDestroy()
    {
        instance = null;
    }
    // Use this for initialization
    void Start()
    {
        UIEventListener.Get(cd).onClick = ColiderClick;
        UIEventListener.Get(overBtn).onClick = GetOver;
        Create();

    }
    // 跳过
    void GetOver(GameObject go)
    {
        Singleton<UserDataManager>.Instance.mGuideDataManager.GuideClear();
        instance = null;
        Destroy(gameObject);
    }
    //创建引导
    public void Create()
    {
        // A nonzero saved guide id takes priority; otherwise the trigger guide is played.
        if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum != 0)
        {
            leadQueue = FindList(Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum);
        }
        else
        {
            leadQueue = FindList(Singleton<UserDataManager>.Instance.mGuideDataManager.mTriggerGuideEnum);
        }
        isFirst = true;
        PlayQueue();
    }
    /// <summary>
    /// 当点击手所在的物体   则关闭此colider的使用
    /// </summary>
    /// <param name="go"></param>
    private void ColiderClick(GameObject go)
    {

        // The mask doubles as a "next" button: tapping it hides the mask and advances.
        cd.gameObject.SetActive(false);
        PlayQueue();
    }
    /// <summary>
    /// 播放下一条guide
    /// </summary>
    public void PlayQueue()
    {
        GuidePro pro = null;
        if (leadQueue.Count != 0)
        {
            pro = leadQueue.Dequeue();
            guidePro = pro;
        }
        if (pro != null && isFirst)
        {
            if (pro.tGameObject != "Gate")
            {
                PopViewManager.Instance.CloseAllPop();
            }
            isFirst = false;
        }
        if (pro != null)
        {
            // Each row gets a fresh retry budget for finding its target.
            ErrorCount = 0;
            StartCoroutine(FindGameObject(pro.tGameObject));
            guideType = pro.mGuideSendTypeEnum;
            // mValue[2] == 1 hides the blocking collider and the hand object; any other value
            // shows them.
            if (pro.mValue[0] == 1)     //看有没有主角透明蒙版背景
            {
                cd.gameObject.SetActive(true);
            }
            if (pro.mValue[2] == 1)
            {
                colider.SetActive(false);
                HandGb.SetActive(false);
            }
            else
            {
                colider.SetActive(true);
                HandGb.SetActive(true);
            }

        }
        else
        {
            Debuger.Log("finish");
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_LOBBY);
            if (Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum == 0)
            {
                gameObject.SetActive(false);
            }
            else
            {
                // If the finished step leaves a nonzero guide id, its rows are queued. They start
                // right away only when the last row was a lobby guide; otherwise they wait for a
                // later PlayQueue call.
                leadQueue = FindList(Singleton<UserDataManager>.Instance.mGuideDataManager.mGuideData.mGuildeProIdEnum);
                if (guideType == GuideSendTypeEnum.GUIDE_SEND_TYPE_LOBBY)
                {
                    Debuger.Log("over");
                    PlayQueue();
                }
            }
        }
    }
    int ErrorCount = 0;
    IEnumerator FindGameObject(string tag)
    {
        Debuger.Log("tag= " + tag);
        // The counter is reset per row, so calls 1 to 11 search and call 12 gives up. With a
        // 4-frame wait per miss, that is about 44 frames.
        ErrorCount++;
        if (ErrorCount > 11)
        {
            Debuger.LogError("没有找到指定物体" + tag);
            instance = null;
            Destroy(gameObject);
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideClear();
            yield break;
        }
            GameObject gb = GameObject.FindGameObjectWithTag(tag);
            //如果找不到   则等一会   再去找。
            if (gb == null)
            {
                // After a miss, waits four frames and starts a new coroutine instead of looping in
                // this one.
                yield return null;
                yield return null;
                yield return null;
                yield return null;
                StartCoroutine(FindGameObject(tag));
            }
            else
            {
                // Waits one frame, then checks again, because Unity's == null also catches a
                // target destroyed in the meantime.
                yield return null;
                //显示手指尖头
                if (gb == null)
                {
                    yield return null;
                    StartCoroutine(FindGameObject(tag));
                }
                else
                {
                    ShowLead(gb);
                }
            }
    }
    /// <summary>
    /// 查询引导序列
    /// </summary>
    /// <param name="id"></param>
    private Queue<GuidePro> FindList(GuildeProIdEnum id)
    {
        // FindAll never returns null, so a guide id with no rows yields an empty queue, and
        // PlayQueue goes straight to its finish branch.
        List<GuidePro> list = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList.FindAll(a => a.tId == id);
        if (list == null)
        {
            return new Queue<GuidePro>();
        }
        // Sort uses GuidePro's own ordering.
        list.Sort();
        Queue<GuidePro> queue = new Queue<GuidePro>();
        foreach (GuidePro pro in list)
        {
            queue.Enqueue(pro);
        }
        return queue;
    }
    /// <summary>
    /// 显示新手指引的2dpop
    /// </summary>
    /// <param name="gb"></param>
    private void ShowLead(GameObject gb)
    {
        // Puts the tutorial panel above every panel that currently exists.
        mPanel.depth = UIPanel.nextUnusedDepth + 1;
        // Added with += so the target's own click handler still runs; Click removes this handler
        // again.
        UIEventListener.Get(gb).onClick += Click;
        //父引导如果是Fight 则重新设置初始场景位置
        if (gb.tag == "Fight" || gb.tag == "WareHouse" || gb.tag == "Troop" || gb.tag == "Wine" || gb.tag == "Task" || gb.tag == "Barn"
            || gb.tag == "PKArena" || gb.tag == "Activity")
        {
            // For these lobby building tags, the lobby scrolls to the target before the hand is
            // shown.
            LobbyManager.Instance.JumpToTarget(gb, null);
        }
        if(gb.tag == "Locate")
        {
            DailyBtnScript script = gb.GetComponentInParent<DailyBtnScript>();
            if(script == null)
            {
                Debug.LogError("dailyBtnScript not found");
            } 
            else
            {
                script.JumpToCenter();
            }
        }
        //删除预设中Drag相关组建，以免点击其他界面
        Destroy(gb.GetComponent<UIDragScrollView>());
        Destroy(gb.GetComponent<EquipDropItem>());
        Destroy(gb.GetComponent<DragLayer>());
        Destroy(gb.GetComponent<TroopDropItem>());
        //设置归属父节点
        transform.parent = gb.transform;
        transform.localPosition = Vector3.zero;
        transform.localScale = new Vector3(1, 1, 1);
        transform.localRotation = Quaternion.identity;
        hand.SetActive(true);
        cd2.SetActive(false);

        // mValue[1] == 0 shows mValueStr[0] in a bubble. The listed tags always use the right
        // bubble; otherwise a target with x > 0 gets the left bubble and the rest get the right
        // one.
        if (guidePro.mValue[1] == 0)
        {
            if (gb.tag == "Fight" || gb.tag == "Troop" || gb.tag == "GoldMine" || gb.tag == "Barn")
            {
                Left.SetActive(false);
                laber2.text = guidePro.mValueStr[0];
                Right.SetActive(true);
            }
            else if (gb.transform.position.x > 0)
            {

                Right.SetActive(false);
                laber1.text = guidePro.mValueStr[0];
                Left.SetActive(true);
            }
            else
            {
                Left.SetActive(false);
                laber2.text = guidePro.mValueStr[0];
                Right.SetActive(true);
            }
        }
        else
        {
            Left.SetActive(false);
            Right.SetActive(false);
        }
        float screenY = Camera.main.WorldToScreenPoint(gb.transform.position).y;
        TweenPosition leftPosition = Left.GetComponent<TweenPosition>();
        TweenPosition rightPosition = Right.GetComponent<TweenPosition>();
        // A target in the upper half of the screen gets bubbles at y -54, otherwise at +54. The
        // tween ends are moved too, so playing the tween does not pull the bubble back.
        if (screenY > Screen.height / 2)
        {
            Left.transform.localPosition = new Vector3(Left.transform.localPosition.x, -54f, Left.transform.localPosition.z);
            leftPosition.from = new Vector3(leftPosition.from.x, -54f, leftPosition.from.z);
            leftPosition.to = new Vector3(leftPosition.to.x, -54f, leftPosition.to.z);
            Right.transform.localPosition = new Vector3(Right.transform.localPosition.x, -54f, Right.transform.localPosition.z);
            rightPosition.from = new Vector3(rightPosition.from.x, -54f, rightPosition.from.z);
            rightPosition.to = new Vector3(rightPosition.to.x, -54f, rightPosition.to.z);
        }
        else
        {
            Left.transform.localPosition = new Vector3(Left.transform.localPosition.x, 54f, Left.transform.localPosition.z);
            leftPosition.from = new Vector3(leftPosition.from.x, 54f, leftPosition.from.z);
            leftPosition.to = new Vector3(leftPosition.to.x, 54f, leftPosition.to.z);
            Right.transform.localPosition = new Vector3(Right.transform.localPosition.x, 54f, Right.transform.localPosition.z);
            rightPosition.from = new Vector3(rightPosition.from.x, 54f, rightPosition.from.z);
            rightPosition.to = new Vector3(rightPosition.to.x, 54f, rightPosition.to.z);
        }
        tween.Play(true);
        tweenAlpha.ResetToBeginning();
        tweenAlpha.PlayForward();

    }
    /// <summary>
    /// 当点击了具体的指示物体
    /// </summary>
    /// <param name="go"></param>
    private void Click(GameObject go)
    {
        cd2.gameObject.SetActive(true);
        hand.SetActive(false);
        // Moves back under PopViewParent before advancing, so the next ShowLead starts from a
        // known parent.
        transform.parent = GameObject.FindGameObjectWithTag("PopViewParent").transform;
        PlayQueue();
        // Removing the handler keeps a later click on this target from advancing the guide again.
        UIEventListener.Get(go).onClick -= Click;
        Left.SetActive(false);
        Right.SetActive(false);
    }
    public void ResetHand()
    {
        // The hand ping-pongs between (0,0,0) and (21,-10,0), each leg taking 0.5 seconds.
        handMove.from = new Vector3(0f, 0f, 0f);
        handMove.to = new Vector3(21f, -10f, 0f);

        handMove.style = UITweener.Style.PingPong;
        handMove.duration = 0.5f;
    }
}
