/*
 * Shows the level-up popup. Start wires a click on the gray background to close the popup, shows
 * the content root, hides the seal and both sliding panels, calls init, then raises the panel's
 * depth. init fills before-and-after labels for level, muscle and muscle cap, plays the
 * achievement sound and starts the seal's scale-in tween. LvUpMove starts the Animator and, after
 * 0.5 seconds, slides the form panel in. NoticeMove and CloseCont are public and are not called
 * from inside this class. Update scrolls the UVs of two textures every frame.
 */
using System.Collections;
using UnityEngine;

public class LvUpManager : MonoBehaviour
{
    public GameObject seal;
    public GameObject lvUp;
    public GameObject grayBagd;
    public TweenScale sealTweenS;
    public TweenPosition formTweenP;
    public TweenPosition noticeTweenP;

    public UITexture bagdLight;
    public UITexture line;

    public UILabel formLab0;
    public UILabel formLab1;
    public UILabel StrLab0;
    public UILabel StrLab1;
    public UILabel StrMaxLab0;
    public UILabel StrMaxLab1;
    public UILabel HeroLvMaxLab0;
    public UILabel HeroLvMaxLab1;

    public GameObject cont;

    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        cont.SetActive(true);
        seal.SetActive(false);
        formTweenP.gameObject.SetActive(false);
        noticeTweenP.gameObject.SetActive(false);
        
        init();
        // Runs after init and gives the panel UIPanel.nextUnusedDepth, so it draws above the
        // panels that are already open.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }

    void Update()
    {
        // The offsets are scaled by Time.deltaTime, so the speed does not depend on frame rate:
        // bagdLight moves 0.2 UV units per second along y, and line moves 1.5 units per second
        // toward negative x.
        if (bagdLight != null)
        {
            Rect rect = bagdLight.uvRect;
            Rect rect1 = line.uvRect;
            bagdLight.uvRect = new Rect(rect.x, 0.2f * Time.deltaTime + rect.y, rect.width, rect.height);
            line.uvRect = new Rect(-1.5f * Time.deltaTime + rect1.x, rect1.y, rect1.width, rect1.height);
        }
    }

    public void init()
    {
        int lv = Singleton<UserDataManager>.Instance.mUserAttr.mSrcLv;      //升级前人物等级
        int lvUp = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_LV);     //升级后人物等级
        int form = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_MUSCLE);     //现有兵力
        int formUp = 0;       //升级增加的兵力
        // Sums LvUpGetMuscle over every level gained, from lv + 1 through lvUp inclusive. For
        // example, going from 4 to 6 adds the entries for levels 5 and 6. If lvUp is not above lv,
        // the loop never runs and formUp stays 0.
        for(int i = lv + 1; i <= lvUp; i++)
        {
            LevelInfoPro levelInfoPro = Singleton<UserDataManager>.Instance.downLoadDataManager.mLevelInfoProList[i];
            formUp += levelInfoPro.LvUpGetMuscle;              //增加兵力数值
        }
        //使用公式计算兵力
        int formMax = lvUp + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1;
        // Both caps are level + INIT_USER_MUSCLE_MAX_INIT - 1. With an init value of 10, the new
        // level 6 gives 15 and the old level 4 gives 13.
        int formOldMax = lv + Singleton<UserDataManager>.Instance.downLoadDataManager.GetIntProValue(IntProEnum.INT_USER_MUSCLE_MAX_INIT) - 1;
        formLab0.text = LabelDescManager.GetStr("LvUpManager_init_formLab0") + " " + lv;
        formLab1.text = lvUp.ToString();
        // The old muscle is rebuilt as the current value minus what the new levels granted. For
        // example, current 120 with 8 gained shows 112.
        StrLab0.text = LabelDescManager.GetStr("LvUpManager_init_StrLab0") + " " + (form - formUp);
        StrLab1.text = form.ToString();
        StrMaxLab0.text = LabelDescManager.GetStr("LvUpManager_init_StrMaxLab0") + " " + formOldMax;
        StrMaxLab1.text = formMax.ToString();
        HeroLvMaxLab0.text = LabelDescManager.GetStr("LvUpManager_init_HeroLvMaxLab0") + " " + lv;
        HeroLvMaxLab1.text = lvUp.ToString();
        AudioManager.Instance.PlayAudio((int)TrackEnum.Achievement);
        // Called last, so every label is already filled when the seal appears.
        SealMove();
    }

    //印章晃动动画
    private void SealMove()
    {
        seal.SetActive(true);
        sealTweenS.from = new Vector3(0.1f, 0.1f, 1);
        sealTweenS.to = new Vector3(1, 1, 1);
        // Resetting before PlayForward restarts the tween at 0.1 scale, even if it has played
        // before.
        sealTweenS.ResetToBeginning();
        sealTweenS.PlayForward();
    }

    //让印章显示弹出状态动画
    public void LvUpMove()
    {
        Animator Animator = lvUp.GetComponent<Animator>();
        Animator.enabled = true;
        Animator.Play("LvUpAnimation");
        // Generate runs FormMove half a second after the animator starts, so the panel slides in
        // once the animation is under way.
        StartCoroutine(Generate());
    }

    //等级，兵力，武将等级动画
    private void FormMove()
    {
        formTweenP.gameObject.SetActive(true);
        // Slides in from x -960 to 0 and keeps y at -26.
        formTweenP.from = new Vector3(-960, -26, 0);
        formTweenP.to = new Vector3(0, -26, 0);
        formTweenP.ResetToBeginning();
        formTweenP.PlayForward();
    }

    //让物体从右边滑到左边
    public void NoticeMove()
    {
        noticeTweenP.gameObject.SetActive(true);
        noticeTweenP.from = new Vector3(916, -115, 0);
        noticeTweenP.to = new Vector3(-44, -115, 0);
        noticeTweenP.ResetToBeginning();
        noticeTweenP.PlayForward();
    }

    //控制整体界面开关
    public void CloseCont()
    {
        cont.SetActive(false);
    }
    //延迟0.5秒再缓动等级
    private IEnumerator Generate()
    {
        yield return new WaitForSeconds(0.5f);
        FormMove();
    }

    //屏蔽背景关闭界面
    void GetClose(GameObject sender)
    {
        // A click on the background closes this popup through the second-level pop panel stack.
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
