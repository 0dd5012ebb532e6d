/*
 * Master-binding dialog. The player types a master's numeric ID, OnSubmit asks the server for that
 * player's name, and the define button confirms the binding. Server replies arrive through
 * PacketManager only while the object is enabled. A name reply fills masterNameLab, and a confirm
 * reply re-reads the stored master ID. Once a master ID is set, the input and the button are
 * locked.
 */
using UnityEngine;

public class InputScript : MonoBehaviour
{

    public UILabel titleLab;

    public UILabel masterNameLab;

    public UIInput inPutBtn;

    public GameObject defineBtn;

    public GameObject masterPanel;

    public GameObject grayBagd;

    private int teacherID;

    /// <summary>
    /// Holds the last ID parsed by OnSubmit; int.TryParse sets it to 0 on bad input, which GetDone
    /// then rejects.
    /// </summary>
    private int id;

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
            case Opcodes.SET_GET_TEACHER_NAME:
                ReturnName();
                break;
            case Opcodes.SET_TEACHER_CONFIRM:
                Init();
                break;
        }
    }

    void Start()
    {
        UIEventListener.Get(defineBtn).onClick = GetDone;

        UIEventListener.Get(grayBagd).onClick = GetClose;

        Init();
    }


    void Init()
    {
        teacherID = Singleton<UserDataManager>.Instance.mUserAttr.GetAttr(AttrType.ATTR_TEACH_USER_ID);
        // An ID of 0 means no master is bound yet, so the field and button stay usable.
        if (teacherID == 0)
        {
            inPutBtn.value = string.Empty;
            masterNameLab.text = string.Empty;
			inPutBtn.collider.enabled = true;
            defineBtn.GetComponent<UIButton>().isEnabled = true;
        }
        else
        {
            inPutBtn.value = teacherID.ToString();
            masterNameLab.text = Singleton<UserDataManager>.Instance.mUserAttr.tTeachNickName;
			inPutBtn.collider.enabled = false;
            defineBtn.GetComponent<UIButton>().isEnabled = false;
        }
    }

    public void OnSubmit()
    {
        string text = NGUIText.StripSymbols(inPutBtn.value);
        // Symbols are stripped first so NGUI markup in the input doesn't stop the parse.
        if (!int.TryParse(text, out id))
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("InputScript_OnSubmit_ShowTextTips"));
            return;
        }
        Singleton<SendPacket>.Instance.SET_GET_TEACHER_NAME(id);
    }

    void GetDone(GameObject sender)
    {
        // Rejects both an ID that was never submitted and one reset by a failed parse.
        if (id == 0)
        {
            GlobalModule.Instance.ShowTextTips(LabelDescManager.GetStr("InputScript_GetDone_ShowTextTips"));
            return;
        }
        Singleton<SendPacket>.Instance.SET_TEACHER_CONFIRM(id);
        inPutBtn.value = string.Empty; //清除输入框
        masterNameLab.text = string.Empty;//清除师傅昵称
        inPutBtn.isSelected = false;
    }


    void ReturnName()
    {
        masterNameLab.text = Singleton<UserDataManager>.Instance.mSetDataManager.mGetTeacherNameMsg.tNickName;
    }

    private void GetClose(GameObject sender)
    {
        masterPanel.SetActive(false);
    }



}
