/*
 * Reads and updates named values under configuration/userinfo in Config.xml inside
 * Application.dataPath, handing both jobs to the XmlDocumentHelper singleton; the protected
 * constructor leaves Singleton<XmlDataManager> as the way to get an instance.
 */
using System;
using UnityEngine;

/// <summary>
/// 提供xml存取
/// </summary>
public class XmlDataManager : Singleton<XmlDataManager>
{
    /// <summary>
	///  构造函数
	/// </summary>

	protected XmlDataManager()
	{
	}

    /// <summary>
    /// 读取配置信息 
    /// </summary>
    public string ReadConfigInfo(String name)
    {
        string xmlPath = Application.dataPath + "\\Config.xml";

        return Singleton<XmlDocumentHelper>.Instance.Read(xmlPath, "configuration/userinfo", name);
    }

    /// <summary>
    /// 更新配置信息 
    /// </summary>
    public bool UpdateConfigInfo(String name, String text)
    {
        string xmlPath = Application.dataPath + "\\Config.xml";

        return Singleton<XmlDocumentHelper>.Instance.Update(xmlPath, "configuration/userinfo", name, text);
    }
}
