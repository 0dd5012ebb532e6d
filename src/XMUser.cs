/// <summary>    
/// 用户TOKEN对象
/// </summary>
public class XMUser{

    public string UserId;

    public string Token;

    public string ChannelId;

    public string ChannelUserId;

    public string ProductCode;

    /// <summary>
    /// Writes all five fields in declaration order. A null field shows as empty, because string
    /// concatenation treats null as an empty string.
    /// </summary>
    public override string ToString() {
        return "XMUser={UserId=" + this.UserId + ",Token=" + this.Token
                + ",ChannelId=" + this.ChannelId + ",ChannelUserId="
                + this.ChannelUserId + ",ProductCode=" + this.ProductCode
                + "}";
    }
}
