/*
 * Shows the rank promotion popup with the same flow and animation as the level-up popup. Start
 * wires a background click to close it, hides the seal and both sliding panels, calls init and
 * raises the panel depth. init shows only the name of the new banneret rank, plays the achievement
 * sound and starts the seal's scale-in. LvUpMove plays the Animator and slides the form panel in
 * 0.5 seconds later. Update scrolls two textures' UVs every frame.
 */
using System.Collections;
using UnityEngine;

public class PostUpManager : MonoBehaviour
{
    public GameObject seal;
    public GameObject lvUp;
    public GameObject grayBagd;
    public TweenScale sealTweenS;
    public TweenPosition formTweenP;
    public TweenPosition noticeTweenP;

    public UITexture bagdLight;
    public UITexture line;

    public UILabel formLab;
    public UILabel StrLab;

    public GameObject cont;

    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;
        cont.SetActive(true);
        seal.SetActive(false);
        formTweenP.gameObject.SetActive(false);
        noticeTweenP.gameObject.SetActive(false);

        init();
        // Runs after init and puts the panel at the next unused depth, above the panels that are
        // already open.
        GetComponent<UIPanel>().depth = UIPanel.nextUnusedDepth;
    }

    void Update()
    {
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
        // Shows the name of the rank the user now holds.
        formLab.text = Singleton<UserDataManager>.Instance.mUserAttr.mBanneretPro.tName;
        AudioManager.Instance.PlayAudio((int)TrackEnum.Achievement);
        SealMove();
    }

    //印章晃动动画
    private void SealMove()
    {
        seal.SetActive(true);
        sealTweenS.from = new Vector3(0.1f, 0.1f, 1);
        sealTweenS.to = new Vector3(1, 1, 1);
        sealTweenS.ResetToBeginning();
        sealTweenS.PlayForward();
    }

    //让印章显示弹出状态动画
    public void LvUpMove()
    {
        Animator Animator = lvUp.GetComponent<Animator>();
        Animator.enabled = true;
        Animator.Play("LvUpAnimation");
        // FormMove runs 0.5 seconds after the animation starts.
        StartCoroutine(Generate());
    }

    //等级，兵力，武将等级动画
    private void FormMove()
    {
        formTweenP.gameObject.SetActive(true);
        formTweenP.from = new Vector3(-960, -26, 0);
        formTweenP.to = new Vector3(0, -26, 0);
        formTweenP.ResetToBeginning();
        formTweenP.PlayForward();
    }

    //让物体从右边滑到左边
    public void NoticeMove()
    {
        noticeTweenP.gameObject.SetActive(true);
        // Slides from x 916 to -44 and keeps y at -115.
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
        PopViewManager.CloseSecondPopPanel(gameObject);
    }
}
