/*
 * Registration popup that either registers a new account or binds the current one. Start picks the
 * button label and RegisterAndLogin picks the request with the same test: a table url with an
 * unbound account means bind. Before sending, the input is checked for a shielded account name, an
 * empty password and a mismatched confirmation. On isHG the terms toggle must also be on and the
 * notice is shown. Close shuts only this popup.
 */
using UnityEngine;
public class RegisterPopManager : MonoBehaviour
{
    //注册账号界面的关闭按钮
    public GameObject regisgerPopClose;

    //注册并登陆按钮
    public GameObject registerAndLoginBtn;

    //韩国提示按钮
    public GameObject hanguoTips;
    //是否同意用户协议
    public UIToggle agreeToggle;
    //左链接
    public GameObject leftLink;
    //右链接
    public GameObject rightLink;

    //账号名
    public UIInput registerAccount;
    //登陆密码
    public UIInput registerpwd;
    //确认密码
    public UIInput registerpwd2;
    //邮箱地址
    public UIInput emailAddress;
    public UILabel registerBtnLabel;

    void Start()
    {
        UIEventListener.Get(regisgerPopClose).onClick = OnClosePop;
        UIEventListener.Get(registerAndLoginBtn).onClick = RegisterAndLogin;
		if(GlobalModule.Instance.mPlatDataManager.isHG())
		{
			hanguoTips.gameObject.SetActive(true);
		}
		else
		{ 
			hanguoTips.gameObject.SetActive(false);
		}

        UIEventListener.Get(leftLink).onClick += OpenLeftLink;
        UIEventListener.Get(rightLink).onClick += OpenRightLink;

        // The toggle starts off each time the popup opens, so the terms must be accepted again.
        agreeToggle.value = false;

        //注册
        if (!string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl) && Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind == false)
        {
            registerBtnLabel.text = LabelDescManager.GetStr("Login_RegisterBtnName");
        }
        else //绑定
        {
            registerBtnLabel.text = LabelDescManager.GetStr("Resources_PopView_Login@RegisterPop_1Register&LoginBtn_Label");
        }
    }

    /// <summary>
    /// Maps one typed character: upper-case letters become lower-case, lower-case letters pass
    /// through, and everything else, digits included, returns the null character. For example 'B'
    /// gives 'b' and '7' gives '\0'.
    /// </summary>
    char OnAccountNameValidate(string text, int charIndex, char ch)
    {
        Debuger.Log(ch);
        if (ch >= '0' && ch <= '9')
        {
            return '\0';
        }
        if (ch >= 'A' && ch <= 'Z')
        {
            return (char)(ch - 'A' + 'a');
        }
        if (ch >= 'a' && ch <= 'z')
        {
            return ch;
        }
        if (ch >= '0' && ch <= '9')
        {
            return ch;
        }
        return '\0';
    }

    void OpenLeftLink(GameObject sender)
    {
        Application.OpenURL("http://games.example/stipulation01.html");
    }

    void OpenRightLink(GameObject sender)
    {
        Application.OpenURL("http://games.example/stipulation02.html");
    }

    void RegisterAndLogin(GameObject sender)
    {

        // The checks stop at the first failure: shielded account name, then empty password, then
        // mismatch; the email is sent unchecked.
        string accountName = registerAccount.value;
        string pwd = registerpwd.value;
        string pwd2 = registerpwd2.value;

        //包含非法字符
        if (Singleton<WordsShielding>.Instance.ShieldContent(accountName))
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("RegisterPopManager_IllegalAccount"));
            // Only the account field is cleared; both password fields keep their text.
            registerAccount.value = string.Empty;
            return;
        }

        //密码为空
        if (string.IsNullOrEmpty(pwd))
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("RegisterPopManager_PwdEmpty"));
            return;
        }

        //密码和重复密码不一致
        if (pwd != pwd2)
        {
            GlobalModule.Instance.ShowTips(LabelDescManager.GetStr("RegisterPopManager_PwdNotEqual"));
            return;
        }

        string email = emailAddress.value;

        //韩国判断是否同意协议
        if (GlobalModule.Instance.mPlatDataManager.isHG())
        {
            // On isHG nothing is sent until the terms toggle is on, and the branch always returns,
            // so the shared send below never runs for it.
            if (agreeToggle.value)
            {
                if (!string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl) && Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind == false)
                {
                    Singleton<SendPacket>.Instance.BIND_ACCOUNT(accountName, pwd, email); // 绑定账号
                }
                else
                {
                    Singleton<SendPacket>.Instance.REGISTER_PLAT_BY_TYPE_WITH_MAIL(accountName, pwd, email); // 注册账号
                }
            }
            else
            {
                GlobalModule.Instance.ShowTextTips("이용약관과 개인정보 취급방침에 동의하시기 바랍니다.");
            }
            return;
        }

        //判断是绑定还是注册
        if (!string.IsNullOrEmpty(Singleton<UserDataManager>.Instance.recommendServerManager.tTableUrl) && Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind == false)
        {
            // Bind attaches the name, password and email to the current account, while register
            // creates a new account from the same three values.
            Singleton<SendPacket>.Instance.BIND_ACCOUNT(accountName, pwd, email); // 绑定账号
        }
        else
        {
            Singleton<SendPacket>.Instance.REGISTER_PLAT_BY_TYPE_WITH_MAIL(accountName, pwd, email); // 注册账号
        }
    }

    private void OnClosePop(GameObject sender)
    {
        PopViewManager.ClosePopPanel(this.gameObject);
    }
}
