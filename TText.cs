/*
 * Loads every language's strings into per-language tables in Init, then resolves each id against
 * the selected table, falling back to the first language and then to the caller's default. Init
 * must run before any lookup, since it also reads the selected language and fixes nfInfo. SetLang
 * changes the selection and writes it back to the same INI key that Init reads.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Runtime.InteropServices;

namespace OneTouchPhoto
{
    /// <summary>
    /// The program's strings by id, one table a language, from Strings.txt beside the exe: a
    /// "[Language name]" line starts a language (the first is the one every other falls back
    /// on), "Culture=xx-XX" gives its number format, "id=text" its strings ("\n" for a line break,
    /// "{0}" where GetFmtNum/GetFmtStr put their value). The chosen language is [SETTINGS] Lang
    /// of UCPINFO.INI in the data folder.
    /// </summary>
    public class TText
    {
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileInt(string sSectionName, string sKeyName, int nDefault, string sFileName);
        [DllImport("kernel32.dll")]
        private static extern bool WritePrivateProfileString(string sSectionName, string sKeyName, string sValue, string sFileName);

        public NumberFormatInfo nfInfo = CultureInfo.InvariantCulture.NumberFormat;
        private List<string> langNames = new List<string>();
        private List<NumberFormatInfo> langFormats = new List<NumberFormatInfo>();
        private List<Dictionary<int, string>> langStrings = new List<Dictionary<int, string>>();
        private int nLang;
        private string strIniPathUCP;

        public void Init(string strDataPath, string strExecPath)
        {
            strIniPathUCP = strDataPath + "\\UCPINFO.INI";
            langNames.Clear();
            langFormats.Clear();
            langStrings.Clear();
            // When the file is missing, every table stays empty, so each Get returns its default
            // and nfInfo stays invariant.
            string strFile = strExecPath + "\\Strings.txt";
            if (File.Exists(strFile))
            {
                foreach (string strLine in File.ReadAllLines(strFile))
                {
                    int n = strLine.IndexOf('=');
                    int nId;
                    if (strLine.StartsWith("["))
                    {
                        // Each section starts with invariant number formatting until a Culture
                        // line replaces it; Trim removes every bracket at either end.
                        langNames.Add(strLine.Trim().Trim('[', ']'));
                        langFormats.Add(CultureInfo.InvariantCulture.NumberFormat);
                        langStrings.Add(new Dictionary<int, string>());
                    }
                    else if (n > 0 && langNames.Count > 0)
                    {
                        // Only the text after the first '=' is the value, so later '=' signs stay
                        // in the text. Lines before the first section, or with no key before the
                        // '=', are ignored.
                        string strValue = strLine.Substring(n + 1).Replace("\\n", "\n");
                        if (Int32.TryParse(strLine.Substring(0, n), out nId))
                        {
                            // A later duplicate id in the same section replaces the earlier text.
                            langStrings[langNames.Count - 1][nId] = strValue;
                        }
                        else if (strLine.StartsWith("Culture="))
                        {
                            // An unknown culture name makes GetCultureInfo throw, which ends Init.
                            langFormats[langNames.Count - 1] = CultureInfo.GetCultureInfo(strValue).NumberFormat;
                        }
                    }
                }
            }
            Select(GetPrivateProfileInt("SETTINGS", "Lang", 0, strIniPathUCP));
        }

        private void Select(int n)
        {
            // An out-of-range index, such as -1 or a number past the loaded languages, falls back
            // to language 0.
            nLang = (n >= 0 && n < langNames.Count) ? n : 0;
            // With no languages loaded, the invariant format is kept.
            nfInfo = (nLang < langFormats.Count) ? langFormats[nLang] : CultureInfo.InvariantCulture.NumberFormat;
        }

        public int LangCount() { return langNames.Count; }
        public string LangName(int i) { return langNames[i]; }
        public int GetLang() { return nLang; }

        public void SetLang(int n)
        {
            Select(n);
            // The clamped index is the one stored, so an out-of-range request is saved as 0.
            WritePrivateProfileString("SETTINGS", "Lang", nLang.ToString(), strIniPathUCP);
        }

        public string Get(int nId) { return Get(nId, ""); }

        public string Get(int nId, string strDefault)
        {
            string str;
            // Get(nId) passes an empty default, so it returns "" when neither the selected
            // language nor the first has the id.
            if (nLang < langStrings.Count && langStrings[nLang].TryGetValue(nId, out str))
            {
                return str;
            }
            if (langStrings.Count > 0 && langStrings[0].TryGetValue(nId, out str))
            {
                return str;
            }
            return strDefault;
        }

        /// <summary>
        /// The value is formatted with the selected language's separators, e.g. 12345 under
        /// "{0:N0}" gives 12,345 in en-US.
        /// </summary>
        public string GetFmtNum(int nId, int n) { return String.Format(nfInfo, Get(nId), n); }
        public string GetFmtStr(int nId, string s) { return String.Format(nfInfo, Get(nId), s); }
    }
}
