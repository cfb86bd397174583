using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Xml.Linq;

namespace OneTouchPhoto
{
    public class FilterListItem
    {
        public string strAbbrev;
        public int nCatName;
        public int nSimType;
        public FilterSettings fSettings = new FilterSettings();
    }

    /// <summary>
    /// The material list. Standard materials come from Materials.xml beside the exe. Custom
    /// materials live in 1-TouchPhoto.ini in the data folder: [CUSTOM] Count=n, Material1 …
    /// Materialn = names, and each name's own section holds its FilterSettings
    /// (FilterSettings.WriteSettings) and SimType.
    /// </summary>
    public class XMLParser
    {
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileInt(string sSectionName, string sKeyName, int nDefault, string sFileName);
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileString(string sSectionName, string sKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string sFileName);

        private string strExecPath;
        // The custom names as the last InitMaterials read them.
        private string[] strCustom = new string[0];

        public XMLParser(string strExecPath)
        {
            this.strExecPath = strExecPath;
        }

        public int InitMaterials(ref List<FilterListItem> filterList, bool bEnableCustom)
        {
            filterList.Clear();
            using (FileStream fs = File.OpenRead(strExecPath + "\\Materials.xml"))
            {
                foreach (XElement x in XDocument.Load(fs).Root.Elements("Material"))
                {
                    FilterListItem item = new FilterListItem();
                    item.strAbbrev = (string)x.Attribute("Name");
                    item.nCatName = (int)x.Attribute("CatName");
                    item.nSimType = (int)x.Attribute("SimType");
                    item.fSettings = new FilterSettings((int)x.Attribute("Amount"), (int)x.Attribute("Radius"),
                        (int)x.Attribute("Threshold"), (int)x.Attribute("DPI"), (int)x.Attribute("ThresholdCLF"),
                        (int)x.Attribute("OutputLevel"), (int)x.Attribute("Invert") != 0, (int)x.Attribute("Enhance") != 0);
                    filterList.Add(item);
                }
            }
            int nStandard = filterList.Count;
            strCustom = new string[0];
            if (bEnableCustom)
            {
                string strIniPath = Program.refForm1.IniPath();
                ReadCustomList(out strCustom);
                foreach (string str in strCustom)
                {
                    FilterListItem item = new FilterListItem();
                    item.strAbbrev = str;
                    item.nSimType = GetPrivateProfileInt(str, "SimType", 0, strIniPath);
                    item.fSettings.ReadSettings(str, strIniPath.Substring(0, strIniPath.LastIndexOf('\\')));
                    filterList.Add(item);
                }
            }
            return nStandard;
        }

        public int ReadCustomList(out string[] strCustom)
        {
            string strIniPath = Program.refForm1.IniPath();
            List<string> names = new List<string>();
            int nCount = GetPrivateProfileInt("CUSTOM", "Count", 0, strIniPath);
            for (int i = 1; i <= nCount; i++)
            {
                StringBuilder sb = new StringBuilder(256);
                if (GetPrivateProfileString("CUSTOM", "Material" + i, "", sb, 255, strIniPath) > 0)
                {
                    names.Add(sb.ToString());
                }
            }
            strCustom = names.ToArray();
            return strCustom.Length;
        }

        public string strCustomFilter(int i)
        {
            return strCustom[i];
        }
    }
}
