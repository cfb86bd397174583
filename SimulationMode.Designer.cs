using System;
using System.Text;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO.Ports;
using System.Security.Policy;
using System.Collections.Generic;

using Ionic.Zip;

namespace OneTouchPhoto
{
    public class SimulationMode
    {
        [DllImport("kernel32.dll")]
        public static extern bool WritePrivateProfileString(string sSectionName, string sKeyName, string sValue, string sFileName);

        [DllImport("kernel32.dll")]
        public static extern int GetPrivateProfileString(string sSectionName, string sKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string sFileName);

        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]        
        public static bool listBackgrounds(string strMaterial, ref List<fpath> bgList)
        {
            bool bListed = false;

            string cDir = Program.refForm1.ImageDirec();

            string lastDirName = "";
            int slashIndex = cDir.LastIndexOf('\\');
            if (slashIndex > 0)
            {
                lastDirName = cDir.Substring(slashIndex + 1);
                if (Program.refForm1.inMaterialList(lastDirName) == true)
                {
                    cDir = cDir.Substring(0, slashIndex);
                }
            }
            cDir += "\\";
            cDir += strMaterial;

            bgList.Clear();
            if (System.IO.Directory.Exists(cDir))
            {
                // Get file names

                string[] picFiles = System.IO.Directory.GetFiles(cDir, "*.jpg");

                // Debug: count them
                string[] jpgFiles = System.IO.Directory.GetFiles(cDir, "*.jpeg");
                System.Console.WriteLine("The number of JPEG files is {0}.", (picFiles.Length + jpgFiles.Length));

                foreach (string strFile in picFiles)
                {
                    fpath curBg = new fpath();
                    curBg.strPath = strFile.Replace('/', '\\');     // Mono lists dir\Wood/x.jpg: one separator for the \ code
                    curBg.bReadOnly = IsReadOnly(strFile);
                    bgList.Add(curBg);
                }

                foreach (string strFile in jpgFiles)
                {
                    fpath curBg = new fpath();
                    curBg.strPath = strFile.Replace('/', '\\');
                    curBg.bReadOnly = IsReadOnly(strFile);
                    bgList.Add(curBg);
                }

                bListed = true;
            }

            return bListed;
        }

        public static int matchBackground(string strMatchImage, ref List<fpath> fileList)
        {
            int nMatchIndex = -1;
            int nCount = fileList.Count;
            for (int ix = 0; ix < nCount; ix++)
            {
                string strThisBg = fileList[ix].strPath;
                int nFnameStart = strThisBg.LastIndexOf('\\');
                if (nFnameStart > 0)
                {
                    strThisBg = strThisBg.Substring(nFnameStart + 1);
                }
                if (String.Compare(strMatchImage, strThisBg, true) == 0)
                {
                    nMatchIndex = ix;
                    break;
                }
            }

            return nMatchIndex;
        }

        private static Boolean IsReadOnly(string strFile)
        {
            bool bReadOnly = true;		// default

            if ((strFile != "") && ((File.GetAttributes(strFile) & FileAttributes.ReadOnly) != FileAttributes.ReadOnly))
            {
                // System dialog will fail with read-only
                bReadOnly = false;
            }

            return bReadOnly;
        }

        public static void updateColorSel(int nNewSel, int nSimType, string strFilter, string strBackground)
        {
            if ((strBackground == null) || (strBackground == "") || (nSimType == 0) || (nSimType == 1))
            {
                strBackground = "Colors";
            }
            else
            {
                // The list's key is the picture's base name, as getColorSel writes it.
                strBackground = extractBasename(strBackground);
            }

            string strColorSet = GetPrivateProfileString(strFilter, strBackground);

            if (strColorSet.Length > 0)
            {
                string strOut = "";

                string[] strColorArray = strColorSet.Split(',');
                for (int ix = 0; ix <= strColorArray.GetUpperBound(0); ix++)
                {
                    if (strColorArray[ix][0] == '+')
                    {
                        // remove the previous selection
                        strColorArray[ix] = strColorArray[ix].Substring(1);
                    }

                    if (ix == nNewSel)
                    {
                        // add the new selection
                        strColorArray[ix] = "+" + strColorArray[ix];
                    }

                    if (ix > 0)
                    {
                        strOut += ",";
                    }
                    strOut += strColorArray[ix];
                }

                // Write it out
                SimulationMode.WritePrivateProfileString(strFilter, strBackground, strOut, Program.refForm1.IniPath());
            }
        }

        /// <summary>
        /// getColorSel		// Set colors for Artwork simulation
        /// </summary>
        public static int getColorSel(int nSimType, string strFilter, string strBackground, Color[] colorArray)
        {
            int nCnt;
            int nSelIndex = -1;                                 // No selection

            if (nSimType == 2 || nSimType == 3)
            {
                if (strBackground == null || strBackground == "")
                {
                    strBackground = GetPrivateProfileString(strFilter, "Background");
                    if (strBackground.Length == 0)
                    {
                        return nSelIndex;
                    }
                }

                if (strBackground.IndexOf('\\') > 0 || strBackground.IndexOf(':') > 0 || strBackground.IndexOf('.') > 0)
                {
                    strBackground = extractBasename(strBackground);
                }
            }
            else
            {
                strBackground = "Colors";
            }

            // Get the color set
            string strColorSet = GetPrivateProfileString(strFilter, strBackground);
            if (strColorSet.Length > 0)
            {
                #region get color from setting page
                nCnt = 0;
                string[] strColorArray = strColorSet.Split(',');                // Expect Hex RGB colors
                for (int ix = 0; ix <= colorArray.GetUpperBound(0) && ix <= strColorArray.GetUpperBound(0); ix++)
                {
                    if (strColorArray[ix][0] == '+')
                    {
                        // This is our selection
                        strColorArray[ix] = strColorArray[ix].Substring(1);     // nuke the Plus sign
                        nSelIndex = ix;                                         // Selection
                    }


                    uint argb = uint.Parse(strColorArray[ix], System.Globalization.NumberStyles.AllowHexSpecifier);
                    colorArray[ix] = Color.FromArgb((int)argb | (0xFF << 24));
                    nCnt++;
                }

                // That may be fewer than colorArray colors
                for (int ix = nCnt; ix <= colorArray.GetUpperBound(0); ix++)
                {
                    colorArray[ix] = SimulationMode.nullColor;
                }

                // No stored selection: pick the default
                if (nSelIndex < 0)
                {
                    if (nCnt == 1)
                    {
                        nSelIndex = 0;
                    }
                    else if (nSimType == 3)
                    {
                        nSelIndex = 2;                                          // default median choice of 5
                    }
                    else
                    {
                        nSelIndex = 0;
                    }
                }
                #endregion
            }

            return nSelIndex;
        }

        /// <summary>
        /// inits the color array.
        /// </summary>
        /// <param name="nSimType">Simulation Type Value</param>
        /// <param name="strFilter">Current layout type</param>
        /// <param name="strBackground">background or computer values</param>
        /// <param name="colorArray">color array from color palette</param>
        /// <returns>index of selected color</returns>
        public static int initColorArray(int nSimType, string strFilter, string strBackground, Color[] colorArray)
        {
            string strDefSel = "";
            int nCnt = 0;
            int nSelIndex = 0;

            // Fill in the color array
            switch (nSimType)
            {
                case 0:                                 // Engraving Normal
                    {
                        // Set default color array as greyscale
                        int clr = 0;
                        nCnt = 6;
                        for (int ix = 0; ix < nCnt; ix++)
                        {
                            colorArray[ix] = Color.FromArgb(255, clr, clr, clr);
                            clr += 24;
                        }
                        strBackground = "Colors";
                        strDefSel = GetPrivateProfileString("SETTINGS", "EngColorNorm");     // Default color selection
                    }
                    break;

                case 1:                                 // Engraving Inverse
                    {
                        // Set default color array as greyscale
                        int clr = 255;
                        nCnt = 6;
                        for (int ix = 0; ix < nCnt; ix++)
                        {
                            colorArray[ix] = Color.FromArgb(255, clr, clr, clr);
                            clr -= 20;
                        }
                        strBackground = "Colors";
                        strDefSel = GetPrivateProfileString("SETTINGS", "EngColorInv");      // Default color selection
                    }
                    break;

                case 2:                                 // Artwork - extract color from file
                    {
                        
                        colorArray[0] = ExtractColor(strFilter, strBackground);
                        nCnt = 1;
                        // no default
                    }
                    break;

                case 3:                                 // Artwork - calculate colors
                    {
                        nCnt = CalcImageColor(strFilter, strBackground, colorArray);
                        strDefSel = GetPrivateProfileString("SETTINGS", "EngColorCal");      // Default color selection
                        nSelIndex = 2;                                                       // default median choice of 5
                    }
                    break;
            }

            // Determine default selection
            int nNewSel;
            if (strDefSel.Length > 0)
            {
                nNewSel = int.Parse(strDefSel);
            }
            else
            {
                if (nCnt == 1)
                {
                    nNewSel = 0;
                }
                else
                {
                    nNewSel = nSelIndex;
                }
            }

            // Build the color list, then clear the rest of the color array
            string strOut = "";
            for (int ix = 0; ix < nCnt; ix++)
            {
                int rgb = colorArray[ix].ToArgb() & 0xFFFFFF;
                if (strOut.Length > 0)
                {
                    strOut += ",";
                }
                if (ix == nNewSel)
                {
                    strOut += "+";
                }
                strOut += rgb.ToString("X");
            }
            for (int ix = nCnt; ix <= colorArray.GetUpperBound(0); ix++)
            {
                colorArray[ix] = SimulationMode.nullColor;
            }

            // Write it out
            SimulationMode.WritePrivateProfileString(strFilter, extractBasename(strBackground), strOut, Program.refForm1.IniPath());

            return nNewSel;
        }

        /// <summary>
        /// Get the Default image path used for Engraving Simulation
        /// </summary>
        public static string GetImagePath()
        {
            string strCurDir = Program.refForm1.ExecDirec();                // 1-Touch

            // Check for bin
            string strAbsDir = strCurDir + "\\bin";
            if (System.IO.Directory.Exists(strAbsDir))
            {
                strCurDir = strAbsDir;                                  // Force to sub-dir
            }

            // Check for 1-Touch
            strAbsDir = strCurDir + "\\1-Touch";
            if (System.IO.Directory.Exists(strAbsDir))
            {
                strCurDir = strAbsDir;                                  // Force to sub-dir
            }

            strCurDir += "\\";

            return strCurDir;
        }

        static private Color nullColor = Color.FromArgb(128, 0, 0, 0);

        /// <summary>
        /// Extract Colour from an image
        /// </summary>
        private static Color ExtractColor(string strFilter, string strBackground)
        {
            Color color = nullColor;

            try
            {
                Bitmap bgImage = (Bitmap)System.Drawing.Image.FromFile(strBackground.Replace('\\', Path.DirectorySeparatorChar));
                if (bgImage != null)
                {
                    color = BitmapFilter.ExtractEngrColor(bgImage);
                    bgImage.Dispose();
                }
            }
            catch
            {
            }

            return color;
        }

        /// <summary>
        /// Calculate background colours - based on desktop code
        /// </summary>
        private static int CalcImageColor(string strFilter, string strBackground, Color[] colorArray)
        {
            int nCount = 0;

            try
            {
                Bitmap bgImage = (Bitmap)System.Drawing.Image.FromFile(strBackground.Replace('\\', Path.DirectorySeparatorChar));
                if (bgImage != null)
                {
                    // Find representative colour
                    Color avg = BitmapFilter.AverageColor(bgImage);
                    // Derive Engraving colours
                    RGB rgb = new RGB();
                    rgb.Red = avg.R;
                    rgb.Blue = avg.B;
                    rgb.Green = avg.G;
                    HSL hslShade = new HSL();
                    BitmapFilter.RGBtoHSL(rgb, hslShade);

                    for (int ix = 0; ix <= colorArray.GetUpperBound(0); ix++)
                    {
                        hslShade.Luminance = 0.1 * ix;
                        BitmapFilter.HSLtoRGB(hslShade, rgb);
                        colorArray[ix] = Color.FromArgb(rgb.Red, rgb.Green, rgb.Blue);
                        nCount++;
                    }
                    bgImage.Dispose();
                }
            }
            catch
            {
            }

            return nCount;
        }

        /// <summary>
        /// Strip off just the filename component
        /// </summary>
        private static string extractBasename(string strPath)
        {
            string strName;
            int nIndex = strPath.LastIndexOfAny(new char[] { '/', '\\' });
            if (nIndex <= 0)
            {
                nIndex = strPath.LastIndexOf(':');
            }
            if (nIndex > 0)
            {
                strName = strPath.Substring(nIndex + 1);
            }
            else
            {
                strName = strPath;
            }

            // Trim extension
            nIndex = strName.LastIndexOf('.');
            if (nIndex > 0)
            {
                strName = strName.Substring(0, nIndex);
            }

            // There must no be spaces and must be 16 characters or less

            // Just chop it at 16
            if (strName.Length > 16)
            {
                strName = strName.Substring(0, 15) + '*';
            }

            do
            {
                nIndex = strName.IndexOf(' ');
                if (nIndex >= 0)
                {
                    string strTmp = "";
                    if (nIndex > 0)
                    {
                        strTmp = strName.Substring(0, nIndex);
                    }
                    strTmp += '_';
                    nIndex++;
                    if (nIndex < strName.Length)
                    {
                        strTmp += strName.Substring(nIndex);
                    }
                    strName = strTmp;
                }
            } while (nIndex >= 0);

            return strName;
        }

        /// <summary>
        /// Get Private Ini Profile from general Ini file
        /// </summary>
        public static string GetPrivateProfileString(string strSection, string strParam)
        {
            string strRtn = "";
            StringBuilder sb = new StringBuilder(1024);
            int nRead = GetPrivateProfileString(strSection, strParam, "", sb, 1023, Program.refForm1.IniPath());
            if (nRead > 0)
            {
                if (sb[0] == '\"')
                {
                    sb.Remove(0, 1);                                // Strip off the leading quote
                    nRead--;
                    if (sb[nRead - 1] == '\"')
                    {
                        sb.Remove(nRead - 1, 1);                    // Strip off the trailing quote
                    }
                }
                strRtn = sb.ToString();
            }

            return strRtn;
        }
    }
}
