using System;

namespace OneTouchPhoto
{
    public class TestSettings
    {
        public bool bEnableCustom;
        public bool bFileOpenAtStart;
        public bool bShowSaveWarning = true;
        public bool bAllowInvert = true;
        public bool bGrayscaleStep = true;
        public bool bBlurXStep = true;
        public bool bBlurYStep = true;
        public bool bCLFStep = true;
        public bool bUseMatrix;
        public TestSettings() { }
        public TestSettings(TestSettings ts) { throw new NotImplementedException(); }
        public void ReadSettings(string strIniPath) { throw new NotImplementedException(); }
    }
}
