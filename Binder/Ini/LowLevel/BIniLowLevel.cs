using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace Binder.Ini.LowLevel
{
    /// <summary>
    /// INI file access in managed code.
    /// Section and key names are case-insensitive (as Windows treats them).
    /// A missing file, section or key reads as empty string.
    /// </summary>
    public class BIniLowLevel
    {
        public struct stIniNameAndValue
        {
            public string strName;
            public string strValue;
        }

        public string ReadValue(string strPath, string strSection, string strKey)
        {
            foreach (stIniNameAndValue st in GetNamesAndValuesOfSection(strPath, strSection))
                if (String.Compare(st.strName, strKey, true) == 0)
                    return (st.strValue);
            return ("");
        }

        public void WriteValue(string strPath, string strSection, string strKey, string strValue)
        {
            List<string> lstLines = new List<string>(ReadLines(strPath));
            int i32Section = -1, i32Insert = -1;
            for (int i = 0; i < lstLines.Count; i++)
            {
                string strSectionName = SectionName(lstLines[i]);
                if (strSectionName != null)
                {
                    if (i32Section >= 0)
                        break;
                    if (String.Compare(strSectionName, strSection, true) == 0)
                        i32Section = i32Insert = i + 1;
                    continue;
                }
                if (i32Section < 0)
                    continue;
                if (lstLines[i].Trim().Length > 0)
                    i32Insert = i + 1;
                int i32Eq = lstLines[i].IndexOf('=');
                if (i32Eq > 0 && String.Compare(lstLines[i].Substring(0, i32Eq).Trim(), strKey, true) == 0)
                {
                    lstLines[i] = strKey + "=" + strValue;
                    File.WriteAllLines(strPath, lstLines.ToArray(), Encoding.Default);
                    return;
                }
            }
            if (i32Section < 0)
            {
                lstLines.Add("[" + strSection + "]");
                i32Insert = lstLines.Count;
            }
            lstLines.Insert(i32Insert, strKey + "=" + strValue);
            string strDirectory = Path.GetDirectoryName(Path.GetFullPath(strPath));
            Directory.CreateDirectory(strDirectory);
            File.WriteAllLines(strPath, lstLines.ToArray(), Encoding.Default);
        }

        public string[] GetSectionNames(string strPath, bool blSort)
        {
            List<string> lstSections = new List<string>();
            foreach (string strLine in ReadLines(strPath))
            {
                string strSectionName = SectionName(strLine);
                if (strSectionName != null)
                    lstSections.Add(strSectionName);
            }
            if (blSort)
                lstSections.Sort(StringComparer.OrdinalIgnoreCase);
            return (lstSections.ToArray());
        }

        public stIniNameAndValue[] GetNamesAndValuesOfSection(string strPath, string strSection)
        {
            List<stIniNameAndValue> lstValues = new List<stIniNameAndValue>();
            bool blInSection = false;
            foreach (string strLine in ReadLines(strPath))
            {
                string strSectionName = SectionName(strLine);
                if (strSectionName != null)
                {
                    blInSection = String.Compare(strSectionName, strSection, true) == 0;
                    continue;
                }
                int i32Eq = strLine.IndexOf('=');
                if (blInSection == false || i32Eq <= 0 || strLine.TrimStart().StartsWith(";"))
                    continue;
                stIniNameAndValue st = new stIniNameAndValue();
                st.strName = strLine.Substring(0, i32Eq).Trim();
                st.strValue = strLine.Substring(i32Eq + 1).Trim();
                lstValues.Add(st);
            }
            return (lstValues.ToArray());
        }

        private static string[] ReadLines(string strPath)
        {
            if (String.IsNullOrEmpty(strPath) || File.Exists(strPath) == false)
                return (new string[0]);
            return (File.ReadAllLines(strPath, Encoding.Default));
        }

        private static string SectionName(string strLine)
        {
            strLine = strLine.Trim();
            if (strLine.StartsWith("[") && strLine.EndsWith("]"))
                return (strLine.Substring(1, strLine.Length - 2).Trim());
            return (null);
        }
    }
}
