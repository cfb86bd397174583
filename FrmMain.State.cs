using System;
using System.Collections.Generic;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using OneTouchPhoto.Cropping;

namespace OneTouchPhoto
{
    /// <summary>
    /// FrmMain's state, limits and Win32 declarations. On Mono the kernel32/user32/shell32 calls
    /// reach the Win32 stand-in in stubs/ (see the exe's config).
    /// </summary>
    public partial class FrmMain
    {
        // Combo entries for custom materials start with this private-use character.
        public const char CUSTOMCHAR = (char)0xFA2D;
        public const string CUSTOMCHARSTR = "\uFA2D";
        private const int ERROR_OPERATION_ABORTED = 995;
        private const int WM_HOTKEY = 0x0312;
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        // Oldest laser controller and material GUI this program works with (one byte a part).
        private const uint minUCPVersion = 0x01000000;
        private const uint minGUIVersion = 0x01000000;
        // Smallest width or height in inches (5.08 mm); the largest is 48 in.
        public const float fMinDimension = 0.2f;
        // Largest picture area in square inches that may be saved, and square inches to square cm.
        private const double dMaxArea = 48.0 * 48.0;
        private const double dAreaConv = 6.4516;
        // Above this many pixels the undo history is kept on disk; above nMaxTargetPixels the
        // filtered picture is too large.
        private const int nMaxSavePixels = 50000000;
        private const int nMaxTargetPixels = 400000000;

        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileString(string lpAppName, string lpKeyName, string lpDefault, StringBuilder lpReturnedString, int nSize, string lpFileName);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern int GetPrivateProfileInt(string lpAppName, string lpKeyName, int nDefault, string lpFileName);
        [DllImport("kernel32.dll", CharSet = CharSet.Auto)]
        private static extern bool WritePrivateProfileString(string lpAppName, string lpKeyName, string lpString, string lpFileName);
        [DllImport("shell32.dll", CharSet = CharSet.Auto)]
        private static extern int SHGetFolderPath(IntPtr hwndOwner, int nFolder, IntPtr hToken, int dwFlags, StringBuilder lpszPath);
        [DllImport("user32.dll")]
        private static extern bool RegisterHotKey(IntPtr hWnd, int id, int fsModifiers, int vk);
        [DllImport("user32.dll")]
        private static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);
        [DllImport("user32.dll")]
        private static extern bool ReleaseCapture();
        [DllImport("kernel32.dll")]
        private static extern uint GetCurrentProcessId();
        [DllImport("kernel32.dll")]
        private static extern uint GetLastError();

        public TText TText = new TText();
        private TestSettings ts = new TestSettings();
        private XMLParser xp;
        private List<FilterListItem> filterList = new List<FilterListItem>();
        private List<int> filterComboList = new List<int>();
        private int nStandardFilters;
        private int nCustomFilters;
        private int[] nLangId;
        private LayoutManager m_layoutMgr;
        private Mutex hAppMutex;
        private Random randGen;
        private ulong ulInitialMemory;
        private ToolTip toolTip = new ToolTip();
        private ToolTip FilterToolTip = new ToolTip();
        private System.Windows.Forms.Timer focusTimer = new System.Windows.Forms.Timer();
        private Thread trdProgress;
        private Thread trdOpen;
        private volatile int FileOpenStatus;

        // Pictures: the working picture, its simulation copy and mask, the background, the unblurred
        // copy for the unsharp mask, the undo picture in use and the round crop mask.
        private Bitmap sourceImage;
        private Bitmap dispImage;
        private Bitmap dispMask;
        private Bitmap backImage;
        private Bitmap backupImage;
        private Bitmap undoImage;
        private Bitmap cropImageMask;
        private Rectangle rectCropBorder;

        // Paths
        private string strExecPath = "";
        private string strDataPath = "";
        private string strIniPath = "";
        private string strIniPathUCP = "";
        private string strTempPath = "";
        private string strUCPPath;
        private string strDLLPath;
        private string strLauncherPath;
        private string strUlsdbPath;
        private string strGUIPath;
        private uint nUCPVersion;
        private string inputFile = "";
        private string inputFileDirec = "";
        private string defSaveExtension = "";
        private string backImageDirec;

        // Settings
        private bool bEnableHotkeys;
        private bool bDoInitialOpen;
        private bool bDontSaveImage;
        private bool bArchiveToDisk;
        private int nJpegQuality = 90;

        // Material filter
        private string strMaterial = "";
        private int nSimType;
        private int nBlurAmount;
        private int nBlurRadius;
        private int nBlurThreshold;
        private int nCLFThreshold;
        private int nOutputLevel = 255;
        private int nFilterRes = 500;
        private bool bInvert;
        private bool bInverted;
        private bool bEnhance;
        private bool filterApplied;

        // Resolution and rulers
        private float fResolution = 96f;
        private float fNormResolution = 96f;
        private float fSimResolution = 96f;
        private float fScreenDPI = 96f;
        private bool rulerInch = true;
        public bool rulerMM;
        private int rulerCalibrationValue;
        private int rulerCalibrationValueVr;
        private string strValidWidthIN = "";
        private string strValidWidthMM = "";
        private string strValidHeightIN = "";
        private string strValidHeightMM = "";

        // Simulation
        private bool bSimulating;
        private string dispPath;
        private string dispMaterial;
        private string strBackImage;
        private int nEngrColor;

        // Resize by typing
        private bool bResizing;
        private bool bWidthFocused;
        private bool bHeightFocused;
        private decimal dWidthOrig;
        private decimal dHeightOrig;
        private double dScaleDim = 1.0;
        private bool bSuppressCropValEvent;

        // Crop
        private ImageCropping imageCropping;
        public bool cropSquare;
        public bool cropCircle;
        public bool cropEllipse;
        public bool cropEnabled;
        public bool dragCircle;
        public bool dragFlag;
        public bool bCropMoved;
        private bool bEscapePressed;

        // Dragging the window's resize corner
        private bool bHaveMouse;
        private Point originalPoint;
        private Point lastPoint;
    }
}
