/*
 * Holds the parameters for a blur step and a threshold step, plus toggles and state flags, and
 * saves and loads them through a Win32 INI file. A new object takes fixed defaults from Init. Its
 * values can be set all at once by the full constructor, piecewise by BlurSettings and
 * CLFSettings, or from disk by ReadSettings. WriteSettings stores them again. The Range methods
 * return fixed bounds that the other members never apply to the fields.
 */
using System;
using System.Runtime.InteropServices;
namespace OneTouchPhoto 
{
    public class FilterSettings 
    {
        public Int32 nAmount;
        public Int32 nRadius;
        public Int32 nThreshold;
        public Int32 nDPI;
        public Int32 nOutputLevel;
        public Int32 nThresholdCLF;
        public bool bInvert;
        /// <summary>
        /// Set true by the full constructor and by ReadSettings. Otherwise it turns true once both
        /// BlurSettings and CLFSettings have run. The parameterless constructor leaves it false.
        /// </summary>
        public bool bInitialized;
        public bool bBlurSet;
        public bool bCLFSet;
        public bool bEnhance;
        /// <summary>
        /// Win32 private-profile API: WritePrivateProfileString stores key=value under [section],
        /// and GetPrivateProfileInt returns the parsed integer, or nDefault when the file, section
        /// or key is absent.
        /// </summary>
        [DllImport("kernel32.dll")]
        public static extern bool WritePrivateProfileString(
            string sSectionName,
            string sKeyName,
            string sValue,
            string sFileName);

        [DllImport("kernel32.dll")]
        public static extern int GetPrivateProfileInt(
            string sSectionName,
            string sKeyName,
            int nDefault,
            string sFileName);

        /// <summary>
        /// Marks the object initialized directly, while bBlurSet and bCLFSet keep their default
        /// false.
        /// </summary>
        public FilterSettings(
            Int32 amount,
            Int32 radius,
            Int32 threshold,
            Int32 dpi,
            Int32 thresholdCLF,
            Int32 outputLevel, 
            bool invert,
            bool enhance)
        {
            bInitialized = true;
            nAmount = amount;
            nRadius = radius;
            nThreshold = threshold;
            nDPI = dpi;
            nThresholdCLF = thresholdCLF;
            nOutputLevel = outputLevel;
            bInvert = invert;
            bEnhance = enhance;
        }
        public FilterSettings() 
        {
            bInitialized = false;
            bBlurSet = false;
            bCLFSet = false;

            // Runs after the flags are cleared. Init itself leaves all flags alone, so calling it
            // later resets the values without changing initialized state.
            Init();
        }

        public void Init() 
        {
            nAmount = 50;
            nRadius = 60;
            nThreshold = 0;
            nDPI = 1000;
            nThresholdCLF = 119;
            nOutputLevel = 255;
            bInvert = true;
            bEnhance = false;
        }
        /// <summary>
        /// Copies every field, flags included, so the copy has the same initialized state as fs. fs
        /// must not be null.
        /// </summary>
        public void Copy( FilterSettings fs ) 
        {
            nAmount = fs.nAmount;
            nRadius = fs.nRadius;
            nThreshold = fs.nThreshold;
            nDPI = fs.nDPI;
            nOutputLevel = fs.nOutputLevel;
            nThresholdCLF = fs.nThresholdCLF;
            bInvert = fs.bInvert;
            bInitialized = fs.bInitialized;
            bBlurSet = fs.bBlurSet;
            bCLFSet = fs.bCLFSet;
            bEnhance = fs.bEnhance;
        }
        /// <summary>
        /// Call order does not matter: whichever of BlurSettings and CLFSettings runs second sets
        /// bInitialized.
        /// </summary>
        public void BlurSettings( int nAmt, int nRad, int nThresh, int nLum ) 
        {
            bBlurSet = true;

            // If both blur unsharp and clf are set, we're initialized
            if( bCLFSet ) { bInitialized = true; }
            nAmount = nAmt;
            nRadius = nRad;
            nThreshold = nThresh;
        }
        public void CLFSettings( int nThresh, int nDP ) 
        {
            bCLFSet = true;
            if( bBlurSet ) { bInitialized = true; }
            nThresholdCLF = nThresh;
            nDPI = nDP;
        }
        public void ReadSettings( string strSection, string strDataPath )
        {
            // Set before any read, so a missing file still yields an initialized object holding
            // its current values.
            bInitialized = true;

            // strDataPath is joined with a backslash, so it should have no trailing one: "Data"
            // gives "Data\1-TouchPhoto.ini".
            string strFile = strDataPath + "\\1-TouchPhoto.ini";

         
            // Each current field value is passed as the default, so keys absent from the file keep
            // what the object already had, such as the Init defaults on a fresh object.
            nAmount			= GetPrivateProfileInt( strSection, "Amount", nAmount, strFile );
            nRadius			= GetPrivateProfileInt( strSection, "Radius", nRadius, strFile );
            nThreshold		= GetPrivateProfileInt( strSection, "Threshold", nThreshold, strFile );
            nDPI			= GetPrivateProfileInt( strSection, "DPI", nDPI, strFile );
            nThresholdCLF	= GetPrivateProfileInt( strSection, "ThresholdCLF", nThresholdCLF, strFile );
            nOutputLevel	= GetPrivateProfileInt( strSection, "OutputLevel", nOutputLevel, strFile );


            // Booleans are stored as 0 or 1. On reading, 0 means false and any other integer means
            // true, so a stored 2 gives true.
            int nToggle = ( true == bInvert ) ? 1 : 0;
            bInvert = ( 0 == GetPrivateProfileInt( strSection, "Invert", nToggle, strFile )) ? false : true;	

            nToggle = ( true == bEnhance ) ? 1 : 0;

            bEnhance = ( 0 == GetPrivateProfileInt( strSection, "Enhance", nToggle, strFile ) ) ? false : true;	  
        }
        public void WriteSettings( string strSection, string strDataPath )
        {
            string strFile = strDataPath + "\\1-TouchPhoto.ini";

            // Values are written as decimal strings so GetPrivateProfileInt can parse them back in
            // ReadSettings.
            WritePrivateProfileString( strSection, "Amount", nAmount.ToString(), strFile );
            WritePrivateProfileString( strSection, "Radius", nRadius.ToString(), strFile );
            WritePrivateProfileString( strSection, "Threshold", nThreshold.ToString(), strFile );
            WritePrivateProfileString( strSection, "DPI", nDPI.ToString(), strFile );
            WritePrivateProfileString( strSection, "OutputLevel", nOutputLevel.ToString(), strFile );
            WritePrivateProfileString( strSection, "ThresholdCLF", nThresholdCLF.ToString(), strFile );
            WritePrivateProfileString( strSection, "OutputLevel", nOutputLevel.ToString(), strFile );

            int nToggle = ( true == bInvert ) ? 1 : 0;

            WritePrivateProfileString( strSection, "Invert", nToggle.ToString(), strFile );	

            nToggle = ( true == bEnhance ) ? 1 : 0;
            WritePrivateProfileString( strSection, "Enhance", nToggle.ToString(), strFile );
        }
        /// <summary>
        /// Every Init default lies inside its range, with DPI and OutputLevel at their maxima.
        /// ReadSettings and the setters accept any integer without clamping.
        /// </summary>
        public void AmountRange( out Int32 nMin, out Int32 nMax ) 
        {
            nMin = 10;
            nMax = 160;	    
        }
        public void RadiusRange( out Int32 nMin, out Int32 nMax ) 
        {
            nMin = 5;
            nMax = 200;
 
        }
        public void ThresholdRange( out Int32 nMin, out Int32 nMax ) 
        {
            nMin = 0;
            nMax = 128;
        }
        public void ThresholdCLFRange( out Int32 nMin, out Int32 nMax ) 
        {
            nMin = 1;
            nMax = 254;
        }
        public void OutputLevelRange( out Int32 nMin, out Int32 nMax ) 
        {
            nMin = 1;
            nMax = 255;
        }        
        public void DPIRange( out Int32 nMin, out Int32 nMax ) 
        {
            nMin = 100;
            nMax = 1000;
        }

    }
}
