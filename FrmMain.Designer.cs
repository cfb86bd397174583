namespace OneTouchPhoto
{
    partial class FrmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private System.Windows.Forms.Panel MainPanel;
        private System.Windows.Forms.Panel pnlPbMain;
        private System.Windows.Forms.PictureBox pbLineRight1;
        private System.Windows.Forms.PictureBox pbMain;
        private System.Windows.Forms.Panel BgPanel;
        private System.Windows.Forms.Panel pnlToolbox;
        private System.Windows.Forms.Label lblFileName;
        private System.Windows.Forms.TextBox tbFileNameValue;
        private System.Windows.Forms.Label lblLanguage;
        private System.Windows.Forms.ComboBox cbLanguage;
        private System.Windows.Forms.Label lblStep1;
        private System.Windows.Forms.Label lblStep2;
        private System.Windows.Forms.Label lblStep3;
        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Panel pnlPhotoImport;
        private System.Windows.Forms.Label lblPhotoImport;
        private System.Windows.Forms.PictureBox pbPhotoImportRight;
        private System.Windows.Forms.PictureBox pbPhotoImportLeft;
        private System.Windows.Forms.PictureBox pbLineRight;
        private System.Windows.Forms.PictureBox pbLineBottom;
        private System.Windows.Forms.MenuStrip MenuStrip;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem openToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem printToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem updateToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem editToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem redoToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem configSimToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dimensionsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem inchToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem millimeterToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oneTouchPhotoHelpToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.PictureBox pbLineLeft;
        private System.Windows.Forms.Panel pnlFrmMain;
        private System.Windows.Forms.Panel bottomPanel;
        private System.Windows.Forms.Label lblCropInstruc;
        private System.Windows.Forms.PictureBox formResizePictureBox;
        private System.Windows.Forms.PictureBox pbLineBottom2;
        private System.Windows.Forms.NotifyIcon notifyIcon1;
        private System.Windows.Forms.Timer miscTimer;
        private OneTouchPhoto.navButton btnFrmMinimize;
        private OneTouchPhoto.navButton btnFrmMaxRestore;
        private OneTouchPhoto.navButton btnConfigSim;
        private OneTouchPhoto.navButton btnExitSim;
        private OneTouchPhoto.navButton btnFrmClose;
        private OneTouchPhoto.navButton btnClose;
        private OneTouchPhoto.roundedPanel pnlStep1;
        private System.Windows.Forms.Button btnSwap;
        private System.Windows.Forms.Label lblCropWidth;
        private System.Windows.Forms.NumericUpDown ddCropHeight;
        private OneTouchPhoto.navButton btnApplyCrop;
        private System.Windows.Forms.NumericUpDown ddCropWidth;
        private System.Windows.Forms.Label lblCropHeight;
        private System.Windows.Forms.Label lblCropTools;
        private OneTouchPhoto.navButton btnCropEllipse;
        private OneTouchPhoto.navButton btnCropCircle;
        private OneTouchPhoto.navButton btnCropSquare;
        private OneTouchPhoto.navButton btnMirror;
        private OneTouchPhoto.navButton btnRotate;
        private OneTouchPhoto.roundedPanel pnlStep2;
        private System.Windows.Forms.TextBox textBoxFilter;
        private OneTouchPhoto.navButton btnSimulation;
        private System.Windows.Forms.Label lblFilter;
        private OneTouchPhoto.MyComboBox comboBoxFilter;
        private OneTouchPhoto.navButton btnApplyFilter;
        private OneTouchPhoto.roundedPanel pnlStep3;
        private OneTouchPhoto.navButton btnSave;
        private OneTouchPhoto.navButton btnPrint;
        public OneTouchPhoto.Ruler ruler;
    }
}
