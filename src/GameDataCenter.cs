/*
 * Holds the player's login fields in a lazily created, process-wide singleton and persists them as
 * XML in Config.xml under Unity's persistent data path. Save writes the current instance to that
 * file. Load reads the file back and replaces the singleton, so references taken from Instance
 * before Load keep pointing at the old object.
 */
using System;
using UnityEngine;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Text;

[Serializable]
public class GameDataCenter
{
    /// <summary>
    /// The volatile field and the lock below let only one thread create the first instance, while
    /// later reads skip the lock.
    /// </summary>
    private static volatile GameDataCenter instance;

    /// <summary>
    /// XmlSerializer writes these public fields; the get-only properties below are not stored.
    /// </summary>
    public string mUserName = string.Empty;
    public string mPassWord = string.Empty;
    public string mUserID = string.Empty;
    public string mIsFacebookNeedAuto = "1";

    private static object syncRoot = new object();
    public static GameDataCenter Instance
    {
        get 
        {
            if (instance == null) 
            {
                lock (syncRoot) 
                {
                    if (instance == null) {
                        instance = new GameDataCenter();
                    }
                }
            }
            return instance;
        }
    }

    public string mDataFilePath
    {
        get
        {
            return Application.persistentDataPath + "/Config.xml";
        }
    }
    public bool mHasSave
    {
        get
        {
            return File.Exists(mDataFilePath);
        }
    }
    public void Save()
    {
        try
        {
            // FileMode.Create overwrites any earlier file, and any exception here is only logged.
            StreamWriter fStream = new StreamWriter(File.Open(mDataFilePath, FileMode.Create), Encoding.UTF8);
            XmlSerializer xmlSer = new XmlSerializer(typeof(GameDataCenter));
            xmlSer.Serialize(fStream, this);
            fStream.Close();
        }
        catch(Exception e)
        {
            Debuger.Log("Save Error:" + e.ToString());
        }
    }
    public bool Load()
    {
        try
        {
            if (mHasSave == false)
            {
                return false;
            }
            StreamReader fStream = new StreamReader(File.Open(mDataFilePath,FileMode.Open),Encoding.UTF8);
            XmlTextReader xmlReader = new XmlTextReader(fStream);
            // With a null resolver the reader does not fetch external entities or DTDs.
            xmlReader.XmlResolver = null;
            XmlSerializer xmlSer = new XmlSerializer(typeof(GameDataCenter));
            GameDataCenter ga = xmlSer.Deserialize(xmlReader) as GameDataCenter;
            fStream.Close();
            GameDataCenter.instance = ga;
        }
        catch(Exception e)
        {
            Debuger.Log("Load Fail:" + e.ToString());
        }
        return true;
    }
}
