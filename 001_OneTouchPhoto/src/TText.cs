using System;
using System.Globalization;

namespace OneTouchPhoto
{
    public class TText
    {
        public NumberFormatInfo nfInfo = CultureInfo.InvariantCulture.NumberFormat;
        public void Init(string strDataPath, string strExecPath) { throw new NotImplementedException(); }
        public int LangCount() { throw new NotImplementedException(); }
        public string LangName(int i) { throw new NotImplementedException(); }
        public int GetLang() { throw new NotImplementedException(); }
        public void SetLang(int n) { throw new NotImplementedException(); }
        public string Get(int nId) { throw new NotImplementedException(); }
        public string Get(int nId, string strDefault) { throw new NotImplementedException(); }
        public string GetFmtNum(int nId, int n) { throw new NotImplementedException(); }
        public string GetFmtStr(int nId, string s) { throw new NotImplementedException(); }
    }
}
