/*
 * Holds the test switches as public booleans with built-in defaults, and can copy them from
 * another instance. ReadSettings fills the switches from the INI and WriteSettings writes every
 * switch back under the same keys. ReadSettings uses the switches' current values as its defaults,
 * so the result depends on what the instance held before the call.
 */
using System;
using System.Runtime.InteropServices;

namespace OneTouchPhoto
{
    /// <summary>
    /// Test switches from [SETTINGS] of 1-TouchPhoto.ini, each key named as its field without the
    /// "b" (EnableCustom, FileOpenAtStart, …), 1 or 0; a missing key keeps the built-in value.
    /// </summary>
    public class TestSettings
    {
        [DllImport("kernel32.dll")]
        private static extern int GetPrivateProfileInt(string sSectionName, string sKeyName, int nDefault, string sFileName);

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
        /// <summary>
        /// Copies all nine switches; adding a switch means adding it here, in ReadSettings and in
        /// WriteSettings.
        /// </summary>
        public TestSettings(TestSettings ts)
        {
            bEnableCustom = ts.bEnableCustom;
            bFileOpenAtStart = ts.bFileOpenAtStart;
            bShowSaveWarning = ts.bShowSaveWarning;
            bAllowInvert = ts.bAllowInvert;
            bGrayscaleStep = ts.bGrayscaleStep;
            bBlurXStep = ts.bBlurXStep;
            bBlurYStep = ts.bBlurYStep;
            bCLFStep = ts.bCLFStep;
            bUseMatrix = ts.bUseMatrix;
        }

        private static bool Read(string strKey, bool bDefault, string strIniPath)
        {
            // Any nonzero number reads as true, so 2 counts as on; the default is passed in as 1
            // or 0.
            return GetPrivateProfileInt("SETTINGS", strKey, bDefault ? 1 : 0, strIniPath) != 0;
        }

        public void ReadSettings(string strIniPath)
        {
            // Each read passes the field's current value as the default, so a value set in code
            // before the call survives for any key absent from the file.
            bEnableCustom = Read("EnableCustom", bEnableCustom, strIniPath);
            bFileOpenAtStart = Read("FileOpenAtStart", bFileOpenAtStart, strIniPath);
            bShowSaveWarning = Read("ShowSaveWarning", bShowSaveWarning, strIniPath);
            bAllowInvert = Read("AllowInvert", bAllowInvert, strIniPath);
            bGrayscaleStep = Read("GrayscaleStep", bGrayscaleStep, strIniPath);
            bBlurXStep = Read("BlurXStep", bBlurXStep, strIniPath);
            bBlurYStep = Read("BlurYStep", bBlurYStep, strIniPath);
            bCLFStep = Read("CLFStep", bCLFStep, strIniPath);
            bUseMatrix = Read("UseMatrix", bUseMatrix, strIniPath);
        }

        /// <summary>Writes the switches to [SETTINGS] as 1 or 0, keyed as ReadSettings reads them.</summary>
        public void WriteSettings(string strIniPath)
        {
            // The two arrays must stay in the same order, because key i is written with value i.
            string[] strKeys = { "EnableCustom", "FileOpenAtStart", "ShowSaveWarning", "AllowInvert", "GrayscaleStep", "BlurXStep", "BlurYStep", "CLFStep", "UseMatrix" };
            bool[] bValues = { bEnableCustom, bFileOpenAtStart, bShowSaveWarning, bAllowInvert, bGrayscaleStep, bBlurXStep, bBlurYStep, bCLFStep, bUseMatrix };
            for (int i = 0; i < strKeys.Length; i++)
            {
                // The write goes through FilterSettings' WritePrivateProfileString, because this
                // class declares only GetPrivateProfileInt.
                FilterSettings.WritePrivateProfileString("SETTINGS", strKeys[i], bValues[i] ? "1" : "0", strIniPath);
            }
        }
    }
}
