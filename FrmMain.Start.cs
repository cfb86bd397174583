/*
 * Starts the main window and holds its everyday services: the log and optional tracing, message
 * boxes, the licence and single-instance checks, the free-memory query, path and material
 * accessors, and the borderless window's frame buttons, resize corner and menu colours. The
 * constructor finds the data folder through InitPaths and only then moves the log there, so
 * anything logged earlier lands in the temp folder. FrmMain_Shown hands over to OpenAtStart, and
 * FrmMain_FormClosed unregisters the hotkeys, gives up the mutex and writes the remembered
 * settings back to 1-TouchPhoto.ini.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        // The licence host's client library (its stand-in is stubs/licence): 1 when the host named
        // by [SETTINGS] LicenseHost (this machine unless set) licenses the product, else refused.
        [DllImport("LicenseClient.dll", CharSet = CharSet.Ansi)]
        private static extern int QueryLicense(string strHost, string strProduct);
        /// <summary>
        /// Used on closing for hotkey ids 1 to 4.
        /// </summary>
        [DllImport("user32.dll")]
        private static extern bool UnregisterHotKey(IntPtr hWnd, int id);
        /// <summary>
        /// Laid out like the Win32 structure so GlobalMemoryStatusEx can fill it; as a class it is
        /// passed by reference, and the [In, Out] marshalling brings the filled values back.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private class MEMORYSTATUSEX
        {
            /// <summary>
            /// The call requires dwLength to hold the structure's own size before it fills the
            /// other fields.
            /// </summary>
            public uint dwLength = (uint)Marshal.SizeOf(typeof(MEMORYSTATUSEX));
            public uint dwMemoryLoad;
            public ulong ullTotalPhys, ullAvailPhys, ullTotalPageFile, ullAvailPageFile, ullTotalVirtual, ullAvailVirtual, ullAvailExtendedVirtual;
        }
        [DllImport("kernel32.dll")]
        private static extern bool GlobalMemoryStatusEx([In, Out] MEMORYSTATUSEX lpBuffer);

        // The log goes to the data folder once InitPaths has found it.
        private static string strLogFile = Path.Combine(Path.GetTempPath(), "1-TouchPhoto.log");
        // Window bounds to go back to from the full working area.
        private Rectangle rectRestore;

        public FrmMain()
        {
            InitializeComponent();
            m_layoutMgr = new LayoutManager(this);
            InitPaths();
            // When InitPaths finds no data folder, the log stays in the temp folder.
            if (strDataPath.Length > 0)
            {
                strLogFile = strDataPath + "\\1-TouchPhoto.log";
            }
        }

        public static void WriteLog(string strMessage)
        {
            try
            {
                // Each entry is one line stamped with local time; trailing newlines are trimmed so
                // no blank lines appear, and any write failure is swallowed so logging never
                // throws to its caller.
                File.AppendAllText(strLogFile, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss ") + strMessage.TrimEnd('\n') + Environment.NewLine);
            }
            catch (Exception)
            {
            }
        }

        // Tracing is on while [SETTINGS] Trace in 1-TouchPhoto.ini is nonzero.
        private bool TraceOn()
        {
            // Read from the INI on every call, so changing Trace applies without a restart; a
            // missing key counts as off.
            return GetPrivateProfileInt("SETTINGS", "Trace", 0, strIniPath) != 0;
        }

        private void WriteTrace(string strMessage)
        {
            if (TraceOn())
            {
                WriteLog(strMessage);
            }
        }

        // Saves the picture as <name>.png in the temp folder while tracing.
        private void ImageTrace(Bitmap image, string strName)
        {
            if (image != null && TraceOn())
            {
                // File.Create overwrites an earlier trace picture of the same name.
                using (FileStream fs = File.Create(strTempPath + "\\" + strName + ".png"))
                {
                    image.Save(fs, ImageFormat.Png);
                }
            }
        }

        public void MessageBoxError(string strText)
        {
            // From a worker (the file-open thread) the message goes to the window's thread, which
            // may be waiting for that worker: BeginInvoke, not Invoke.
            if (InvokeRequired)
            {
                BeginInvoke(new Action<string>(MessageBoxError), strText);
                return;
            }
            using (MsgBoxForm frm = new MsgBoxForm(TText.Get(5024, "Error"), strText, false, true, false, false))
            {
                frm.ShowDialog();
            }
        }

        private void MessageBoxWarning(string strText)
        {
            using (MsgBoxForm frm = new MsgBoxForm(null, strText, false, false, true, false))
            {
                frm.ShowDialog();
            }
        }

        /// <summary>
        /// Text comes first and caption second here, the reverse of MsgBoxForm's order; a null
        /// caption is passed on as is.
        /// </summary>
        private void MessageBoxOk(string strText, string strCaption)
        {
            using (MsgBoxForm frm = new MsgBoxForm(strCaption, strText, false, false, false, false))
            {
                frm.ShowDialog();
            }
        }

        private bool AllowedToRun()
        {
            StringBuilder strHost = new StringBuilder(256);
            // The host name may be up to 255 characters; without the key, localhost is asked.
            GetPrivateProfileString("SETTINGS", "LicenseHost", "localhost", strHost, 255, strIniPath);
            int nReply;
            try
            {
                nReply = QueryLicense(strHost.ToString(), "1-TouchPhoto");
            }
            catch (Exception ex)
            {
                // No answer from the host (its client library missing or broken) is no licence.
                WriteLog("Licence host " + strHost + " could not be asked: " + ex.Message);
                return false;
            }
            // Only a reply of exactly 1 allows the run; any other reply is logged with its value.
            if (nReply != 1)
            {
                WriteLog("Licence host " + strHost + " refused 1-TouchPhoto (reply " + nReply + ")");
            }
            return nReply == 1;
        }

        private bool AnotherInstanceRunning(out System.Threading.Mutex hMutex, string strName)
        {
            bool bCreated;
            // Asks for ownership at creation; bCreated is false when another process already holds
            // a mutex of that name.
            hMutex = new System.Threading.Mutex(true, strName, out bCreated);
            if (!bCreated)
            {
                // Not ours: the running instance keeps it.
                hMutex.Close();
                hMutex = null;
                WriteLog(strName + " is already running");
            }
            // True means another instance runs and hMutex is null; false leaves hMutex owned by
            // this thread for the caller to keep.
            return !bCreated;
        }

        private ulong GetAvailableMemory()
        {
            MEMORYSTATUSEX ms = new MEMORYSTATUSEX();
            GlobalMemoryStatusEx(ms);
            // Free physical memory in bytes at the moment of the call.
            return ms.ullAvailPhys;
        }

        public string IniPath() { return strIniPath; }
        public string ExecDirec() { return strExecPath; }
        public string ImageDirec() { return backImageDirec; }

        // n is a material box row; row 0 is the "Select Material" header and names nothing.
        public string strMaterialName(int n)
        {
            // Row n maps through filterComboList[n - 1] to a filterList entry, e.g. row 2 with
            // filterComboList {5, 3} gives filterList[3]'s abbreviation; rows outside 1..Count
            // give an empty string.
            return (n > 0 && n <= filterComboList.Count) ? filterList[filterComboList[n - 1]].strAbbrev : "";
        }

        public int nSimulationMode(int n)
        {
            // Same row mapping as strMaterialName; rows outside the list give simulation type 0.
            return (n > 0 && n <= filterComboList.Count) ? filterList[filterComboList[n - 1]].nSimType : 0;
        }

        public void SetEntryArgs(string[] args) { strEntryArgs = args; }

        private void FrmMain_Shown(object sender, EventArgs e)
        {
            OpenAtStart();
        }

        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e)
        {
            ClearHistory();
            // All four ids are unregistered whether or not each was registered.
            for (int i = 1; i <= 4; i++)
            {
                UnregisterHotKey(this.Handle, i);
            }
            // The owned mutex is released and its handle closed so a later start can take the
            // name.
            if (hAppMutex != null)
            {
                hAppMutex.ReleaseMutex();
                hAppMutex.Close();
                hAppMutex = null;
            }
            // Kept for FrmMain_Load at the next start, by a window that got as far as reading them
            // (not one refused by the licence check or by a running instance).
            if (xp != null)
            {
                WritePrivateProfileString("SETTINGS", "Metric", rulerMM ? "1" : "0", strIniPath);
                WritePrivateProfileString("SETTINGS", "SaveType", defSaveExtension, strIniPath);
                WritePrivateProfileString("SETTINGS", "InputPath", inputFileDirec, strIniPath);
                int nSel = comboBoxFilter.SelectedIndex;
                // Category stores the filterList index behind the selected row, not the row
                // itself: row 1 with filterComboList[0] = 7 writes "7", and row 0 writes an empty
                // value.
                WritePrivateProfileString("SETTINGS", "Category", nSel > 0 ? filterComboList[nSel - 1].ToString() : "", strIniPath);
            }
            // Hides the tray icon so it does not linger after the process ends.
            notifyIcon1.Visible = false;
        }

        private void btnFrmMinimize_Click(object sender, EventArgs e)
        {
            WindowState = FormWindowState.Minimized;
        }

        // The borderless window is "maximized" when it fills the working area (see FrmMain_SizeChanged).
        private void btnFrmMaxRestore_Click(object sender, EventArgs e)
        {
            Rectangle rectWork = Screen.PrimaryScreen.WorkingArea;
            // Only an exact match of width and height with the working area counts as maximized.
            if (Width == rectWork.Width && Height == rectWork.Height)
            {
                if (rectRestore.IsEmpty)
                {
                    // With no saved bounds the window shrinks by an eighth on each side, e.g. a
                    // 1920 x 1040 working area gives 1440 x 780 centred in it.
                    rectRestore = Rectangle.Inflate(rectWork, -rectWork.Width / 8, -rectWork.Height / 8);
                }
                Bounds = rectRestore;
            }
            else
            {
                // The current bounds are kept so the next click returns to them.
                rectRestore = Bounds;
                Bounds = rectWork;
            }
        }

        private void btnFrmClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Close();
        }

        // The bottom-right corner follows the mouse; the window keeps at least 800 x 600.
        private void formResizePictureBox_MouseMove(object sender, MouseEventArgs e)
        {
            // bHaveMouse is set while the corner is being dragged and cleared on MouseUp, so plain
            // hovering resizes nothing.
            if (bHaveMouse)
            {
                Point pt = Control.MousePosition;
                // Unchanged positions are skipped so the same size is not set again on every move
                // event.
                if (pt != lastPoint)
                {
                    lastPoint = pt;
                    // Screen coordinates are used because the corner box moves with the window;
                    // e.g. the mouse at (1300, 900) with originalPoint (100, 50) gives 1200 x 850,
                    // while a pull to (600, 500) is held at 800 x 600.
                    Size = new Size(Math.Max(pt.X - originalPoint.X, 800), Math.Max(pt.Y - originalPoint.Y, 600));
                }
            }
        }

        private void formResizePictureBox_MouseUp(object sender, MouseEventArgs e)
        {
            bHaveMouse = false;
        }

        // Menu titles are light on the dark frame and dark on the light hover highlight, which
        // stays while their menu is open.
        private void MenuHover(ToolStripMenuItem item, bool bOver)
        {
            item.ForeColor = (bOver || item.DropDown.Visible) ? Color.Black : SystemColors.ControlLight;
        }

        private void fileToolStripMenuItem_MouseEnter(object sender, EventArgs e) { MenuHover(fileToolStripMenuItem, true); }
        private void fileToolStripMenuItem_MouseLeave(object sender, EventArgs e) { MenuHover(fileToolStripMenuItem, false); }
        private void fileToolStripMenuItem_DropDownClosed(object sender, EventArgs e) { MenuHover(fileToolStripMenuItem, false); }
        private void editToolStripMenuItem_MouseEnter(object sender, EventArgs e) { MenuHover(editToolStripMenuItem, true); }
        private void editToolStripMenuItem_MouseLeave(object sender, EventArgs e) { MenuHover(editToolStripMenuItem, false); }
        /// <summary>
        /// After a click the item's menu may have just opened, so its title stays dark.
        /// </summary>
        private void editToolStripMenuItem_MouseUp(object sender, MouseEventArgs e) { MenuHover(editToolStripMenuItem, true); }
        private void editToolStripMenuItem_DropDownClosed(object sender, EventArgs e) { MenuHover(editToolStripMenuItem, false); }
        private void helpToolStripMenuItem_MouseEnter(object sender, EventArgs e) { MenuHover(helpToolStripMenuItem, true); }
        private void helpToolStripMenuItem_MouseLeave(object sender, EventArgs e) { MenuHover(helpToolStripMenuItem, false); }
        private void helpToolStripMenuItem_MouseUp(object sender, MouseEventArgs e) { MenuHover(helpToolStripMenuItem, true); }
        private void helpToolStripMenuItem_DropDownClosed(object sender, EventArgs e) { MenuHover(helpToolStripMenuItem, false); }
        /// <summary>
        /// Pointing at the help menu's entry keeps the Help title dark, since it counts as hovering
        /// over Help.
        /// </summary>
        private void oneTouchPhotoHelpToolStripMenuItem_MouseEnter(object sender, EventArgs e) { MenuHover(helpToolStripMenuItem, true); }

        private void notifyIcon1_Click(object sender, EventArgs e)
        {
            // A minimized window is restored first, since Activate alone would leave it minimized.
            if (WindowState == FormWindowState.Minimized)
            {
                WindowState = FormWindowState.Normal;
            }
            Activate();
        }
    }
}
