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

        /// <summary>Writes the switches to [SETTINGS] as 1 or 0, keyed as ReadSettings reads them.</summary>
        public void WriteSettings(string strIniPath)
        {
            string[] strKeys = { "EnableCustom", "FileOpenAtStart", "ShowSaveWarning", "AllowInvert", "GrayscaleStep", "BlurXStep", "BlurYStep", "CLFStep", "UseMatrix" };
            bool[] bValues = { bEnableCustom, bFileOpenAtStart, bShowSaveWarning, bAllowInvert, bGrayscaleStep, bBlurXStep, bBlurYStep, bCLFStep, bUseMatrix };
            for (int i = 0; i < strKeys.Length; i++)
            {
                FilterSettings.WritePrivateProfileString("SETTINGS", strKeys[i], bValues[i] ? "1" : "0", strIniPath);
            }
        }
    }
}
