/*
 * Keeps a short list of recently used accounts in a text file under the app's persistent data
 * path, stored as JSON that is passed through Encry. ReadHistory loads and decodes the list. It
 * returns an empty list when the file is missing or cannot be parsed. WriteHistory and
 * DeleteHistory each read the whole list, change it in memory, then rewrite the file through
 * SaveFile. WriteHistory takes the current account from MyPlayerPrefs and from the login data.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System;

public class AccountListDataManager
{
    private static string path = Application.persistentDataPath + "/accountInfo.txt";

    public static List<AccountInfo> ReadHistory()
    {
        List<AccountInfo> mRecentAccountInfoList = new List<AccountInfo>();
        mRecentAccountInfoList.Clear();
        // A missing file yields an empty list rather than null.
        if (File.Exists(path) == false)
            return mRecentAccountInfoList;
        string str = File.ReadAllText(path);
        str = Encry.Decrypt(str);
        try
        {
            // If parsing throws, the empty list created above is returned, so a corrupt file reads
            // as no history.
            mRecentAccountInfoList = LitJson.JsonMapper.ToObject<List<AccountInfo>>(str);
        }
        catch (Exception e)
        {
            Debuger.LogError("read history account Error!,Clear!" + e);
        }

        return mRecentAccountInfoList;
    }

    public static void DeleteHistory(AccountInfo info)
    {
        var his = ReadHistory();

        // Entries are matched on accountName only, and the file is rewritten only when at least
        // one entry was removed.
        if (his.RemoveAll(o => o.accountName == info.accountName) > 0)
        {
            SaveFile(his);
        }
        else
        {
            Debuger.LogError("remove failed");
        }


        // Once no accounts remain, every PlayerPrefs key is cleared, which also happens when the
        // list was already empty before removal.
        if (his.Count <= 0)
        {
            PlayerPrefs.DeleteAll();
        }


    }

    /// <summary>
    /// 记录切换渠道记录的本地信息
    /// </summary>
    public static void WriteHistory()
    {
        List<AccountInfo> mRecentAccountInfoList = ReadHistory();

        string aliasAccountName = MyPlayerPrefs.GetAccountAlias();
        string account = MyPlayerPrefs.GetAccount();
        string pwd = MyPlayerPrefs.GetPwd();
        bool bInd = Singleton<UserDataManager>.Instance.mLoginDataManager.tIsBind;

        // accountName is the key, so an existing entry is updated in place instead of being
        // duplicated.
        AccountInfo newInfo = mRecentAccountInfoList.Find(o => o.accountName == account);
        if (newInfo == null)
        {
            newInfo = new AccountInfo();
            newInfo.aliasAccountName = aliasAccountName;
            newInfo.accountName = account;
            newInfo.pwd = pwd;
            newInfo.timestamp = TimeManager.GetEpochSyn();
            newInfo.isBind = bInd;
            mRecentAccountInfoList.Add(newInfo);
        }
        else
        {
            newInfo.aliasAccountName = aliasAccountName;
            newInfo.pwd = pwd;
            newInfo.timestamp = TimeManager.GetEpochSyn();
            newInfo.isBind = bInd;
        }




        // Entries are sorted newest first by timestamp. With 7 entries, RemoveRange(5, 2) drops
        // the two oldest, leaving at most 5.
        mRecentAccountInfoList.Sort((a, b) => b.timestamp.CompareTo(a.timestamp));
        if (mRecentAccountInfoList.Count > 5)
        {
            mRecentAccountInfoList.RemoveRange(5, mRecentAccountInfoList.Count - 5);
        }

        SaveFile(mRecentAccountInfoList);
    }

    private static void SaveFile(List<AccountInfo> mRecentAccountInfoList)
    {
        string str = string.Empty;
        try
        {
            str = LitJson.JsonMapper.ToJson(mRecentAccountInfoList);
        }
        catch
        {
            Debuger.LogError(" write history List to json error! Clear!");
            return;
        }
        string sourcestr = Encry.Encrypt(str);
        if (File.Exists(path))
            File.Delete(path);
        File.WriteAllText(path, sourcestr);
    }

}
