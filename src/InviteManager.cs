/*
 * Apprentice screen: lists the player's students in a grid, or five lock placeholders when there
 * are none, and fills the reward labels for each level. StudentScript cells are pooled and reused
 * on every refresh, which runs at start and again when the server reports a student deletion. The
 * coach button opens masterPanel, and the gray background closes the pop-up.
 */
using UnityEngine;
using System.Collections.Generic;

public class InviteManager : MonoBehaviour
{

    public UILabel[] money;

    public UILabel[] Lv;

    public UILabel heroNum;

    public GameObject heroCase;

    public GameObject heroLock;

    public UIGrid grid;

    public GameObject masterPanel;

    public GameObject grayBagd;

    public GameObject coachBtn;

    public GameObject tipsObj;



    /// <summary>
    /// Pool of student cells in grid order; the shown code only adds to it and hides cells it
    /// doesn't need.
    /// </summary>
    private List<StudentScript> studentScriptList;

    void Start()
    {
        UIEventListener.Get(grayBagd).onClick = GetClose;

        UIEventListener.Get(coachBtn).onClick = GetCoachPanel;
    
        Init();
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
            case Opcodes.SET_STUDENT_DELETE:
                Init();
                break;
        }
    }

    private void Init()
    {
        //先刷新弟子列表
        if (studentScriptList == null)
        {
            studentScriptList = new List<StudentScript>();
        }


        Dictionary<int, StudentData> data = Singleton<UserDataManager>.Instance.mSetDataManager.mStudentDataList;
        int i = 0;
        if (data.Count != 0)
        {
            foreach (StudentData list in data.Values)
            {
                // Existing cells are reused first, and new ones are cloned from heroCase only when
                // the pool is too small; with 3 pooled cells and 5 students, cells 0 to 2 are
                // refreshed and two more are created.
                if (i < studentScriptList.Count)
                {
                    studentScriptList[i].Init(list, tipsObj);
                    studentScriptList[i].gameObject.SetActive(true);
                }
                else
                {
                    GameObject temp = Instantiate(heroCase) as GameObject;
                    StudentScript script = temp.GetComponent<StudentScript>();
                    temp.transform.parent = grid.transform;
                    temp.transform.localPosition = Vector3.zero;
                    script.Init(list, tipsObj);
                    // Scale is copied from the template because assigning transform.parent keeps
                    // world scale rather than the prefab's local scale.
                    temp.transform.localScale = heroCase.transform.localScale;
                    studentScriptList.Add(script);
                }
                i++;
            }
        }
        else
        {
            for (int m = 0; m < 5; m++)
            {
                GameObject temp = Instantiate(heroLock) as GameObject;
                temp.GetComponent<HeroLockScript>().Init(tipsObj);
                temp.transform.parent = grid.transform;
                temp.transform.localPosition = Vector3.zero;
                temp.transform.localScale = heroCase.transform.localScale;
            }
        }
        // Hides pooled cells beyond the current student count; 4 pooled cells and 2 students hides
        // cells 2 and 3.
        for (int j = data.Count; j < studentScriptList.Count; j++)
        {
            studentScriptList[j].gameObject.SetActive(false);
        }

        Dictionary<int, StudentRewardPro> reward = Singleton<UserDataManager>.Instance.downLoadDataManager.mStudentRewardProList;

        int m2 = 0;
        //刷新红利
        foreach (StudentRewardPro list in reward.Values)
        {
            // Rewards fill money and Lv in dictionary order using the same index, and surplus
            // rewards are logged and dropped; Lv must therefore be at least as long as money.
            if (m2 >= money.Length)
            {
                Debuger.LogError("Init index out off randge, len = " + money.Length + " index = " + m2);
                break;
            }
            money[m2].text = list.mRewardGoodPro.mRewardNum.ToString();
            Lv[m2].text = list.tLv.ToString() + LabelDescManager.GetStr("InviteManager_Init_Lv");
            m2++;
        }
        heroNum.text = LabelDescManager.GetStr("InviteManager_Init_heroNum") + data.Count.ToString();
    }

    private void GetCoachPanel(GameObject sender)
    {
        masterPanel.SetActive(true);
    }

    private void GetClose(GameObject sender)
    {
        PopViewManager.ClosePopPanel(gameObject);
    }
}
