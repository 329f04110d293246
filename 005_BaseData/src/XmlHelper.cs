/*
 * Writes XML parameter files through a path-keyed cache: Open loads a document, Append edits only
 * that in-memory copy, and Close saves it and drops it. Read bypasses the cache and loads the file
 * fresh, so it sees appended nodes only after Close. Create, Open, Append and Close log exceptions
 * and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace BaseData
{
    /// <summary>
    /// XML参数文件的读写:CreateXmlDocument 新建,Open 打开,Append 添加节点,Close 保存关闭,Read 读取
    /// </summary>
    public class XmlHelper
    {
        /// <summary>
        /// Keyed by the exact path string, so one file opened under two spellings gives two
        /// separate entries.
        /// </summary>
        private static Dictionary<string, XmlDocument> dicDocument = new Dictionary<string, XmlDocument>();

        /// <summary>
        /// 新建只有根节点的XML文件
        /// </summary>
        public static bool CreateXmlDocument(string strPath, string strRootNode, string strEncoding)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", strEncoding, null));
                xmlDoc.AppendChild(xmlDoc.CreateElement(strRootNode));
                // Save overwrites any existing file at this path.
                xmlDoc.Save(strPath);
                return true;
            }
            catch (Exception ex)
            {
                BaseData.WriteLog(GlobalClass.blWriteLog, "XmlHelper:CreateXmlDocument:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 打开XML文件,之后的 Append 在内存中进行,Close 时保存
        /// </summary>
        public static bool Open(string strPath)
        {
            try
            {
                XmlDocument xmlDoc = new XmlDocument();
                xmlDoc.Load(strPath);
                // Opening a path again replaces its cached document and discards any unsaved
                // appends.
                dicDocument[strPath] = xmlDoc;
                return true;
            }
            catch (Exception ex)
            {
                BaseData.WriteLog(GlobalClass.blWriteLog, "XmlHelper:Open:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 在 strParentPath 节点下添加 strNode 节点;strAttribute 为空时 strValue 为节点内容,否则为该属性的值
        /// </summary>
        public static bool Append(string strPath, string strParentPath, string strNode, string strAttribute, string strValue)
        {
            try
            {
                XmlDocument xmlDoc;
                // Without an earlier Open for this path, nothing is appended and the method
                // returns false.
                if (!dicDocument.TryGetValue(strPath, out xmlDoc))
                    return false;
                XmlElement xmlElement = xmlDoc.CreateElement(strNode);
                if (string.IsNullOrEmpty(strAttribute))
                    xmlElement.InnerText = strValue;
                else
                    xmlElement.SetAttribute(strAttribute, strValue);
                // If the parent XPath matches nothing, SelectSingleNode returns null and this call
                // throws; the catch then logs it and returns false. Only the first matching parent
                // receives the node.
                xmlDoc.SelectSingleNode(strParentPath).AppendChild(xmlElement);
                return true;
            }
            catch (Exception ex)
            {
                BaseData.WriteLog(GlobalClass.blWriteLog, "XmlHelper:Append:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 保存并关闭打开的XML文件
        /// </summary>
        public static bool Close(string strPath)
        {
            try
            {
                XmlDocument xmlDoc;
                if (!dicDocument.TryGetValue(strPath, out xmlDoc))
                    return false;
                xmlDoc.Save(strPath);
                // The entry is removed only after a successful save; if Save throws, the document
                // stays cached.
                dicDocument.Remove(strPath);
                return true;
            }
            catch (Exception ex)
            {
                BaseData.WriteLog(GlobalClass.blWriteLog, "XmlHelper:Close:" + ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// 读取节点内容(strAttribute 为空)或属性值;节点不存在时返回空字符串
        /// </summary>
        public static string Read(string strPath, string strNodePath, string strAttribute)
        {
            // There is no try block here, so a missing file, bad XML or an invalid XPath throws to
            // the caller.
            XmlDocument xmlDoc = new XmlDocument();
            xmlDoc.Load(strPath);
            XmlNode xmlNode = xmlDoc.SelectSingleNode(strNodePath);
            if (xmlNode == null)
                return "";
            if (string.IsNullOrEmpty(strAttribute))
                return xmlNode.InnerText;
            XmlAttribute xmlAttribute = xmlNode.Attributes[strAttribute];
            return xmlAttribute == null ? "" : xmlAttribute.Value;
        }
    }
}
