/*
 * Rebuilds the saved-account dropdown every time it is enabled. It reads the history, reuses
 * pooled rows and adds one extra row that is created once. Row callbacks come back into
 * ChangeAccount. A delete removes the entry from history and rebuilds the list; any other click
 * closes the dropdown and logs in with the saved alias, or opens the login popup for the extra
 * row. When the history is empty, the dropdown hides itself and resets the login screen's account
 * label and the server table url.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AccountListManager : MonoBehaviour
{
    public UIToggle showAccountToggle;
    public GameObject accountPrefab;
    public AccountInfoShow newAccountInfo;
    public UIGrid mGrid;
    public UISprite bgSprite;
    public List<AccountInfoShow> accountTmpList = new List<AccountInfoShow>();
    public GameObject closeBg;


	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(closeBg).onClick += Close;
	}

    void ChangeAccount(AccountInfo accountInfo,bool isDelete)
    {
        if (isDelete)
        {
            DeleteAccount(accountInfo);
            return;
        }
        showAccountToggle.value = false; 

        if (accountInfo == null)
        {
            PopViewManager.CreatePopPanel("Login/LoginPop");
        }
        else
        {
            Singleton<SendPacket>.Instance.LOGIN(accountInfo.aliasAccountName, accountInfo.pwd);
        }
    }

    void DeleteAccount(AccountInfo info)
    {
        if (info != null)
        {
            AccountListDataManager.DeleteHistory(info);
            InitAccountInfoList();
        }
    }

    void Close(GameObject sender)
    {
        showAccountToggle.value = false;
    }

    void OnEnable()
    {
        InitAccountInfoList();
    }

    void InitAccountInfoList()
    {
        List<AccountInfo> accountList = AccountListDataManager.ReadHistory();
        if (newAccountInfo == null)
        {
            newAccountInfo = NGUITools.AddChild(mGrid.gameObject, accountPrefab).GetComponent<AccountInfoShow>();
            newAccountInfo.Init(null,ChangeAccount);
            // Saved rows are named 0005, 0004 and so on, so 0000 is the lowest name.
            newAccountInfo.name = "0000";
        }

        int i = 0;
        for (i = 0; i < accountList.Count; i++)
        {
            if (accountTmpList.Count <= i)
            {
                accountTmpList.Add(NGUITools.AddChild(mGrid.gameObject, accountPrefab).GetComponent<AccountInfoShow>());
            }
            accountTmpList[i].Init(accountList[i],ChangeAccount);
            accountTmpList[i].gameObject.SetActive(true);
            // Worked example: i = 0 gives 0005 and i = 2 gives 0003; i = 6 gives -0001.
            accountTmpList[i].name = (5-i).ToString("0000");
        }

        // Rows past the current history count are hidden, not destroyed, so a later rebuild can
        // reuse them.
        for (; i < accountTmpList.Count; i++)
        {
            accountTmpList[i].gameObject.SetActive(false);
        }

        // The height counts the extra row too: 3 accounts with a 40-unit cell give (3+1)*40+20 =
        // 180.
        bgSprite.height = (int)((accountList.Count+1) * mGrid.cellHeight) + 20;

        if (accountList.Count == 0)
        {
            showAccountToggle.value = false;
            this.gameObject.SetActive(false);
            LoginManager.Instance.accountLabel.text = "UserName";
            Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl = string.Empty;
            return;
        }

        // Unity cannot start a coroutine on an inactive object, hence the check; the grid is
        // repositioned one frame later.
        if(gameObject.activeSelf)
            StartCoroutine("RepositionGrid");
    }

    IEnumerator RepositionGrid()
    {
        yield return null;
        mGrid.repositionNow = true;
    }
}
