using System.IO;
using System.Collections.Generic;


/// <summary>
/// 服务器数据
/// </summary>
public class ServerData
{
    /// <summary>
    /// 服务器ID
    /// </summary>
    public int tId;
    /// <summary>
    /// 服务器IP地址
    /// </summary>
    public string tIp;
    /// <summary>
    /// 服务器端口
    /// </summary>
    public int tPort;
    /// <summary>
    /// 服务器名称
    /// </summary>
    public string tName;
    /// <summary>
    /// 服务器配置表版本号
    /// </summary>
    public int tTableVersionId;
    /// <summary>
    /// 服务器状态
    /// </summary>
    public string tServerStatusStr;
    /// <summary>
    /// 配置表下载地址
    /// </summary>
    public string tTableUrl;
    /// <summary>
    /// 服务器版本号
    /// </summary>
    public int tServerVersionId;
    /// <summary>
    /// 服务器配置表的下载地址
    /// </summary>
    public string tNewTableUrl;

    public ServerData()
    { }
}
/// <summary>
///  服务器类
/// </summary>
public class RecommendServerManager
{
    public string tTableUrl;
    public string tStopDesc;
    public int tTableVersionId;
    public string tServerStatusStr;
    //服务器log表版本
    public int tServerLogTableVersionId;
    //灵境回调地址
    public string tTorreTorCallBackUrl;
    /// <summary>
    /// 服务器版本
    /// </summary>
    public int tServerVersionId;
    /// <summary>
    /// 服务器配置表的下载地址
    /// </summary>
    public string tNewTableUrl;
    /// <summary>
    /// 是否显示开服时间文字
    /// </summary>
    public bool tIsNeedShowNextServerOpenTime;
    /// <summary>
    /// 下一个开服时间
    /// </summary>
    public int tNextOpenZoneTime;

    /// <summary>
    /// 开服前文字显示
    /// </summary>
    public string tBeforeOpenZoneFormat;
    /// <summary>
    /// 开服后文字显示
    /// </summary>
    public string tAfterOpenZoneFormat;

    /// <summary>
    /// 上次登录服务器列表
    /// </summary>
    private List<ServerData> lastLoginServerList = new List<ServerData>();
    /// <summary>
    /// 服务器列表
    /// </summary>
    private List<ServerData> allServerListList = new List<ServerData>();
    /// <summary>
    /// 获得上次登录服务器列表
    /// </summary>
    /// <returns></returns>
    public List<ServerData> GetLastLoginServerList()
    {
        // Returns the live list, which the next InitServerList clears and refills.
        return lastLoginServerList;
    }
    /// <summary>
    /// 获得服务器列表
    /// </summary>
    /// <returns></returns>
    public List<ServerData> GetAllServerListList()
    {
        return allServerListList;
    }
    /// <summary>
    /// 初始化服务器信息
    /// </summary>
    public void InitServerList(BinaryReader br)
    {
        // Message layout: last-login servers, all servers, then a version/url block for each list
        // in that order, each part led by an Int32 count.
        lastLoginServerList.Clear();
        int count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            lastLoginServerList.Add(ReadServerData(br));
        }

        count = br.ReadInt32();
        allServerListList.Clear();
        for (int i = 0; i < count; i++)
        {
            allServerListList.Add(ReadServerData(br));
        }
        // Unlike the lists above, these blocks patch entries by index. A count above the list size
        // throws ArgumentOutOfRangeException, and entries past the count keep their default
        // version and url.
        count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            lastLoginServerList[i].tServerVersionId = br.ReadInt32();
            lastLoginServerList[i].tNewTableUrl = Singleton<PacketManager>.Instance.GetString(br);
        }
        count = br.ReadInt32();
        for (int i = 0; i < count; i++)
        {
            allServerListList[i].tServerVersionId = br.ReadInt32();
            allServerListList[i].tNewTableUrl = Singleton<PacketManager>.Instance.GetString(br);
        }
    }
    /// <summary>
    /// 从BinaryReader读取serverData
    /// </summary>
    private ServerData ReadServerData(BinaryReader br)
    {
        // Field order must match the sender: id, ip, port, name, table version, status, table url.
        ServerData tServerData = new ServerData();
        tServerData.tId = br.ReadInt32();
        tServerData.tIp = Singleton<PacketManager>.Instance.GetString(br);
        tServerData.tPort = br.ReadInt32();
        tServerData.tName = Singleton<PacketManager>.Instance.GetString(br);
        tServerData.tTableVersionId = br.ReadInt32();
        tServerData.tServerStatusStr = Singleton<PacketManager>.Instance.GetString(br);
        tServerData.tTableUrl = Singleton<PacketManager>.Instance.GetString(br);
        return tServerData;
    }
}
