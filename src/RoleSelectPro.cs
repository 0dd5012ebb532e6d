/// <summary>
/// One selectable player role. Plain data with no derived values.
/// </summary>
public class RoleSelectPro
{
    /// <summary>
    /// id
    /// </summary>
    public int tId;
    /// <summary>
    /// 性别
    /// </summary>
    public SexType tSex;
    /// <summary>
    /// 名字
    /// </summary>
    public string tName;
    /// <summary>
    /// 头像图
    /// </summary>
    public string tImgName;
}
