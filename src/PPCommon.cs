/// <summary>
/// Groups the integer codes exchanged with the PP SDK: the web view or page being opened or
/// reported as closed, and the outcome of a payment. No behaviour lives here. PPSdkConnect turns
/// each incoming callback string into an int and then compares it with these values or casts it to
/// them.
/// </summary>
public class PPCommon
{
    public enum PPWebViewCode
    {
        /**
	    充值
	    **/
        PPWebViewCodeRecharge = 1,
        /**
        充值记录
        **/
        PPWebViewCodeRechargeRecord = 2,
        /**
        消费记录
        **/
        PPWebViewCodeExpendRecord = 3,
        /**
        帮助
        **/
        PPWebViewCodeHelp = 4,
        /**
        充值兑换
        **/
        PPWebViewCodeRechargeAndExchange = 5,
        /**
        帐号安全
        **/
        PPWebViewCodeUserInfoSecurity = 6,
        /**
        论坛
        **/
        PPWebViewCodeBBS = 7,
        /**
        找回密码
        **/
        PPWebViewCodeForgetPassWord = 8
    }

    /// <summary>
    /// PPSdkConnect casts the trimmed page-close text straight to this enum, so a number with no
    /// member here still becomes a PPPageCode and is logged as that bare number.
    /// </summary>
    public enum PPPageCode
    {
        /**
        登录
        **/
        PPLoginViewPageCode = 1,
        /**
        用户注册
        **/
        PPRegisterViewPageCode = 2,
        /**
        用户中心
        **/
        PPCenterViewPageCode = 3,
        /**
        修改密码
        **/
        PPUpdatePwdViewPageCode = 4,
        /**
        账号安全
        **/
        PPAlertSecurityViewPageCode = 5
    }

    /// <summary>
    /// Values run from 0 to 11 and then jump to 88. The pay-result callback parses its string with
    /// int.Parse and compares the result only against PPPayResultCodeSucceed.
    /// </summary>
    public enum PPPayResultCode
    {

        /**
        充值成功
        **/
        PPPayResultCodeSucceed = 0,
        /**
        账户被封停
        **/
        PPPayResultCodeForbidden = 1,

        /**
        用户帐号不存在
        **/
        PPPayResultCodeUserNotExist = 2,
        /**
        参数缺失
        **/
        PPPayResultCodeParamLost = 3,
        /**
        余额不足
        **/
        PPPayResultCodeNotSufficientFunds = 4,

        /**
        游戏数据不存在
        **/
        PPPayResultCodeGameDataNotExist = 5,

        /**
        游戏商家ID错误
        **/
        PPPayResultCodeDeveloperNotExist = 6,
        /**
        服务器编号异常
        **/
        PPPayResultCodeZoneNotExist = 7,
        /**
        服务器异常
        **/
        PPPayResultCodeSystemError = 8,
        /**
        充值失败
        **/
        PPPayResultCodeFail = 9,
        /**
        网络异常
        **/
        PPPayResultCodeCommunicationFail = 10,
        /**
        未处理的订单
        **/
        PPPayResultCodeUntreatedBillNo = 11,
        /**
        用户不在线(调用了logoff接口)
        **/
        PPPayResultCodeUserOffLine = 88
    }
}
