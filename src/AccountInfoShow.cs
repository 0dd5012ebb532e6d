/*
 * Shows one saved-account row: Init labels it from an AccountInfo, or as the extra row when given
 * null, and keeps a callback. A row click fires the callback with false and the delete button
 * fires it with true, both passing the row's info.
 */
using UnityEngine;
using System;

public class AccountInfoShow : MonoBehaviour
{
    public UILabel accountLabel;
    public GameObject delBtn;

    private Action<AccountInfo, bool> selected;

    AccountInfo info;
	// Use this for initialization
	void Start ()
    {
        UIEventListener.Get(delBtn).onClick += Delete;
	}

    void Delete(GameObject go)
    {
        selected(info, true);
    }

    /// <summary>
    /// A null account makes this the extra row. It leaves info unset and hides the delete button,
    /// so only a row click can fire the callback, and it passes null.
    /// </summary>
    public void Init(AccountInfo mAccountInfo, Action<AccountInfo,bool> selectAction)
    {
        selected = selectAction;
        if (mAccountInfo == null)
        {
            accountLabel.text = "Other account";
            delBtn.gameObject.SetActive(false);
            return;
        }
        info = mAccountInfo;
        if (mAccountInfo.isBind)
        {
            accountLabel.text = info.aliasAccountName;  
        }
        else
        {
            accountLabel.text = LabelDescManager.GetStr("LoginManager_GuestAccount");
        }
    }

    void OnClick()
    {
        selected(info, false);
    }
	// Update is called once per frame
	void Update () {
	
	}
}

public class AccountInfo
{
    public string aliasAccountName;
    public string accountName;
    public string pwd;
    public int timestamp;
    public bool isBind;
}
