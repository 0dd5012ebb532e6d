/*
 * Reads and writes single values in small XML files and builds the skeleton of one. Update and
 * Read load the file fresh on each call, select nodes with an XPath expression, and scan only the
 * direct children of each match for the first element with the given name. Create returns a
 * configuration/userinfo/username document as a string without saving it.
 */
using System.Xml;

public class XmlDocumentHelper : Singleton<XmlDocumentHelper>
{
    protected XmlDocumentHelper() { }

    /// <summary>
    /// 修改节点
    /// </summary>
    /// <param name="path">XML文档名字</param>
    /// <param name="node">充当搜索的键的节点名</param>
    /// <param name="name">要修改的键名</param>
    /// <param name="text">要修改的值</param>
    /// <returns></returns>
    public bool Update(string path, string node, string name, string text)
    {
        XmlDocument doc = new XmlDocument();
        // With no resolver, the loader does not fetch external DTDs or entities that the file
        // references.
        doc.XmlResolver = null;
        try
        {
            doc.Load(path);
            XmlNodeList nodes = doc.SelectNodes(node);
            foreach (XmlNode aNode in nodes)
            {
                foreach (XmlNode item in aNode)
                {
                    if (item.Name ==name)
                    {
                        item.InnerText = text;
                        // Only the first matching child across all selected nodes changes; the
                        // file is saved at once and later duplicates stay as they were.
                        doc.Save(path);
                        return true;
                    }
                }
            }
        }
        catch
        {
        }
        // False covers a missing or unparsable file, an invalid XPath, a failed save, or no
        // matching child.
        return false;
    }
    /// <summary>
    /// 读取节点
    /// </summary>
    /// <param name="path">XML文档名字</param>
    /// <param name="node">充当搜索的键的节点名</param>
    /// <param name="name">要读取的键名</param>
    /// <returns></returns>
    public string Read(string path, string node, string name)
    {
        XmlDocument doc = new XmlDocument();
        doc.XmlResolver = null;
        try
        {
            doc.Load(path);
            XmlNodeList nodes = doc.SelectNodes(node);
            foreach (XmlNode aNode in nodes)
            {
                foreach (XmlNode item in aNode)
                {
                    if (item.Name == name)
                    {
                        return item.InnerText;
                    }
                }
            }
        }
        catch
        {
        }
        // Callers cannot tell a failure or missing element from an element whose text really is
        // empty.
        return string.Empty;
    }
    /// <summary>
    /// 创建配置文件的结构
    /// </summary>
    /// <returns></returns>
    public string Create()
    {
        XmlDocument doc = new XmlDocument();

        try
        {
            XmlDeclaration xmldecl = doc.CreateXmlDeclaration("1.0", "utf-8", null);
            XmlElement root = doc.CreateElement("configuration");
            XmlElement nnroot = doc.CreateElement("userinfo");
            XmlElement applicationroot = doc.CreateElement("username");
            applicationroot.InnerText = string.Empty;

            nnroot.AppendChild(applicationroot);
            doc.AppendChild(xmldecl);
            doc.AppendChild(root);
            root.AppendChild(nnroot);

            return doc.InnerXml;
        }

        catch
        {
        }
        return string.Empty;
    }
}
