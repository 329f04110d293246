/*
 * Loads one language file into memory at construction and answers section/key lookups from that
 * cache, so later edits to the file are not seen; a missing file makes File.ReadAllLines throw.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Language
{
    /// <summary>
    /// 语言文件:程序目录下 Language\语言.ini(如 Language\en-US.ini)
    /// </summary>
    public class Ini
    {
        private Dictionary<string, string> dicValue = new Dictionary<string, string>();

        public Ini(string strLanguage)
        {
            string strPath = Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Language"), strLanguage + ".ini");
            string strSection = "";
            foreach (string strLine in File.ReadAllLines(strPath, Encoding.UTF8))
            {
                string str = strLine.Trim();
                if (str.StartsWith("[") && str.EndsWith("]"))
                {
                    strSection = str.Substring(1, str.Length - 2);
                }
                else if (str.IndexOf('=') > 0)
                {
                    int iIndex = str.IndexOf('=');
                    // Section and key are joined with a newline, which cannot occur inside a line
                    // from ReadAllLines. The split is at the first '=', so a value may contain
                    // '='; lines before any section fall under the empty section, and a repeated
                    // key keeps its last value.
                    dicValue[strSection + "\n" + str.Substring(0, iIndex).Trim()] = str.Substring(iIndex + 1).Trim();
                }
            }
        }

        /// <summary>
        /// 读取某节某键的值,没有时返回空字符串
        /// </summary>
        public string ReadValue(string strSection, string strKey)
        {
            string strValue;
            return dicValue.TryGetValue(strSection + "\n" + strKey, out strValue) ? strValue : "";
        }
    }
}
