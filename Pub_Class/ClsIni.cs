/*
 * Reads and writes key=value lines grouped under [section] headers. It loads the whole file as a
 * list of lines and finds the key with FindKey; a write then saves the whole list back. Section
 * and key names match case-insensitively, and spaces around them are ignored. A failed read
 * returns a fixed not-found text instead of throwing, so callers compare the result with that
 * literal.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Pub_Class
{
    /// <summary>
    /// INI 文件读写（托管实现，Mono 下没有 Windows 的配置文件 API）。
    /// 路径里的 \ 与 / 都按目录分隔符处理；文件用 UTF-8。
    /// </summary>
    public class ClsIni
    {
        private static string GetPath(string sFilePath)
        {
            // Example: on Linux "dir\x.ini" becomes "dir/x.ini"; on Windows "dir/x.ini" becomes
            // "dir\x.ini".
            return sFilePath.Replace('\\', Path.DirectorySeparatorChar).Replace('/', Path.DirectorySeparatorChar);
        }

        /// <summary>
        /// 找到 sSection 节里 sKey 所在的行号；iSectionLine 返回节标题的行号，没有为 -1
        /// </summary>
        private static int FindKey(List<string> oLines, string sSection, string sKey, ref int iSectionLine)
        {
            bool bInSection = false;
            iSectionLine = -1;
            for (int i = 0; i < oLines.Count; i++)
            {
                string sLine = oLines[i].Trim();
                // Each header line turns the in-section flag on or off. If the same section
                // appears twice, iSectionLine holds the last such header seen.
                if (sLine.StartsWith("[") && sLine.EndsWith("]"))
                {
                    bInSection = string.Equals(sLine.Substring(1, sLine.Length - 2).Trim(), sSection, StringComparison.OrdinalIgnoreCase);
                    if (bInSection)
                        iSectionLine = i;
                }
                else if (bInSection && sLine.IndexOf('=') > 0 && string.Equals(sLine.Substring(0, sLine.IndexOf('=')).Trim(), sKey, StringComparison.OrdinalIgnoreCase))
                {
                    // Only the first '=' splits the key from the value. Lines with no '=', or with
                    // '=' as the first character, never match.
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// 读取键值；文件、节或键不存在时返回 "没有找到！"
        /// </summary>
        public static string ReadIni(string sSection, string sKey, string sFilePath)
        {
            string sPath = GetPath(sFilePath);
            if (!File.Exists(sPath))
                return "没有找到！";
            List<string> oLines = new List<string>(File.ReadAllLines(sPath, Encoding.UTF8));
            int iSection = -1;
            int iLine = FindKey(oLines, sSection, sKey, ref iSection);
            if (iLine < 0)
                return "没有找到！";
            // The value is everything after the first '=', trimmed: "Key = a=b " gives "a=b".
            return oLines[iLine].Substring(oLines[iLine].IndexOf('=') + 1).Trim();
        }

        /// <summary>
        /// 写入键值，文件或节不存在时新建
        /// </summary>
        public static bool WriteIni(string sSection, string sKey, string sValue, string sFilePath)
        {
            try
            {
                string sPath = GetPath(sFilePath);
                List<string> oLines = File.Exists(sPath) ? new List<string>(File.ReadAllLines(sPath, Encoding.UTF8)) : new List<string>();
                int iSection = -1;
                int iLine = FindKey(oLines, sSection, sKey, ref iSection);
                // An existing key is rewritten as key=value without its old spacing. A new key
                // goes right under the section header, and a missing section is appended with its
                // key at the end of the file.
                if (iLine >= 0)
                    oLines[iLine] = sKey + "=" + sValue;
                else if (iSection >= 0)
                    oLines.Insert(iSection + 1, sKey + "=" + sValue);
                else
                {
                    oLines.Add("[" + sSection + "]");
                    oLines.Add(sKey + "=" + sValue);
                }
                // Writes UTF-8 without a byte-order mark. Any exception, including one from an
                // unwritable path, makes the method return false instead of throwing.
                File.WriteAllLines(sPath, oLines.ToArray(), new UTF8Encoding(false));
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
