/*
 * Builds the borderless main window's control tree, sets each control's look and place, and wires
 * events to handlers, suspending layout until all controls are configured.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using System.Runtime.InteropServices;
using System.Threading;
using System.IO;

namespace OneTouchPhoto
{
  /// <summary>
  ///This is the main class that runs the 1 Touch Laser Photo
  ///It houses all the Event Handlers for all the objects in the Program
  ///It also inherits from the Windows.Forms library making this a Form Dialog Box Application
  /// </summary>
  public partial class FrmMain : Form
  {
    /// <summary>
    /// BackColor and TransparencyKey are both MediumPurple, so any form area left uncovered becomes
    /// see-through.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmMain));
      this.MainPanel = new System.Windows.Forms.Panel();
      this.pnlPbMain = new System.Windows.Forms.Panel();
      this.pbLineRight1 = new System.Windows.Forms.PictureBox();
      this.pbMain = new System.Windows.Forms.PictureBox();
      this.BgPanel = new System.Windows.Forms.Panel();
      this.pnlToolbox = new System.Windows.Forms.Panel();
      this.lblFileName = new System.Windows.Forms.Label();
      this.tbFileNameValue = new System.Windows.Forms.TextBox();
      this.lblLanguage = new System.Windows.Forms.Label();
      this.cbLanguage = new System.Windows.Forms.ComboBox();
      this.lblStep1 = new System.Windows.Forms.Label();
      this.lblStep2 = new System.Windows.Forms.Label();
      this.lblStep3 = new System.Windows.Forms.Label();
      this.pnlHeader = new System.Windows.Forms.Panel();
      this.pnlPhotoImport = new System.Windows.Forms.Panel();
      this.lblPhotoImport = new System.Windows.Forms.Label();
      this.pbPhotoImportRight = new System.Windows.Forms.PictureBox();
      this.pbPhotoImportLeft = new System.Windows.Forms.PictureBox();
      this.pbLineRight = new System.Windows.Forms.PictureBox();
      this.pbLineBottom = new System.Windows.Forms.PictureBox();
      this.MenuStrip = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.updateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.redoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.configSimToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.dimensionsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.inchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.millimeterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.oneTouchPhotoHelpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pnlLogo = new System.Windows.Forms.Panel();
      this.pbLineLeft = new System.Windows.Forms.PictureBox();
      this.pnlFrmMain = new System.Windows.Forms.Panel();
      this.bottomPanel = new System.Windows.Forms.Panel();
      this.lblCropInstruc = new System.Windows.Forms.Label();
      this.formResizePictureBox = new System.Windows.Forms.PictureBox();
      this.pbLineBottom2 = new System.Windows.Forms.PictureBox();
      this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
      this.miscTimer = new System.Windows.Forms.Timer(this.components);
      this.btnFrmMinimize = new OneTouchPhoto.navButton();
      this.btnFrmMaxRestore = new OneTouchPhoto.navButton();
      this.btnConfigSim = new OneTouchPhoto.navButton();
      this.btnExitSim = new OneTouchPhoto.navButton();
      this.btnFrmClose = new OneTouchPhoto.navButton();
      this.btnClose = new OneTouchPhoto.navButton();
      this.pnlStep1 = new OneTouchPhoto.roundedPanel();
      this.btnSwap = new System.Windows.Forms.Button();
      this.lblCropWidth = new System.Windows.Forms.Label();
      this.ddCropHeight = new System.Windows.Forms.NumericUpDown();
      this.btnApplyCrop = new OneTouchPhoto.navButton();
      this.ddCropWidth = new System.Windows.Forms.NumericUpDown();
      this.lblCropHeight = new System.Windows.Forms.Label();
      this.lblCropTools = new System.Windows.Forms.Label();
      this.btnCropEllipse = new OneTouchPhoto.navButton();
      this.btnCropCircle = new OneTouchPhoto.navButton();
      this.btnCropSquare = new OneTouchPhoto.navButton();
      this.btnMirror = new OneTouchPhoto.navButton();
      this.btnRotate = new OneTouchPhoto.navButton();
      this.pnlStep2 = new OneTouchPhoto.roundedPanel();
      this.textBoxFilter = new System.Windows.Forms.TextBox();
      this.btnSimulation = new OneTouchPhoto.navButton();
      this.lblFilter = new System.Windows.Forms.Label();
      this.comboBoxFilter = new OneTouchPhoto.MyComboBox();
      this.btnApplyFilter = new OneTouchPhoto.navButton();
      this.pnlStep3 = new OneTouchPhoto.roundedPanel();
      this.btnSave = new OneTouchPhoto.navButton();
      this.btnPrint = new OneTouchPhoto.navButton();
      this.ruler = new OneTouchPhoto.Ruler();
      this.MainPanel.SuspendLayout();
      this.pnlPbMain.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineRight1)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbMain)).BeginInit();
      this.pnlToolbox.SuspendLayout();
      this.pnlHeader.SuspendLayout();
      this.pnlPhotoImport.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportLeft)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineBottom)).BeginInit();
      this.MenuStrip.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineLeft)).BeginInit();
      this.pnlFrmMain.SuspendLayout();
      this.bottomPanel.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.formResizePictureBox)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineBottom2)).BeginInit();
      this.pnlStep1.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.ddCropHeight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.ddCropWidth)).BeginInit();
      this.pnlStep2.SuspendLayout();
      this.pnlStep3.SuspendLayout();
      this.SuspendLayout();
      // 
      // MainPanel
      // 
      this.MainPanel.BackColor = System.Drawing.Color.LightGray;
      this.MainPanel.Controls.Add(this.pnlPbMain);
      this.MainPanel.Controls.Add(this.pnlToolbox);
      this.MainPanel.Controls.Add(this.ruler);
      this.MainPanel.Controls.Add(this.pnlHeader);
      this.MainPanel.Location = new System.Drawing.Point(17, 31);
      this.MainPanel.Name = "MainPanel";
      this.MainPanel.Size = new System.Drawing.Size(766, 588);
      this.MainPanel.TabIndex = 24;
      // 
      // pnlPbMain
      // 
      this.pnlPbMain.Controls.Add(this.pbLineRight1);
      this.pnlPbMain.Controls.Add(this.pbMain);
      this.pnlPbMain.Controls.Add(this.BgPanel);
      this.pnlPbMain.Location = new System.Drawing.Point(46, 72);
      this.pnlPbMain.Margin = new System.Windows.Forms.Padding(0);
      this.pnlPbMain.Name = "pnlPbMain";
      this.pnlPbMain.Size = new System.Drawing.Size(529, 504);
      this.pnlPbMain.TabIndex = 25;
      // 
      // pbLineRight1
      // 
      this.pbLineRight1.BackColor = System.Drawing.Color.Black;
      this.pbLineRight1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pbLineRight1.Location = new System.Drawing.Point(527, 0);
      this.pbLineRight1.Name = "pbLineRight1";
      this.pbLineRight1.Size = new System.Drawing.Size(2, 519);
      this.pbLineRight1.TabIndex = 21;
      this.pbLineRight1.TabStop = false;
      // 
      // pbMain
      // 
      this.pbMain.BackColor = System.Drawing.Color.White;
      this.pbMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.pbMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.pbMain.Dock = System.Windows.Forms.DockStyle.Fill;
      this.pbMain.Enabled = false;
      this.pbMain.Location = new System.Drawing.Point(0, 0);
      this.pbMain.Margin = new System.Windows.Forms.Padding(0);
      this.pbMain.Name = "pbMain";
      this.pbMain.Size = new System.Drawing.Size(529, 504);
      this.pbMain.TabIndex = 26;
      this.pbMain.TabStop = false;
      // 
      // BgPanel
      // 
      this.BgPanel.BackColor = System.Drawing.Color.White;
      this.BgPanel.Location = new System.Drawing.Point(3, 0);
      this.BgPanel.Name = "BgPanel";
      this.BgPanel.Size = new System.Drawing.Size(524, 457);
      this.BgPanel.TabIndex = 27;
      // 
      // pnlToolbox
      // 
      this.pnlToolbox.Controls.Add(this.lblFileName);
      this.pnlToolbox.Controls.Add(this.tbFileNameValue);
      this.pnlToolbox.Controls.Add(this.lblLanguage);
      this.pnlToolbox.Controls.Add(this.cbLanguage);
      this.pnlToolbox.Controls.Add(this.btnClose);
      this.pnlToolbox.Controls.Add(this.pnlStep1);
      this.pnlToolbox.Controls.Add(this.lblStep1);
      this.pnlToolbox.Controls.Add(this.pnlStep2);
      this.pnlToolbox.Controls.Add(this.lblStep2);
      this.pnlToolbox.Controls.Add(this.pnlStep3);
      this.pnlToolbox.Controls.Add(this.lblStep3);
      this.pnlToolbox.Location = new System.Drawing.Point(581, 46);
      this.pnlToolbox.Name = "pnlToolbox";
      this.pnlToolbox.Size = new System.Drawing.Size(182, 524);
      this.pnlToolbox.TabIndex = 28;
      // 
      // lblFileName
      // 
      this.lblFileName.BackColor = System.Drawing.Color.Transparent;
      this.lblFileName.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblFileName.ForeColor = System.Drawing.Color.Black;
      this.lblFileName.Location = new System.Drawing.Point(38, 37);
      this.lblFileName.Name = "lblFileName";
      this.lblFileName.Size = new System.Drawing.Size(94, 19);
      this.lblFileName.TabIndex = 48;
      this.lblFileName.Text = "Filename";
      this.lblFileName.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // tbFileNameValue
      // 
      this.tbFileNameValue.Enabled = false;
      this.tbFileNameValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.tbFileNameValue.HideSelection = false;
      this.tbFileNameValue.Location = new System.Drawing.Point(12, 57);
      this.tbFileNameValue.Name = "tbFileNameValue";
      this.tbFileNameValue.ShortcutsEnabled = false;
      this.tbFileNameValue.Size = new System.Drawing.Size(156, 22);
      this.tbFileNameValue.TabIndex = 2;
      this.tbFileNameValue.Leave += new System.EventHandler(this.tbFileNameValue_Leave);
      this.tbFileNameValue.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tbFileNameValue_KeyPress);
      this.tbFileNameValue.Enter += new System.EventHandler(this.tbFileNameValue_Enter);
      // 
      // lblLanguage
      // 
      this.lblLanguage.BackColor = System.Drawing.Color.Transparent;
      this.lblLanguage.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblLanguage.ForeColor = System.Drawing.Color.Black;
      this.lblLanguage.Location = new System.Drawing.Point(35, -2);
      this.lblLanguage.Name = "lblLanguage";
      this.lblLanguage.Size = new System.Drawing.Size(97, 19);
      this.lblLanguage.TabIndex = 46;
      this.lblLanguage.Text = "Language";
      this.lblLanguage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // cbLanguage
      // 
      this.cbLanguage.FormattingEnabled = true;
      this.cbLanguage.Location = new System.Drawing.Point(12, 18);
      this.cbLanguage.Name = "cbLanguage";
      this.cbLanguage.Size = new System.Drawing.Size(156, 21);
      this.cbLanguage.Sorted = true;
      this.cbLanguage.TabIndex = 1;
      this.cbLanguage.SelectedIndexChanged += new System.EventHandler(this.cbLanguage_SelectedIndexChanged);
      this.cbLanguage.Enter += new System.EventHandler(this.cbLanguage_Enter);
      // 
      // lblStep1
      // 
      this.lblStep1.AutoSize = true;
      this.lblStep1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblStep1.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblStep1.Location = new System.Drawing.Point(35, 83);
      this.lblStep1.Name = "lblStep1";
      this.lblStep1.Size = new System.Drawing.Size(116, 15);
      this.lblStep1.TabIndex = 33;
      this.lblStep1.Text = "Step 1 (Optional)";
      // 
      // lblStep2
      // 
      this.lblStep2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblStep2.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblStep2.Location = new System.Drawing.Point(10, 285);
      this.lblStep2.Name = "lblStep2";
      this.lblStep2.Size = new System.Drawing.Size(152, 14);
      this.lblStep2.TabIndex = 38;
      this.lblStep2.Text = "Step 2";
      this.lblStep2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // lblStep3
      // 
      this.lblStep3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblStep3.ForeColor = System.Drawing.SystemColors.ControlText;
      this.lblStep3.Location = new System.Drawing.Point(10, 402);
      this.lblStep3.Name = "lblStep3";
      this.lblStep3.Size = new System.Drawing.Size(152, 14);
      this.lblStep3.TabIndex = 36;
      this.lblStep3.Text = "Step 3";
      this.lblStep3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
      // 
      // pnlHeader
      // 
      this.pnlHeader.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
      this.pnlHeader.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
      this.pnlHeader.Controls.Add(this.pnlPhotoImport);
      this.pnlHeader.Controls.Add(this.pbPhotoImportRight);
      this.pnlHeader.Controls.Add(this.pbPhotoImportLeft);
      this.pnlHeader.Location = new System.Drawing.Point(0, -4);
      this.pnlHeader.Name = "pnlHeader";
      this.pnlHeader.Size = new System.Drawing.Size(767, 44);
      this.pnlHeader.TabIndex = 1;
      this.pnlHeader.TabStop = true;
      this.pnlHeader.Text = "Step 3";
      // 
      // pnlPhotoImport
      // 
      this.pnlPhotoImport.BackgroundImage = global::OneTouchPhoto.Resource1.bg_redtop;
      this.pnlPhotoImport.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlPhotoImport.Controls.Add(this.lblPhotoImport);
      this.pnlPhotoImport.Location = new System.Drawing.Point(8, 3);
      this.pnlPhotoImport.Name = "pnlPhotoImport";
      this.pnlPhotoImport.Size = new System.Drawing.Size(746, 36);
      this.pnlPhotoImport.TabIndex = 40;
      // 
      // lblPhotoImport
      // 
      this.lblPhotoImport.BackColor = System.Drawing.Color.Transparent;
      this.lblPhotoImport.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblPhotoImport.ForeColor = System.Drawing.SystemColors.ControlLightLight;
      this.lblPhotoImport.Location = new System.Drawing.Point(210, -3);
      this.lblPhotoImport.Name = "lblPhotoImport";
      this.lblPhotoImport.Size = new System.Drawing.Size(325, 36);
      this.lblPhotoImport.TabIndex = 41;
      this.lblPhotoImport.Text = "1-Touch Laser Photo";
      this.lblPhotoImport.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // pbPhotoImportRight
      // 
      this.pbPhotoImportRight.BackgroundImage = global::OneTouchPhoto.Resource1.img_redtopright;
      this.pbPhotoImportRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.pbPhotoImportRight.Location = new System.Drawing.Point(727, 3);
      this.pbPhotoImportRight.Name = "pbPhotoImportRight";
      this.pbPhotoImportRight.Size = new System.Drawing.Size(67, 36);
      this.pbPhotoImportRight.TabIndex = 42;
      this.pbPhotoImportRight.TabStop = false;
      // 
      // pbPhotoImportLeft
      // 
      this.pbPhotoImportLeft.BackgroundImage = global::OneTouchPhoto.Resource1.img_redtopleft;
      this.pbPhotoImportLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
      this.pbPhotoImportLeft.Location = new System.Drawing.Point(-30, 3);
      this.pbPhotoImportLeft.Name = "pbPhotoImportLeft";
      this.pbPhotoImportLeft.Size = new System.Drawing.Size(67, 36);
      this.pbPhotoImportLeft.TabIndex = 43;
      this.pbPhotoImportLeft.TabStop = false;
      // 
      // pbLineRight
      // 
      this.pbLineRight.BackColor = System.Drawing.Color.Black;
      this.pbLineRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pbLineRight.Location = new System.Drawing.Point(782, 42);
      this.pbLineRight.Name = "pbLineRight";
      this.pbLineRight.Size = new System.Drawing.Size(2, 582);
      this.pbLineRight.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
      this.pbLineRight.TabIndex = 20;
      this.pbLineRight.TabStop = false;
      this.pbLineRight.WaitOnLoad = true;
      // 
      // pbLineBottom
      // 
      this.pbLineBottom.BackColor = System.Drawing.Color.Black;
      this.pbLineBottom.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pbLineBottom.Location = new System.Drawing.Point(18, 619);
      this.pbLineBottom.Name = "pbLineBottom";
      this.pbLineBottom.Size = new System.Drawing.Size(765, 5);
      this.pbLineBottom.TabIndex = 45;
      this.pbLineBottom.TabStop = false;
      // 
      // MenuStrip
      // 
      this.MenuStrip.BackColor = System.Drawing.Color.Transparent;
      this.MenuStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.MenuStrip.Dock = System.Windows.Forms.DockStyle.None;
      this.MenuStrip.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.MenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.helpToolStripMenuItem});
      this.MenuStrip.Location = new System.Drawing.Point(28, 3);
      this.MenuStrip.Name = "MenuStrip";
      this.MenuStrip.Size = new System.Drawing.Size(146, 26);
      this.MenuStrip.TabIndex = 0;
      this.MenuStrip.TabStop = true;
      this.MenuStrip.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.openToolStripMenuItem,
            this.printToolStripMenuItem,
            this.updateToolStripMenuItem,
            this.exitToolStripMenuItem});
      this.fileToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
      this.fileToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.ShortcutKeyDisplayString = "";
      this.fileToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control) 
            | System.Windows.Forms.Keys.Alt)));
      this.fileToolStripMenuItem.ShowShortcutKeys = false;
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(43, 22);
      this.fileToolStripMenuItem.Text = "&File";
      this.fileToolStripMenuItem.MouseLeave += new System.EventHandler(this.fileToolStripMenuItem_MouseLeave);
      this.fileToolStripMenuItem.MouseEnter += new System.EventHandler(this.fileToolStripMenuItem_MouseEnter);
      this.fileToolStripMenuItem.DropDownClosed += new System.EventHandler(this.fileToolStripMenuItem_DropDownClosed);
      // 
      // openToolStripMenuItem
      // 
      this.openToolStripMenuItem.Name = "openToolStripMenuItem";
      this.openToolStripMenuItem.ShortcutKeyDisplayString = "O";
      this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.O | System.Windows.Forms.Keys.Control)));
      this.openToolStripMenuItem.ShowShortcutKeys = false;
      this.openToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.openToolStripMenuItem.Text = "&Open";
      this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
      // 
      // printToolStripMenuItem
      // 
      this.printToolStripMenuItem.Name = "printToolStripMenuItem";
      this.printToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.printToolStripMenuItem.Text = "&Print-Select";
      this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
      // 
      // updateToolStripMenuItem
      // 
      this.updateToolStripMenuItem.Name = "updateToolStripMenuItem";
      this.updateToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.updateToolStripMenuItem.Text = "&Update";
      this.updateToolStripMenuItem.Click += new System.EventHandler(this.updateToolStripMenuItem_Click);
      // 
      // exitToolStripMenuItem
      // 
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      this.exitToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
      this.exitToolStripMenuItem.Text = "E&xit";
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // editToolStripMenuItem
      // 
      this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.redoToolStripMenuItem,
            this.configSimToolStripMenuItem,
            this.dimensionsToolStripMenuItem});
      this.editToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
      this.editToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.editToolStripMenuItem.Name = "editToolStripMenuItem";
      this.editToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.E | System.Windows.Forms.Keys.Alt)));
      this.editToolStripMenuItem.Size = new System.Drawing.Size(45, 22);
      this.editToolStripMenuItem.Text = "&Edit";
      this.editToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.editToolStripMenuItem_MouseUp);
      this.editToolStripMenuItem.MouseLeave += new System.EventHandler(this.editToolStripMenuItem_MouseLeave);
      this.editToolStripMenuItem.MouseEnter += new System.EventHandler(this.editToolStripMenuItem_MouseEnter);
      this.editToolStripMenuItem.DropDownClosed += new System.EventHandler(this.editToolStripMenuItem_DropDownClosed);
      // 
      // undoToolStripMenuItem
      // 
      this.undoToolStripMenuItem.Enabled = false;
      this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
      this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Z | System.Windows.Forms.Keys.Control)));
      this.undoToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
      this.undoToolStripMenuItem.Text = "Undo";
      this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
      // 
      // redoToolStripMenuItem
      // 
      this.redoToolStripMenuItem.Enabled = false;
      this.redoToolStripMenuItem.Name = "redoToolStripMenuItem";
      this.redoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Y | System.Windows.Forms.Keys.Control)));
      this.redoToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
      this.redoToolStripMenuItem.Text = "Redo";
      this.redoToolStripMenuItem.Click += new System.EventHandler(this.redoToolStripMenuItem_Click);
      // 
      // configSimToolStripMenuItem
      // 
      this.configSimToolStripMenuItem.Name = "configSimToolStripMenuItem";
      this.configSimToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.S | System.Windows.Forms.Keys.Control)));
      this.configSimToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
      this.configSimToolStripMenuItem.Text = "Config Simulation";
      this.configSimToolStripMenuItem.Click += new System.EventHandler(this.configSimToolStripMenuItem_Click);
      // 
      // dimensionsToolStripMenuItem
      // 
      this.dimensionsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.inchToolStripMenuItem,
            this.millimeterToolStripMenuItem});
      this.dimensionsToolStripMenuItem.Name = "dimensionsToolStripMenuItem";
      this.dimensionsToolStripMenuItem.Size = new System.Drawing.Size(242, 22);
      this.dimensionsToolStripMenuItem.Text = "Ru&ler";
      this.dimensionsToolStripMenuItem.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
      // 
      // inchToolStripMenuItem
      // 
      this.inchToolStripMenuItem.Checked = true;
      this.inchToolStripMenuItem.CheckOnClick = true;
      this.inchToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.inchToolStripMenuItem.Enabled = false;
      this.inchToolStripMenuItem.Name = "inchToolStripMenuItem";
      this.inchToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
      this.inchToolStripMenuItem.Text = "Inch";
      this.inchToolStripMenuItem.Click += new System.EventHandler(this.inchToolStripMenuItem_Click);
      // 
      // millimeterToolStripMenuItem
      // 
      this.millimeterToolStripMenuItem.CheckOnClick = true;
      this.millimeterToolStripMenuItem.Enabled = false;
      this.millimeterToolStripMenuItem.Name = "millimeterToolStripMenuItem";
      this.millimeterToolStripMenuItem.Size = new System.Drawing.Size(139, 22);
      this.millimeterToolStripMenuItem.Text = "Millimeter";
      this.millimeterToolStripMenuItem.Click += new System.EventHandler(this.millimeterToolStripMenuItem_Click);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oneTouchPhotoHelpToolStripMenuItem,
            this.aboutToolStripMenuItem});
      this.helpToolStripMenuItem.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
      this.helpToolStripMenuItem.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      this.helpToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.H | System.Windows.Forms.Keys.Alt)));
      this.helpToolStripMenuItem.Size = new System.Drawing.Size(50, 22);
      this.helpToolStripMenuItem.Text = "&Help";
      this.helpToolStripMenuItem.MouseUp += new System.Windows.Forms.MouseEventHandler(this.helpToolStripMenuItem_MouseUp);
      this.helpToolStripMenuItem.MouseLeave += new System.EventHandler(this.helpToolStripMenuItem_MouseLeave);
      this.helpToolStripMenuItem.MouseEnter += new System.EventHandler(this.helpToolStripMenuItem_MouseEnter);
      this.helpToolStripMenuItem.DropDownClosed += new System.EventHandler(this.helpToolStripMenuItem_DropDownClosed);
      // 
      // oneTouchPhotoHelpToolStripMenuItem
      // 
      this.oneTouchPhotoHelpToolStripMenuItem.Name = "oneTouchPhotoHelpToolStripMenuItem";
      this.oneTouchPhotoHelpToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
      this.oneTouchPhotoHelpToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
      this.oneTouchPhotoHelpToolStripMenuItem.Text = "1-Touch Laser Photo Help";
      this.oneTouchPhotoHelpToolStripMenuItem.MouseEnter += new System.EventHandler(this.oneTouchPhotoHelpToolStripMenuItem_MouseEnter);
      this.oneTouchPhotoHelpToolStripMenuItem.Click += new System.EventHandler(this.oneTouchPhotoHelpToolStripMenuItem_Click);
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      this.aboutToolStripMenuItem.Size = new System.Drawing.Size(275, 22);
      this.aboutToolStripMenuItem.Text = "&About 1-Touch Laser Photo";
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // pnlLogo
      // 
      this.pnlLogo.AutoSize = true;
      this.pnlLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
      this.pnlLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogo.BackgroundImage")));
      this.pnlLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlLogo.Location = new System.Drawing.Point(325, 3);
      this.pnlLogo.Name = "pnlLogo";
      this.pnlLogo.Size = new System.Drawing.Size(150, 25);
      this.pnlLogo.TabIndex = 46;
      this.pnlLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlLogo_MouseDown);
      // 
      // pbLineLeft
      // 
      this.pbLineLeft.BackColor = System.Drawing.Color.Black;
      this.pbLineLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pbLineLeft.Location = new System.Drawing.Point(17, 38);
      this.pbLineLeft.Name = "pbLineLeft";
      this.pbLineLeft.Size = new System.Drawing.Size(2, 586);
      this.pbLineLeft.TabIndex = 47;
      this.pbLineLeft.TabStop = false;
      // 
      // pnlFrmMain
      // 
      this.pnlFrmMain.BackColor = System.Drawing.Color.Transparent;
      this.pnlFrmMain.BackgroundImage = global::OneTouchPhoto.Resource1.bg_mainpanel1;
      this.pnlFrmMain.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlFrmMain.Controls.Add(this.btnFrmMinimize);
      this.pnlFrmMain.Controls.Add(this.btnFrmMaxRestore);
      this.pnlFrmMain.Controls.Add(this.bottomPanel);
      this.pnlFrmMain.Controls.Add(this.pbLineLeft);
      this.pnlFrmMain.Controls.Add(this.pbLineRight);
      this.pnlFrmMain.Controls.Add(this.pnlLogo);
      this.pnlFrmMain.Controls.Add(this.MenuStrip);
      this.pnlFrmMain.Controls.Add(this.btnFrmClose);
      this.pnlFrmMain.Controls.Add(this.pbLineBottom);
      this.pnlFrmMain.Controls.Add(this.MainPanel);
      this.pnlFrmMain.Location = new System.Drawing.Point(0, 0);
      this.pnlFrmMain.Margin = new System.Windows.Forms.Padding(0);
      this.pnlFrmMain.Name = "pnlFrmMain";
      this.pnlFrmMain.Size = new System.Drawing.Size(800, 640);
      this.pnlFrmMain.TabIndex = 48;
      // 
      // bottomPanel
      // 
      this.bottomPanel.Controls.Add(this.btnConfigSim);
      this.bottomPanel.Controls.Add(this.btnExitSim);
      this.bottomPanel.Controls.Add(this.lblCropInstruc);
      this.bottomPanel.Controls.Add(this.formResizePictureBox);
      this.bottomPanel.Controls.Add(this.pbLineBottom2);
      this.bottomPanel.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.bottomPanel.Location = new System.Drawing.Point(0, 588);
      this.bottomPanel.Margin = new System.Windows.Forms.Padding(0);
      this.bottomPanel.Name = "bottomPanel";
      this.bottomPanel.Size = new System.Drawing.Size(800, 52);
      this.bottomPanel.TabIndex = 47;
      // 
      // lblCropInstruc
      // 
      this.lblCropInstruc.AutoSize = true;
      this.lblCropInstruc.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCropInstruc.Location = new System.Drawing.Point(66, 11);
      this.lblCropInstruc.Name = "lblCropInstruc";
      this.lblCropInstruc.Size = new System.Drawing.Size(349, 16);
      this.lblCropInstruc.TabIndex = 50;
      this.lblCropInstruc.Text = "To move crop selection, use arrow keys with shift.";
      this.lblCropInstruc.Visible = false;
      // 
      // formResizePictureBox
      // 
      this.formResizePictureBox.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
      this.formResizePictureBox.Cursor = System.Windows.Forms.Cursors.SizeNWSE;
      this.formResizePictureBox.Image = ((System.Drawing.Image)(resources.GetObject("formResizePictureBox.Image")));
      this.formResizePictureBox.Location = new System.Drawing.Point(784, 20);
      this.formResizePictureBox.Margin = new System.Windows.Forms.Padding(0);
      this.formResizePictureBox.Name = "formResizePictureBox";
      this.formResizePictureBox.Size = new System.Drawing.Size(19, 26);
      this.formResizePictureBox.TabIndex = 48;
      this.formResizePictureBox.TabStop = false;
      this.formResizePictureBox.MouseMove += new System.Windows.Forms.MouseEventHandler(this.formResizePictureBox_MouseMove);
      this.formResizePictureBox.MouseDown += new System.Windows.Forms.MouseEventHandler(this.formResizePictureBox_MouseDown);
      this.formResizePictureBox.MouseUp += new System.Windows.Forms.MouseEventHandler(this.formResizePictureBox_MouseUp);
      // 
      // pbLineBottom2
      // 
      this.pbLineBottom2.BackColor = System.Drawing.Color.Black;
      this.pbLineBottom2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pbLineBottom2.Location = new System.Drawing.Point(0, 36);
      this.pbLineBottom2.Name = "pbLineBottom2";
      this.pbLineBottom2.Size = new System.Drawing.Size(800, 1);
      this.pbLineBottom2.TabIndex = 49;
      this.pbLineBottom2.TabStop = false;
      // 
      // notifyIcon1
      // 
      this.notifyIcon1.Icon = ((System.Drawing.Icon)(resources.GetObject("notifyIcon1.Icon")));
      this.notifyIcon1.Text = "notifyIcon1";
      this.notifyIcon1.Visible = true;
      this.notifyIcon1.Click += new System.EventHandler(this.notifyIcon1_Click);
      // 
      // btnFrmMinimize
      // 
      this.btnFrmMinimize.BackColor = System.Drawing.SystemColors.Control;
      this.btnFrmMinimize.BackgroundImage = global::OneTouchPhoto.Resource1.btn_minimize;
      this.btnFrmMinimize.Clicked = false;
      this.btnFrmMinimize.DisableImage = global::OneTouchPhoto.Resource1.btn_minimize;
      this.btnFrmMinimize.FHMargin = 8;
      this.btnFrmMinimize.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnFrmMinimize.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnFrmMinimize.FVMargin = 4;
      this.btnFrmMinimize.HoverImage = global::OneTouchPhoto.Resource1.btn_minimize_over;
      this.btnFrmMinimize.Image = global::OneTouchPhoto.Resource1.btn_minimize_press;
      this.btnFrmMinimize.Location = new System.Drawing.Point(729, 9);
      this.btnFrmMinimize.MMargin = 0;
      this.btnFrmMinimize.MouseOver = false;
      this.btnFrmMinimize.MRadius = 2;
      this.btnFrmMinimize.Name = "btnFrmMinimize";
      this.btnFrmMinimize.Size = new System.Drawing.Size(14, 14);
      this.btnFrmMinimize.TabIndex = 2;
      this.btnFrmMinimize.TabStop = false;
      this.btnFrmMinimize.UseVisualStyleBackColor = false;
      this.btnFrmMinimize.Click += new System.EventHandler(this.btnFrmMinimize_Click);
      // 
      // btnFrmMaxRestore
      // 
      this.btnFrmMaxRestore.BackColor = System.Drawing.SystemColors.Control;
      this.btnFrmMaxRestore.BackgroundImage = global::OneTouchPhoto.Resource1.btn_restore;
      this.btnFrmMaxRestore.Clicked = false;
      this.btnFrmMaxRestore.DisableImage = global::OneTouchPhoto.Resource1.btn_restore;
      this.btnFrmMaxRestore.FHMargin = 8;
      this.btnFrmMaxRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnFrmMaxRestore.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnFrmMaxRestore.FVMargin = 4;
      this.btnFrmMaxRestore.HoverImage = global::OneTouchPhoto.Resource1.btn_restore_over;
      this.btnFrmMaxRestore.Image = global::OneTouchPhoto.Resource1.btn_restore_press;
      this.btnFrmMaxRestore.Location = new System.Drawing.Point(743, 9);
      this.btnFrmMaxRestore.MMargin = 0;
      this.btnFrmMaxRestore.MouseOver = false;
      this.btnFrmMaxRestore.MRadius = 2;
      this.btnFrmMaxRestore.Name = "btnFrmMaxRestore";
      this.btnFrmMaxRestore.Size = new System.Drawing.Size(14, 14);
      this.btnFrmMaxRestore.TabIndex = 3;
      this.btnFrmMaxRestore.TabStop = false;
      this.btnFrmMaxRestore.UseVisualStyleBackColor = false;
      this.btnFrmMaxRestore.Click += new System.EventHandler(this.btnFrmMaxRestore_Click);
      // 
      // btnConfigSim
      // 
      this.btnConfigSim.BackColor = System.Drawing.Color.Gray;
      this.btnConfigSim.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnConfigSim.Clicked = false;
      this.btnConfigSim.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnConfigSim.Enabled = false;
      this.btnConfigSim.FHMargin = 8;
      this.btnConfigSim.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnConfigSim.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnConfigSim.FVMargin = 4;
      this.btnConfigSim.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnConfigSim.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnConfigSim.Location = new System.Drawing.Point(131, 7);
      this.btnConfigSim.Margin = new System.Windows.Forms.Padding(2);
      this.btnConfigSim.MMargin = 1;
      this.btnConfigSim.MouseOver = false;
      this.btnConfigSim.MRadius = 13;
      this.btnConfigSim.Name = "btnConfigSim";
      this.btnConfigSim.Size = new System.Drawing.Size(158, 23);
      this.btnConfigSim.TabIndex = 52;
      this.btnConfigSim.Text = "Configure Simulation";
      this.btnConfigSim.UseVisualStyleBackColor = false;
      this.btnConfigSim.Visible = false;
      this.btnConfigSim.Click += new System.EventHandler(this.btnConfigSim_Click);
      // 
      // btnExitSim
      // 
      this.btnExitSim.BackColor = System.Drawing.Color.Gray;
      this.btnExitSim.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnExitSim.Clicked = false;
      this.btnExitSim.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnExitSim.Enabled = false;
      this.btnExitSim.FHMargin = 8;
      this.btnExitSim.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnExitSim.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnExitSim.FVMargin = 4;
      this.btnExitSim.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnExitSim.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnExitSim.Location = new System.Drawing.Point(384, 7);
      this.btnExitSim.Margin = new System.Windows.Forms.Padding(2);
      this.btnExitSim.MMargin = 1;
      this.btnExitSim.MouseOver = false;
      this.btnExitSim.MRadius = 13;
      this.btnExitSim.Name = "btnExitSim";
      this.btnExitSim.Size = new System.Drawing.Size(158, 23);
      this.btnExitSim.TabIndex = 51;
      this.btnExitSim.Text = "Exit Simulation";
      this.btnExitSim.UseVisualStyleBackColor = false;
      this.btnExitSim.Visible = false;
      this.btnExitSim.Click += new System.EventHandler(this.btnExitSim_Click);
      // 
      // btnFrmClose
      // 
      this.btnFrmClose.BackColor = System.Drawing.SystemColors.Control;
      this.btnFrmClose.BackgroundImage = global::OneTouchPhoto.Resource1.btn_close;
      this.btnFrmClose.Clicked = false;
      this.btnFrmClose.DisableImage = global::OneTouchPhoto.Resource1.btn_close;
      this.btnFrmClose.FHMargin = 8;
      this.btnFrmClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnFrmClose.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnFrmClose.FVMargin = 4;
      this.btnFrmClose.HoverImage = global::OneTouchPhoto.Resource1.btn_close_over;
      this.btnFrmClose.Image = global::OneTouchPhoto.Resource1.btn_close_press;
      this.btnFrmClose.Location = new System.Drawing.Point(756, 9);
      this.btnFrmClose.MMargin = 0;
      this.btnFrmClose.MouseOver = false;
      this.btnFrmClose.MRadius = 2;
      this.btnFrmClose.Name = "btnFrmClose";
      this.btnFrmClose.Size = new System.Drawing.Size(14, 14);
      this.btnFrmClose.TabIndex = 4;
      this.btnFrmClose.TabStop = false;
      this.btnFrmClose.Tag = "";
      this.btnFrmClose.UseVisualStyleBackColor = false;
      this.btnFrmClose.Click += new System.EventHandler(this.btnFrmClose_Click);
      // 
      // btnClose
      // 
      this.btnClose.BackColor = System.Drawing.Color.LightGray;
      this.btnClose.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnClose.Clicked = false;
      this.btnClose.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnClose.FHMargin = 8;
      this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnClose.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnClose.FVMargin = 4;
      this.btnClose.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnClose.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnClose.Location = new System.Drawing.Point(10, 485);
      this.btnClose.Margin = new System.Windows.Forms.Padding(0);
      this.btnClose.MMargin = 1;
      this.btnClose.MouseOver = false;
      this.btnClose.MRadius = 13;
      this.btnClose.Name = "btnClose";
      this.btnClose.Size = new System.Drawing.Size(158, 23);
      this.btnClose.TabIndex = 23;
      this.btnClose.Text = "Close";
      this.btnClose.UseVisualStyleBackColor = false;
      this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
      // 
      // pnlStep1
      // 
      this.pnlStep1.BackColor = System.Drawing.Color.Gray;
      this.pnlStep1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlStep1.Controls.Add(this.btnSwap);
      this.pnlStep1.Controls.Add(this.lblCropWidth);
      this.pnlStep1.Controls.Add(this.ddCropHeight);
      this.pnlStep1.Controls.Add(this.btnApplyCrop);
      this.pnlStep1.Controls.Add(this.ddCropWidth);
      this.pnlStep1.Controls.Add(this.lblCropHeight);
      this.pnlStep1.Controls.Add(this.lblCropTools);
      this.pnlStep1.Controls.Add(this.btnCropEllipse);
      this.pnlStep1.Controls.Add(this.btnCropCircle);
      this.pnlStep1.Controls.Add(this.btnCropSquare);
      this.pnlStep1.Controls.Add(this.btnMirror);
      this.pnlStep1.Controls.Add(this.btnRotate);
      this.pnlStep1.ForeColor = System.Drawing.SystemColors.ControlLightLight;
      this.pnlStep1.Location = new System.Drawing.Point(7, 100);
      this.pnlStep1.MMargin = 1;
      this.pnlStep1.MRadius = 13;
      this.pnlStep1.Name = "pnlStep1";
      this.pnlStep1.Size = new System.Drawing.Size(168, 183);
      this.pnlStep1.TabIndex = 3;
      this.pnlStep1.TabStop = true;
      // 
      // btnSwap
      // 
      this.btnSwap.BackColor = System.Drawing.Color.Transparent;
      this.btnSwap.BackgroundImage = global::OneTouchPhoto.Resource1.btn_swap;
      this.btnSwap.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.btnSwap.FlatAppearance.BorderSize = 0;
      this.btnSwap.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
      this.btnSwap.Location = new System.Drawing.Point(0, 60);
      this.btnSwap.Name = "btnSwap";
      this.btnSwap.Size = new System.Drawing.Size(14, 34);
      this.btnSwap.TabIndex = 6;
      this.btnSwap.UseVisualStyleBackColor = false;
      this.btnSwap.Visible = false;
      this.btnSwap.Click += new System.EventHandler(this.btnSwap_Click);
      // 
      // lblCropWidth
      // 
      this.lblCropWidth.BackColor = System.Drawing.Color.Transparent;
      this.lblCropWidth.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCropWidth.ForeColor = System.Drawing.Color.Silver;
      this.lblCropWidth.Location = new System.Drawing.Point(15, 82);
      this.lblCropWidth.Name = "lblCropWidth";
      this.lblCropWidth.Size = new System.Drawing.Size(86, 16);
      this.lblCropWidth.TabIndex = 35;
      this.lblCropWidth.Text = "Width:";
      this.lblCropWidth.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // ddCropHeight
      // 
      this.ddCropHeight.DecimalPlaces = 2;
      this.ddCropHeight.ImeMode = System.Windows.Forms.ImeMode.NoControl;
      this.ddCropHeight.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.ddCropHeight.Location = new System.Drawing.Point(103, 54);
      this.ddCropHeight.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.ddCropHeight.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.ddCropHeight.Name = "ddCropHeight";
      this.ddCropHeight.Size = new System.Drawing.Size(57, 20);
      this.ddCropHeight.TabIndex = 7;
      this.ddCropHeight.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.ddCropHeight.ValueChanged += new System.EventHandler(this.ddCropHeight_ValueChanged);
      this.ddCropHeight.Click += new System.EventHandler(this.ddCropHeight_Click);
      this.ddCropHeight.Leave += new System.EventHandler(this.ddCropHeight_Leave);
      this.ddCropHeight.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ddCropHeight_KeyUp);
      this.ddCropHeight.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ddCropHeight_KeyPress);
      this.ddCropHeight.Enter += new System.EventHandler(this.ddCropHeight_Enter);
      // 
      // btnApplyCrop
      // 
      this.btnApplyCrop.BackColor = System.Drawing.Color.Gray;
      this.btnApplyCrop.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnApplyCrop.Clicked = false;
      this.btnApplyCrop.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnApplyCrop.Enabled = false;
      this.btnApplyCrop.FHMargin = 8;
      this.btnApplyCrop.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnApplyCrop.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnApplyCrop.FVMargin = 4;
      this.btnApplyCrop.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnApplyCrop.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnApplyCrop.Location = new System.Drawing.Point(5, 105);
      this.btnApplyCrop.Margin = new System.Windows.Forms.Padding(2);
      this.btnApplyCrop.MMargin = 1;
      this.btnApplyCrop.MouseOver = false;
      this.btnApplyCrop.MRadius = 13;
      this.btnApplyCrop.Name = "btnApplyCrop";
      this.btnApplyCrop.Size = new System.Drawing.Size(158, 23);
      this.btnApplyCrop.TabIndex = 10;
      this.btnApplyCrop.Text = "Resize / Crop";
      this.btnApplyCrop.UseVisualStyleBackColor = false;
      this.btnApplyCrop.Click += new System.EventHandler(this.btnApplyCrop_Click);
      // 
      // ddCropWidth
      // 
      this.ddCropWidth.DecimalPlaces = 2;
      this.ddCropWidth.Increment = new decimal(new int[] {
            1,
            0,
            0,
            131072});
      this.ddCropWidth.Location = new System.Drawing.Point(103, 80);
      this.ddCropWidth.Maximum = new decimal(new int[] {
            1000,
            0,
            0,
            0});
      this.ddCropWidth.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.ddCropWidth.Name = "ddCropWidth";
      this.ddCropWidth.Size = new System.Drawing.Size(57, 20);
      this.ddCropWidth.TabIndex = 8;
      this.ddCropWidth.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.ddCropWidth.ValueChanged += new System.EventHandler(this.ddCropWidth_ValueChanged);
      this.ddCropWidth.Click += new System.EventHandler(this.ddCropWidth_Click);
      this.ddCropWidth.Leave += new System.EventHandler(this.ddCropWidth_Leave);
      this.ddCropWidth.KeyUp += new System.Windows.Forms.KeyEventHandler(this.ddCropWidth_KeyUp);
      this.ddCropWidth.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ddCropWidth_KeyPress);
      this.ddCropWidth.Enter += new System.EventHandler(this.ddCropWidth_Enter);
      // 
      // lblCropHeight
      // 
      this.lblCropHeight.BackColor = System.Drawing.Color.Transparent;
      this.lblCropHeight.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCropHeight.ForeColor = System.Drawing.Color.Silver;
      this.lblCropHeight.Location = new System.Drawing.Point(15, 56);
      this.lblCropHeight.Name = "lblCropHeight";
      this.lblCropHeight.Size = new System.Drawing.Size(86, 16);
      this.lblCropHeight.TabIndex = 39;
      this.lblCropHeight.Text = "Height:";
      this.lblCropHeight.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblCropTools
      // 
      this.lblCropTools.BackColor = System.Drawing.Color.Gray;
      this.lblCropTools.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.lblCropTools.Location = new System.Drawing.Point(2, 3);
      this.lblCropTools.Name = "lblCropTools";
      this.lblCropTools.Size = new System.Drawing.Size(160, 15);
      this.lblCropTools.TabIndex = 34;
      this.lblCropTools.Text = "Crop / Resize";
      this.lblCropTools.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // btnCropEllipse
      // 
      this.btnCropEllipse.BackColor = System.Drawing.Color.Gray;
      this.btnCropEllipse.BackgroundImage = global::OneTouchPhoto.Resource1.btn_cropoval_enable;
      this.btnCropEllipse.Clicked = false;
      this.btnCropEllipse.DisableImage = global::OneTouchPhoto.Resource1.btn_cropoval_disable;
      this.btnCropEllipse.Enabled = false;
      this.btnCropEllipse.FHMargin = 2;
      this.btnCropEllipse.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCropEllipse.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnCropEllipse.FVMargin = 1;
      this.btnCropEllipse.HoverImage = global::OneTouchPhoto.Resource1.btn_cropoval_over;
      this.btnCropEllipse.Image = global::OneTouchPhoto.Resource1.btn_cropoval_press;
      this.btnCropEllipse.Location = new System.Drawing.Point(109, 22);
      this.btnCropEllipse.Margin = new System.Windows.Forms.Padding(2);
      this.btnCropEllipse.MMargin = 1;
      this.btnCropEllipse.MouseOver = false;
      this.btnCropEllipse.MRadius = 7;
      this.btnCropEllipse.Name = "btnCropEllipse";
      this.btnCropEllipse.Size = new System.Drawing.Size(30, 25);
      this.btnCropEllipse.TabIndex = 6;
      this.btnCropEllipse.UseVisualStyleBackColor = false;
      this.btnCropEllipse.Click += new System.EventHandler(this.btnCropEllipse_Click);
      this.btnCropEllipse.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCropEllipse_MouseUp);
      // 
      // btnCropCircle
      // 
      this.btnCropCircle.BackColor = System.Drawing.Color.Gray;
      this.btnCropCircle.BackgroundImage = global::OneTouchPhoto.Resource1.btn_cropround_enable;
      this.btnCropCircle.Clicked = false;
      this.btnCropCircle.DisableImage = global::OneTouchPhoto.Resource1.btn_cropround_disable;
      this.btnCropCircle.Enabled = false;
      this.btnCropCircle.FHMargin = 2;
      this.btnCropCircle.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCropCircle.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnCropCircle.FVMargin = 1;
      this.btnCropCircle.HoverImage = global::OneTouchPhoto.Resource1.btn_cropround_over;
      this.btnCropCircle.Image = global::OneTouchPhoto.Resource1.btn_cropround_press;
      this.btnCropCircle.Location = new System.Drawing.Point(71, 22);
      this.btnCropCircle.Margin = new System.Windows.Forms.Padding(2);
      this.btnCropCircle.MMargin = 1;
      this.btnCropCircle.MouseOver = false;
      this.btnCropCircle.MRadius = 7;
      this.btnCropCircle.Name = "btnCropCircle";
      this.btnCropCircle.Size = new System.Drawing.Size(30, 25);
      this.btnCropCircle.TabIndex = 5;
      this.btnCropCircle.UseVisualStyleBackColor = false;
      this.btnCropCircle.Click += new System.EventHandler(this.btnCropCircle_Click);
      this.btnCropCircle.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCropCircle_MouseUp);
      // 
      // btnCropSquare
      // 
      this.btnCropSquare.BackColor = System.Drawing.Color.Gray;
      this.btnCropSquare.BackgroundImage = global::OneTouchPhoto.Resource1.btn_cropsq_enable;
      this.btnCropSquare.Clicked = false;
      this.btnCropSquare.DisableImage = global::OneTouchPhoto.Resource1.btn_cropsq_disable;
      this.btnCropSquare.Enabled = false;
      this.btnCropSquare.FHMargin = 2;
      this.btnCropSquare.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnCropSquare.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnCropSquare.FVMargin = 1;
      this.btnCropSquare.HoverImage = global::OneTouchPhoto.Resource1.btn_cropsq_over;
      this.btnCropSquare.Image = global::OneTouchPhoto.Resource1.btn_cropsq_press;
      this.btnCropSquare.Location = new System.Drawing.Point(33, 22);
      this.btnCropSquare.Margin = new System.Windows.Forms.Padding(2);
      this.btnCropSquare.MMargin = 1;
      this.btnCropSquare.MouseOver = false;
      this.btnCropSquare.MRadius = 7;
      this.btnCropSquare.Name = "btnCropSquare";
      this.btnCropSquare.Size = new System.Drawing.Size(30, 25);
      this.btnCropSquare.TabIndex = 4;
      this.btnCropSquare.UseVisualStyleBackColor = false;
      this.btnCropSquare.Click += new System.EventHandler(this.btnCropSquare_Click);
      this.btnCropSquare.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnCropSquare_MouseUp);
      // 
      // btnMirror
      // 
      this.btnMirror.BackColor = System.Drawing.Color.Gray;
      this.btnMirror.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnMirror.Clicked = false;
      this.btnMirror.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnMirror.Enabled = false;
      this.btnMirror.FHMargin = 8;
      this.btnMirror.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnMirror.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnMirror.FVMargin = 4;
      this.btnMirror.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnMirror.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnMirror.Location = new System.Drawing.Point(5, 130);
      this.btnMirror.Margin = new System.Windows.Forms.Padding(2);
      this.btnMirror.MMargin = 1;
      this.btnMirror.MouseOver = false;
      this.btnMirror.MRadius = 13;
      this.btnMirror.Name = "btnMirror";
      this.btnMirror.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.btnMirror.Size = new System.Drawing.Size(158, 23);
      this.btnMirror.TabIndex = 11;
      this.btnMirror.Text = "Mirror Image";
      this.btnMirror.UseVisualStyleBackColor = false;
      this.btnMirror.Click += new System.EventHandler(this.btnMirror_Click);
      // 
      // btnRotate
      // 
      this.btnRotate.BackColor = System.Drawing.Color.Gray;
      this.btnRotate.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnRotate.Clicked = false;
      this.btnRotate.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnRotate.Enabled = false;
      this.btnRotate.FHMargin = 8;
      this.btnRotate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnRotate.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnRotate.FVMargin = 4;
      this.btnRotate.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnRotate.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnRotate.Location = new System.Drawing.Point(5, 156);
      this.btnRotate.Margin = new System.Windows.Forms.Padding(2);
      this.btnRotate.MMargin = 1;
      this.btnRotate.MouseOver = false;
      this.btnRotate.MRadius = 13;
      this.btnRotate.Name = "btnRotate";
      this.btnRotate.Size = new System.Drawing.Size(158, 23);
      this.btnRotate.TabIndex = 12;
      this.btnRotate.Text = "Rotate";
      this.btnRotate.UseVisualStyleBackColor = false;
      this.btnRotate.Click += new System.EventHandler(this.btnRotate_Click);
      // 
      // pnlStep2
      // 
      this.pnlStep2.BackColor = System.Drawing.Color.Gray;
      this.pnlStep2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlStep2.Controls.Add(this.textBoxFilter);
      this.pnlStep2.Controls.Add(this.btnSimulation);
      this.pnlStep2.Controls.Add(this.lblFilter);
      this.pnlStep2.Controls.Add(this.comboBoxFilter);
      this.pnlStep2.Controls.Add(this.btnApplyFilter);
      this.pnlStep2.Location = new System.Drawing.Point(6, 302);
      this.pnlStep2.MMargin = 1;
      this.pnlStep2.MRadius = 13;
      this.pnlStep2.Name = "pnlStep2";
      this.pnlStep2.Size = new System.Drawing.Size(168, 97);
      this.pnlStep2.TabIndex = 14;
      this.pnlStep2.TabStop = true;
      // 
      // textBoxFilter
      // 
      this.textBoxFilter.Location = new System.Drawing.Point(0, 20);
      this.textBoxFilter.Multiline = true;
      this.textBoxFilter.Name = "textBoxFilter";
      this.textBoxFilter.ReadOnly = true;
      this.textBoxFilter.Size = new System.Drawing.Size(140, 24);
      this.textBoxFilter.TabIndex = 18;
      this.textBoxFilter.TabStop = false;
      this.textBoxFilter.Visible = false;
      // 
      // btnSimulation
      // 
      this.btnSimulation.BackColor = System.Drawing.Color.Gray;
      this.btnSimulation.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnSimulation.Clicked = false;
      this.btnSimulation.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnSimulation.Enabled = false;
      this.btnSimulation.FHMargin = 8;
      this.btnSimulation.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnSimulation.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnSimulation.FVMargin = 4;
      this.btnSimulation.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnSimulation.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnSimulation.Location = new System.Drawing.Point(5, 48);
      this.btnSimulation.Margin = new System.Windows.Forms.Padding(2);
      this.btnSimulation.MMargin = 1;
      this.btnSimulation.MouseOver = false;
      this.btnSimulation.MRadius = 13;
      this.btnSimulation.Name = "btnSimulation";
      this.btnSimulation.Size = new System.Drawing.Size(158, 23);
      this.btnSimulation.TabIndex = 16;
      this.btnSimulation.Text = "Simulate Result";
      this.btnSimulation.UseVisualStyleBackColor = false;
      this.btnSimulation.Click += new System.EventHandler(this.btnSimulation_Click);
      // 
      // lblFilter
      // 
      this.lblFilter.BackColor = System.Drawing.Color.Transparent;
      this.lblFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
      this.lblFilter.ForeColor = System.Drawing.Color.White;
      this.lblFilter.Location = new System.Drawing.Point(4, 3);
      this.lblFilter.Name = "lblFilter";
      this.lblFilter.Size = new System.Drawing.Size(160, 15);
      this.lblFilter.TabIndex = 4;
      this.lblFilter.Text = "Filter";
      this.lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // comboBoxFilter
      // 
      this.comboBoxFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.comboBoxFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
      this.comboBoxFilter.FormattingEnabled = true;
      this.comboBoxFilter.Items.AddRange(new object[] {
            "---Select a Material ---",
            "Acrylic",
            "Anodized Aluminum",
            "Coated Metal",
            "Marble",
            "Microsurfaced Plastic Dark on Light",
            "Microsurfaced Plastic Light on Dark",
            "Tile"});
      this.comboBoxFilter.Location = new System.Drawing.Point(9, 20);
      this.comboBoxFilter.Name = "comboBoxFilter";
      this.comboBoxFilter.Size = new System.Drawing.Size(151, 24);
      this.comboBoxFilter.Sorted = true;
      this.comboBoxFilter.TabIndex = 15;
      this.comboBoxFilter.DropdownItemSelected += new OneTouchPhoto.MyComboBox.DropdownItemSelectedEventHandler(this.comboBoxFilter_DropdownItemSelected);
      this.comboBoxFilter.SelectedIndexChanged += new System.EventHandler(this.comboBoxFilter_SelectedIndexChanged);
      this.comboBoxFilter.DropDownClosed += new System.EventHandler(this.comboBoxFilter_DropDownClosed);
      this.comboBoxFilter.DropDown += new System.EventHandler(this.comboBoxFilter_DropDown);
      // 
      // btnApplyFilter
      // 
      this.btnApplyFilter.BackColor = System.Drawing.Color.Gray;
      this.btnApplyFilter.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnApplyFilter.Clicked = false;
      this.btnApplyFilter.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnApplyFilter.Enabled = false;
      this.btnApplyFilter.FHMargin = 8;
      this.btnApplyFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnApplyFilter.ForeColor = System.Drawing.SystemColors.ControlLight;
      this.btnApplyFilter.FVMargin = 4;
      this.btnApplyFilter.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnApplyFilter.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnApplyFilter.Location = new System.Drawing.Point(5, 73);
      this.btnApplyFilter.Margin = new System.Windows.Forms.Padding(2);
      this.btnApplyFilter.MMargin = 1;
      this.btnApplyFilter.MouseOver = false;
      this.btnApplyFilter.MRadius = 13;
      this.btnApplyFilter.Name = "btnApplyFilter";
      this.btnApplyFilter.Size = new System.Drawing.Size(158, 23);
      this.btnApplyFilter.TabIndex = 17;
      this.btnApplyFilter.Text = "Apply";
      this.btnApplyFilter.UseVisualStyleBackColor = false;
      this.btnApplyFilter.MouseLeave += new System.EventHandler(this.btnApplyFilter_MouseLeave);
      this.btnApplyFilter.Click += new System.EventHandler(this.btnApplyFilter_Click);
      this.btnApplyFilter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.btnApplyFilter_MouseUp);
      // 
      // pnlStep3
      // 
      this.pnlStep3.BackColor = System.Drawing.Color.Gray;
      this.pnlStep3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.pnlStep3.Controls.Add(this.btnSave);
      this.pnlStep3.Controls.Add(this.btnPrint);
      this.pnlStep3.Location = new System.Drawing.Point(6, 420);
      this.pnlStep3.MMargin = 1;
      this.pnlStep3.MRadius = 13;
      this.pnlStep3.Name = "pnlStep3";
      this.pnlStep3.Size = new System.Drawing.Size(168, 62);
      this.pnlStep3.TabIndex = 19;
      this.pnlStep3.TabStop = true;
      // 
      // btnSave
      // 
      this.btnSave.BackColor = System.Drawing.Color.Gray;
      this.btnSave.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnSave.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
      this.btnSave.Clicked = false;
      this.btnSave.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnSave.Enabled = false;
      this.btnSave.FHMargin = 8;
      this.btnSave.FlatAppearance.BorderColor = System.Drawing.Color.Gray;
      this.btnSave.FlatAppearance.BorderSize = 0;
      this.btnSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnSave.ForeColor = System.Drawing.Color.Transparent;
      this.btnSave.FVMargin = 4;
      this.btnSave.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnSave.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnSave.Location = new System.Drawing.Point(5, 7);
      this.btnSave.Margin = new System.Windows.Forms.Padding(0);
      this.btnSave.MMargin = 1;
      this.btnSave.MouseOver = false;
      this.btnSave.MRadius = 13;
      this.btnSave.Name = "btnSave";
      this.btnSave.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      this.btnSave.Size = new System.Drawing.Size(158, 23);
      this.btnSave.TabIndex = 20;
      this.btnSave.Text = "Save";
      this.btnSave.UseVisualStyleBackColor = false;
      this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
      // 
      // btnPrint
      // 
      this.btnPrint.BackColor = System.Drawing.Color.Gray;
      this.btnPrint.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
      this.btnPrint.Clicked = false;
      this.btnPrint.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
      this.btnPrint.Enabled = false;
      this.btnPrint.FHMargin = 8;
      this.btnPrint.FlatAppearance.BorderColor = System.Drawing.Color.White;
      this.btnPrint.FlatAppearance.MouseDownBackColor = System.Drawing.Color.White;
      this.btnPrint.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.btnPrint.ForeColor = System.Drawing.Color.Transparent;
      this.btnPrint.FVMargin = 4;
      this.btnPrint.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
      this.btnPrint.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
      this.btnPrint.Location = new System.Drawing.Point(5, 34);
      this.btnPrint.Margin = new System.Windows.Forms.Padding(0);
      this.btnPrint.MMargin = 1;
      this.btnPrint.MouseOver = false;
      this.btnPrint.MRadius = 13;
      this.btnPrint.Name = "btnPrint";
      this.btnPrint.Size = new System.Drawing.Size(158, 23);
      this.btnPrint.TabIndex = 21;
      this.btnPrint.Text = "Print";
      this.btnPrint.UseVisualStyleBackColor = false;
      this.btnPrint.Click += new System.EventHandler(this.btnPrint_Click);
      // 
      // ruler
      // 
      this.ruler.AutoSize = true;
      this.ruler.BackColor = System.Drawing.SystemColors.ControlText;
      this.ruler.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
      this.ruler.ForeColor = System.Drawing.SystemColors.ControlLightLight;
      this.ruler.Location = new System.Drawing.Point(20, 43);
      this.ruler.Margin = new System.Windows.Forms.Padding(0);
      this.ruler.Name = "ruler";
      this.ruler.RulerHeight = 0;
      this.ruler.RulerValueHr = 0F;
      this.ruler.RulerValueVr = 0F;
      this.ruler.RulerWidth = 0;
      this.ruler.Size = new System.Drawing.Size(555, 527);
      this.ruler.TabIndex = 50;
      // 
      // FrmMain
      // 
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
      this.BackColor = System.Drawing.Color.MediumPurple;
      this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
      this.ClientSize = new System.Drawing.Size(800, 626);
      this.ControlBox = false;
      this.Controls.Add(this.pnlFrmMain);
      this.DoubleBuffered = true;
      this.ForeColor = System.Drawing.SystemColors.ControlText;
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
      this.HelpButton = true;
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.KeyPreview = true;
      this.MaximizeBox = false;
      this.Name = "FrmMain";
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
      this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
      this.Text = "1-Touch Laser Photo";
      this.TransparencyKey = System.Drawing.Color.MediumPurple;
      this.Load += new System.EventHandler(this.FrmMain_Load);
      this.SizeChanged += new System.EventHandler(this.FrmMain_SizeChanged);
      this.Shown += new System.EventHandler(this.FrmMain_Shown);
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FrmMain_FormClosed);
      this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FrmMain_KeyDown);
      this.MainPanel.ResumeLayout(false);
      this.MainPanel.PerformLayout();
      this.pnlPbMain.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbLineRight1)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbMain)).EndInit();
      this.pnlToolbox.ResumeLayout(false);
      this.pnlToolbox.PerformLayout();
      this.pnlHeader.ResumeLayout(false);
      this.pnlPhotoImport.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportLeft)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineBottom)).EndInit();
      this.MenuStrip.ResumeLayout(false);
      this.MenuStrip.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineLeft)).EndInit();
      this.pnlFrmMain.ResumeLayout(false);
      this.pnlFrmMain.PerformLayout();
      this.bottomPanel.ResumeLayout(false);
      this.bottomPanel.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.formResizePictureBox)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.pbLineBottom2)).EndInit();
      this.pnlStep1.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)(this.ddCropHeight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.ddCropWidth)).EndInit();
      this.pnlStep2.ResumeLayout(false);
      this.pnlStep2.PerformLayout();
      this.pnlStep3.ResumeLayout(false);
      this.ResumeLayout(false);

    }

  }
}
