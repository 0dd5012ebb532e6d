using UnityEngine;

/// <summary>
/// Mail box panel (Lobby/MailBoxPanel). When it opens it lists one row per mail: system, GM and
/// custom-reward mails as MailBtnAScript rows, arena defence mails as MailBtnBScript rows, plunder
/// and server mails as MailBtnCScript rows (other mails as guild MailBtnAScript rows), each showing
/// its mail in the shared mailInfo. The rows call RefreshNum after a mail has been opened; a claim
/// or reply from the server rebuilds them.
/// </summary>
public class MailBoxManager : MonoBehaviour
{
    public UILabel mailNumLab;

    public UIGrid grid;

    public GameObject mailBtnA;

    public GameObject mailBtnB;

    public GameObject mailBtnC;

    public MailInfo mailInfo;

    private void Start()
    {
        Init();
    }

    private void OnEnable()
    {
        PacketManager.OnReceiveEvent += OnReceive;
    }

    private void OnDisable()
    {
        PacketManager.OnReceiveEvent -= OnReceive;
    }

    /// <summary>
    /// A claim or a reply has taken its mail out of the stores: the detail of that mail closes and
    /// the rows are built again.
    /// </summary>
    private void OnReceive(Opcodes opCode)
    {
        switch (opCode)
        {
        case Opcodes.MAIL_GET_REWARD:
        case Opcodes.SYSTEM_MAIL_GET_REWARD:
        case Opcodes.SYSTEM_MAIL_GM_GET_REWARD:
        case Opcodes.SYSTEM_MAIL_GM_RESPONSE:
        case Opcodes.SYSTEM_MAIL_CUSTOM_GET_REWARD:
        case Opcodes.SYSTEM_MAIL_CUSTOM_RESPONSE:
            mailInfo.gameObject.SetActive(false);
            Init();
            break;
        }
    }

    /// <summary>
    /// One row per mail of the stores. Destroy takes effect at the end of the frame, so the old
    /// rows are still children for the rest of this frame.
    /// </summary>
    private void Init()
    {
        foreach (Transform row in grid.transform)
        {
            Destroy(row.gameObject);
        }
        foreach (SystemMail mail in Singleton<UserDataManager>.Instance.mSystemMailManager.GetSystemMailList())
        {
            NGUITools.AddChild(grid.gameObject, mailBtnA).GetComponent<MailBtnAScript>().Init(this, mail, mailInfo.gameObject);
        }
        foreach (MailData mail in Singleton<UserDataManager>.Instance.mMailDataManager.mMailDataList)
        {
            switch (mail.mMailPro.tType)
            {
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_WIN:
            case MailTypeEnum.MAIL_TYPE_ARENA_DEFEND_LOSE:
                NGUITools.AddChild(grid.gameObject, mailBtnB).GetComponent<MailBtnBScript>().Init(this, mail, mailInfo.gameObject);
                break;
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_WIN:
            case MailTypeEnum.MAIL_TYPE_PLUNDER_DEFEND_LOSE:
            case MailTypeEnum.MAIL_TYPE_SERVER_SEND:
                NGUITools.AddChild(grid.gameObject, mailBtnC).GetComponent<MailBtnCScript>().Init(this, mail, mailInfo.gameObject);
                break;
            default:
                NGUITools.AddChild(grid.gameObject, mailBtnA).GetComponent<MailBtnAScript>().Init(this, mail, mailInfo.gameObject);
                break;
            }
        }
        grid.repositionNow = true;
        RefreshNum();
    }

    /// <summary>
    /// Shows the number of unopened mails, empty when there are none.
    /// </summary>
    public void RefreshNum()
    {
        mailNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNumStr();
    }
}
