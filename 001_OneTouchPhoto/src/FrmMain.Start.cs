using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        public FrmMain()
        {
            InitializeComponent();
            m_layoutMgr = new LayoutManager(this);
            InitPaths();
        }

        public static void WriteLog(string strMessage) { throw new NotImplementedException(); }
        private void WriteTrace(string strMessage) { throw new NotImplementedException(); }
        private void ImageTrace(Bitmap image, string strName) { throw new NotImplementedException(); }
        public void MessageBoxError(string strText) { throw new NotImplementedException(strText); }
        private void MessageBoxWarning(string strText) { throw new NotImplementedException(); }
        private void MessageBoxOk(string strText, string strCaption) { throw new NotImplementedException(); }
        private bool AllowedToRun() { throw new NotImplementedException(); }
        private bool AnotherInstanceRunning(out System.Threading.Mutex hMutex, string strName) { throw new NotImplementedException(); }
        private ulong GetAvailableMemory() { throw new NotImplementedException(); }
        public string IniPath() { throw new NotImplementedException(); }
        public string ExecDirec() { throw new NotImplementedException(); }
        public string ImageDirec() { throw new NotImplementedException(); }
        public string strMaterialName(int n) { throw new NotImplementedException(); }
        public int nSimulationMode(int n) { throw new NotImplementedException(); }
        public void SetEntryArgs(string[] args) { strEntryArgs = args; }
        private void FrmMain_Shown(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void FrmMain_FormClosed(object sender, FormClosedEventArgs e) { throw new NotImplementedException(); }
        private void btnFrmMinimize_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnFrmMaxRestore_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnFrmClose_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnClose_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void exitToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void formResizePictureBox_MouseMove(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void formResizePictureBox_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void fileToolStripMenuItem_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void fileToolStripMenuItem_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void fileToolStripMenuItem_DropDownClosed(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void editToolStripMenuItem_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void editToolStripMenuItem_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void editToolStripMenuItem_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void editToolStripMenuItem_DropDownClosed(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void helpToolStripMenuItem_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void helpToolStripMenuItem_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void helpToolStripMenuItem_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void helpToolStripMenuItem_DropDownClosed(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void oneTouchPhotoHelpToolStripMenuItem_MouseEnter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void pbNotifyIcon_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
