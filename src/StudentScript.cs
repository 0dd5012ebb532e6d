/*
 * One student cell on the apprentice screen, showing the student's head, name, level, a progress
 * bar against level 60 and a reward box chosen by tGetRewardLv. Clicking a box claims the reward
 * through the server, and the reward reply refreshes the box. The break button asks the server to
 * remove the student and hides the cell. Init must run before any click, since every handler uses
 * the stored data.
 */
using UnityEngine;

public class StudentScript : MonoBehaviour {

    public UISprite heroCase;

    public UISprite heroImg;

    public UILabel heroName;

    public UILabel heroLv;

    public GameObject breakBtn;

    public UIProgressBar proBar;


    public GameObject[] box;

    private GameObject tipsObj;

    private StudentData mStudentData;

    private bool isCanGetReward;

    private int mGetRewardLv;

    void Start()
    {
        for (int i = 0; i < box.Length; i++)
        {
            UIEventListener.Get(box[i]).onClick = GetClickBox;
        }

        UIEventListener.Get(breakBtn).onClick = Rupture;

        UIEventListener.Get(this.gameObject).onClick = ShowTips;
    }

    void OnEnable()
    {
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
            // Every enabled cell hears this reply and re-reads its own data, not only the cell
            // that was clicked.
            case Opcodes.SET_GET_STUDENT_REWARD:
                RewardBox();
                break;
        }
    }


    public void Init(StudentData studentData,GameObject tips)
    {
        mStudentData = studentData;
        tipsObj = tips;

        heroImg.spriteName = mStudentData.GetHeadImg();
        heroName.text = mStudentData.tStudentNickName;
        heroLv.text = mStudentData.tStudentLv.ToString();
        // Level 60 fills the bar; level 30 gives 0.5.
        proBar.value = (float)mStudentData.tStudentLv / 60;
        RewardBox();
    }

    private void RewardBox()
    {
        mGetRewardLv = mStudentData.tGetRewardLv;
        isCanGetReward = mStudentData.IsCanGetReward();
        if (isCanGetReward)
        {
            // Reward levels 0, 15, 30 and 45 map to boxes 0 to 3; any other value, or no claimable
            // reward, leaves every box hidden.
            if (mGetRewardLv == 0)
            {
                showBox();
                box[0].SetActive(true);
            }
            else if (mGetRewardLv == 15)
            {
                showBox();
                box[1].SetActive(true);
            }
            else if (mGetRewardLv == 30)
            {
                showBox();
                box[2].SetActive(true);
            }
            else if (mGetRewardLv == 45)
            {
                showBox();
                box[3].SetActive(true);
            }
        }
        else
            showBox();
    }

    private void GetClickBox(GameObject sender)
    {
        Singleton<SendPacket>.Instance.SET_GET_STUDENT_REWARD(mStudentData.tStudentUserId);
        // Boxes are hidden at once, so repeat clicks do nothing while the reply is pending.
        showBox();
    }

    private void showBox()
    {
        for (int i = 0; i < box.Length; i++)
        {
            box[i].SetActive(false);
        }
    }


    private void Rupture(GameObject sender)
    {
        Singleton<SendPacket>.Instance.SET_STUDENT_DELETE(mStudentData.tStudentUserId);
        this.gameObject.SetActive(false);
    }

    private void ShowTips(GameObject sneder)
    {
        tipsObj.SetActive(true);
    }


}
