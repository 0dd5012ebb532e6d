/*
 * Drives battle-tutorial dialogue, click tips and a timed story panel. PlayDialogue and
 * PlayEndDialogue collect the FightDialoguePro rows for a key into a queue. PlayQueue then shows
 * one line per tap on the full-screen collider and calls FightCallBack once the queue is empty.
 * ShowClickTip puts a hand over a target object; tapping the hand forwards the click to the
 * target's HeroFighting and fires TipCallBack once. ShowLaber shows typed story text and closes
 * the panel after a delay computed from the text length.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class LeadHelper : MonoBehaviour {
    /// <summary>
    /// Set in Awake only when empty, and cleared in OnDisable and OnDestroy. Because Awake does not
    /// run again after re-enabling, Instance stays null from then on.
    /// </summary>
    public static LeadHelper Instance;
    /// <summary>
    /// 执行这一步
    /// </summary>
    public List<FightDialoguePro> mFightDialogueProList;
    /// <summary>
    /// 左侧bar 角色
    /// </summary>
    public UITexture LeftHeroPic;
    /// <summary>
    /// 右侧bar 角色
    /// </summary>
    public UITexture RightHeroPic;
    /// <summary>
    /// 上侧的台词
    /// </summary>
    public UILabel LeftLaber;
    /// <summary>
    /// 下侧的台词
    /// </summary>
    public UILabel RightLaber;
    /// <summary>
    /// 上角色name
    /// </summary>
    public UILabel LeftName;
    /// <summary>
    /// 下角色name
    /// </summary>
    public UILabel RightName;
    /// <summary>
    /// 引导全场
    /// </summary>
    public Collider Mycollider;

    public UISprite back;

    private Action<GameObject> CallBack;

    /// <summary>
    /// Assigned with =, so each setting replaces the previous handler. The field is not cleared
    /// after it runs, so the three-argument PlayDialogue reuses whatever was stored last.
    /// </summary>
    public event Action FightCallBack;
    /// <summary>
    /// Fired and then cleared by TipClick. SkipTip leaves it set, so it fires at the next TipClick.
    /// </summary>
    public event Action TipCallBack;


    public GameObject TipBack;
    public GameObject Tiphand;

    /// <summary>
    /// Target of the current tip, set by ShowClickTip and clicked on its behalf by TipClick.
    /// </summary>
    private GameObject ClickGameObject;

    private Queue<FightDialoguePro> queue = new Queue<FightDialoguePro>();

    public GameObject panel;   //面板

    public UILabel story;

    /// <summary>
    /// True only for dialogue 400001; it stops SkipTip from dismissing the tip.
    /// </summary>
    private bool isMandatory;

    public GameObject LeftBar;
    public GameObject RightBar;

    public GameObject closeBtn;

    /// <summary>
    /// Set to 1 or 2 by ShowLaber; a value of 2 makes ClosePanel load the Lobby.
    /// </summary>
    private int mID;

    /// <summary>
    /// True while a tip is showing; ShowClickTip ignores new requests until TipClick or SkipTip
    /// clears it.
    /// </summary>
    private bool judgeClick;

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        panel.SetActive(false);
    }

    void OnDestroy()
    {
        Instance = null;
    }

    void Start()
    {
        // Rows come from the downloaded data at Start, replacing any list set on the component.
        mFightDialogueProList = Singleton<UserDataManager>.Instance.downLoadDataManager.mFightDialogueProList;
        UIEventListener.Get(Mycollider.gameObject).onClick = Click;
        UIEventListener.Get(Tiphand).onClick = TipClick;
        UIEventListener.Get(TipBack).onClick = SkipTip;
        UIEventListener.Get(closeBtn).onClick = ClosePanel;
        // The collider and the tip backdrop stay hidden until a dialogue or tip starts.
        Mycollider.gameObject.SetActive(false);
        TipBack.SetActive(false);
    }

    private void SkipTip(GameObject go)
    {
        // A non-mandatory tip can be dismissed by tapping the backdrop, without clicking the
        // target.
        if (!isMandatory)
        {
            judgeClick = false;
            TipBack.SetActive(false);
        }
    }

    public void TipClick(GameObject go)
    {
        // With no target set, the tap is ignored and the tip stays visible.
        if (ClickGameObject == null)
        {
            return;
        }
        HeroFighting script = ClickGameObject.GetComponent<HeroFighting>();
        if (script != null)
        {
            script.OnClick();
        }
        else
        {
            Debuger.LogError("点击物体上没有检测");
        }
        judgeClick = false;
        TipBack.SetActive(false);
        if (TipCallBack != null)
        {
            TipCallBack();
            TipCallBack = null;
        }
    }

    /// <summary>
    /// 这里当手指离开屏幕开始 触发
    /// </summary>
    /// <param name="go"></param>
    private void Click(GameObject go)
    {
        // Each tap advances one line. The tap after the last line hides the dialogue and fires
        // FightCallBack.
        PlayQueue();
    }
    private List<FightDialoguePro> FindDialogue(int FightDialogueID, int AtkRound, int AtkTurn)
    {
        // FindAll returns an empty list when nothing matches. Sort uses FightDialoguePro's own
        // ordering.
        List<FightDialoguePro> list = mFightDialogueProList.FindAll(a => a.FightDialogueID == FightDialogueID && a.AtkRound == AtkRound && a.AtkTurn == AtkTurn);
        list.Sort();
        return list;
    }

    private List<FightDialoguePro> FindDialogue(int FightingDialogueId)
    {
        // This overload does not sort, so ShowClickTip's list[0] is the first match in table
        // order.
        return mFightDialogueProList.FindAll(a => a.FightDialogueID == FightingDialogueId);
    }

    public bool PlayDialogue(int fightDialogueID, int atkRound, int atkTurn, Action fightingCallBack)
    {
        FightCallBack = fightingCallBack;
        return PlayDialogue(fightDialogueID, atkRound, atkTurn);
    }

    public bool PlayDialogue(int FightDialogueID, int AtkRound, int AtkTurn)
    {
        // Id 400001 is mandatory and skips the gate check. Any other id plays only if it is at
        // least tGateId and tAtkGateNum is 0. For example, with tGateId 5, id 3 returns false.
        if (FightDialogueID == 400001)
        {
            isMandatory = true;
        }
        else
        {
            isMandatory = false;
        }
        if (FightDialogueID != 400001)
        {
            if (FightDialogueID < Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tGateId ||
                Singleton<UserDataManager>.Instance.mGateDataManager.mGateData.tAtkGateNum != 0)
            {
                return false;
            }
        }
        Debuger.Log("FightDialogueID" + FightDialogueID + "AtkRound" + AtkRound + "AtkTurn" + AtkTurn);
        List<FightDialoguePro> list = FindDialogue(FightDialogueID, AtkRound, AtkTurn);
        // On no match the UI is left untouched. A callback stored by the four-argument overload
        // stays stored but is not invoked.
        if (list.Count == 0)
        {
            return false;
        }
        back.gameObject.SetActive(true);
        // A fresh queue drops any lines left from an earlier dialogue.
        queue = new Queue<FightDialoguePro>();
            foreach (FightDialoguePro dialogue in list)
            {
                queue.Enqueue(dialogue);
            }
        PlayQueue();
        return true;
    }

    public bool ShowClickTip(int fightDialogueId, GameObject go, Action callBack)
    {
        List<FightDialoguePro> list = FindDialogue(fightDialogueId);
        if (list.Count == 0)
        {
            return false;
        }
        // A tip needs a nonzero TipsId on the first matching row, except for dialogue 400001.
        if (list[0].TipsId == 0 && fightDialogueId != 400001)
        {
            return false;
        }
        ShowClickTip(go, callBack);
        return true;
    }

    public void ShowClickTip(GameObject go,Action callBack)
    {
        // While a tip is showing, later requests are ignored, keeping the first target and
        // callback.
        if (judgeClick)
        {
            return;
        }
        judgeClick = true;
        TipCallBack = callBack;
        // The dialogue collider is hidden so taps reach the hand or the backdrop instead.
        Mycollider.gameObject.SetActive(false);
        TipBack.SetActive(true);
        ClickGameObject = go;
        // World positions are used, so the hand lands on the target whatever its parent is.
        Tiphand.transform.position = ClickGameObject.transform.position;
    }

    public bool PlayEndDialogue(int FightDialogueID, Action callBack)
    {
        // The callback is stored before the lookup, so it remains even when this returns false.
        FightCallBack = callBack;
        // End-of-fight lines are looked up with round 0 and turn 0.
        List<FightDialoguePro> list = FindDialogue(FightDialogueID, 0, 0);
        if (list.Count == 0)
        {
            return false;
        }
        back.gameObject.SetActive(true);
        queue = new Queue<FightDialoguePro>();
        foreach (FightDialoguePro dialogue in list)
        {
            queue.Enqueue(dialogue);
        }
        PlayQueue();
        return true;
    }

    void PlayQueue()
    {
        // Each step hides any tip that is still showing.
        TipBack.SetActive(false);
        if (queue.Count > 0)
        {
            FightDialoguePro dialogue = queue.Dequeue();
            Mycollider.gameObject.SetActive(true);
            // NotEnemy lines go to the left bar and the others to the right bar. Each side clears
            // the other by calling it with null.
            if (dialogue.NotEnemy == true)
            {
                InitLeft(dialogue);
            }
            else
            {
                InitRight(dialogue);
            }
        }
        else
        {
            // An empty queue clears both sides and calls FightCallBack, which stays stored
            // afterwards.
            LeftHeroPic.mainTexture = null;
            LeftLaber.text = string.Empty;
            RightHeroPic.mainTexture = null;
            RightLaber.text = string.Empty;
            Mycollider.gameObject.SetActive(false);
            back.gameObject.SetActive(false);
            if (FightCallBack != null)
            {
                FightCallBack();
            }
        }
    }

    void InitLeft(FightDialoguePro talk)
    {
        Texture tx;
        if (talk != null)
        {
            //引导的玩家
            if (talk.SpeakHero.GetId() == 10001)
            {
                List<HeroData> list = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
                // Resources.Load yields null for a missing texture, leaving the portrait blank.
                tx = Resources.Load("HeroTex/" + list[0].heroPro.tImgName.Trim()) as Texture;
                LeftName.text = list[0].heroPro.tName;
            }
            else
            {
                tx = Resources.Load("HeroTex/" + talk.SpeakHero.tImgName.Trim()) as Texture;
                LeftName.text = talk.SpeakHero.tName;
            }
            LeftHeroPic.mainTexture = tx;
            TweenPosition tp = LeftHeroPic.GetComponent<TweenPosition>();
            // Resetting first makes the slide-in replay for every line, not only the first.
            tp.ResetToBeginning();
            tp.PlayForward();
            LeftLaber.gameObject.SetActive(true);
            LeftLaber.text = talk.Conversation;
            // Replacing the TypewriterEffect restarts the typing on the new text at 40 characters
            // per second.
            Destroy(LeftLaber.GetComponent<TypewriterEffect>());
            LeftLaber.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 40;
            LeftBar.SetActive(true);
            InitRight(null);
        }
        else
        {
            LeftHeroPic.mainTexture = null;
            Destroy(LeftLaber.GetComponent<TypewriterEffect>());
            LeftLaber.gameObject.SetActive(false);
            LeftName.text = string.Empty;
            LeftBar.SetActive(false);
        }
    }

    void InitRight(FightDialoguePro talk)
    {
        Texture tx;
        if (talk != null)
        {
            //引导的玩家
            if (talk.SpeakHero.GetId() == 10001)
            {
                List<HeroData> list = new List<HeroData>(Singleton<UserDataManager>.Instance.heroDataManager.heroDataList.Values);
                // Same player-hero substitution as InitLeft, applied to the right bar.
                tx = Resources.Load("HeroTex/" + list[0].heroPro.tImgName.Trim()) as Texture;
                RightName.text = list[0].heroPro.tName;
            }
            else
            {
                tx = Resources.Load("HeroTex/" + talk.SpeakHero.tImgName.Trim()) as Texture;
                RightName.text = talk.SpeakHero.tName;
            }
            
            RightHeroPic.mainTexture = tx;
            TweenPosition tp = RightHeroPic.GetComponent<TweenPosition>();
            tp.ResetToBeginning();
            tp.PlayForward();
            RightLaber.gameObject.SetActive(true);
            RightLaber.text = talk.Conversation;
            Destroy(RightLaber.GetComponent<TypewriterEffect>());
            RightLaber.gameObject.AddComponent<TypewriterEffect>().charsPerSecond = 40;
            RightBar.SetActive(true);
            InitLeft(null);

        }
        else
        {
            RightHeroPic.mainTexture = null;
            Destroy(RightLaber.GetComponent<TypewriterEffect>());
            RightLaber.gameObject.SetActive(false);
            RightName.text = string.Empty;
            RightBar.SetActive(false);
        }
    }

    void OnDisable()
    {
        Instance = null;
    }

    private void ClosePanel(GameObject sender)
    {
        // Closing the tutorial panel (mID 2) does the same as its timeout: it loads the Lobby and
        // finishes the battle guide.
        if (mID == 2)
        {
            GlobalModule.Instance.LoadLevel("Lobby");
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE);
        }
        panel.SetActive(false);
    }

    public void ShowLaber(int id)   //id 1是这个段子了 2是教程
    {
        panel.SetActive(true);
        mID = id;
        string str = null;
        // Both stories come from the first guide row: mValueStr[0] for id 1 and mValueStr[1] for
        // id 2.
        GuidePro pro = Singleton<UserDataManager>.Instance.downLoadDataManager.mGuideProList[0];
        switch (id)
        {
            case 1:
                {
                    str = pro.mValueStr[0];
                }
                break;
            case 2:
                {
                    str = pro.mValueStr[1];
                }
                break;
        }
        story.text = " " + str.Replace("|", "\n");
        Destroy(story.GetComponent<TypewriterEffect>());
        TypewriterEffect script = story.gameObject.AddComponent<TypewriterEffect>();
        // Typing speed comes from the row's mValue[0] and also drives the auto-close delay.
        script.charsPerSecond = pro.mValue[0];
        StartCoroutine(SetFalse(str,id,script.charsPerSecond));
        
    }

    IEnumerator SetFalse(string str ,int id,int speed)
    {
        // The delay uses integer division plus 5 seconds. For example, 130 characters at 40 per
        // second gives 3 + 5 = 8 seconds.
        yield return new WaitForSeconds((str.Length / speed) + 5);
        if (id == 2)
        {
            GlobalModule.Instance.LoadLevel("Lobby");
            Singleton<UserDataManager>.Instance.mGuideDataManager.GuideProFinish(GuideSendTypeEnum.GUIDE_SEND_TYPE_BATTLE);
        }
        panel.SetActive(false);

    }


}
/// <summary>
/// Holds the same three keys that FindDialogue filters on: dialogue id, round and turn.
/// </summary>
public struct FightDialogueStruct
{
    public int FightDialogueID;
    public int AtkRound;
    public int AtkTurn;

    public FightDialogueStruct(int FightDialogueID, int AtkRound, int AtkTurn)
    {
        this.FightDialogueID = FightDialogueID;
        this.AtkRound = AtkRound;
        this.AtkTurn = AtkTurn;
    }
}
