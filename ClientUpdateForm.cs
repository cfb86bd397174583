/*
 * Shows a dialog that lists the latest, beta and earlier installer releases reported by a native
 * update library, and downloads the one the user picks to a chosen .exe path. Construction sets up
 * a background worker and a two-second timeout timer. Load starts that worker, which fills
 * RelVerList and BETAVerList through the native calls; its completion fills the text boxes and
 * combo box and enables the Save As buttons. A Save As click asks for a file path, deletes any old
 * file, and runs a second worker that streams chunks from the library while reporting the running
 * byte total. When the download ends, the dialog can launch the saved installer and close itself;
 * native internet handles are released either there or when the form closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Linq;
using System.Text;
using System.Threading;

namespace OneTouchPhoto
{
    public class ClientUpdateForm : Form
    {
        /// <summary>
        /// Count of releases from the native library, written on the init worker thread; zero until
        /// retrieval finishes and while none exist.
        /// </summary>
        private uint nRelVersions;
        private uint nPrevRelVersion;
        /// <summary>
        /// Native index of the latest release, used to preselect the combo box entry and choose the
        /// Latest text; read only when the type string does not start with "BETA".
        /// </summary>
        private uint nCurRelVersion;         // the default is highest/latest rel version index
        /// <summary>
        /// Zero or one: set to one only when the library returns a non-empty beta name.
        /// </summary>
        public uint nBetaVersions;
        /// <summary>
        /// Running byte total of the current download; reset in SaveInstaller and added to on the
        /// download worker thread.
        /// </summary>
        public int nDownLoadedFileSize;
        public string[] RelVerList;
        public string[] BETAVerList;

        /// <summary>
        /// Character capacity passed to the native string getters; the unmanaged buffer adds room
        /// for one more UTF-16 character.
        /// </summary>
        private const Int32 MAX_PATH = 260;
        private FileInfo selectedFile;
        /// <summary>
        /// Last byte total seen on the UI thread through progress reports; zero after a download
        /// means nothing was received.
        /// </summary>
        private int nDownloadedBytes;
        /// <summary>
        /// Set once the installer launch path has closed the native handles, so FormClosing does
        /// not close them again.
        /// </summary>
        private bool bHandlesClosed = false;
        private BackgroundWorker initWorker;
        private BackgroundWorker downloadWorker;
        private System.Windows.Forms.Timer connectTimeout = new System.Windows.Forms.Timer();

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel lblProcessingHeader;
        private System.Windows.Forms.Label lblMsgBoxHeaderText;
        private System.Windows.Forms.Label lblClientStatus;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblLatestVersion;
        private navButton BtnSaveAs1;
        private System.Windows.Forms.TextBox tbLatestVersion;
        private navButton BtnCancel;
        private System.Windows.Forms.Label lblPreviousVersions;
        private System.Windows.Forms.ComboBox cbPreviousVersion;
        private navButton BtnSaveAs3;
        private System.Windows.Forms.Label lblBetaVersion;
        private navButton BtnSaveAs2;
        private System.Windows.Forms.TextBox tbBetaVersion;
        private System.Windows.Forms.Label lblClientUpdate;
        private System.Windows.Forms.Label lblByteCount;
        private System.Windows.Forms.Label lblStatusEnd;

        /// <summary>
        /// All entry points use the cdecl convention; pointer arguments are null-terminated UTF-16
        /// buffers built by MarshalString or allocated with AllocHGlobal, and the caller frees
        /// them.
        /// </summary>
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern void ConnectToInternetAndRetrieveReleaseVersions(IntPtr szType);
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 GetSoftwareVersion(IntPtr Buff, Int32 nBufferSize, Int32 nIndex);
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 GetBetaVersion(IntPtr Buff, Int32 nBufferSize);
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 GetLatestVersionIndex();
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 GetNumberofVersions();
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 SaveVersion(IntPtr Directory, IntPtr Version);
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 DownLoadFile();
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 CloseInternetFileHandles();
        [DllImport("ClientUpdate.dll", CallingConvention = CallingConvention.Cdecl)]
        static internal extern UInt32 GetErrorCode();

        enum Command
        {
            SaveLatest = 1,
            SaveBeta,
            SavePrevious,
            SelectVersion

        }
        enum State
        {
            Idle = 5,
            Connecting = 6,
            Downloading = 7,
            Downloaded = 8
        }
        /// <summary>
        /// GetErrorCode's result is cast to this, and its member name is written to the log when no
        /// releases are found.
        /// </summary>
        enum ErrCode
        {
            Open = 1,
            OpenURL = 2,
            Request = 3,
            Password = 4,
            Parse = 5,
            Memory = 6,
            File = 7,
            Read = 8
        };


        /// <summary>
        /// Must run after InitializeComponent, because it writes label text and positions from the
        /// designer controls.
        /// </summary>
        private void InitializeInitWorker()
        {
            this.initWorker = new System.ComponentModel.BackgroundWorker();
            this.initWorker.WorkerReportsProgress = true;
            this.initWorker.WorkerSupportsCancellation = true;
            this.initWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.initWorker_ProgressChanged);
            this.initWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.initWorker_DoWork);
            this.initWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.initWorker_RunWorkerCompleted);
            lblClientUpdate.Text = Program.refForm1.TText.Get(5118); // "Connecting to software update server...";
            // align itself to start of prev text string
            this.lblByteCount.Left = (this.lblClientUpdate.Location.X + this.lblClientUpdate.Width + 5);

            // Buttons stay disabled until InitControlData or a finished download enables them, so
            // no Save As can start before the lists exist.
            DisableButtons();
            connectTimeout.Enabled = true;
            connectTimeout.Interval = 2000;      // milliseconds
            connectTimeout.Tick += new EventHandler(connectTimeout_Tick);
            connectTimeout.Start();
        }

        /// <summary>
        /// One-shot handler: it fires about two seconds after construction and stops the timer. If
        /// the worker has stored no counts by then, the status shows a timed-out message, which the
        /// completion handler overwrites later.
        /// </summary>
        void connectTimeout_Tick(object sender, EventArgs e)
        {
            // if we've perhaps got low bandwidth, tell the user to try again later.
            if (nRelVersions == 0 && nBetaVersions == 0)
            {
                lblClientUpdate.Text = Program.refForm1.TText.Get(5121); // "Connecting to software update server...timed out."; 
                lblByteCount.Text = "";
            }
            connectTimeout.Stop();
            connectTimeout.Enabled = false;
        }

        /// <summary>
        /// Progress here is a count of strings read, not a percentage: with three releases and a
        /// beta, the values are 0, 1, 2, 3 and then 4.
        /// </summary>
        private void initWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            this.lblByteCount.Text = e.ProgressPercentage.ToString();
        }
        private void initWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread; the count and the lists it fills are read by the
            // completion handler on the UI thread.
            nRelVersions = GetVersionsFromInternet("1TOUCH", out nBetaVersions);
        }
        private void ReportProgress(int n)
        {
            this.initWorker.ReportProgress(n);
        }
        /// <summary>
        /// Runs on the UI thread once retrieval has finished or failed; InitControlData copes with
        /// a zero count and null lists.
        /// </summary>
        private void initWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            InitControlData(RelVerList, BETAVerList);
            if (nRelVersions == 0 && nBetaVersions == 0)
            {
                lblClientUpdate.Text = Program.refForm1.TText.Get(5117);
            }
            else
            {
                lblClientUpdate.Text = Program.refForm1.TText.Get(5116);
            }
            lblByteCount.Text = "";
        }

        /// <summary>
        /// Asks the library for the count, then reads each release name and the beta name through
        /// one unmanaged buffer. It reports progress after each name and returns the release count,
        /// or zero on error.
        /// </summary>
        uint GetVersionsFromInternet(string strType, out uint nBetaVersions)
        {
            ReportProgress(0);
            nBetaVersions = 0;
            uint nRelVersions = 0;
            try
            {
                // For "1TOUCH", the first four characters are not "BETA", so the latest index is
                // read below.
                bool bBeta = strType.Length >= 4 ? strType.Substring(0, 4) == "BETA" : false;
                nRelVersions = GetNumberOfVersions(strType);			// get number of versions
                if (nRelVersions > 0)
                {
                    if (bBeta == false)
                    {
                        nCurRelVersion = GetLatestVersionIndex();
                    }
                    RelVerList = new string[(int)nRelVersions];
                    char[] charArray;

                    charArray = new Char[MAX_PATH + 1];
                    // 2 * 260 + 2 = 522 bytes, room for 261 UTF-16 characters, one more than the
                    // size given to the native getters.
                    IntPtr buf = Marshal.AllocHGlobal(MAX_PATH * 2 + 2);
                    for (int i = 0; i < nRelVersions; i++)
                    {
                        Int32 nLinkSize = (Int32)GetSoftwareVersion(buf, MAX_PATH, i);       // get individual releases
                        // A zero length ends the loop early; the remaining RelVerList slots stay
                        // null, and InitControlData stops listing at the first null.
                        if (nLinkSize == 0)
                            break;
                        ReportProgress(i + 1);
                        // Copies nLinkSize UTF-16 characters from the unmanaged buffer into the
                        // managed array.
                        Marshal.Copy(buf, charArray, 0, nLinkSize);
                        System.Text.StringBuilder sb = new System.Text.StringBuilder(nLinkSize);
                        for (int j = 0; j < nLinkSize; j++)
                            sb.Append(charArray[j]);
                        RelVerList[i] = sb.ToString();
                    }

                    // The same buffer is reused for the beta name after the release loop.
                    Int32 nBetaSize = (Int32)GetBetaVersion(buf, MAX_PATH);      // get the beta release, max is MAX_PATH
                    if (nBetaSize > 0)
                    {
                        ReportProgress((int)nRelVersions + 1);
                        BETAVerList = new string[1];
                        Marshal.Copy(buf, charArray, 0, nBetaSize);
                        System.Text.StringBuilder sbB = new System.Text.StringBuilder(nBetaSize);
                        for (int k = 0; k < nBetaSize; k++)
                            sbB.Append(charArray[k]);
                        BETAVerList[0] = sbB.ToString();
                        nBetaVersions = 1;
                    }

                    // Freed here only on the path where releases were found; the else branch
                    // allocates no buffer.
                    Marshal.FreeHGlobal(buf);	// releases memory on the unmanaged heap
                }
                else
                {
                    // A zero count is treated as failure; the native error code is read and its
                    // enum name is logged.
                    ErrCode err = (ErrCode)GetErrorCode();
                    FrmMain.WriteLog("ClientUpdate, error=" + err.ToString());
                    switch (err)
                    {
                        case ErrCode.Open:
                            break;

                        case ErrCode.OpenURL:
                            break;

                        case ErrCode.Request:
                            break;
                        case ErrCode.Password:
                            break;
                        case ErrCode.Parse:
                            break;

                        case ErrCode.Memory:
                            break;

                        case ErrCode.File:
                            break;

                        case ErrCode.Read:
                            break;
                    }
                }

            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed; the method still returns whatever count was
                // obtained before the failure.
                FrmMain.WriteLog("ClientUpdate, error=" + ex.Message);
            }
            return nRelVersions;
        }


        /// <summary>
        /// The connect call must come first, because the count query reads what that call
        /// retrieved; the type string buffer is freed as soon as the connect call returns.
        /// </summary>
        uint GetNumberOfVersions(string strType)
        {
            IntPtr buf = MarshalString(strType);
            ConnectToInternetAndRetrieveReleaseVersions(buf);
            Marshal.FreeHGlobal(buf);
            return GetNumberofVersions();
        }


        /// <summary>
        /// Fills the version controls from the retrieved lists and enables the buttons. With no
        /// releases, every control shows the no-data text and the method returns without enabling
        /// buttons.
        /// </summary>
        public void InitControlData(string[] ucpVerList, string[] betaVerList)
        {           
            this.cbPreviousVersion.Items.Clear();
            if (nRelVersions == 0)
            {
                string strNoData = Program.refForm1.TText.Get(5122);
                this.tbLatestVersion.Text = strNoData;
                this.tbBetaVersion.Text = strNoData;
                this.cbPreviousVersion.Items.Clear();
                this.cbPreviousVersion.Items.Add(strNoData);
                this.cbPreviousVersion.SelectedIndex = 0;
                lblClientUpdate.Text = Program.refForm1.TText.Get(5117);
                return;
            }

            // After a retrieval that stopped early, only the releases read are listed.
            for (int i = 0; i < nRelVersions && ucpVerList[i] != null; i++)
            {
                this.cbPreviousVersion.Items.Add(ucpVerList[i]);
            }
            // Preselects the 1-based latest index as a 0-based combo index: with five entries and
            // nCurRelVersion 3, SelectedIndex becomes 2. This also raises SelectedIndexChanged,
            // which sets nPrevRelVersion to the same value.
            if (nCurRelVersion > 0 && nCurRelVersion <= this.cbPreviousVersion.Items.Count)
            {
                this.cbPreviousVersion.SelectedIndex = (int)nCurRelVersion - 1;
                nPrevRelVersion = nCurRelVersion-1;
            }

            // The guard keeps the index within the array: with five entries, the upper bound is 4,
            // so indexes 0 to 4 are used directly.
            if (ucpVerList != null && nCurRelVersion <= ucpVerList.GetUpperBound(0))
            {
                this.tbLatestVersion.Text = ucpVerList[nCurRelVersion];
            }
            // BETAVerList stays null when no beta name was returned, leaving the beta box empty
            // and, through EnableButtons, its button disabled.
            if (betaVerList != null && betaVerList.GetUpperBound(0) >= 0)
            {
                this.tbBetaVersion.Text = betaVerList[0];
            }
            lblClientUpdate.Text = Program.refForm1.TText.Get(5116);
            lblByteCount.Text = "";
            EnableButtons();

        }


        /// <summary>
        /// Called only the first time a download starts, because SaveInstaller creates the worker
        /// lazily; the status text built here names the file chosen at that moment.
        /// </summary>
        private void InitializeDownloadWorker()
        {
            this.downloadWorker = new System.ComponentModel.BackgroundWorker();
            this.downloadWorker.WorkerReportsProgress = true;
            this.downloadWorker.WorkerSupportsCancellation = true;
            this.downloadWorker.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.downloadWorker_ProgressChanged);
            this.downloadWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.downloadWorker_DoWork);
            this.downloadWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.downloadWorker_RunWorkerCompleted);
             
            // "XXX" marks where the live byte count goes. Text before it goes in lblClientUpdate
            // and text after it in lblStatusEnd: "Downloading a.exe: XXX bytes" splits into
            // "Downloading a.exe: " and " bytes".
            string formatMsg = string.Format(Program.refForm1.TText.Get(5119), this.selectedFile.Name, "XXX");

            string endMsg = "";
            // find out if there is more to the message after the placeholder
            int nPlaceHolder = formatMsg.LastIndexOf("XXX");
            // A placeholder that is missing, or at position 0, leaves the whole message in
            // lblClientUpdate and no end text.
            if (nPlaceHolder > 0)
            {
                if (nPlaceHolder + 3 < formatMsg.Length)
                {
                    endMsg = formatMsg.Substring(nPlaceHolder + 3);
                }
                formatMsg = formatMsg.Substring(0, nPlaceHolder);
            }
            lblClientUpdate.Text = formatMsg;
            // align itself to start of prev text string
            this.lblByteCount.Left = (this.lblClientUpdate.Location.X + this.lblClientUpdate.Width+5);

            // show 6 digits the max
            lblByteCount.Text = "000000";
            // position this after byte count
            lblStatusEnd.Left = (this.lblByteCount.Location.X + this.lblByteCount.Width+10);
            lblStatusEnd.Text = endMsg;
        }
        /// <summary>
        /// ProgressPercentage carries the cumulative byte count, not a percentage.
        /// </summary>
        private void downloadWorker_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            nDownloadedBytes = e.ProgressPercentage;
            lblByteCount.Text = nDownloadedBytes.ToString();
        }
        private void downloadWorker_DoWork(object sender, DoWorkEventArgs e)
        {
            DownLoadSelectedVersion(selectedFile);
        }
        private void DownloadProgress(int n)
        {
            this.downloadWorker.ReportProgress(n);
        }
        /// <summary>
        /// Shows the final byte total, re-enables the buttons, then returns early if Cancel already
        /// set the dialog result. Otherwise it reports an error or offers to launch the installer.
        /// </summary>
        private void downloadWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            lblClientUpdate.Text = Program.refForm1.TText.Get(5120);
            // align itself to start of prev text string
            this.lblByteCount.Left = (this.lblClientUpdate.Location.X + this.lblClientUpdate.Width + 5);
            lblByteCount.Text = nDownLoadedFileSize.ToString();
            lblStatusEnd.Text = "";
            EnableButtons();
            if (this.DialogResult == DialogResult.Cancel)
                return;

            // did nothing happen?  User may have cancelled, but server shouldn't issue 0 results
            if (nDownloadedBytes == 0)
            {
                string strline = "Error downloading file.";
                MsgBoxForm msg = new MsgBoxForm(Program.refForm1.TText.Get(5024) + "!!!", strline, false, true, false, false);
                msg.ShowDialog();
                msg.Dispose();
            }
            else
            {
                // A successful launch closes the dialog with OK; a declined or failed launch
                // leaves it open.
                if (AutoInstallMessage(selectedFile.FullName) == true)
                {
                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            }
        }

        /// <summary>
        /// The init worker is created here, but it starts only in Load.
        /// </summary>
        public ClientUpdateForm()
        {
            InitializeComponent();
            InitializeInitWorker();
        }


        /// <summary>
        /// Labels are localized before retrieval starts; the IsBusy check keeps a second Load from
        /// starting the worker twice.
        /// </summary>
        private void ClientUpdateForm_Load(object sender, EventArgs e)
        {
            InitLabels();
            try
            {

                if (!initWorker.IsBusy)
                {
                    initWorker.RunWorkerAsync();
                }
            }
            catch (Exception ex)
            {
                FrmMain.WriteLog("ClientUpdate, error=" + ex.Message);
            }
        }

        /// <summary>
        /// Releases native internet handles on any close, unless AutoInstallMessage has already
        /// done so.
        /// </summary>
        private void ClientUpdateForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!bHandlesClosed)
                {
                    CloseInternetFileHandles();		// release all remaining internet handles
                }
            }
            catch (Exception ex)
            {
                FrmMain.WriteLog("ClientUpdate, error=" + ex.Message);
            }
        }


        /// <summary>
        /// The dialog result is set before closing, so a download that finishes later skips the
        /// error and launch prompts. Cancellation only sets a flag, which the download loop checks
        /// between chunks.
        /// </summary>
        private void BtnCancel_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
            Close();
            CancelDownloadWorker();
        }
        private void CancelDownloadWorker()
        {
            if (this.downloadWorker != null)
            {
                this.downloadWorker.CancelAsync();
            }
        }



        /// <summary>
        /// Loads every caption from the localized text table by numeric id; any failure is shown in
        /// a message box and leaves the designer captions in place.
        /// </summary>
        void InitLabels()
        {
            try
            {
                string str = Program.refForm1.TText.Get(5001);
                str += " - ";
                str += Program.refForm1.TText.Get(5111);
                this.lblMsgBoxHeaderText.Text = str;
                this.lblLatestVersion.Text = Program.refForm1.TText.Get(5112);
                this.lblBetaVersion.Text = Program.refForm1.TText.Get(5110);
                this.lblPreviousVersions.Text = Program.refForm1.TText.Get(5113);
                this.BtnSaveAs1.Text = Program.refForm1.TText.Get(5114);
                this.BtnSaveAs2.Text = Program.refForm1.TText.Get(5114);
                this.BtnSaveAs3.Text = Program.refForm1.TText.Get(5114);
                this.BtnCancel.Text = Program.refForm1.TText.Get(5013);
                this.lblClientStatus.Text = Program.refForm1.TText.Get(134222843);
                lblByteCount.Text = "";
                // Places the status text 5 pixels to the right of the localized "Status" label,
                // whose width depends on the language.
                lblClientUpdate.Left = (this.lblClientStatus.Location.X + this.lblClientStatus.Width + 5);
            }
            catch (Exception e)
            {
                string strMsg = "Error loading language strings: ";
                strMsg += e.Message;
                MsgBoxForm msg = new MsgBoxForm("Error", strMsg, false, true, false, false);
                msg.ShowDialog();
                msg.Dispose();
            }
        }


        private void BtnSaveAs1_Click(object sender, EventArgs e)
        {
            string strDefaultName = this.tbLatestVersion.Text;
            SaveInstaller(strDefaultName);
        }

        private void BtnSaveAs2_Click(object sender, EventArgs e)
        {
            string strDefaultName = this.tbBetaVersion.Text;
            SaveInstaller(strDefaultName);
        }

        /// <summary>
        /// Does nothing when no previous version is selected.
        /// </summary>
        private void BtnSaveAs3_Click(object sender, EventArgs e)
        {
            if (this.cbPreviousVersion.SelectedIndex >= 0)
            {
                string strDefaultName = this.cbPreviousVersion.SelectedItem.ToString();
                SaveInstaller(strDefaultName);
            }
        }

        /// <summary>
        /// Tracks the chosen previous release as a 0-based combo index.
        /// </summary>
        private void cbPreviousVersion_SelectedIndexChanged(object sender, EventArgs e)
        {
            nPrevRelVersion = (uint)cbPreviousVersion.SelectedIndex;
        }

        private void DisableButtons()
        {
            BtnSaveAs1.Enabled = false;
            BtnSaveAs2.Enabled = false;
            BtnSaveAs3.Enabled = false;
        }
        /// <summary>
        /// The beta button is enabled only when a beta name is shown, so an empty beta box cannot
        /// start a download.
        /// </summary>
        private void EnableButtons()
        {
            BtnSaveAs1.Enabled = true;
            if (tbBetaVersion.Text.Length > 0)
            {
                BtnSaveAs2.Enabled = true;
            }
            BtnSaveAs3.Enabled = true;
        }


        /// <summary>
        /// Asks whether to run the downloaded file. On Yes, it closes native handles and marks them
        /// closed, then starts the file as a process without shell execution. It returns true only
        /// if the start did not throw.
        /// </summary>
        private bool AutoInstallMessage(string strPathName)
        {
            bool bRet = false;
            string strTop = Program.refForm1.TText.Get(5001);
            string strLine = "Launch installer now?";
            MsgBoxForm msg = new MsgBoxForm(strTop, strLine, true, false, false, false);
            DialogResult dr = msg.ShowDialog();
            msg.Dispose();
            if (dr == DialogResult.Yes)
            {
                try
                {
                    CloseInternetFileHandles();		// release all remaining internet handles
                    bHandlesClosed = true;
                    ProcessStartInfo startInfo = new ProcessStartInfo();
                    startInfo.FileName = strPathName;
                    startInfo.UseShellExecute = false;
                    Process.Start(startInfo);
                    bRet = true;
                }
                catch (Exception ex)
                {
                    strLine = Program.refForm1.TText.Get(5014) + " " + ex.Message;
                    MsgBoxForm msg2 = new MsgBoxForm(Program.refForm1.TText.Get(5024) + "!!!", strLine, false, false, true, false);
                    msg2.ShowDialog();
                    msg2.Dispose();
                }
            }
            return bRet;
        }

        /// <summary>
        /// The default file name is the version text shown, so the release name becomes the
        /// suggested file name. Cancelling the dialog starts nothing.
        /// </summary>
        void SaveInstaller(string outputFile)
        {
            // use a standard Save File dialog to get output filename/path 
            SaveFileDialog output = new SaveFileDialog();
            output.Title = Program.refForm1.TText.Get(5114);
            output.Filter = "Program Files(*.exe)|*.exe";
            output.AddExtension = false;
            output.DefaultExt = "";
            output.FileName = outputFile;
            output.OverwritePrompt = true;
            if (output.ShowDialog() == DialogResult.OK)
            {
                nDownloadedBytes = 0;
                nDownLoadedFileSize = 0;
                selectedFile = new FileInfo(output.FileName);
                // An existing file at the chosen path is removed first; if removal fails, no
                // download starts.
                if (DeleteFileIfNecessary(selectedFile) == false)
                    return;
                if (downloadWorker == null)
                {
                    InitializeDownloadWorker();
                }
                // A worker still running is not restarted; the click is ignored.
                if (!downloadWorker.IsBusy)
                {
                    DisableButtons();
                    this.downloadWorker.RunWorkerAsync();
                }
            }
        }

        /// <summary>
        /// FileInfo.Delete does nothing when the file does not exist, so a new path returns true;
        /// exceptions are shown in full and return false.
        /// </summary>
        bool DeleteFileIfNecessary(FileInfo selectedFile)
        {
            try
            {
                selectedFile.Delete();
                return true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.ToString());
                return false;
            }
        }

        /// <summary>
        /// Runs on the download worker thread. SaveVersion returns the first chunk's length, and
        /// each DownLoadFile call returns the next one until zero. With chunks of 4096, 4096 and
        /// 1000 bytes, the progress values are 0, 4096, 8192 and 9192.
        /// </summary>
        void DownLoadSelectedVersion(FileInfo file)
        {
            DownloadProgress(0);  // starts at 0%
            Thread.Sleep(100);

            UInt32 uFileLength = SaveVersion(file);
            if (uFileLength > 0)
            {
                nDownLoadedFileSize += (Int32)uFileLength;
                DownloadProgress(nDownLoadedFileSize);

                // DownLoadFile is called before the cancellation check, so one more chunk may be
                // read after Cancel; the total is not updated for it.
                while ((uFileLength = DownLoadFile()) != 0 &&
                  downloadWorker != null && !downloadWorker.CancellationPending)
                {
                    nDownLoadedFileSize += (Int32)uFileLength;
                    DownloadProgress(nDownLoadedFileSize);
                    Thread.Sleep(100);
                }
            }
        }

        /// <summary>
        /// Passes the directory with a trailing backslash and the file name as separate strings;
        /// both buffers are freed after the call, and the first chunk length is returned.
        /// </summary>
        uint SaveVersion(FileInfo file)
        {
            IntPtr pDirectory;
            IntPtr pFileName;
            pDirectory = MarshalString(file.DirectoryName+"\\");
            pFileName = MarshalString(file.Name);
            uint nLength = SaveVersion(pDirectory, pFileName);
            Marshal.FreeHGlobal(pFileName);
            Marshal.FreeHGlobal(pDirectory);
            return nLength;
        }
        /// <summary>
        /// Builds a null-terminated UTF-16 copy in unmanaged memory that the caller must free. For
        /// "1TOUCH", it allocates 14 bytes: 12 for the characters and a 2-byte zero at offset 12.
        /// </summary>
        private static IntPtr MarshalString(string s)
        {
            IntPtr lpwstr;
            lpwstr = Marshal.AllocHGlobal(2 * s.Length + 2);
            Marshal.Copy(s.ToCharArray(), 0, lpwstr, s.Length);
            Marshal.Copy(new short[1], 0, lpwstr + 2 * s.Length, 1);
            return lpwstr;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout. The status labels use AutoSize with zero width and are moved at run
        /// time, so the positions set here are only starting points.
        /// </summary>
        private void InitializeComponent()
        {
            this.lblProcessingHeader = new System.Windows.Forms.Panel();
            this.lblMsgBoxHeaderText = new System.Windows.Forms.Label();
            this.lblClientStatus = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.BtnCancel = new navButton();
            this.lblPreviousVersions = new System.Windows.Forms.Label();
            this.cbPreviousVersion = new System.Windows.Forms.ComboBox();
            this.BtnSaveAs3 = new navButton();
            this.lblBetaVersion = new System.Windows.Forms.Label();
            this.BtnSaveAs2 = new navButton();
            this.tbBetaVersion = new System.Windows.Forms.TextBox();
            this.lblLatestVersion = new System.Windows.Forms.Label();
            this.BtnSaveAs1 = new navButton();
            this.tbLatestVersion = new System.Windows.Forms.TextBox();
            this.lblClientUpdate = new System.Windows.Forms.Label();
            this.lblByteCount = new System.Windows.Forms.Label();
            this.lblStatusEnd = new System.Windows.Forms.Label();
            this.lblProcessingHeader.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblProcessingHeader
            // 
            this.lblProcessingHeader.BackgroundImage = Resource1.bg_redtop;
            this.lblProcessingHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.lblProcessingHeader.Controls.Add(this.lblMsgBoxHeaderText);
            this.lblProcessingHeader.Location = new System.Drawing.Point(-3, -1);
            this.lblProcessingHeader.Name = "lblProcessingHeader";
            this.lblProcessingHeader.Size = new System.Drawing.Size(565, 25);
            this.lblProcessingHeader.TabIndex = 37;
            // 
            // lblMsgBoxHeaderText
            // 
            this.lblMsgBoxHeaderText.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgBoxHeaderText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsgBoxHeaderText.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblMsgBoxHeaderText.Location = new System.Drawing.Point(53, 4);
            this.lblMsgBoxHeaderText.Name = "lblMsgBoxHeaderText";
            this.lblMsgBoxHeaderText.Size = new System.Drawing.Size(459, 22);
            this.lblMsgBoxHeaderText.TabIndex = 2;
            this.lblMsgBoxHeaderText.Text = "1-Touch Laser Photo - Download Software Updates";
            this.lblMsgBoxHeaderText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblClientStatus
            // 
            this.lblClientStatus.AutoSize = true;
            this.lblClientStatus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblClientStatus.Location = new System.Drawing.Point(27, 259);
            this.lblClientStatus.Name = "lblClientStatus";
            this.lblClientStatus.Size = new System.Drawing.Size(44, 14);
            this.lblClientStatus.TabIndex = 46;
            this.lblClientStatus.Text = "Status: ";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BtnCancel);
            this.groupBox1.Controls.Add(this.lblPreviousVersions);
            this.groupBox1.Controls.Add(this.cbPreviousVersion);
            this.groupBox1.Controls.Add(this.BtnSaveAs3);
            this.groupBox1.Controls.Add(this.lblBetaVersion);
            this.groupBox1.Controls.Add(this.BtnSaveAs2);
            this.groupBox1.Controls.Add(this.tbBetaVersion);
            this.groupBox1.Controls.Add(this.lblLatestVersion);
            this.groupBox1.Controls.Add(this.BtnSaveAs1);
            this.groupBox1.Controls.Add(this.tbLatestVersion);
            this.groupBox1.Location = new System.Drawing.Point(12, 41);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(521, 209);
            this.groupBox1.TabIndex = 47;
            this.groupBox1.TabStop = false;
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BtnCancel.BackgroundImage = Resource1.med_rect_but_normal;
            this.BtnCancel.Clicked = false;
            this.BtnCancel.DisableImage = Resource1.med_rect_but_disable;
            this.BtnCancel.FHMargin = 8;
            this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnCancel.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnCancel.FVMargin = 4;
            this.BtnCancel.HoverImage = Resource1.med_rect_but_hover;
            this.BtnCancel.Image = Resource1.med_rect_but_press;
            this.BtnCancel.Location = new System.Drawing.Point(343, 165);
            this.BtnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.BtnCancel.MMargin = 1;
            this.BtnCancel.MouseOver = false;
            this.BtnCancel.MRadius = 13;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(158, 23);
            this.BtnCancel.TabIndex = 53;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = false;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // lblPreviousVersions
            // 
            this.lblPreviousVersions.AutoSize = true;
            this.lblPreviousVersions.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPreviousVersions.Location = new System.Drawing.Point(15, 108);
            this.lblPreviousVersions.Name = "lblPreviousVersions";
            this.lblPreviousVersions.Size = new System.Drawing.Size(76, 14);
            this.lblPreviousVersions.TabIndex = 52;
            this.lblPreviousVersions.Text = "Prev Versions";
            // 
            // cbPreviousVersion
            // 
            this.cbPreviousVersion.FormattingEnabled = true;
            this.cbPreviousVersion.Location = new System.Drawing.Point(18, 124);
            this.cbPreviousVersion.Name = "cbPreviousVersion";
            this.cbPreviousVersion.Size = new System.Drawing.Size(288, 21);
            this.cbPreviousVersion.TabIndex = 51;
            this.cbPreviousVersion.SelectedIndexChanged += new System.EventHandler(this.cbPreviousVersion_SelectedIndexChanged);
            // 
            // BtnSaveAs3
            // 
            this.BtnSaveAs3.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BtnSaveAs3.BackgroundImage = Resource1.med_rect_but_normal;
            this.BtnSaveAs3.Clicked = false;
            this.BtnSaveAs3.DisableImage = Resource1.med_rect_but_disable;
            this.BtnSaveAs3.FHMargin = 8;
            this.BtnSaveAs3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSaveAs3.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnSaveAs3.FVMargin = 4;
            this.BtnSaveAs3.HoverImage = Resource1.med_rect_but_hover;
            this.BtnSaveAs3.Image = Resource1.med_rect_but_press;
            this.BtnSaveAs3.Location = new System.Drawing.Point(342, 121);
            this.BtnSaveAs3.Margin = new System.Windows.Forms.Padding(2);
            this.BtnSaveAs3.MMargin = 1;
            this.BtnSaveAs3.MouseOver = false;
            this.BtnSaveAs3.MRadius = 13;
            this.BtnSaveAs3.Name = "BtnSaveAs3";
            this.BtnSaveAs3.Size = new System.Drawing.Size(158, 23);
            this.BtnSaveAs3.TabIndex = 50;
            this.BtnSaveAs3.Text = "Save As";
            this.BtnSaveAs3.UseVisualStyleBackColor = false;
            this.BtnSaveAs3.Click += new System.EventHandler(this.BtnSaveAs3_Click);
            // 
            // lblBetaVersion
            // 
            this.lblBetaVersion.AutoSize = true;
            this.lblBetaVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBetaVersion.Location = new System.Drawing.Point(15, 64);
            this.lblBetaVersion.Name = "lblBetaVersion";
            this.lblBetaVersion.Size = new System.Drawing.Size(70, 14);
            this.lblBetaVersion.TabIndex = 49;
            this.lblBetaVersion.Text = "Beta Version";
            // 
            // BtnSaveAs2
            // 
            this.BtnSaveAs2.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BtnSaveAs2.BackgroundImage = Resource1.med_rect_but_normal;
            this.BtnSaveAs2.Clicked = false;
            this.BtnSaveAs2.DisableImage = Resource1.med_rect_but_disable;
            this.BtnSaveAs2.FHMargin = 8;
            this.BtnSaveAs2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSaveAs2.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnSaveAs2.FVMargin = 4;
            this.BtnSaveAs2.HoverImage = Resource1.med_rect_but_hover;
            this.BtnSaveAs2.Image = Resource1.med_rect_but_press;
            this.BtnSaveAs2.Location = new System.Drawing.Point(343, 77);
            this.BtnSaveAs2.Margin = new System.Windows.Forms.Padding(2);
            this.BtnSaveAs2.MMargin = 1;
            this.BtnSaveAs2.MouseOver = false;
            this.BtnSaveAs2.MRadius = 13;
            this.BtnSaveAs2.Name = "BtnSaveAs2";
            this.BtnSaveAs2.Size = new System.Drawing.Size(158, 23);
            this.BtnSaveAs2.TabIndex = 48;
            this.BtnSaveAs2.Text = "Save As";
            this.BtnSaveAs2.UseVisualStyleBackColor = false;
            this.BtnSaveAs2.Click += new System.EventHandler(this.BtnSaveAs2_Click);
            // 
            // tbBetaVersion
            // 
            this.tbBetaVersion.Location = new System.Drawing.Point(18, 80);
            this.tbBetaVersion.Name = "tbBetaVersion";
            this.tbBetaVersion.Size = new System.Drawing.Size(288, 20);
            this.tbBetaVersion.TabIndex = 47;
            // 
            // lblLatestVersion
            // 
            this.lblLatestVersion.AutoSize = true;
            this.lblLatestVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblLatestVersion.Location = new System.Drawing.Point(15, 20);
            this.lblLatestVersion.Name = "lblLatestVersion";
            this.lblLatestVersion.Size = new System.Drawing.Size(78, 14);
            this.lblLatestVersion.TabIndex = 46;
            this.lblLatestVersion.Text = "Latest Version";
            // 
            // BtnSaveAs1
            // 
            this.BtnSaveAs1.BackColor = System.Drawing.SystemColors.ControlDark;
            this.BtnSaveAs1.BackgroundImage = Resource1.med_rect_but_normal;
            this.BtnSaveAs1.Clicked = false;
            this.BtnSaveAs1.DisableImage = Resource1.med_rect_but_disable;
            this.BtnSaveAs1.FHMargin = 8;
            this.BtnSaveAs1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSaveAs1.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnSaveAs1.FVMargin = 4;
            this.BtnSaveAs1.HoverImage = Resource1.med_rect_but_hover;
            this.BtnSaveAs1.Image = Resource1.med_rect_but_press;
            this.BtnSaveAs1.Location = new System.Drawing.Point(343, 33);
            this.BtnSaveAs1.Margin = new System.Windows.Forms.Padding(2);
            this.BtnSaveAs1.MMargin = 1;
            this.BtnSaveAs1.MouseOver = false;
            this.BtnSaveAs1.MRadius = 13;
            this.BtnSaveAs1.Name = "BtnSaveAs1";
            this.BtnSaveAs1.Size = new System.Drawing.Size(158, 23);
            this.BtnSaveAs1.TabIndex = 45;
            this.BtnSaveAs1.Text = "Save As";
            this.BtnSaveAs1.UseVisualStyleBackColor = false;
            this.BtnSaveAs1.Click += new System.EventHandler(this.BtnSaveAs1_Click);
            // 
            // tbLatestVersion
            // 
            this.tbLatestVersion.Location = new System.Drawing.Point(18, 36);
            this.tbLatestVersion.Name = "tbLatestVersion";
            this.tbLatestVersion.Size = new System.Drawing.Size(288, 20);
            this.tbLatestVersion.TabIndex = 44;
            // 
            // lblClientUpdate
            // 
            this.lblClientUpdate.AutoSize = true;
            this.lblClientUpdate.Location = new System.Drawing.Point(69, 259);
            this.lblClientUpdate.Name = "lblClientUpdate";
            this.lblClientUpdate.Size = new System.Drawing.Size(0, 13);
            this.lblClientUpdate.TabIndex = 48;
            // 
            // lblByteCount
            // 
            this.lblByteCount.AutoSize = true;
            this.lblByteCount.Location = new System.Drawing.Point(134, 259);
            this.lblByteCount.Name = "lblByteCount";
            this.lblByteCount.Size = new System.Drawing.Size(0, 13);
            this.lblByteCount.TabIndex = 49;
            // 
            // lblStatusEnd
            // 
            this.lblStatusEnd.AutoSize = true;
            this.lblStatusEnd.Location = new System.Drawing.Point(181, 259);
            this.lblStatusEnd.Name = "lblStatusEnd";
            this.lblStatusEnd.Size = new System.Drawing.Size(0, 13);
            this.lblStatusEnd.TabIndex = 50;
            // 
            // ClientUpdateForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.ControlDark;
            this.ClientSize = new System.Drawing.Size(539, 277);
            this.ControlBox = false;
            this.Controls.Add(this.lblStatusEnd);
            this.Controls.Add(this.lblByteCount);
            this.Controls.Add(this.lblClientUpdate);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.lblClientStatus);
            this.Controls.Add(this.lblProcessingHeader);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Location = new System.Drawing.Point(200, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ClientUpdateForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.ClientUpdateForm_Load);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ClientUpdateForm_FormClosing);
            this.lblProcessingHeader.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

    }//end of ClientUpdateForm class
}//end of namespace
