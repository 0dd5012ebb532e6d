/*
 * Static helpers that read and write fixed PlayerPrefs keys for server, login and table version
 * data; only pwd and AccountAlias have setters here. Keys are case-sensitive, and a missing int
 * key reads as 0 and a missing string key as an empty string.
 */
using UnityEngine;

public class MyPlayerPrefs
{
    public static int GetServerId()
    {
        return PlayerPrefs.GetInt("serverId");
    }

    public static string GetAccount()
    {
        return PlayerPrefs.GetString("Account");
    }

    public static string GetPwd()
    {
        return PlayerPrefs.GetString("pwd");
    }

    public static void SetPwd(string pwd)
    {
        PlayerPrefs.SetString("pwd", pwd);
    }

    public static string GetServerName()
    {
        return PlayerPrefs.GetString("serverName");
    }

    public static string GetLastServerIpAddr()
    {
        return PlayerPrefs.GetString("lastServerIpAddr");
    }

    public static int GetLastServerPort()
    {
        return PlayerPrefs.GetInt("lastServerPort");
    }

    public static int GetTableVersionCode()
    {
        return PlayerPrefs.GetInt("VersionCode", 0);
    }

    public static void SetAccountAlias(string accountAlias)
    {
        PlayerPrefs.SetString("AccountAlias", accountAlias);
    }

    public static string GetAccountAlias()
    {
        return PlayerPrefs.GetString("AccountAlias", string.Empty);
    }

    public static bool IsStoreAccountAlias()
    {
        // Needed because GetAccountAlias returns empty both when an empty alias was stored and
        // when none was.
        return PlayerPrefs.HasKey("AccountAlias");
    }
}
