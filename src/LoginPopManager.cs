/*
 * Login popup. It prefills the fields from a stored bound account and wires the close, register,
 * login and guest buttons. It hides the guest button once any alias is stored or on isHG, moving
 * the other two buttons to fill the row. Login sends the typed credentials, and guest sends a
 * quick-register request.
 */
using UnityEngine;

public class LoginPopManager : MonoBehaviour
{
    public UIInput loginAccount;
    public UIInput loginpwd;

    //关闭按钮
    public GameObject closeBtn;

    //登陆按钮
    public GameObject loginBtn;

    //账号注册按钮
    public GameObject registerAccountBtn;

    //修改密码按钮
    public GameObject changePasswordBtn;

    //游客登录按钮
    public GameObject guestLoginBtn;

    // Use this for initialization
    void Start()
    {
        // Prefilling needs both the Account key and a bound account, so a guest's stored
        // credentials are never shown here.
        if (PlayerPrefs.HasKey("Account") && Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind)
        {
            string accountName = MyPlayerPrefs.GetAccountAlias();
            string pwd = MyPlayerPrefs.GetPwd();
            loginAccount.value = accountName;
            loginpwd.value = pwd;
        }
        
        UIEventListener.Get(registerAccountBtn).onClick = OnShowRegisterPop;
        UIEventListener.Get(closeBtn).onClick = OnClosePop;
        UIEventListener.Get(loginBtn).onClick = Login;
        UIEventListener.Get(guestLoginBtn).onClick += LoginGuest;
        

		if(MyPlayerPrefs.IsStoreAccountAlias() || GlobalModule.Instance.mPlatDataManager.isHG()) // 只要有一个账户就不显示快速登录
        {
            guestLoginBtn.gameObject.SetActive(false);
            // With the guest button gone, the two remaining buttons sit mirrored at x = ±109 on
            // the same row.
            loginBtn.transform.localPosition = new Vector3(109,-115,0);
            registerAccountBtn.transform.localPosition = new Vector3(-109,-115,0);
        }
        else
        {
            guestLoginBtn.gameObject.SetActive(true);
        }
    }

    private void OnShowRegisterPop(GameObject sender)
    {
        // 关闭自己
        this.OnClosePop(this.gameObject);
        PopViewManager.CreatePopPanel("Login/RegisterPop");
    }

    private void OnClosePop(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }

    #region login

    private void LoginGuest(GameObject sender)
    {
        Singleton<SendPacket>.Instance.QUICK_REGISTER();
    }

    private void Login(GameObject sender)
    {
        string accountName = loginAccount.value;
        string pwd = loginpwd.value;

        //密码为空
        if (string.IsNullOrEmpty(pwd))
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("LoginPopManager_PwdError"));
            return;
        }

        GlobalModule.Instance.ShowLoading();
		// The download flag is cleared before every login request is sent.
		Singleton<UserDataManager>.Instance.downLoadDataManager.isFinishDownload = false;
        Singleton<SendPacket>.Instance.LOGIN(accountName, pwd);
    }
    #endregion

    private void ChangePassword(GameObject sender)
    {
        Debuger.Log("修改密码！");
    }
}
