/*
 * Drives the main window's start-up and its keyboard and window handling. Load refuses a second
 * instance, works out the program folder and checks the licence, then StartLicensed reads INI
 * settings, writes handshake values to a second INI file, loads materials and language strings,
 * checks helper versions and wires up click, hotkey and timer handlers. Settings reads and writes
 * build their paths from strDataPath, which InitPaths fills in. A language choice flows from the
 * combo into TText, after which InitLabels reloads captions and rebuilds the material combo. Keys
 * are split between WndProc for hotkeys, ProcessCmdKey for arrows and Enter in crop mode, and
 * KeyDown for the crop, resize and idle states.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using System.Text;
using System.Windows.Forms;
using System.Xml.Linq;

using Ionic.Zip;

namespace OneTouchPhoto
{
    public partial class FrmMain : Form
    {

        /// <summary>
        /// Runs when the form loads. The form closes and start-up stops when AnotherInstanceRunning
        /// reports another instance or when AllowedToRun returns false; an exception while working
        /// out the program folder is logged and shown without stopping the rest of start-up.
        /// </summary>
        private void FrmMain_Load(object sender, EventArgs e)
        {
            WriteTrace("FrmMain_Load, AnotherInstanceRunning");
            // The out argument hAppMutex is filled by the call and kept in a field. The return
            // after Close keeps any later set-up from running on a closing form.
            if (AnotherInstanceRunning(out hAppMutex, "1-Touch Laser Photo"))
            {
                Close();
                return;
            }
            try
            {
                // assumes exec path ends with bin\debug or bin\release...
                strExecPath = Application.ExecutablePath.Substring(0, Application.ExecutablePath.LastIndexOf(Path.DirectorySeparatorChar));
                // Example: an executable at C:\App\bin\Release\x.exe gives strExecPath
                // C:\App\bin\Release; the last folder name Release matches case-insensitively, so
                // strExecPath becomes C:\App\bin. Any other last folder name is kept as it is.
                int n = strExecPath.LastIndexOf(Path.DirectorySeparatorChar);
                string strDir = strExecPath.Substring(n + 1);
                if (string.Compare(strDir, "debug", true) == 0 || string.Compare(strDir, "release", true) == 0)
                {
                    strExecPath = strExecPath.Substring(0, n);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                string str = "Directory setup:\n";
                str += ex.Message;
                MessageBoxError(str);
            }
            try
            {
                // A false result shows a message and closes the form, and the return keeps
                // StartLicensed from running.
                if (!AllowedToRun())
                {
                    MessageBoxError("Licensing error");
                    Close();
                    return;
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                string str = "Verifying license:\n";
                str += ex.Message;
                MessageBoxError(str);
            }
            StartLicensed();
        }

        // The start once the licence check has passed.
        private void StartLicensed()
        {
            // Each stage sits in its own try block, so a failure in one of them (memory, random
            // generator, main set-up) is logged and reported while the next stage still runs.
            try
            {
                WriteTrace("FrmMain_Load, GetAvailableMemory\n");
                // ulInitialMemory holds the free-memory figure taken once, here at start.
                ulInitialMemory = GetAvailableMemory();
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                string str = "Checking available memory:\n";
                str += ex.Message;
                MessageBoxError(str);
            }
            try
            {
                lblPhotoImport.Text = lblPhotoImport.Text + "™";
                this.Width = Screen.PrimaryScreen.WorkingArea.Width;
                this.Height = Screen.PrimaryScreen.WorkingArea.Height;
                m_layoutMgr.alignItems();
                pbPhotoImportRight.Left = pnlHeader.Right - 40;
                WriteTrace("FrmMain_Load, Init random number generator");
                // Initialize a random number seed.  This will be used to resolve certain 
                // defects that otherwise result if we apply dither several times to the
                // same source files from the same initial random number seed.
                int nSeed = DateTime.Now.Millisecond;
                {
                    // The seed is the current millisecond (0 to 999), XORed with a nonzero RandGen
                    // value from the INI file. Example: millisecond 250 and RandGen 7 give 250 ^ 7
                    // = 253; a RandGen of 0 or a missing key leaves 250.
                    int nTemp = GetPrivateProfileInt("SETTINGS", "RandGen", 0, strIniPath);
                    if (nTemp != 0)
                    {
                        nSeed ^= nTemp;
                    }
                }
                randGen = new Random(nSeed);
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                string str = "FrmMain_Load, error configuring random gen:\n";
                str += ex.Message;
                MessageBoxError(str);
            }
            try
            {
                WriteTrace("FrmMain_Load, read flags from INI");
                {
                    // Only values from 1 to 100 replace nJpegQuality; 0, negatives or 150 leave
                    // the current value, which is also the default passed for a missing key.
                    int nTestJQ = GetPrivateProfileInt("SETTINGS", "JpegQuality", nJpegQuality, strIniPath);
                    if (nTestJQ > 0 && nTestJQ <= 100)
                    {
                        nJpegQuality = nTestJQ;
                    }
                }
                // Any nonzero INI value turns hotkeys on; the flag's current value is the default
                // when the key is missing.
                bEnableHotkeys = GetPrivateProfileInt("SETTINGS", "EnableHotkeys", bEnableHotkeys ? 1 : 0, strIniPath) != 0;
                // ts reads its own settings first so that bFileOpenAtStart and bEnableCustom are
                // ready for the initial-open flag and the material load below.
                ts.ReadSettings(strIniPath);
                bDoInitialOpen = ts.bFileOpenAtStart;
                WritePrivateProfileString("SETTINGS", "1-TouchPhoto", "1", strIniPathUCP);
                // set up variables & registry stuff for process synchronization with the GUI
                strGUIPath = strDataPath + "\\UCPGUI.INI";
                // The GUI INI file receives this process's name and id, and the three print-job
                // flags are reset to 0, so each run starts the handshake from cleared values.
                uint pid = GetCurrentProcessId();
                WritePrivateProfileString("PROCESS", "Name", "1-TouchPhoto", strGUIPath);
                WritePrivateProfileString("PROCESS", "PID", pid.ToString(), strGUIPath);
                WritePrivateProfileString("PRINTJOB", "Req", "0", strGUIPath);
                WritePrivateProfileString("PRINTJOB", "Ack", "0", strGUIPath);
                WritePrivateProfileString("PRINTJOB", "OK_WAS_PRESSED", "0", strGUIPath);
                // material reading 
                WriteTrace("FrmMain_Load, parse XML file");
                xp = new XMLParser(strExecPath);
                // InitMaterials fills filterList and returns how many entries are standard; the
                // custom ones follow at the end, which is how nCustomFilters is derived. Example:
                // 30 entries with 25 standard gives 5 custom.
                nStandardFilters = xp.InitMaterials(ref filterList, ts.bEnableCustom);
                nCustomFilters = filterList.Count - nStandardFilters;
                WriteTrace("FrmMain_Load, TText.InitStrings");
                // Language strings are loaded before InitLangCombo and before any TText.Get below;
                // the combo is only built when at least one language was found.
                TText.Init(strDataPath, strExecPath);
                if (TText.LangCount() > 0)
                {
                    InitLangCombo();
                }
                WriteTrace("FrmMain_Load, InitFilterCombo");
                InitFilterCombo();
                WriteTrace("FrmMain_Load, get mode params");
                {
                    // The Metric flag sets both menu check marks and both ruler flags together, so
                    // exactly one of millimetre and inch is checked.
                    bool bTempMetric = GetIniSettingBool("Metric");
                    rulerMM = millimeterToolStripMenuItem.Checked = bTempMetric;
                    rulerInch = inchToolStripMenuItem.Checked = !bTempMetric;
                }
                defSaveExtension = GetIniSettingString("SaveType");
                inputFileDirec = GetIniSettingString("InputPath");
                // With no background folder set, it starts at the program folder, steps into html
                // if that exists, then into 1-Touch under whichever folder was reached, and the
                // result is saved to the settings INI. Example: with html\1-Touch present the
                // result is that nested folder; with neither, the program folder itself.
                if (backImageDirec == null || backImageDirec.Length == 0)
                {
                    backImageDirec = strExecPath;
                    string str = backImageDirec + "\\html";
                    if (Directory.Exists(str))
                    {
                        backImageDirec = str;
                    }
                    str = backImageDirec + "\\1-Touch";
                    if (Directory.Exists(str))
                    {
                        backImageDirec = str;
                    }
                    str = strDataPath + "\\1-TouchPhoto.ini";
                    WritePrivateProfileString("SETTINGS", "BackgroundDirec", backImageDirec, str);
                }

                WriteTrace("FrmMain_Load, RegisterHotKey");
                // Four hotkeys are registered with ids 1 to 4; WndProc tells them apart by key
                // code, not by id. Registration happens whatever bEnableHotkeys holds; that flag
                // is only checked when a hotkey arrives.
                RegisterHotKey(this.Handle, 1, 5, (int)Keys.D0);
                RegisterHotKey(this.Handle, 2, 5, (int)Keys.D1);
                RegisterHotKey(this.Handle, 3, 2, (int)Keys.Z);
                RegisterHotKey(this.Handle, 4, 2, (int)Keys.Y);

                WriteTrace("FrmMain_Load, filterComboList selection");
                string strCat = GetIniSettingString("Category");
                // Combo index 0 is the entry before the materials, so index i+1 corresponds to
                // filterComboList[i]. A Category starting with a digit is looked up there;
                // example: Category 12 with filterComboList [3, 12, 7] selects index 2. A value
                // that is not found, or does not start with a digit, leaves index 0.
                comboBoxFilter.SelectedIndex = 0;
                if (strCat.Length > 0 && Char.IsDigit(strCat[0]))
                {
                    int nCat = Int32.Parse(strCat);
                    int n = 0;
                    for (int i = 0; i < filterComboList.Count; i++)
                    {
                        if (filterComboList[i] == nCat)
                        {
                            n = i + 1;
                            break;
                        }
                    }
                    comboBoxFilter.SelectedIndex = n;
                    strMaterial = strMaterialName(n);
                }
                FilterToolTip.SetToolTip(comboBoxFilter, comboBoxFilter.Text);
                {
                    textBoxFilter.Location = new Point(0, comboBoxFilter.Location.Y);
                    WriteTrace("FrmMain_Load, Check for existence of UCP");
                    // The UCP executable is checked first; a version below minUCPVersion shows a
                    // warning, clears strUCPPath and cancels the initial file open. The GUI DLL is
                    // only checked inside this branch, so when the executable is missing
                    // strDLLPath keeps the value it already had.
                    if (File.Exists(strUCPPath))
                    {
                        WriteTrace("UCP exists");
                        uint nVersion = FileVersion.GetFileVersion(strUCPPath);
                        WriteTrace("Got UCP version");
                        if (nVersion < minUCPVersion)
                        {
                            WriteTrace("Showing UCP version warning");
                            string strTemp = TText.Get(5054) + " " + FileVersion.VersionToString(minUCPVersion) + "\n";
                            strTemp += TText.Get(5089);
                            MessageBoxWarning(strTemp);
                            strUCPPath = null;
                            bDoInitialOpen = false; // print menu grayed out, nothing to do on File Open either
                        }
                        // A DLL that is missing or older than minGUIVersion clears strDLLPath,
                        // which removes a menu entry below and can disable Print in InitLabels.
                        if (strDLLPath != null)
                        {
                            if (File.Exists(strDLLPath))
                            {
                                WriteTrace("GUI exists");
                                uint nVersion2 = FileVersion.GetFileVersion(strDLLPath);
                                WriteTrace("Got GUI version");
                                if (nVersion2 < minGUIVersion)
                                {
                                    WriteTrace("Showing GUI version warning");
                                    string strTemp = TText.Get(5053) + " " + FileVersion.VersionToString(minGUIVersion) + "\n";
                                    strTemp += TText.Get(5088);
                                    MessageBoxWarning(strTemp);
                                    strDLLPath = null;
                                    bDoInitialOpen = false; // print menu grayed out, nothing to do on File Open either
                                }
                            }
                            else
                            {
                                WriteTrace("GUI not found");
                                strDLLPath = null;
                            }
                        }
                    }
                    else
                    {
                        WriteTrace("UCP not found");
                        strUCPPath = null;
                    }
                    // Only the first disabled item in the File drop-down is removed, and the loop
                    // breaks right after RemoveAt so shifted indexes are never read; the trace
                    // names that item Print-Select.
                    if (strDLLPath == null)
                    {
                        WriteTrace("Removing Print-Select entry from menu");
                        int i;
                        int n2 = fileToolStripMenuItem.DropDownItems.Count;
                        for (i = 0; i < n2; i++)
                        {
                            if (!fileToolStripMenuItem.DropDownItems[i].Enabled)
                            {
                                fileToolStripMenuItem.DropDownItems.RemoveAt(i);
                                break;
                            }
                        }
                     }
                    WriteTrace("FrmMain_Load, init ctl.Controls");
                    // Click handlers are added at four nesting levels, but only for the named
                    // panels and, at the deepest level, labels, panels and the pbMain picture box;
                    // each routes to Ctrls_Click. Other controls at each level get no handler.
                    foreach (Control ctl in this.Controls)
                    {
                        if (ctl is Panel)
                        {
                            ctl.Click += new EventHandler(Ctrls_Click);
                            foreach (Control ctl2 in ctl.Controls)
                            {
                                if ((ctl2 is Panel && ctl2.Name == "MainPanel") || (ctl2 is Panel && ctl2.Name == "bottomPanel"))
                                {
                                    ctl2.Click += new EventHandler(Ctrls_Click);
                                    foreach (Control ctl3 in ctl2.Controls)
                                    {
                                        if ((ctl3 is Panel && ctl3.Name == "pnlToolbox") ||
                                            (ctl3 is Panel && ctl3.Name == "pnlPbMain") ||
                                            (ctl3 is Panel && ctl3.Name == "pnlHeader"))
                                        {
                                            ctl3.Click += new EventHandler(Ctrls_Click);
                                            foreach (Control ctl4 in ctl3.Controls)
                                            {
                                                if ((ctl4 is Label) ||
                                                    ctl4 is Panel ||
                                                    (ctl4 is PictureBox && ctl4.Name == "pbMain"))
                                                {
                                                    ctl4.Click += new EventHandler(Ctrls_Click);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                    WriteTrace("FrmMain_Load, check graphic DPI");
                    // The horizontal DPI is read from a Graphics tied to the form's window handle,
                    // which is disposed at once. Above 100 DPI, AdjustControls spreads the crop
                    // labels and spinners apart.
                    Graphics graphics = Graphics.FromHwnd(this.Handle);
                    fScreenDPI = graphics.DpiX;
                    graphics.Dispose();
                    if (fScreenDPI > 100.0f)
                    {
                        AdjustControls();
                    }
                    // start timer to track Form1 windows focus
                    WriteTrace("FrmMain_Load, start focusTimer");
                    // The timer ticks every 500 ms into focusTimer_Tick; the handler is attached
                    // here, once per load.
                    focusTimer.Enabled = true;
                    focusTimer.Interval = 500;
                    focusTimer.Tick += new EventHandler(focusTimer_Tick);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                string str = TText.Get(5014);
                str += ":\n";
                str += ex.Message;
                MessageBoxError(str);
            }
        }

        /// <summary>
        /// Moves each crop label left and each crop spinner right by a tenth of that control's own
        /// width, using integer division; example: a 90-pixel label shifts 9 pixels left. Positions
        /// change relative to where the controls are, so a second call shifts them further.
        /// </summary>
        private void AdjustControls()
        {
            Point pt = lblCropHeight.Location;
            pt.X -= lblCropHeight.Width / 10;
            lblCropHeight.Location = pt;
            pt = ddCropHeight.Location;
            pt.X += ddCropHeight.Width / 10;
            ddCropHeight.Location = pt;
            pt = lblCropWidth.Location;
            pt.X -= lblCropWidth.Width / 10;
            lblCropWidth.Location = pt;
            pt = ddCropWidth.Location;
            pt.X += ddCropWidth.Width / 10;
            ddCropWidth.Location = pt;
        }

        /// <summary>
        /// Builds nLangId, which maps each combo position to a TText language index. Items are
        /// first added as name:index, the number after the first colon is parsed back, then the
        /// list is rebuilt with bare names so positions line up with nLangId. Example: a language
        /// at position 2 is added as Name:2 and gives nLangId[2] = 2; an entry with no digit after
        /// its colon gets -1.
        /// </summary>
        private void InitLangCombo()
        {
            try
            {
                int nLang = 0;
                int nNumLangs = TText.LangCount();
                nLangId = new int[nNumLangs];
                cbLanguage.Items.Clear();
                for (int i = 0; i < nNumLangs; i++)
                {
                    string str = TText.LangName(i);
                    str += ":";
                    str += i.ToString();
                    cbLanguage.Items.Add(str);
                }
                for (int i = 0; i < nNumLangs; i++)
                {
                    string str = cbLanguage.Items[i].ToString();
                    int n = str.IndexOf(':');
                    if (n >= 0 && n + 1 < str.Length && char.IsDigit(str[n + 1]))
                    {
                        nLangId[i] = Int32.Parse(str.Substring(n + 1));
                    }
                    else
                    {
                        nLangId[i] = -1;
                    }
                }
                cbLanguage.Items.Clear();
                for (int i = 0; i < nNumLangs; i++)
                {
                    cbLanguage.Items.Add(TText.LangName(i));
                }
                // A negative current language leaves the combo without a selection set here.
                nLang = TText.GetLang();
                if (nLang >= 0)
                {
                    SetLangCombo(nLang);
                }
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                // On failure the warning is shown unless SuppressLanguageWarning is nonzero in the
                // UCP INI, and the saved Lang is reset to 0 either way.
                if (GetPrivateProfileInt("SETTINGS", "SuppressLanguageWarning", 0, strIniPathUCP) == 0)
                {
                    MessageBoxError("Error initializing language control");
                }
                WritePrivateProfileString("SETTINGS", "Lang", "0", strIniPathUCP);
            }
        }

        /// <summary>
        /// Selects the combo position whose nLangId equals nLang, falling back to position 0 when
        /// none matches; nothing happens while nLangId is null. Setting SelectedIndex raises
        /// SelectedIndexChanged, which applies the language.
        /// </summary>
        private void SetLangCombo(int nLang)
        {
            int iSel = 0;

            if (nLangId != null)
            {
                int nMax = nLangId.GetUpperBound(0);
                for (int i = 0; i <= nMax; i++)
                {
                    if (nLangId[i] == nLang)
                    {
                        iSel = i;
                        break;
                    }
                }
                cbLanguage.SelectedIndex = iSel;
            }
        }

        /// <summary>
        /// Applies the chosen language: TText switches, InitLabels reloads every caption and
        /// rebuilds the material combo, and SetWidthHeight refreshes the size fields, all under a
        /// wait cursor.
        /// </summary>
        private void cbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            int nSel = cbLanguage.SelectedIndex;
            int nNumLangs = TText.LangCount();
            if (nSel < nNumLangs && nLangId != null && nLangId[nSel] < nNumLangs)
            {
                this.Cursor = Cursors.WaitCursor;
                TText.SetLang(nLangId[nSel]);
                InitLabels();
                SetWidthHeight();
                this.Cursor = Cursors.Arrow;
            }
        }

        /// <summary>
        /// When the combo gets focus its selection is set again from the Lang value saved in the
        /// UCP INI, falling back to position 0; this can raise SelectedIndexChanged and reload all
        /// labels.
        /// </summary>
        private void cbLanguage_Enter(object sender, EventArgs e)
        {
            if (nLangId != null)
            {
                int nIniLang = GetPrivateProfileInt("SETTINGS", "Lang", 0, strIniPathUCP);
                int nNumLangs = nLangId.GetUpperBound(0) + 1;
                int nSel = 0;
                for (int i = 0; i < nNumLangs; i++)
                {
                    if (nIniLang == nLangId[i])
                    {
                        nSel = i;
                        break;
                    }
                }
                cbLanguage.SelectedIndex = nSel;
            }
        }

        /// <summary>
        /// Reloads menu, label and button captions from TText for the current language; the
        /// two-argument calls pass the control's present text as the second argument. An exception
        /// stops the rest of the reload and shows a single error.
        /// </summary>
        private void InitLabels()
        {
            try
            {
                fileToolStripMenuItem.Text = TText.Get(5030, fileToolStripMenuItem.Text);
                openToolStripMenuItem.Text = TText.Get(5064, openToolStripMenuItem.Text);
                exitToolStripMenuItem.Text = TText.Get(5029, exitToolStripMenuItem.Text);
                updateToolStripMenuItem.Text = TText.Get(5123, updateToolStripMenuItem.Text);
                {
                    // The print item gets the combined caption only when both strings are
                    // non-empty. A DLL path whose file has gone is cleared here, and the item is
                    // disabled when neither the DLL path nor the launcher path remains.
                    string strPrint = TText.Get(5071, "");
                    string strSelect = TText.Get(5099, "");
                    if (strPrint.Length > 0 && strSelect.Length > 0)
                    {
                        printToolStripMenuItem.Text = strPrint + "+" + strSelect;
                    }
                    if (strDLLPath != null && !File.Exists(strDLLPath))
                    {
                        strDLLPath = null; // can't find the GUI
                    }
                    if (strDLLPath == null && strLauncherPath == null)
                    {
                        printToolStripMenuItem.Enabled = false;
                    }
                }
                editToolStripMenuItem.Text = TText.Get(5023, editToolStripMenuItem.Text);
                undoToolStripMenuItem.Text = TText.Get(5090, undoToolStripMenuItem.Text);
                redoToolStripMenuItem.Text = TText.Get(5076, redoToolStripMenuItem.Text);
                configSimToolStripMenuItem.Text = TText.Get(5142, configSimToolStripMenuItem.Text);
                dimensionsToolStripMenuItem.Text = TText.Get(5078, dimensionsToolStripMenuItem.Text);
                inchToolStripMenuItem.Text = TText.Get(5042, inchToolStripMenuItem.Text);
                millimeterToolStripMenuItem.Text = TText.Get(5051, millimeterToolStripMenuItem.Text);
                helpToolStripMenuItem.Text = TText.Get(5037, helpToolStripMenuItem.Text);
                {
                    string strTemp = TText.Get(5001);
                    if (strTemp.Length > 0)
                    {
                        strTemp += " " + helpToolStripMenuItem.Text;
                        oneTouchPhotoHelpToolStripMenuItem.Text = strTemp;
                    }
                }
                aboutToolStripMenuItem.Text = TText.Get(5003, aboutToolStripMenuItem.Text);
                lblFileName.Text = TText.Get(5032, lblFileName.Text);
                lblLanguage.Text = TText.Get(5098, lblLanguage.Text);
                // strOpt starts with a space so the optional marker follows the step-1 label with
                // a gap.
                string strOpt = " ";
                strOpt += TText.Get(5002, "(Optional)");
                string strStep = TText.Get(5083, "Step");
                string strCropHeight = TText.Get(5036, lblCropHeight.Text);
                string strCropWidth = TText.Get(5094, lblCropWidth.Text);
                {
                    // The step labels use one string id formatted with 1, 2 and 3; an empty result
                    // leaves that label unchanged.
                    string str = TText.GetFmtNum(5083, 1);
                    if (str.Length > 0)
                    {
                        lblStep1.Text = str;
                        lblStep1.Text += strOpt;
                    }
                }
                btnMirror.Text = TText.Get(5055, btnMirror.Text);
                btnRotate.Text = TText.Get(5077, btnRotate.Text);
                lblCropTools.Text = TText.Get(5022, lblCropTools.Text);
                lblCropHeight.Text = strCropHeight;
                lblCropWidth.Text = strCropWidth;
                // Apply Crop is disabled on each reload, before its caption is set.
                btnApplyCrop.Enabled = false;
                btnApplyCrop.Text = TText.Get(5130, btnApplyCrop.Text);
                {
                    string str = TText.GetFmtNum(5083, 2);
                    if (str.Length > 0)
                    {
                        lblStep2.Text = str;
                    }
                }
                lblFilter.Text = TText.Get(5131, lblFilter.Text);
                btnApplyFilter.Text = TText.Get(5128, btnApplyFilter.Text);
                btnSimulation.Text = TText.Get(5143, btnSimulation.Text);
                btnExitSim.Text = TText.Get(5144, btnExitSim.Text);
                // The simulation exit and configure buttons are hidden again on every reload.
                btnExitSim.Visible = false;
                btnConfigSim.Text = TText.Get(5142, btnConfigSim.Text);
                btnConfigSim.Visible = false;
                {
                    string str = TText.GetFmtNum(5083, 3);
                    if (str.Length > 0)
                    {
                        lblStep3.Text = str;
                    }
                }
                btnSave.Text = TText.Get(5079, btnSave.Text);
                btnPrint.Text = TText.Get(5071, btnPrint.Text);
                btnClose.Text = TText.Get(5015, btnClose.Text);
                // The range messages give each limit in both units: 48 inches is 1219.2 mm (48 ×
                // 25.4), and the 5.08 mm lower bound is 0.2 inch. Numbers are formatted with
                // TText.nfInfo so they follow the current language's number format.
                strValidWidthIN = TText.Get(134222796) + " ";
                strValidWidthIN += fMinDimension.ToString(TText.nfInfo);
                strValidWidthIN += "-" + 48f.ToString(TText.nfInfo);
                strValidWidthIN += TText.Get(5041);
                strValidWidthMM = TText.Get(134222796) + " ";
                strValidWidthMM += 5.08f.ToString(TText.nfInfo);
                strValidWidthMM += "-" + 1219.2f.ToString(TText.nfInfo);
                strValidWidthMM += TText.Get(5057) + ".";
                strValidHeightIN = TText.Get(134222795) + " ";
                strValidHeightIN += fMinDimension.ToString(TText.nfInfo);
                strValidHeightIN += "-" + 48f.ToString(TText.nfInfo);
                strValidHeightIN += TText.Get(5041);
                strValidHeightMM = TText.Get(134222795) + " ";
                strValidHeightMM += 5.08f.ToString(TText.nfInfo);
                strValidHeightMM += "-" + 1219.2f.ToString(TText.nfInfo);
                strValidHeightMM += TText.Get(5057) + ".";
                lblCropInstruc.Text = TText.Get(5125);
                // The material combo is rebuilt last so its entries use the newly loaded strings.
                InitFilterCombo();
            }
            catch (Exception ex)
            {
                WriteLog(ex.Message);
                MessageBoxError("Error loading language strings");
            }
        }
        
        /// <summary>
        /// Sets the data folder with its TEMP subfolder, the two INI paths, and the paths of the
        /// UCP executable, the GUI DLL and the launcher. Each folder is created when missing and
        /// its path stored only if it exists afterwards; if the data folder is not stored, the INI
        /// paths use the earlier strDataPath value. Any exception is shown in a message box and
        /// ends the set-up at that point.
        /// </summary>
        private void InitPaths()
        {
            try
            {
                StringBuilder strBuild = new StringBuilder(260);
                SHGetFolderPath(IntPtr.Zero, 35, IntPtr.Zero, 0, strBuild);
                string str = strBuild.ToString() + "\\ULSDAT";
                if (Directory.Exists(str) == false)
                {
                    Directory.CreateDirectory(str);
                }
                if (Directory.Exists(str))
                {
                    strDataPath = str;
                }
                strIniPath = strDataPath + "\\1-TouchPhoto.ini";
                strIniPathUCP = strDataPath + "\\UCPINFO.INI";
                str = strDataPath + "\\TEMP";
                if (Directory.Exists(str) == false)
                {
                    Directory.CreateDirectory(str);
                }
                if (Directory.Exists(str))
                {
                    strTempPath = str;
                }
                SHGetFolderPath(IntPtr.Zero, 38, IntPtr.Zero, 0, strBuild);
                strUCPPath = strBuild.ToString();
                strUCPPath += "\\PELVEBEX\\PELVEBEXControl.exe";
                // nUCPVersion is only read when the executable exists.
                if (File.Exists(strUCPPath))
                {
                    nUCPVersion = FileVersion.GetFileVersion(strUCPPath);
                }

                // The GUI DLL is first looked for in the current working directory; its version
                // becomes vMin, which stays 0 when the file is absent.
                string strBasePath = Directory.GetCurrentDirectory();
                string strDLL;
                strDLL = strBasePath + "\\UcpGui.dll";
                uint vMin = 0;
                if (File.Exists(strDLL))
                {
                    strDLLPath = strDLL;
                    vMin = FileVersion.GetFileVersion(strDLLPath);
                }

                // Check the ulsdb folder under program files; copy newer versions if they are there.
                SHGetFolderPath(IntPtr.Zero, 38, IntPtr.Zero, 0, strBuild);
                string strPathU = strBuild.ToString();
                strPathU += "\\ulsdb";
                strDLL = strPathU + "\\UcpGui.dll";
                // The ulsdb copy replaces the local DLL only when its version is higher; example:
                // local missing (0) and ulsdb version 3 copies, equal versions do not. The helper
                // files are copied only after the DLL copy succeeds, each reporting its own
                // failure without stopping the rest, and strDLLPath then points at the ulsdb copy.
                if (File.Exists(strDLL) && (FileVersion.GetFileVersion(strDLL) > vMin))
                {
                    if (CopyFile(strPathU, strBasePath, @"\UcpGui.dll"))
                    {
                        CopyFile(strPathU, strBasePath, @"\gui_text.ods");
                        CopyFile(strPathU, strBasePath, @"\slider.dll");
                        CopyFile(strPathU, strBasePath, @"\fbclient.dll");
                        CopyFile(strPathU, strBasePath, @"\Unzip32p.dll");
                        CopyFile(strPathU, strBasePath, @"\UlsText.dll");
                        strDLLPath = strDLL;
                    }
                }
                strUlsdbPath = strPathU; // not used here
                strDLL = strPathU;
                strDLL += "\\UILauncher.exe";
                // strLauncherPath is left as it was when UILauncher.exe is absent; InitLabels uses
                // it to decide whether Print stays enabled.
                if (File.Exists(strDLL))
                {
                    strLauncherPath = strDLL;
                }
            }
            catch (Exception ex)
            {
                string str = "InitPaths: ";
                str += ex.Message;
                MessageBoxError(str);
            }
        }
        
        /// <summary>
        /// Copies strSource+strFileName to strDest+strFileName, overwriting any existing file, so
        /// strFileName has to start with a path separator. A missing source or a failed copy shows
        /// a message and returns false; only a completed copy returns true.
        /// </summary>
        private bool CopyFile(string strSource, string strDest, string strFileName)
        {
            string strPath = strSource;
            strPath += strFileName;
            if (File.Exists(strPath))
            {
                string strNewPath = strDest;
                strNewPath += strFileName;
                try
                {
                    File.Copy(strPath, strNewPath, true);
                }
                catch (Exception ex)
                {
                    WriteLog(ex.Message);
                    string strError = "CopyFile, error copying ";
                    strError += strPath;
                    strError += ":\n";
                    strError += ex.Message;
                    MessageBoxError(strError);
                    return false;
                }
            }
            else
            {
                string strError = "CopyFile, can't find source file ";
                strError += strPath;
                MessageBoxError(strError);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Reads a SETTINGS key from the settings INI into a 10-character buffer, taking at most 9
        /// characters. The result is true only when the text starts with a digit and parses to
        /// nonzero; example: 1 gives true, while 0, yes or a missing key give false.
        /// </summary>
        private bool GetIniSettingBool(string strParam)
        {
            bool bTemp = false;
            string strIniPath = strDataPath + "\\1-TouchPhoto.ini";
            StringBuilder strTemp = new StringBuilder(10);
            if (GetPrivateProfileString("SETTINGS", strParam, "", strTemp, 9, strIniPath) > 0)
            {
                string str = strTemp.ToString();
                if (str.Length > 0 && Char.IsDigit(str[0]))
                {
                    if (Int32.Parse(str) != 0)
                    {
                        bTemp = true;
                    }
                }
            }
            return bTemp;
        }
        /// <summary>
        /// Returns the raw SETTINGS value, up to 1023 characters, or an empty string when the key
        /// is missing or empty.
        /// </summary>
        private string GetIniSettingString(string strParam)
        {
            string strRet = "";
            string strIniPath = strDataPath + "\\1-TouchPhoto.ini";
            StringBuilder strTemp = new StringBuilder(1024);
            if (GetPrivateProfileString("SETTINGS", strParam, "", strTemp, 1023, strIniPath) > 0)
            {
                strRet = strTemp.ToString();
            }
            return strRet;
        }
        /// <summary>
        /// Reads any section and key of the settings INI and strips one pair of surrounding double
        /// quotes. Example: "abc" is 5 characters; the leading quote goes, nChars drops to 4,
        /// character 3 is a quote and is removed, leaving abc. A value with only a leading quote
        /// keeps its end unchanged.
        /// </summary>
        public string GetPrivateProfileString(string strSection, string strParam)
        {
            string strReturn = "";
            string strIniPath = strDataPath + "\\1-TouchPhoto.ini";
            StringBuilder strTemp = new StringBuilder(1024);
            int nChars = GetPrivateProfileString(strSection, strParam, "", strTemp, 1023, strIniPath);
            if (nChars > 0)
            {
                if (strTemp[0] == '"')
                {
                    strTemp.Remove(0, 1);
                    nChars--;
                    if (strTemp[nChars - 1] == '"')
                    {
                        strTemp.Remove(nChars - 1, 1);
                    }
                }
                strReturn = strTemp.ToString();
            }
            return strReturn;
        }

        /// <summary>
        /// The base handler runs first for every message. For WM_HOTKEY the high word of LParam
        /// carries the virtual-key code, so the shift by 16 yields the key. Z and Y run Undo and
        /// Redo whatever bEnableHotkeys holds; the 0 and 1 keys open the material and test dialogs
        /// only while it is set.
        /// </summary>
        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            int keyID = (int)m.LParam.ToInt64();
            keyID >>= 16;
            if (m.Msg == WM_HOTKEY)
            {
                if (keyID == (int)Keys.Z)
                {
                    Undo();
                    return;
                }
                if (keyID == (int)Keys.Y)
                {
                    Redo();
                    return;
                }
                if (bEnableHotkeys)
                {
                    if (keyID == (int)Keys.D0)
                    {
                        LaunchFilterForm();
                        return;
                    }
                    if (keyID == (int)Keys.D1)
                    {
                        LaunchTestForm();
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Opens the material editor for the selected combo entry, then reloads the materials and
        /// reselects the edited one. The combo index maps to a filterList index through
        /// filterComboList at index minus 1; combo index 0 maps to -1, which opens the dialog with
        /// freshly initialised settings and an empty name.
        /// </summary>
        private void LaunchFilterForm()
        {
            int n = comboBoxFilter.SelectedIndex;
            n = (n > 0 ? filterComboList[n - 1] : -1);
            string strCustom = "";
            string strSel;
            FilterSettings fSet = new FilterSettings();
            if (n >= 0)
            {
                fSet.Copy(filterList[n].fSettings);
                strSel = comboBoxFilter.SelectedItem.ToString();
            }
            else
            {
                fSet.Init();
                strSel = "";
            }
            // Custom materials follow the standard ones in filterList.
            bool bMatIsCustom = (n >= nStandardFilters);
            // Combo entries may carry a leading CUSTOMCHAR marker; it is stripped so the
            // name passed to the dialog and compared later is the bare material name.
            if (strSel.Length > 0 && strSel[0] == CUSTOMCHAR)
            {
                strSel = strSel.Substring(1);
            }
            FilterForm frmDlgFilter = new FilterForm(ref fSet, ref strSel, bMatIsCustom, n, strDataPath);
            DialogResult dr = frmDlgFilter.ShowDialog();
            // After OK or Save As, we need to read material list ...
            if (dr == DialogResult.Yes && filterList.Count > nStandardFilters)
            {
                // user duplicated from an existing filter (Add Button)
                n = filterList.Count - 1;
                // A Yes result with custom entries present saves the settings of the last
                // filterList entry, the one the comment above treats as the duplicate.
                SaveFilterMatSettings(n);
            }
            if (dr == DialogResult.Yes || dr == DialogResult.OK)
            {
                // Find the first custom filter that differs from the corresponding custom filter before the dialog 
                string[] strNewCustom;
                // nCustomFilters still holds the count from before the dialog, because it is
                // recomputed only further down; that order lets a larger new count pick the last
                // name as the added material. With an equal count the first name differing from
                // xp.strCustomFilter(i) is taken; a smaller count finds nothing here.
                int nNewC = xp.ReadCustomList(out strNewCustom);
                if (nNewC > nCustomFilters)
                {
                    strCustom = strNewCustom[nNewC - 1];
                }
                else
                {
                    if (nNewC == nCustomFilters)
                    {
                        for (int i = 0; i < nNewC; i++)
                        {
                            if (strNewCustom[i] != xp.strCustomFilter(i))
                            {
                                strCustom = strNewCustom[i];
                                break;
                            }
                        }
                    }
                }
                if (strCustom.Length == 0)
                {
                    // Last resort, find by name
                    strCustom = comboBoxFilter.SelectedItem.ToString();
                    if (strCustom[0] == CUSTOMCHAR)
                    {
                        strCustom = strCustom.Substring(1);
                    }
                }
            }
            // Any result other than Cancel reloads the materials and the combo, even when no name
            // was found, in which case the first entry is selected.
            if (dr != DialogResult.Cancel)
            {
                nStandardFilters = xp.InitMaterials(ref filterList, ts.bEnableCustom);
                nCustomFilters = filterList.Count - nStandardFilters;
                InitFilterCombo();
                if (strCustom.Length == 0)
                {
                    comboBoxFilter.SelectedIndex = 0;
                }
                else
                {
                    // Restore the combo box selection to the material we edited
                    int i;
                    // The search starts at index 1, skipping the entry before the materials, and
                    // compares names with any leading CUSTOMCHAR removed; no match selects index
                    // 0.
                    int nSel = 0;
                    int nTotalItems = comboBoxFilter.Items.Count;
                    for (i = 1; i < nTotalItems; i++)
                    {
                        string strComboText = comboBoxFilter.Items[i].ToString();
                        if (strComboText[0] == CUSTOMCHAR)
                        {
                            strComboText = strComboText.Substring(1);
                        }
                        if (strComboText == strCustom)
                        {
                            nSel = i;
                            break;
                        }
                    }
                    comboBoxFilter.SelectedIndex = nSel;
                }
            }
        }
        /// <summary>
        /// Edits a copy of the test settings, so Cancel leaves ts untouched. On OK, a change to
        /// bEnableCustom reloads the materials and the combo before ts is replaced by the copy.
        /// </summary>
        private void LaunchTestForm()
        {
            TestSettings ts2 = new TestSettings(ts);
            {
                TestForm frmDlgTest = new TestForm(ref ts2, strDataPath);
                DialogResult dr = frmDlgTest.ShowDialog();
                if (dr == DialogResult.OK)
                {
                    if (ts2.bEnableCustom != ts.bEnableCustom)
                    {
                        ts.bEnableCustom = ts2.bEnableCustom;
                        // reflect configuration changes we need to reflect in initial target material lists
                        nStandardFilters = xp.InitMaterials(ref filterList, ts.bEnableCustom);
                        nCustomFilters = filterList.Count - nStandardFilters;
                        InitFilterCombo();
                    }
                    ts = ts2;
                }
            }
        }
        /// <summary>
        /// Clicks on the panels and controls wired up in StartLicensed move focus to the menu
        /// strip, away from whichever input had it.
        /// </summary>
        private void Ctrls_Click(object sender, EventArgs e)
        {
            MenuStrip.Focus();
        }

        /// <summary>
        /// While imageCropping is set, all four arrow keys are consumed here: Up and Down step
        /// whichever crop spinner has focus, and Left and Right do nothing. Enter in either spinner
        /// applies the typed size through UpdateCropSelectRect. Other keys, and every key outside
        /// crop mode, go to the base handler.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            if (imageCropping != null)
            {
                if (keyData == Keys.Up || keyData == Keys.Down || keyData == Keys.Left || keyData == Keys.Right)
                {
                    if (ddCropHeight.Focused)
                    {
                        if (keyData == Keys.Up)
                        {
                            ddCropHeight.UpButton();
                        }
                        else if (keyData == Keys.Down)
                        {
                            ddCropHeight.DownButton();
                        }
                    }
                    else if (ddCropWidth.Focused)
                    {
                        if (keyData == Keys.Up)
                        {
                            ddCropWidth.UpButton();
                        }
                        else if (keyData == Keys.Down)
                        {
                            ddCropWidth.DownButton();
                        }
                    }
                    return true;
                }
                else if (keyData == Keys.Return)
                {
                    if (ddCropHeight.Focused || ddCropWidth.Focused)
                    {
                        UpdateCropSelectRect();
                        return true;
                    }
                }
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }

        /// <summary>
        /// Handles three states in turn: crop mode (imageCropping set), resize key mode
        /// (bResizing), and the idle state. In crop mode the modifier checks are not exclusive, so
        /// Shift+Ctrl both moves and sizes the crop for the same key; Alt scales and returns.
        /// </summary>
        private void FrmMain_KeyDown(object sender, KeyEventArgs e)
        {
            if (imageCropping != null)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // bEscapePressed is true only while ExitCropMode runs.
                    bEscapePressed = true;
                    ExitCropMode();
                    bEscapePressed = false;
                    return;
                }
                if ((e.Modifiers & Keys.Shift) == Keys.Shift)
                {
                    MoveCropByKey(e.KeyCode);
                }
                if ((e.Modifiers & Keys.Control) == Keys.Control)
                {
                    SizeCropByKey(e.KeyCode);
                }
                if ((e.Modifiers & Keys.Alt) == Keys.Alt)
                {
                    ScaleCropByKey(e.KeyCode);
                    return;
                }
            }
            else if (bResizing)
            {
                if (e.KeyCode == Keys.Escape)
                {
                    // "Key Mode" for resizing, with a cancel option.
                    if (dWidthOrig != 0.0m && dHeightOrig != 0.0m)
                    {
                        bSuppressCropValEvent = true;
                        ddCropWidth.Value = dWidthOrig;
                        ddCropHeight.Value = dHeightOrig;
                        bSuppressCropValEvent = false;
                    }
                    btnApplyCrop.Enabled = false;
                    btnApplyCrop.Text = TText.Get(5130, btnApplyCrop.Text);
                    btnApplyCrop.Enabled = true;
                    btnSimulation.Enabled = btnApplyFilter.Enabled = (comboBoxFilter.SelectedIndex > 0 && !filterApplied);
                    dScaleDim = 1.0;
                    bResizing = false;
                    return;
                }
            }
            else
            {
                if ((e.Modifiers & Keys.Control) == Keys.Control)
                {
                    MenuStrip.Focus();
                    return;
                }
                // A top-row digit key while the width or height field has focus enters resize key
                // mode: the current spinner values are saved for Escape, Apply Crop gets its apply
                // caption, and filter and simulation stay disabled until the mode ends.
                if (bHeightFocused || bWidthFocused)
                {
                    if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9)
                    {
                        // Key Mode for resizing is now enabled, with option to Apply or Cancel
                        bResizing = true;
                        btnApplyCrop.Enabled = true;
                        btnApplyCrop.Text = TText.Get(5010, btnApplyCrop.Text);
                        dWidthOrig = ddCropWidth.Value; // Saved so we may return to this crop size later w/ Cancel
                        dHeightOrig = ddCropHeight.Value;
                        btnApplyFilter.Enabled = false;
                        btnSimulation.Enabled = false;
                    }
                }
            }
        }

        /// <summary>
        /// Re-lays out the controls on every size change. The maximize/restore image changes only
        /// when the form is larger than 799 by 599; it shows restore when the form exactly fills
        /// the primary screen's working area, the size StartLicensed sets at start.
        /// </summary>
        private void FrmMain_SizeChanged(object sender, EventArgs e)
        {
            m_layoutMgr.alignItems();
            pbPhotoImportRight.Left = pnlHeader.Right - 40;
            if (this.Width > 799 && this.Height > 599)
            {
                if (this.Width == Screen.PrimaryScreen.WorkingArea.Width &&
                        this.Height == Screen.PrimaryScreen.WorkingArea.Height)
                {
                    btnFrmMaxRestore.Image = Resource1.btn_restore;
                }
                else
                {
                    btnFrmMaxRestore.Image = Resource1.btn_maximize;
                }
            }
        }

        /// <summary>
        /// A left press on the logo releases mouse capture and sends WM_NCLBUTTONDOWN to the form
        /// with 2 as the wParam, so the window handles the press as a non-client one.
        /// </summary>
        private void pnlLogo_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                    ReleaseCapture();
                    SendMessage(
                        this.Handle,
                        WM_NCLBUTTONDOWN,
                        2,
                        0);
                }
        }

        /// <summary>
        /// Starts a drag from the resize picture box: bHaveMouse is set, the form's top-left
        /// position at the press is kept in originalPoint, and lastPoint is reset to (-1, -1) so no
        /// point from an earlier drag carries over.
        /// </summary>
        private void formResizePictureBox_MouseDown(object sender, MouseEventArgs e)
        {
            bHaveMouse = true;
            originalPoint.X = this.Left;
            originalPoint.Y = this.Top;
            lastPoint.X = -1;
            lastPoint.Y = -1;
        }
    }
}
