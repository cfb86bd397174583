using System;
using System.Collections.Generic;

namespace OneTouchPhoto
{
    public class FilterListItem
    {
        public string strAbbrev;
        public int nCatName;
        public int nSimType;
        public FilterSettings fSettings = new FilterSettings();
    }

    public class XMLParser
    {
        public XMLParser(string strExecPath) { throw new NotImplementedException(); }
        public int InitMaterials(ref List<FilterListItem> filterList, bool bEnableCustom) { throw new NotImplementedException(); }
        public int ReadCustomList(out string[] strCustom) { throw new NotImplementedException(); }
        public string strCustomFilter(int i) { throw new NotImplementedException(); }
    }
}
