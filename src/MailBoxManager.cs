using UnityEngine;

/// <summary>
/// Mail box panel (Lobby/MailBoxPanel). Its rows (MailBtnAScript, MailBtnBScript, MailBtnCScript)
/// call RefreshNum after a mail has been opened.
/// </summary>
public class MailBoxManager : MonoBehaviour
{
    public UILabel mailNumLab;

    /// <summary>
    /// Shows the number of unopened mails, empty when there are none.
    /// </summary>
    public void RefreshNum()
    {
        mailNumLab.text = Singleton<UserDataManager>.Instance.mSystemMailManager.GetAllMailUnOpenNumStr();
    }
}
