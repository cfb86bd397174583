/*
 * Lets the user pick one background picture per material, and optionally an engraving colour, then
 * writes the picture name to the settings file. Load wires the control arrays and the combo. Each
 * real combo change saves the outgoing material and calls loadFilterSettings, which lists the
 * pictures, finds the stored match, shows one page through DisplayImages and builds the colour row
 * through InitColorArray. The shared fields nPageNo (page shown), nPageSel and nImageSel (where
 * the selection is) and nColorSel drive the buttons and the frames drawn in panel1_Paint. Add
 * copies a JPEG into the material folder. Delete only queues a path, which DeleteFiles removes on
 * save or close.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Text;
using System.IO;
using System.Runtime.CompilerServices;

namespace OneTouchPhoto
{
    /// <summary>
    /// Picker dialog for one material's background pictures and, if enabled, an engraving colour.
    /// The pictures come eight to a page, with a matching row of up to eight colour swatches.
    /// </summary>
    public class BackgroundForm : Form
    {
        /// <summary>
        /// The settings-file path is read before InitializeComponent. The Load handler needs it,
        /// and so does the first combo selection.
        /// </summary>
        public BackgroundForm(int nFilter, string strBackImage, Color nEngrColor, int nSimType, bool bSelSimColor)
        {
            // Kept until Load, where it becomes the starting combo index. Negative or out-of-range
            // values leave the combo at its first entry.
            nInitSel = nFilter;
            // Target path for pre-selection. DisplayImages compares it with each shown picture,
            // and the combo handler replaces it with the material's stored Background value.
            strMatchImage = strBackImage;
            nSimMode = nSimType;
            strIniPath = Program.refForm1.IniPath();
            // Decides whether the swatch row is shown at all and whether a colour frame is
            // painted.
            this.bSelectSimColor = bSelSimColor;

            InitializeComponent();
        }

        #region Windows Form Designer generated code

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null ) {
                components.Dispose();
            }
            base.Dispose( disposing );
        }

        #endregion

        /// <summary>
        /// Combo index requested by the caller, used only in Load.
        /// </summary>
        int nInitSel;
        /// <summary>
        /// Material currently loaded. It stays 0 until a real material is chosen, so the combo
        /// handler saves nothing for the placeholder entry.
        /// </summary>
        int nFilterSel;
        /// <summary>
        /// Page that holds the selection, kept apart from nPageNo so the selection survives paging.
        /// The frame and Delete apply only while both pages agree.
        /// </summary>
        int nPageSel;
        string strMatchImage;
        /// <summary>
        /// Constructor copy of the flag that shows or hides the colour controls.
        /// </summary>
        bool bSelectSimColor;
        private void BackgroundForm_Load( object sender, System.EventArgs e )
        {
            // Must exist before the combo selection at the next steps. Changing SelectedIndex can
            // load a material, and that fills this array.
            cColorArray = new Color[MAX_COLOR_SELS];
            InitLabels();
            // The arrays must be filled before SelectedIndex is set below. Setting it raises
            // cmbFilter_SelectedIndexChanged, which reaches DisplayImages through
            // loadFilterSettings.
            InitControlArrays();
            InitCmbFilter();

            // Setting a positive index here loads the material through the change handler. Index 0
            // is skipped by that handler, so nImageSel stays negative and loadFilterSettings is
            // called directly.
            if( nInitSel >= 0 && nInitSel < this.cmbFilter.Items.Count ) {
                this.cmbFilter.SelectedIndex = nInitSel;
                // These steps run again after the combo change so that Delete and the page buttons
                // reflect the picture matched for the loaded material.
                CheckImageState();
                UpdatePageButtons();
                if( nImageSel < 0 ) {
                    nFilterSel = cmbFilter.SelectedIndex;
                    loadFilterSettings( nFilterSel );
                }
                else {
                    // Flat list index of the selection. For example, page 2, slot 3 gives 2 * 8 +
                    // 3 = 19.
                    int nIndex = nPageSel * nControlCnt + nImageSel;
                    UpdateColorArray( nIndex );
                }
            }
            // Runs last, once the layout is final. Each call with false shrinks the form again by
            // the colour row height, so it must not be called twice.
            EnabSelColorCtrls( bSelectSimColor );
        }

        private void EnabSelColorCtrls( bool bSelSimColor )
        {
            lblEngravingColor.Visible = bSelSimColor;
            BtnReset.Visible = bSelSimColor;

            if( !bSelSimColor ) {
                pbColor1.Visible = false;
                pbColor2.Visible = false;
                pbColor3.Visible = false;
                pbColor4.Visible = false;
                pbColor5.Visible = false;
                pbColor6.Visible = false;
                pbColor7.Visible = false;
                pbColor8.Visible = false;
                // Shrinks the form by the height of the colour row, from the label top to the
                // swatch bottom, so no blank band is left.
                int nDelta = pbColor1.Bottom - lblEngravingColor.Top;
                // With the designer layout the row spans 443 - 367 = 76 pixels, before any font
                // scaling.
                this.Height -= nDelta;
                panel1.Height -= nDelta;
                BtnOK.Top -= nDelta;
                BtnCancel.Top -= nDelta;

                // With Reset hidden, OK and Cancel are moved to line up under Add and Delete.
                BtnOK.Left = BtnAdd.Left - BtnAdd.Width / 10;
                // With Add at x 129 and width 158, the offset is 158 / 10 = 15, so OK moves to 114
                // and Cancel, measured from Delete at 312, moves to 327.
                BtnCancel.Left = BtnDelete.Left + BtnAdd.Width / 10;
            }
        }

        /// <summary>
        /// Replaces the designer's placeholder items with the main form's material list. Selecting
        /// index 0 here fires the change handler, which ignores index 0, so nothing is loaded yet.
        /// </summary>
        private void InitCmbFilter()
        {
            int nCount = Program.refForm1.comboFilterCnt();
            cmbFilter.Items.Clear();
            for( int i = 0; i < nCount; i++ ) {
                cmbFilter.Items.Add( Program.refForm1.comboFilterItem( i ) );
            }
            // An empty list leaves SelectedIndex at -1, and Load then skips its loading block
            // because nInitSel is out of range.
            if( nCount > 0 ) {
                cmbFilter.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Slot n maps to control n + 1. ImageClick, ColorClick, DisplayImages and panel1_Paint all
        /// index these arrays by that slot number.
        /// </summary>
        private void InitControlArrays()
        {
            try {
                pbImageArray = new PictureBox[nControlCnt];
                pbImageArray[0] = this.pbImage1;
                pbImageArray[1] = this.pbImage2;
                pbImageArray[2] = this.pbImage3;
                pbImageArray[3] = this.pbImage4;
                pbImageArray[4] = this.pbImage5;
                pbImageArray[5] = this.pbImage6;
                pbImageArray[6] = this.pbImage7;
                pbImageArray[7] = this.pbImage8;

                lblMaterialArray = new System.Windows.Forms.Label[nControlCnt];
                lblMaterialArray[0] = this.lblMaterial1;
                lblMaterialArray[1] = this.lblMaterial2;
                lblMaterialArray[2] = this.lblMaterial3;
                lblMaterialArray[3] = this.lblMaterial4;
                lblMaterialArray[4] = this.lblMaterial5;
                lblMaterialArray[5] = this.lblMaterial6;
                lblMaterialArray[6] = this.lblMaterial7;
                lblMaterialArray[7] = this.lblMaterial8;

                pbColorArray = new PictureBox[nControlCnt];
                pbColorArray[0] = this.pbColor1;
                pbColorArray[1] = this.pbColor2;
                pbColorArray[2] = this.pbColor3;
                pbColorArray[3] = this.pbColor4;
                pbColorArray[4] = this.pbColor5;
                pbColorArray[5] = this.pbColor6;
                pbColorArray[6] = this.pbColor7;
                pbColorArray[7] = this.pbColor8;
            }
            catch( Exception e ) {
                FrmMain.WriteLog( e.Message );
                Program.refForm1.MessageBoxError( e.Message );
            }
        }

        /// <summary>
        /// Empty when nothing is selected or the computed index is past the end of the list.
        /// </summary>
        public string selectedImage {
            get {
                string strImage = "";
                if( nImageSel >= 0 ) {
                    // Same flat index used everywhere. For example, page 1, slot 5 gives 1 * 8 + 5
                    // = 13.
                    int nIndex = nPageSel * nControlCnt + nImageSel;
                    if( nIndex < nImageFileCount ) {
                        strImage = imageFileList[nIndex].strPath;
                    }
                }
                return strImage;
            }
        }
        public Color selectedColor {
            get {
                // Falls back to the end-marker colour when no swatch has been chosen.
                Color color = nullColor;
                if( nColorSel >= 0 && nColorSel <= nColorCount ) {
                    color = cColorArray[nColorSel];
                }
                return color;
            }
        }
        public int selectedFilter {
            // Index 0 is the placeholder entry, not a material.
            get { return cmbFilter.SelectedIndex; }
        }

        /// <summary>
        /// Index 0 is never saved, here or when the combo changes.
        /// </summary>
        private void BtnOK_Click( object sender, System.EventArgs e )
        {
            if( selectedFilter != 0 ) {
                saveFilterSettings( selectedFilter );
            }

            // Set before Close so that the ShowDialog caller receives OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void BtnCancel_Click( object sender, System.EventArgs e )
        {
            // Nothing is written to the settings file, although queued deletions still run in the
            // FormClosed handler.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnFrmClose_Click( object sender, System.EventArgs e )
        {
            // The borderless form's own close button behaves exactly like Cancel.
            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        private void btnFrmMinimize_Click( object sender, EventArgs e )
        {
            this.WindowState = FormWindowState.Minimized;
        }

        private void BtnReset_Click( object sender, System.EventArgs e )
        {
            // Only the fields are cleared, and the page shown stays the same. If the user then
            // presses OK, an empty quoted name is written for the material.
            nPageSel = 0;
            nImageSel = -1;
            nColorSel = -1;
            panel1.Invalidate();
        }

        private void InitLabels()
        {
            // If one lookup throws, the labels already set keep their new text and the rest keep
            // their designer text. A single error box is shown.
            try {
                string strMessage = Program.refForm1.TText.Get( 5001 );
                strMessage += " - ";
                strMessage += Program.refForm1.TText.Get( 5142 );
                this.lblMsgBoxHeaderText.Text = strMessage;
                this.BtnAdd.Text = Program.refForm1.TText.Get( 5140 );
                this.BtnDelete.Text = Program.refForm1.TText.Get( 5141 );
                this.BtnOK.Text = Program.refForm1.TText.Get( 5128 );
                this.BtnReset.Text = Program.refForm1.TText.Get( 5129 );
                this.BtnCancel.Text = Program.refForm1.TText.Get( 5013 );
                this.lblMaterial.Text = Program.refForm1.TText.Get( 5131 );
                this.lblEngravingColor.Text = Program.refForm1.TText.Get( 5136 );
            }
            catch( System.Exception ex ) {
                string strExcep = "Error loading language strings: ";
                strExcep += ex.Message;
                using( MsgBoxForm MsgFrm = new MsgBoxForm( "Error", strExcep, false, true, false, false ) ) {
                    MsgFrm.ShowDialog();
                }
            }
        }

        private void cmbFilter_SelectedIndexChanged( object sender, System.EventArgs e )
        {
            // Before switching, the outgoing material's choices are saved, but only when a real
            // material (index above 0) was loaded.
            if( this.cmbFilter.SelectedIndex != nFilterSel
                && this.cmbFilter.SelectedIndex > 0 ) {
                if( nFilterSel > 0 ) {
                    saveFilterSettings( nFilterSel );
                }
                nFilterSel = this.cmbFilter.SelectedIndex;
                // strMaterial must name the new material before loadFilterSettings runs, because
                // the stored Background value is read from its section.
                strMaterial = Program.refForm1.strMaterialName( nFilterSel );
                strMatchImage = Program.refForm1.GetPrivateProfileString( strMaterial, "Background" );
                loadFilterSettings( nFilterSel );
                // set new image if present
            }
            // Repaints even when nothing was loaded, so stale frames are cleared.
            panel1.Invalidate();
        }

        /// <summary>
        /// Writes the selected picture under the material's "Background" key. The directory is
        /// stripped and the value is quoted, so "C:\x\Tile.jpg" is stored as "Tile.jpg" in quotes.
        /// With no selection, an empty name goes between the quotes.
        /// </summary>
        private void saveFilterSettings( int nSel )
        {
            string strImagePath = "";
            if( this.nImageSel >= 0 ) {
                int nIndex = nImageSel + nPageSel * nControlCnt;
                if( nIndex < nImageFileCount ) {
                    strImagePath = imageFileList[nIndex].strPath;
                    if( strImagePath.Length > 0 ) {
                        // A separator at position 0 leaves the path unchanged, because only n
                        // above 0 strips it.
                        int n =  strImagePath.LastIndexOf( '\\' );
                        if( n > 0 ) {
                            strImagePath = strImagePath.Substring( n + 1 );
                        }
                    }
                }
            }

            // The material name is the section and the settings path set in the constructor is the
            // file.
            BackgroundForm.WritePrivateProfileString( strMaterial,
                "Background", '\"' + strImagePath + '\"', strIniPath );

            // also save color selection under background image name
            if( nColorSel >= 0 ) {
                // The colour choice goes to the list's key, the name as extractBasename gives it:
                // "Blue Tile.jpg" becomes "Blue_Tile".
                SimulationMode.updateColorSel( nColorSel, nSimMode, strMaterial, extractBasename( strImagePath ) );
            }
            // Delete image files marked for deletion
            DeleteFiles();
        }

        private void DeleteFiles()
        {
            // The count is captured first because each pass removes entry 0 and shrinks the list.
            // A failed delete is reported, and the entry is still dropped from the queue.
            int count = this.fileDeleteList.Count;
            for( int i = 0; i < count; i++ ) {
                string strPath = fileDeleteList[0];
                // Remove takes out the first equal string. Entry 0 is exactly that string, so the
                // queue shrinks by one on each pass.
                fileDeleteList.Remove( strPath );
                try {
                    File.Delete( strPath );
                }
                catch( Exception e ) {
                    Program.refForm1.MessageBoxError( e.Message );
                }
            }
        }

        /// <summary>
        /// Draws the picture stretched to the box size and disposes the source, which releases the
        /// file Image.FromFile kept open. If an exception occurs, a message is shown and whatever
        /// was built so far is returned, possibly null.
        /// </summary>
        private Bitmap RescaleImage( ref Bitmap bmTemp, ref Rectangle rectTemp )
        {
            Bitmap btNew = null;
            try {
                btNew = new Bitmap( rectTemp.Width, rectTemp.Height );
                Graphics gNew = Graphics.FromImage( btNew );
                if( bmTemp != null ) {
                    gNew.DrawImage( bmTemp, 0, 0,
                        rectTemp.Width, rectTemp.Height );
                    // The caller's bitmap is disposed here, so it must not be used after this
                    // call.
                    bmTemp.Dispose();
                }
                gNew.Dispose();
            }
            catch {
                MessageBox.Show( "Error rescaling image" );
            }
            return btNew;
        }

        [MethodImpl( MethodImplOptions.NoInlining )]
        private bool loadFilterSettings( int nSel )
        {
            bool bResult = false;
            // Selection is cleared first, so a failure further on leaves nothing selected.
            nImageSel = nColorSel = -1;
            nPageSel = 0;
            try {
                // The name and mode are re-read for nSel, so they replace any value set by the
                // constructor or the combo handler.
                strMaterial = Program.refForm1.strMaterialName( nSel );
                nSimMode = Program.refForm1.nSimulationMode( nSel );
                // Reset first, so a failed listing shows an empty page and disables both page
                // buttons.
                nImageFileCount = 0;
                if( SimulationMode.listBackgrounds( strMaterial, ref imageFileList ) ) {
                    nImageFileCount = imageFileList.Count;
                    // Returns the flat list index of the picture matching strMatchImage.
                    int nMatch = SimulationMode.matchBackground( strMatchImage, ref imageFileList );
                    // C# division truncates toward zero. A match at 11 gives page 1, slot 3. A
                    // negative result such as -1 gives slot -1 and page 0, which means no
                    // selection.
                    nImageSel = nMatch % nControlCnt;
                    // nPageNo starts on the page that holds the match, so that match is visible
                    // first.
                    nPageNo = nPageSel = nMatch / nControlCnt;
                }
                else {
                    Console.WriteLine( "JPEG directory does not exist." );
                }
                // Last valid page. 17 files give (17 - 1) / 8 = 2, and 0 files give 0.
                int nMaxPage = ( nImageFileCount - 1 ) / nControlCnt;
                if( nPageNo > nMaxPage ) {
                    nPageNo = nMaxPage;
                }
                CheckImageState();
                UpdatePageButtons();
                // DisplayImages can also set the selection, if a shown path equals strMatchImage.
                DisplayImages();
            }
            catch( Exception ex ) {
                // The exception goes only to the console. Returning here skips InitColorArray, so
                // swatches from the previous material stay as they were.
                Console.WriteLine( ex.Message );
                return false;
            }

            string strParam = "";
            // Only modes 2 and 3 key colours by picture name. Other modes pass an empty name.
            if( nSimMode == 3 || nSimMode == 2 ) {
                strParam = capFirst( extractBasename( strMatchImage ) );
            }
            // With no picture selected, this points at the first entry of the page. For example,
            // page 1 gives 8.
            int nIndex = -1;
            if( nPageSel >= 0 ) {
                nIndex = nPageSel * nControlCnt;
            }
            if( nImageSel >= 0 ) {
                nIndex += nImageSel;
            }
            // A picture index of -1 makes the default build in InitColorArray throw, which ends
            // with no swatches.
            InitColorArray( strMaterial, strParam, nIndex );
            return bResult;
        }

        /// <summary>
        /// Matches the eight picture boxes, eight labels and eight colour swatches wired up in
        /// InitControlArrays.
        /// </summary>
        const int nControlCnt = 8;
        /// <summary>
        /// Filled in InitControlArrays and indexed by slot 0 to 7.
        /// </summary>
        PictureBox[] pbImageArray;
        Label[] lblMaterialArray;
        PictureBox[] pbColorArray;
        const int nBoxMargin = 5;

        /// <summary>
        /// Number of colours before the end marker. It is also the bound checked by selectedColor.
        /// </summary>
        int nColorCount;
        /// <summary>
        /// Given per material by the main form. Modes 2 and 3 key colours by picture name, and only
        /// mode 3 writes generated shade lists.
        /// </summary>
        int nSimMode;
        /// <summary>
        /// Slot 0 to 7 on page nPageSel, or -1 for no picture.
        /// </summary>
        int nImageSel = -1;
        /// <summary>
        /// Swatch index, or -1 for no colour.
        /// </summary>
        int nColorSel = -1;
        /// <summary>
        /// Section name used for every settings read and write on this form.
        /// </summary>
        string strMaterial;
        string strIniPath;
        /// <summary>
        /// Path of the last picture shown, or empty before any page is drawn. BtnAdd_Click derives
        /// its copy folder from it.
        /// </summary>
        string strLocalPath;
        /// <summary>
        /// Half-transparent black marks the end of the filled part of cColorArray. A real shade
        /// must never equal it, or the swatch row stops early.
        /// </summary>
        Color nullColor = Color.FromArgb( 128, 0, 0, 0 );

        int nImageFileCount; // count excluding null entry
        /// <summary>
        /// Page now shown. A page covers list entries from nPageNo * 8 to nPageNo * 8 + 7.
        /// </summary>
        int nPageNo;
        /// <summary>
        /// Entries in display order. Each one holds a path and a read-only flag.
        /// </summary>
        List<fpath> imageFileList = new List<fpath>();

        /// <summary>
        /// Sized to match the eight swatch boxes, because InitColorArray uses the same index for
        /// both arrays.
        /// </summary>
        const int MAX_COLOR_SELS = 8;
        Color[] cColorArray;

        /// <summary>
        /// Full paths waiting for File.Delete. Entries are removed as they are processed, whether
        /// or not the delete succeeds.
        /// </summary>
        List<String> fileDeleteList = new List<String>();

        /// <summary>
        /// Win32 settings-file write. Its bool result is not checked by the callers here.
        /// </summary>
        [DllImport( "kernel32.dll" )]
        public static extern bool WritePrivateProfileString( string sSectionName, string sKeyName, string sValue, string sFileName );

        /// <summary>
        /// Win32 settings-file read. It copies up to nSize characters into the builder and returns
        /// how many were copied.
        /// </summary>
        [DllImport( "kernel32.dll" )]
        public static extern int GetPrivateProfileString( string sSectionName, string sKeyName, string lpDefault,
             StringBuilder lpReturnedString, int nSize, string sFileName );

        [DllImport( "kernel32.dll" )]
        public static extern int GetPrivateProfileInt( string sSectionName, string sKeyName,
            int nDefault, string sFileName );

        [DllImport("user32.dll", CharSet = CharSet.Auto, CallingConvention = CallingConvention.StdCall)]
        public static extern int SendMessage(IntPtr hWnd, int Msg, int wParam, int lParam);

        /// <summary>
        /// Standard Windows message for a left click in the non-client area. HT_CAPTION is the
        /// hit-test code for the title bar.
        /// </summary>
        public const int WM_NCLBUTTONDOWN = 0xA1;
        public const int HT_CAPTION = 0x2;

        /// <summary>
        /// Win API to release object from dragging a form
        /// </summary>
        [DllImport("user32.dll")]
        public static extern bool ReleaseCapture();
        

        private void pnlLogo_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                BackgroundForm.ReleaseCapture();
                // Releasing capture and faking a caption click lets the borderless form be dragged
                // by pnlLogo.
                BackgroundForm.SendMessage(this.Handle, WM_NCLBUTTONDOWN, HT_CAPTION, 0);
            }
        }


        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label lblEngravingColor;
        private System.Windows.Forms.PictureBox pbColor8;
        private System.Windows.Forms.PictureBox pbColor7;
        private System.Windows.Forms.PictureBox pbColor6;
        private System.Windows.Forms.PictureBox pbColor5;
        private System.Windows.Forms.PictureBox pbColor4;
        private System.Windows.Forms.PictureBox pbColor3;
        private System.Windows.Forms.PictureBox pbColor2;
        private System.Windows.Forms.PictureBox pbColor1;
        private System.Windows.Forms.Label lblMaterial;
        private System.Windows.Forms.PictureBox pbImage8;
        private System.Windows.Forms.PictureBox pbImage7;
        private System.Windows.Forms.PictureBox pbImage6;
        private System.Windows.Forms.PictureBox pbImage5;
        private MyComboBox cmbFilter;
        private System.Windows.Forms.PictureBox pbImage4;
        private System.Windows.Forms.PictureBox pbImage3;
        private navButton BtnCancel;
        private navButton BtnOK;
        private System.Windows.Forms.Panel lblProcessingHeader;
        private System.Windows.Forms.Label lblMsgBoxHeaderText;
        private navButton btnFrmMinimize;
        private navButton btnFrmMaxRestore;
        private navButton btnFrmClose;
        private System.Windows.Forms.PictureBox pbPhotoImportRight;
        private System.Windows.Forms.PictureBox pbPhotoImportLeft;
        private System.Windows.Forms.Panel pnlLogo;
        private System.Windows.Forms.Label lblMaterial1;
        private System.Windows.Forms.Label lblMaterial8;
        private System.Windows.Forms.Label lblMaterial7;
        private System.Windows.Forms.Label lblMaterial6;
        private System.Windows.Forms.Label lblMaterial5;
        private System.Windows.Forms.Label lblMaterial4;
        private System.Windows.Forms.Label lblMaterial3;
        private System.Windows.Forms.Label lblMaterial2;
        private System.Windows.Forms.PictureBox pbImage2;
        private System.Windows.Forms.PictureBox pbImage1;
        private navButton BtnReset;
        private navButton BtnDelete;
        private navButton BtnAdd;
        private navButton btnNext;
        private navButton btnPrev;

        /// <summary>
        /// Designer layout. The combo items set here are replaced in InitCmbFilter, and the Load
        /// and FormClosed handlers are attached near the end.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BackgroundForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.btnNext = new navButton();
            this.btnPrev = new navButton();
            this.BtnDelete = new navButton();
            this.BtnAdd = new navButton();
            this.BtnReset = new navButton();
            this.pbImage2 = new System.Windows.Forms.PictureBox();
            this.pbImage1 = new System.Windows.Forms.PictureBox();
            this.lblMaterial8 = new System.Windows.Forms.Label();
            this.lblMaterial7 = new System.Windows.Forms.Label();
            this.lblMaterial6 = new System.Windows.Forms.Label();
            this.lblMaterial5 = new System.Windows.Forms.Label();
            this.lblMaterial4 = new System.Windows.Forms.Label();
            this.lblMaterial3 = new System.Windows.Forms.Label();
            this.lblMaterial2 = new System.Windows.Forms.Label();
            this.lblMaterial1 = new System.Windows.Forms.Label();
            this.lblProcessingHeader = new System.Windows.Forms.Panel();
            this.lblMsgBoxHeaderText = new System.Windows.Forms.Label();
            this.pbPhotoImportLeft = new System.Windows.Forms.PictureBox();
            this.lblEngravingColor = new System.Windows.Forms.Label();
            this.pbColor8 = new System.Windows.Forms.PictureBox();
            this.pbColor7 = new System.Windows.Forms.PictureBox();
            this.pbColor6 = new System.Windows.Forms.PictureBox();
            this.pbColor5 = new System.Windows.Forms.PictureBox();
            this.pbColor4 = new System.Windows.Forms.PictureBox();
            this.pbColor3 = new System.Windows.Forms.PictureBox();
            this.pbColor2 = new System.Windows.Forms.PictureBox();
            this.pbColor1 = new System.Windows.Forms.PictureBox();
            this.lblMaterial = new System.Windows.Forms.Label();
            this.pbImage8 = new System.Windows.Forms.PictureBox();
            this.pbImage7 = new System.Windows.Forms.PictureBox();
            this.pbImage6 = new System.Windows.Forms.PictureBox();
            this.pbImage5 = new System.Windows.Forms.PictureBox();
            this.cmbFilter = new OneTouchPhoto.MyComboBox();
            this.pbImage4 = new System.Windows.Forms.PictureBox();
            this.pbImage3 = new System.Windows.Forms.PictureBox();
            this.BtnCancel = new navButton();
            this.BtnOK = new navButton();
            this.pbPhotoImportRight = new System.Windows.Forms.PictureBox();
            this.pnlLogo = new System.Windows.Forms.Panel();
            this.btnFrmMinimize = new navButton();
            this.btnFrmMaxRestore = new navButton();
            this.btnFrmClose = new navButton();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage1)).BeginInit();
            this.lblProcessingHeader.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportLeft)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportRight)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.Color.LightGray;
            this.panel1.Controls.Add(this.btnNext);
            this.panel1.Controls.Add(this.btnPrev);
            this.panel1.Controls.Add(this.BtnDelete);
            this.panel1.Controls.Add(this.BtnAdd);
            this.panel1.Controls.Add(this.BtnReset);
            this.panel1.Controls.Add(this.pbImage2);
            this.panel1.Controls.Add(this.pbImage1);
            this.panel1.Controls.Add(this.lblMaterial8);
            this.panel1.Controls.Add(this.lblMaterial7);
            this.panel1.Controls.Add(this.lblMaterial6);
            this.panel1.Controls.Add(this.lblMaterial5);
            this.panel1.Controls.Add(this.lblMaterial4);
            this.panel1.Controls.Add(this.lblMaterial3);
            this.panel1.Controls.Add(this.lblMaterial2);
            this.panel1.Controls.Add(this.lblMaterial1);
            this.panel1.Controls.Add(this.lblProcessingHeader);
            this.panel1.Controls.Add(this.pbPhotoImportLeft);
            this.panel1.Controls.Add(this.lblEngravingColor);
            this.panel1.Controls.Add(this.pbColor8);
            this.panel1.Controls.Add(this.pbColor7);
            this.panel1.Controls.Add(this.pbColor6);
            this.panel1.Controls.Add(this.pbColor5);
            this.panel1.Controls.Add(this.pbColor4);
            this.panel1.Controls.Add(this.pbColor3);
            this.panel1.Controls.Add(this.pbColor2);
            this.panel1.Controls.Add(this.pbColor1);
            this.panel1.Controls.Add(this.lblMaterial);
            this.panel1.Controls.Add(this.pbImage8);
            this.panel1.Controls.Add(this.pbImage7);
            this.panel1.Controls.Add(this.pbImage6);
            this.panel1.Controls.Add(this.pbImage5);
            this.panel1.Controls.Add(this.cmbFilter);
            this.panel1.Controls.Add(this.pbImage4);
            this.panel1.Controls.Add(this.pbImage3);
            this.panel1.Controls.Add(this.BtnCancel);
            this.panel1.Controls.Add(this.BtnOK);
            this.panel1.Controls.Add(this.pbPhotoImportRight);
            this.panel1.Location = new System.Drawing.Point(18, 35);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(599, 490);
            this.panel1.TabIndex = 61;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // btnNext
            // 
            this.btnNext.BackColor = System.Drawing.Color.Black;
            this.btnNext.BackgroundImage = global::OneTouchPhoto.Resource1.btn_next_norm;
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnNext.Clicked = false;
            this.btnNext.DisableImage = global::OneTouchPhoto.Resource1.btn_next_dis;
            this.btnNext.Enabled = false;
            this.btnNext.FHMargin = 8;
            this.btnNext.ForeColor = System.Drawing.Color.Transparent;
            this.btnNext.FVMargin = 4;
            this.btnNext.HoverImage = global::OneTouchPhoto.Resource1.btn_next_hover;
            this.btnNext.Image = global::OneTouchPhoto.Resource1.btn_next_press;
            this.btnNext.Location = new System.Drawing.Point(546, 183);
            this.btnNext.MMargin = 4;
            this.btnNext.MouseOver = false;
            this.btnNext.MRadius = 12;
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(36, 24);
            this.btnNext.TabIndex = 95;
            this.btnNext.TabStop = false;
            this.btnNext.UseVisualStyleBackColor = false;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.BackColor = System.Drawing.Color.Transparent;
            this.btnPrev.BackgroundImage = global::OneTouchPhoto.Resource1.btn_prev_norm;
            this.btnPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.btnPrev.Clicked = false;
            this.btnPrev.DisableImage = global::OneTouchPhoto.Resource1.btn_prev_dis;
            this.btnPrev.Enabled = false;
            this.btnPrev.FHMargin = 8;
            this.btnPrev.ForeColor = System.Drawing.Color.Transparent;
            this.btnPrev.FVMargin = 4;
            this.btnPrev.HoverImage = global::OneTouchPhoto.Resource1.btn_prev_hover;
            this.btnPrev.Image = global::OneTouchPhoto.Resource1.btn_prev_press;
            this.btnPrev.Location = new System.Drawing.Point(13, 183);
            this.btnPrev.MMargin = 4;
            this.btnPrev.MouseOver = false;
            this.btnPrev.MRadius = 12;
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(36, 24);
            this.btnPrev.TabIndex = 94;
            this.btnPrev.UseVisualStyleBackColor = false;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // BtnDelete
            // 
            this.BtnDelete.BackColor = System.Drawing.SystemColors.Control;
            this.BtnDelete.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
            this.BtnDelete.Clicked = false;
            this.BtnDelete.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
            this.BtnDelete.FHMargin = 8;
            this.BtnDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelete.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnDelete.FVMargin = 4;
            this.BtnDelete.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
            this.BtnDelete.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
            this.BtnDelete.Location = new System.Drawing.Point(312, 338);
            this.BtnDelete.Margin = new System.Windows.Forms.Padding(2);
            this.BtnDelete.MMargin = 1;
            this.BtnDelete.MouseOver = false;
            this.BtnDelete.MRadius = 13;
            this.BtnDelete.Name = "BtnDelete";
            this.BtnDelete.Size = new System.Drawing.Size(158, 23);
            this.BtnDelete.TabIndex = 93;
            this.BtnDelete.Text = "Delete";
            this.BtnDelete.UseVisualStyleBackColor = false;
            this.BtnDelete.Click += new System.EventHandler(this.BtnDelete_Click);
            // 
            // BtnAdd
            // 
            this.BtnAdd.BackColor = System.Drawing.SystemColors.Control;
            this.BtnAdd.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
            this.BtnAdd.Clicked = false;
            this.BtnAdd.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
            this.BtnAdd.FHMargin = 8;
            this.BtnAdd.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAdd.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnAdd.FVMargin = 4;
            this.BtnAdd.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
            this.BtnAdd.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
            this.BtnAdd.Location = new System.Drawing.Point(129, 338);
            this.BtnAdd.Margin = new System.Windows.Forms.Padding(2);
            this.BtnAdd.MMargin = 1;
            this.BtnAdd.MouseOver = false;
            this.BtnAdd.MRadius = 13;
            this.BtnAdd.Name = "BtnAdd";
            this.BtnAdd.Size = new System.Drawing.Size(158, 23);
            this.BtnAdd.TabIndex = 92;
            this.BtnAdd.Text = "Add";
            this.BtnAdd.UseVisualStyleBackColor = false;
            this.BtnAdd.Click += new System.EventHandler(this.BtnAdd_Click);
            // 
            // BtnReset
            // 
            this.BtnReset.BackColor = System.Drawing.SystemColors.Control;
            this.BtnReset.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
            this.BtnReset.Clicked = false;
            this.BtnReset.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
            this.BtnReset.FHMargin = 8;
            this.BtnReset.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnReset.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnReset.FVMargin = 4;
            this.BtnReset.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
            this.BtnReset.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
            this.BtnReset.Location = new System.Drawing.Point(218, 458);
            this.BtnReset.Margin = new System.Windows.Forms.Padding(2);
            this.BtnReset.MMargin = 1;
            this.BtnReset.MouseOver = false;
            this.BtnReset.MRadius = 13;
            this.BtnReset.Name = "BtnReset";
            this.BtnReset.Size = new System.Drawing.Size(158, 23);
            this.BtnReset.TabIndex = 91;
            this.BtnReset.Text = "Unselect";
            this.BtnReset.UseVisualStyleBackColor = false;
            this.BtnReset.Click += new System.EventHandler(this.BtnReset_Click);
            // 
            // pbImage2
            // 
            this.pbImage2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage2.Location = new System.Drawing.Point(187, 79);
            this.pbImage2.Name = "pbImage2";
            this.pbImage2.Size = new System.Drawing.Size(100, 100);
            this.pbImage2.TabIndex = 90;
            this.pbImage2.TabStop = false;
            this.pbImage2.Click += new System.EventHandler(this.pbImage2_Click);
            // 
            // pbImage1
            // 
            this.pbImage1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage1.Location = new System.Drawing.Point(62, 76);
            this.pbImage1.Name = "pbImage1";
            this.pbImage1.Size = new System.Drawing.Size(100, 100);
            this.pbImage1.TabIndex = 90;
            this.pbImage1.TabStop = false;
            this.pbImage1.Click += new System.EventHandler(this.pbImage1_Click);
            // 
            // lblMaterial8
            // 
            this.lblMaterial8.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.lblMaterial8.AutoSize = true;
            this.lblMaterial8.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial8.Location = new System.Drawing.Point(434, 314);
            this.lblMaterial8.Name = "lblMaterial8";
            this.lblMaterial8.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial8.TabIndex = 87;
            this.lblMaterial8.Text = "Material";
            this.lblMaterial8.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial7
            // 
            this.lblMaterial7.AutoSize = true;
            this.lblMaterial7.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial7.Location = new System.Drawing.Point(309, 315);
            this.lblMaterial7.Name = "lblMaterial7";
            this.lblMaterial7.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial7.TabIndex = 86;
            this.lblMaterial7.Text = "Material";
            this.lblMaterial7.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial6
            // 
            this.lblMaterial6.AutoSize = true;
            this.lblMaterial6.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial6.Location = new System.Drawing.Point(186, 314);
            this.lblMaterial6.Name = "lblMaterial6";
            this.lblMaterial6.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial6.TabIndex = 85;
            this.lblMaterial6.Text = "Material";
            this.lblMaterial6.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial5
            // 
            this.lblMaterial5.AutoSize = true;
            this.lblMaterial5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial5.Location = new System.Drawing.Point(59, 314);
            this.lblMaterial5.Name = "lblMaterial5";
            this.lblMaterial5.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial5.TabIndex = 84;
            this.lblMaterial5.Text = "Material";
            this.lblMaterial5.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial4
            // 
            this.lblMaterial4.AutoSize = true;
            this.lblMaterial4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial4.Location = new System.Drawing.Point(434, 183);
            this.lblMaterial4.Name = "lblMaterial4";
            this.lblMaterial4.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial4.TabIndex = 83;
            this.lblMaterial4.Text = "Material";
            this.lblMaterial4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial3
            // 
            this.lblMaterial3.AutoSize = true;
            this.lblMaterial3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial3.Location = new System.Drawing.Point(309, 184);
            this.lblMaterial3.Name = "lblMaterial3";
            this.lblMaterial3.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial3.TabIndex = 82;
            this.lblMaterial3.Text = "Material";
            this.lblMaterial3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial2
            // 
            this.lblMaterial2.AutoSize = true;
            this.lblMaterial2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial2.Location = new System.Drawing.Point(184, 184);
            this.lblMaterial2.Name = "lblMaterial2";
            this.lblMaterial2.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial2.TabIndex = 81;
            this.lblMaterial2.Text = "Material";
            this.lblMaterial2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblMaterial1
            // 
            this.lblMaterial1.AutoSize = true;
            this.lblMaterial1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial1.Location = new System.Drawing.Point(59, 183);
            this.lblMaterial1.Name = "lblMaterial1";
            this.lblMaterial1.Size = new System.Drawing.Size(64, 16);
            this.lblMaterial1.TabIndex = 80;
            this.lblMaterial1.Text = "Material";
            this.lblMaterial1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblProcessingHeader
            // 
            this.lblProcessingHeader.BackgroundImage = global::OneTouchPhoto.Resource1.bg_redtop;
            this.lblProcessingHeader.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.lblProcessingHeader.Controls.Add(this.lblMsgBoxHeaderText);
            this.lblProcessingHeader.Location = new System.Drawing.Point(11, -2);
            this.lblProcessingHeader.Name = "lblProcessingHeader";
            this.lblProcessingHeader.Size = new System.Drawing.Size(574, 36);
            this.lblProcessingHeader.TabIndex = 38;
            // 
            // lblMsgBoxHeaderText
            // 
            this.lblMsgBoxHeaderText.BackColor = System.Drawing.Color.Transparent;
            this.lblMsgBoxHeaderText.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMsgBoxHeaderText.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.lblMsgBoxHeaderText.Location = new System.Drawing.Point(129, 4);
            this.lblMsgBoxHeaderText.Name = "lblMsgBoxHeaderText";
            this.lblMsgBoxHeaderText.Size = new System.Drawing.Size(337, 33);
            this.lblMsgBoxHeaderText.TabIndex = 2;
            this.lblMsgBoxHeaderText.Text = "1-Touch Laser Photo - Select Simulation";
            this.lblMsgBoxHeaderText.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pbPhotoImportLeft
            // 
            this.pbPhotoImportLeft.BackColor = System.Drawing.Color.Gray;
            this.pbPhotoImportLeft.BackgroundImage = global::OneTouchPhoto.Resource1.img_redtopleft;
            this.pbPhotoImportLeft.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbPhotoImportLeft.Location = new System.Drawing.Point(-6, -2);
            this.pbPhotoImportLeft.Name = "pbPhotoImportLeft";
            this.pbPhotoImportLeft.Size = new System.Drawing.Size(22, 36);
            this.pbPhotoImportLeft.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.pbPhotoImportLeft.TabIndex = 79;
            this.pbPhotoImportLeft.TabStop = false;
            // 
            // lblEngravingColor
            // 
            this.lblEngravingColor.AutoSize = true;
            this.lblEngravingColor.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblEngravingColor.Location = new System.Drawing.Point(214, 367);
            this.lblEngravingColor.Name = "lblEngravingColor";
            this.lblEngravingColor.Size = new System.Drawing.Size(181, 25);
            this.lblEngravingColor.TabIndex = 77;
            this.lblEngravingColor.Text = "Engraving Color";
            this.lblEngravingColor.Visible = false;
            // 
            // pbColor8
            // 
            this.pbColor8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor8.Location = new System.Drawing.Point(497, 403);
            this.pbColor8.Name = "pbColor8";
            this.pbColor8.Size = new System.Drawing.Size(40, 40);
            this.pbColor8.TabIndex = 76;
            this.pbColor8.TabStop = false;
            this.pbColor8.Visible = false;
            this.pbColor8.Click += new System.EventHandler(this.pbColor8_Click);
            // 
            // pbColor7
            // 
            this.pbColor7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor7.Location = new System.Drawing.Point(437, 403);
            this.pbColor7.Name = "pbColor7";
            this.pbColor7.Size = new System.Drawing.Size(40, 40);
            this.pbColor7.TabIndex = 75;
            this.pbColor7.TabStop = false;
            this.pbColor7.Visible = false;
            this.pbColor7.Click += new System.EventHandler(this.pbColor7_Click);
            // 
            // pbColor6
            // 
            this.pbColor6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor6.Location = new System.Drawing.Point(372, 403);
            this.pbColor6.Name = "pbColor6";
            this.pbColor6.Size = new System.Drawing.Size(40, 40);
            this.pbColor6.TabIndex = 74;
            this.pbColor6.TabStop = false;
            this.pbColor6.Visible = false;
            this.pbColor6.Click += new System.EventHandler(this.pbColor6_Click);
            // 
            // pbColor5
            // 
            this.pbColor5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor5.Location = new System.Drawing.Point(312, 403);
            this.pbColor5.Name = "pbColor5";
            this.pbColor5.Size = new System.Drawing.Size(40, 40);
            this.pbColor5.TabIndex = 73;
            this.pbColor5.TabStop = false;
            this.pbColor5.Visible = false;
            this.pbColor5.Click += new System.EventHandler(this.pbColor5_Click);
            // 
            // pbColor4
            // 
            this.pbColor4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor4.Location = new System.Drawing.Point(247, 403);
            this.pbColor4.Name = "pbColor4";
            this.pbColor4.Size = new System.Drawing.Size(40, 40);
            this.pbColor4.TabIndex = 72;
            this.pbColor4.TabStop = false;
            this.pbColor4.Visible = false;
            this.pbColor4.Click += new System.EventHandler(this.pbColor4_Click);
            // 
            // pbColor3
            // 
            this.pbColor3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor3.Location = new System.Drawing.Point(187, 403);
            this.pbColor3.Name = "pbColor3";
            this.pbColor3.Size = new System.Drawing.Size(40, 40);
            this.pbColor3.TabIndex = 71;
            this.pbColor3.TabStop = false;
            this.pbColor3.Visible = false;
            this.pbColor3.Click += new System.EventHandler(this.pbColor3_Click);
            // 
            // pbColor2
            // 
            this.pbColor2.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor2.Location = new System.Drawing.Point(122, 403);
            this.pbColor2.Name = "pbColor2";
            this.pbColor2.Size = new System.Drawing.Size(40, 40);
            this.pbColor2.TabIndex = 70;
            this.pbColor2.TabStop = false;
            this.pbColor2.Visible = false;
            this.pbColor2.Click += new System.EventHandler(this.pbColor2_Click);
            // 
            // pbColor1
            // 
            this.pbColor1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbColor1.Location = new System.Drawing.Point(62, 403);
            this.pbColor1.Name = "pbColor1";
            this.pbColor1.Size = new System.Drawing.Size(40, 40);
            this.pbColor1.TabIndex = 69;
            this.pbColor1.TabStop = false;
            this.pbColor1.Visible = false;
            this.pbColor1.Click += new System.EventHandler(this.pbColor1_Click);
            // 
            // lblMaterial
            // 
            this.lblMaterial.AutoSize = true;
            this.lblMaterial.Font = new System.Drawing.Font("Microsoft Sans Serif", 15.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblMaterial.Location = new System.Drawing.Point(199, 42);
            this.lblMaterial.Name = "lblMaterial";
            this.lblMaterial.Size = new System.Drawing.Size(66, 25);
            this.lblMaterial.TabIndex = 68;
            this.lblMaterial.Text = "Filter";
            this.lblMaterial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // pbImage8
            // 
            this.pbImage8.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage8.Location = new System.Drawing.Point(437, 205);
            this.pbImage8.Name = "pbImage8";
            this.pbImage8.Size = new System.Drawing.Size(100, 100);
            this.pbImage8.TabIndex = 67;
            this.pbImage8.TabStop = false;
            this.pbImage8.Click += new System.EventHandler(this.pbImage8_Click);
            // 
            // pbImage7
            // 
            this.pbImage7.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage7.Location = new System.Drawing.Point(312, 205);
            this.pbImage7.Name = "pbImage7";
            this.pbImage7.Size = new System.Drawing.Size(100, 100);
            this.pbImage7.TabIndex = 66;
            this.pbImage7.TabStop = false;
            this.pbImage7.Click += new System.EventHandler(this.pbImage7_Click);
            // 
            // pbImage6
            // 
            this.pbImage6.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage6.Location = new System.Drawing.Point(187, 205);
            this.pbImage6.Name = "pbImage6";
            this.pbImage6.Size = new System.Drawing.Size(100, 100);
            this.pbImage6.TabIndex = 65;
            this.pbImage6.TabStop = false;
            this.pbImage6.Click += new System.EventHandler(this.pbImage6_Click);
            // 
            // pbImage5
            // 
            this.pbImage5.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage5.Location = new System.Drawing.Point(62, 205);
            this.pbImage5.Name = "pbImage5";
            this.pbImage5.Size = new System.Drawing.Size(100, 100);
            this.pbImage5.TabIndex = 64;
            this.pbImage5.TabStop = false;
            this.pbImage5.Click += new System.EventHandler(this.pbImage5_Click);
            // 
            // cmbFilter
            // 
            this.cmbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFilter.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F);
            this.cmbFilter.FormattingEnabled = true;
            this.cmbFilter.Items.AddRange(new object[] {
            "---Select a Material ---",
            "Acrylic",
            "Anodized Aluminum",
            "Coated Metal",
            "Marble",
            "Microsurfaced Plastic Dark on Light",
            "Microsurfaced Plastic Light on Dark",
            "Tile"});
            this.cmbFilter.Location = new System.Drawing.Point(279, 43);
            this.cmbFilter.Name = "cmbFilter";
            this.cmbFilter.Size = new System.Drawing.Size(191, 24);
            this.cmbFilter.Sorted = true;
            this.cmbFilter.TabIndex = 63;
            this.cmbFilter.SelectedIndexChanged += new System.EventHandler(this.cmbFilter_SelectedIndexChanged);
            // 
            // pbImage4
            // 
            this.pbImage4.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage4.Location = new System.Drawing.Point(437, 79);
            this.pbImage4.Name = "pbImage4";
            this.pbImage4.Size = new System.Drawing.Size(100, 100);
            this.pbImage4.TabIndex = 62;
            this.pbImage4.TabStop = false;
            this.pbImage4.Click += new System.EventHandler(this.pbImage4_Click);
            // 
            // pbImage3
            // 
            this.pbImage3.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.pbImage3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pbImage3.Location = new System.Drawing.Point(312, 79);
            this.pbImage3.Name = "pbImage3";
            this.pbImage3.Size = new System.Drawing.Size(100, 100);
            this.pbImage3.TabIndex = 61;
            this.pbImage3.TabStop = false;
            this.pbImage3.Click += new System.EventHandler(this.pbImage3_Click);
            // 
            // BtnCancel
            // 
            this.BtnCancel.BackColor = System.Drawing.SystemColors.Control;
            this.BtnCancel.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
            this.BtnCancel.Clicked = false;
            this.BtnCancel.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
            this.BtnCancel.FHMargin = 8;
            this.BtnCancel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnCancel.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnCancel.FVMargin = 4;
            this.BtnCancel.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
            this.BtnCancel.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
            this.BtnCancel.Location = new System.Drawing.Point(392, 458);
            this.BtnCancel.Margin = new System.Windows.Forms.Padding(2);
            this.BtnCancel.MMargin = 1;
            this.BtnCancel.MouseOver = false;
            this.BtnCancel.MRadius = 13;
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(158, 23);
            this.BtnCancel.TabIndex = 58;
            this.BtnCancel.Text = "Cancel";
            this.BtnCancel.UseVisualStyleBackColor = false;
            this.BtnCancel.Click += new System.EventHandler(this.BtnCancel_Click);
            // 
            // BtnOK
            // 
            this.BtnOK.BackColor = System.Drawing.SystemColors.Control;
            this.BtnOK.BackgroundImage = global::OneTouchPhoto.Resource1.med_rect_but_normal;
            this.BtnOK.Clicked = false;
            this.BtnOK.DisableImage = global::OneTouchPhoto.Resource1.med_rect_but_disable;
            this.BtnOK.FHMargin = 8;
            this.BtnOK.Font = new System.Drawing.Font("Microsoft Sans Serif", 8F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnOK.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.BtnOK.FVMargin = 4;
            this.BtnOK.HoverImage = global::OneTouchPhoto.Resource1.med_rect_but_hover;
            this.BtnOK.Image = global::OneTouchPhoto.Resource1.med_rect_but_press;
            this.BtnOK.Location = new System.Drawing.Point(44, 458);
            this.BtnOK.Margin = new System.Windows.Forms.Padding(2);
            this.BtnOK.MMargin = 1;
            this.BtnOK.MouseOver = false;
            this.BtnOK.MRadius = 13;
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(158, 23);
            this.BtnOK.TabIndex = 57;
            this.BtnOK.Text = "Apply";
            this.BtnOK.UseVisualStyleBackColor = false;
            this.BtnOK.Click += new System.EventHandler(this.BtnOK_Click);
            // 
            // pbPhotoImportRight
            // 
            this.pbPhotoImportRight.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(112)))), ((int)(((byte)(112)))));
            this.pbPhotoImportRight.BackgroundImage = global::OneTouchPhoto.Resource1.img_redtopright;
            this.pbPhotoImportRight.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.pbPhotoImportRight.Location = new System.Drawing.Point(580, -2);
            this.pbPhotoImportRight.Name = "pbPhotoImportRight";
            this.pbPhotoImportRight.Size = new System.Drawing.Size(27, 36);
            this.pbPhotoImportRight.TabIndex = 79;
            this.pbPhotoImportRight.TabStop = false;
            // 
            // pnlLogo
            // 
            this.pnlLogo.AutoSize = true;
            this.pnlLogo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(114)))), ((int)(((byte)(122)))), ((int)(((byte)(122)))));
            this.pnlLogo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlLogo.BackgroundImage")));
            this.pnlLogo.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.pnlLogo.Location = new System.Drawing.Point(239, 3);
            this.pnlLogo.Name = "pnlLogo";
            this.pnlLogo.Size = new System.Drawing.Size(157, 31);
            this.pnlLogo.TabIndex = 65;
            this.pnlLogo.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pnlLogo_MouseDown);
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
            this.btnFrmMinimize.Location = new System.Drawing.Point(573, 4);
            this.btnFrmMinimize.MMargin = 0;
            this.btnFrmMinimize.MouseOver = false;
            this.btnFrmMinimize.MRadius = 2;
            this.btnFrmMinimize.Name = "btnFrmMinimize";
            this.btnFrmMinimize.Size = new System.Drawing.Size(14, 14);
            this.btnFrmMinimize.TabIndex = 62;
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
            this.btnFrmMaxRestore.Enabled = false;
            this.btnFrmMaxRestore.FHMargin = 8;
            this.btnFrmMaxRestore.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnFrmMaxRestore.ForeColor = System.Drawing.SystemColors.ControlLight;
            this.btnFrmMaxRestore.FVMargin = 4;
            this.btnFrmMaxRestore.HoverImage = global::OneTouchPhoto.Resource1.btn_restore_over;
            this.btnFrmMaxRestore.Image = global::OneTouchPhoto.Resource1.btn_restore_press;
            this.btnFrmMaxRestore.Location = new System.Drawing.Point(587, 4);
            this.btnFrmMaxRestore.MMargin = 0;
            this.btnFrmMaxRestore.MouseOver = false;
            this.btnFrmMaxRestore.MRadius = 2;
            this.btnFrmMaxRestore.Name = "btnFrmMaxRestore";
            this.btnFrmMaxRestore.Size = new System.Drawing.Size(14, 14);
            this.btnFrmMaxRestore.TabIndex = 63;
            this.btnFrmMaxRestore.TabStop = false;
            this.btnFrmMaxRestore.UseVisualStyleBackColor = false;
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
            this.btnFrmClose.Location = new System.Drawing.Point(600, 4);
            this.btnFrmClose.MMargin = 0;
            this.btnFrmClose.MouseOver = false;
            this.btnFrmClose.MRadius = 2;
            this.btnFrmClose.Name = "btnFrmClose";
            this.btnFrmClose.Size = new System.Drawing.Size(14, 14);
            this.btnFrmClose.TabIndex = 64;
            this.btnFrmClose.TabStop = false;
            this.btnFrmClose.Tag = "";
            this.btnFrmClose.UseVisualStyleBackColor = false;
            this.btnFrmClose.Click += new System.EventHandler(this.btnFrmClose_Click);
            // 
            // BackgroundForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.BackgroundImage = global::OneTouchPhoto.Resource1.bg_mainpanel1;
            this.ClientSize = new System.Drawing.Size(639, 537);
            this.ControlBox = false;
            this.Controls.Add(this.pnlLogo);
            this.Controls.Add(this.btnFrmMinimize);
            this.Controls.Add(this.btnFrmMaxRestore);
            this.Controls.Add(this.btnFrmClose);
            this.Controls.Add(this.panel1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Location = new System.Drawing.Point(200, 200);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BackgroundForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Load += new System.EventHandler(this.BackgroundForm_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.BackgroundForm_FormClosed);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage1)).EndInit();
            this.lblProcessingHeader.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportLeft)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbColor1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbImage3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPhotoImportRight)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion

        /// <summary>
        /// Reloads the swatch row for one picture, using its capitalised underscore name as the
        /// key.
        /// </summary>
        private void UpdateColorArray( int nIndex )
        {
            // Guards against slots that have no file on the current page.
            if( nIndex >= 0 && nIndex < this.imageFileList.Count ) {
                string strBasename = capFirst( extractBasename( this.imageFileList[nIndex].strPath ) );
                InitColorArray( strMaterial, strBasename, nIndex );
            }
        }

        /// <summary>
        /// Fills the eight slots of page nPageNo from imageFileList, and may set the selection on
        /// the way.
        /// </summary>
        private void DisplayImages()
        {
            string strImage = "";
            // First entry of the page. For example, page 2 starts at 2 * 8 = 16.
            int nIndex = nPageNo * nControlCnt;

            int n;
            Bitmap bm;
            for( n = 0; n < nControlCnt; n++ ) {
                // The last page may be partly filled. Slots from here on are hidden below.
                if( nIndex >= nImageFileCount ) {
                    break;
                }
                strImage = imageFileList[nIndex].strPath;
                // Image.FromFile keeps the file open until the bitmap is disposed, which
                // RescaleImage does. An unreadable file throws out of this method and leaves the
                // later slots unchanged.
                bm = (Bitmap)Image.FromFile( strImage.Replace( '\\', Path.DirectorySeparatorChar ) );
                if( bm != null ) {
                    string strName = capFirst( extractBasename( strImage ) );
                    // Only mode 3 gets a shade list written for pictures that have none yet.
                    if( nSimMode == 3 ) {
                        // check to see if color is defined in color separation table
                        CalcImageColor( strMaterial, strName, bm );
                    }
                    string strEng = Program.refForm1.GetPrivateProfileString( strMaterial,
                        "EngrColor" );

                    // The stored background is compared case-insensitively against the full path.
                    // On a match it becomes the selection on this page.
                    if( strMatchImage != null && strMatchImage.Length > 0
                        // choose matching material if present
                        && String.Compare( strMatchImage, strImage, true ) == 0
                        ) {
                        nImageSel = n;
                        nPageSel = nPageNo;
                        CheckImageState();
                    }

                    // The old thumbnail is disposed before it is replaced, so its GDI memory does
                    // not build up while paging.
                    if( pbImageArray[n].Image != null ) {
                        pbImageArray[n].Image.Dispose();
                    }
                    Rectangle rectTemp = new Rectangle( 0, 0,
                        pbImageArray[n].Width, pbImageArray[n].Height );
                    pbImageArray[n].Image = RescaleImage( ref bm, ref rectTemp );
                    pbImageArray[n].Visible = true;
                    // Labels show spaces instead of the underscores used in keys.
                    convertUnderscores( ref strName );
                    // Names over 16 characters are cut to 15 plus "*".
                    if( strName.Length > 16 ) {
                        strName = strName.Substring( 0, 15 ) + "*";
                    }
                    // For example, "Anodized Aluminum Red" is 21 characters and is shown as
                    // "Anodized Alumin*".
                    lblMaterialArray[n].Text = strName;
                    lblMaterialArray[n].Visible = true;
                }
                nIndex++;
            }
            if( n > 0 ) {
                // Remembers the last shown picture path. BtnAdd_Click takes its directory as the
                // copy target.
                strLocalPath = strImage;
            }
            // clear next positions
            while( n < nControlCnt ) {
                pbImageArray[n].Visible = false;
                lblMaterialArray[n].Visible = false;
                n++;
            }
        }

        private void InitColorArray( string strFilter, string strParam, int nIndex )
        {
            try {
                // A negative result means no stored choice, so defaults are built from the picture
                // at nIndex. Any exception, including an empty list, is swallowed and leaves no
                // swatches.
                nColorSel = SimulationMode.getColorSel( nSimMode, strFilter, strParam, this.cColorArray );

                if( nColorSel < 0 ) {
                    // Builds default colours from the picture at nIndex.
                    nColorSel = SimulationMode.initColorArray( nSimMode, strFilter, imageFileList[nIndex].strPath, cColorArray );
                }
                nColorCount = 0;
                // Counts colours up to the first end marker. The array has 8 slots, so at most 8
                // swatches are shown.
                for( int i = 0; i <= cColorArray.GetUpperBound( 0 ); i++ ) {
                    // Color equality also compares whether a colour is named, so only a colour
                    // built with FromArgb and the same ARGB value ends the list.
                    if( cColorArray[i] == nullColor ) {
                        break;
                    }
                    if( bSelectSimColor ) {
                        // Swatch box i shows colour i, so the two arrays must keep the same
                        // length.
                        pbColorArray[i].Visible = true;
                        pbColorArray[i].BackColor = cColorArray[i];
                    }
                    nColorCount++;
                }
                if( bSelectSimColor ) {
                    // Hides boxes left over from a longer list, so no old colours remain.
                    for( int i = nColorCount; i < nControlCnt; i++ ) {
                        pbColorArray[i].Visible = false;
                    }
                }
            }
            catch {
                // No colour list (no pictures): no swatches and no choice.
                nColorSel = -1;
                nColorCount = 0;
                for( int i = 0; i < nControlCnt; i++ ) {
                    pbColorArray[i].Visible = false;
                }
            }
        }

        /// <summary>
        /// Writes an eight-shade list, derived from the picture's average colour, under the
        /// picture's name if no entry exists yet.
        /// </summary>
        private void CalcImageColor( string strFilter, string strBasename, Bitmap bmTemp )
        {
            if( strBasename == null )
                return;

            // GetPrivateProfileString returns 0 when the key is missing or empty. Only then is a
            // shade list written, so existing entries are never overwritten.
            StringBuilder sb = new StringBuilder( 0x100 );
            // first check if the key is already present
            if( GetPrivateProfileString( strFilter, strBasename, "", sb,
                0xFF, strIniPath ) == 0 ) {

                // key is not present, insert it
                // insert default color        
                Color colorAvg = BitmapFilter.AverageColor( bmTemp );
                // calc gradations
                RGB iRGB = new RGB();
                iRGB.Red = colorAvg.R;
                iRGB.Blue = colorAvg.B;
                iRGB.Green = colorAvg.G;
                HSL iHSL = new HSL();
                // Fills iHSL from the average colour. Hue and saturation are kept for every shade.
                BitmapFilter.RGBtoHSL( iRGB, iHSL );
                string strColorSet = "";
                const int cnt = 8;
                for( int i = 0; i < cnt; i++ ) {
                    // Keeps hue and saturation and sets luminance to 0.0, 0.1 … 0.7, giving eight
                    // shades that start at black.
                    iHSL.Luminance = 0.1 * i;
                    // The result is written back into iRGB, which is reused on each pass.
                    BitmapFilter.HSLtoRGB( iHSL, iRGB );
                    // Packs the colour as 0xRRGGBB. For example, red 255, green 128, blue 0 gives
                    // FF8000. "X" adds no leading zeros, so pure blue is written as "FF".
                    int nClr = ( iRGB.Red << 16 ) + (iRGB.Green << 8) + iRGB.Blue;
                    if( strColorSet.Length > 0 ) {
                        strColorSet += ",";
                    }
                    strColorSet += nClr.ToString( "X" );
                }
                // The key is the capitalised underscore name that DisplayImages passes in.
                WritePrivateProfileString( strFilter, strBasename, strColorSet, strIniPath );
            }
        }

        /// <summary>
        /// Uppercases the first letter and each letter after an underscore, so "glass_tile" becomes
        /// "Glass_Tile". A trailing underscore stays as it is, and an empty string comes back
        /// empty.
        /// </summary>
        private String capFirst( string strVal )
        {
            // A null argument throws here, while an empty one is returned as it is.
            if( strVal.Length > 0 ) {
                string strTmp = Char.ToUpper( strVal[0] ).ToString();
                strTmp += strVal.Substring( 1 );
                strVal = "";
                // also cap first letter after each underscore
                for( int i = 0, nStart = 0; ; ) {
                    // For example, "A_b": the underscore is at 1, so "A_" plus 'B' is added and
                    // the scan resumes at 3. No further underscore is found, so the empty rest is
                    // added, giving "A_B".
                    i = strTmp.IndexOf( "_", nStart );
                    // The second test skips an underscore in the last position, so the rest of the
                    // string is copied unchanged.
                    if( i >= nStart && i + 1 < strTmp.Length ) {
                        i++;
                        strVal += strTmp.Substring( nStart, i - nStart );
                        strVal += Char.ToUpper( strTmp[i] );
                        nStart = i = i + 1;
                    }
                    else {
                        strVal += strTmp.Substring( nStart );
                        i = -1;
                    }
                    if( i < 0 ) {
                        break;
                    }
                }
            }
            return strVal;
        }

        /// <summary>
        /// Strips directory and extension and turns spaces into underscores, so "C:\img\blue
        /// tile.jpg" becomes "blue_tile". A separator or dot at position 0 is ignored.
        /// </summary>
        private string extractBasename( string strPath )
        {
            string strName;
            int nIndex = strPath.LastIndexOfAny( new char[] { '/', '\\' } );
            // No separator, or one only at position 0, falls back to the last colon. For example,
            // "C:tile.jpg" finds the colon at 1 and keeps "tile.jpg".
            if( nIndex <= 0 )
                nIndex = strPath.LastIndexOf( ':' );

            if( nIndex > 0 )
                strName = strPath.Substring( nIndex + 1 );
            else
                strName = strPath;
            // A dot at position 0 is kept, so ".jpg" stays ".jpg".
            nIndex = strName.LastIndexOf( '.' );
            if( nIndex > 0 )
                strName = strName.Substring( 0, nIndex );

            // convert spaces to underscores
            nIndex = -1 ;
            // Each pass replaces only the first space. The loop ends when IndexOf finds none. For
            // example, "a b c" becomes "a_b c" and then "a_b_c".
            do {
                nIndex = strName.IndexOf( ' ' ) ;
                if( nIndex >= 0 ) {
                    string s ;
                    if( nIndex > 0 ) {
                        s = strName.Substring( 0, nIndex ) ;
                    }
                    else {
                        s = "" ;
                    }
                    s += "_" ;
                    nIndex++ ;
                    if( nIndex < strName.Length ) {
                        s += strName.Substring( nIndex ) ;
                    }
                    strName = s ;
                }
            }
            while( nIndex >= 0 );
            
            return strName;
        }

        /// <summary>
        /// Reverses the underscore form for display, so "Blue_Tile" becomes "Blue Tile".
        /// </summary>
        private void convertUnderscores( ref string strName )
        {
            int nIndex = -1;
            // Same one-at-a-time scan as the space loop in extractBasename, with underscore and
            // space swapped.
            do {
                nIndex = strName.IndexOf( '_' );
                if( nIndex >= 0 ) {
                    string s;
                    if( nIndex > 0 ) {
                        s = strName.Substring( 0, nIndex );
                    }
                    else {
                        s = "";
                    }
                    s += " ";
                    nIndex++;
                    if( nIndex < strName.Length ) {
                        s += strName.Substring( nIndex );
                    }
                    strName = s;
                }
            }
            while( nIndex >= 0 );
        }

        /// <summary>
        /// Disposes the thumbnails made by RescaleImage, then flushes the delete queue.
        /// </summary>
        private void BackgroundForm_FormClosed( object sender, FormClosedEventArgs e )
        {
            // release resources here
            for( int i = 0; i <= this.pbImageArray.GetUpperBound( 0 ); i++ ) {
                if( pbImageArray[i].Image != null ) {
                    pbImageArray[i].Image.Dispose();
                }
            }
            // Any deletions still queued are carried out here, including when the dialog was
            // cancelled.
            DeleteFiles();
        }

        private void CheckImageState()
        {
            bool bReadOnly = true;
            // A selection counts only when it lies on the page now shown. Read-only entries keep
            // Delete disabled.
            if( nImageSel >= 0 && nPageSel == nPageNo ) {
                int index = nPageNo * nControlCnt + nImageSel;
                string fileName = "";
                if( index < this.imageFileList.Count ) {
                    fileName = this.imageFileList[index].strPath;
                }
                // An empty path counts as read-only, so Delete stays disabled.
                if( fileName != "" ) {
                    bReadOnly = this.imageFileList[index].bReadOnly;
                }
            }
            this.BtnDelete.Enabled = !bReadOnly;
        }

        /// <summary>
        /// An empty name counts as read-only. For a missing file, File.GetAttributes throws, and
        /// the caller's catch handles it.
        /// </summary>
        private bool IsReadOnly( string strFile )
        {
            bool bReadOnly = true;
            if( strFile != "" ) {
                // The flag is true only when the ReadOnly attribute bit is set.
                FileAttributes fa = File.GetAttributes( strFile );
                if( (fa & FileAttributes.ReadOnly) != FileAttributes.ReadOnly ) {
                    bReadOnly = false;
                }
            }
            return bReadOnly;
        }

        /// <summary>
        /// Marks slot nIndex on the page shown as the selection and refreshes the frame.
        /// </summary>
        private void ImageClick( int nIndex )
        {
            nImageSel = nIndex;
            nPageSel = nPageNo;
            CheckImageState();
            // Other modes keep the current colour list when a different picture is picked.
            if( nSimMode == 3  || nSimMode == 2 ) {
                // For example, slot 2 on page 1 loads colours for entry 10.
                UpdateColorArray( nPageSel * nControlCnt + nIndex );
            }
            panel1.Invalidate();
        }

        private void pbImage1_Click( object sender, System.EventArgs e )
        {
            ImageClick( 0 );
        }

        private void pbImage2_Click( object sender, System.EventArgs e )
        {
            ImageClick( 1 );
        }

        private void pbImage3_Click( object sender, System.EventArgs e )
        {
            ImageClick( 2 );
        }

        private void pbImage4_Click( object sender, System.EventArgs e )
        {
            ImageClick( 3 );
        }

        private void pbImage5_Click( object sender, System.EventArgs e )
        {
            ImageClick( 4 );
        }

        private void pbImage6_Click( object sender, System.EventArgs e )
        {
            ImageClick( 5 );
        }

        private void pbImage7_Click( object sender, System.EventArgs e )
        {
            ImageClick( 6 );
        }

        private void pbImage8_Click( object sender, System.EventArgs e )
        {
            ImageClick( 7 );
        }

        /// <summary>
        /// Only visible swatches can be clicked, and InitColorArray shows just the first
        /// nColorCount, so the index stays within the list.
        /// </summary>
        private void ColorClick( int nIndex )
        {
            nColorSel = nIndex;
            panel1.Invalidate();
        }

        private void pbColor1_Click( object sender, System.EventArgs e )
        {
            ColorClick( 0 );
        }

        private void pbColor2_Click( object sender, System.EventArgs e )
        {
            ColorClick( 1 );
        }

        private void pbColor3_Click( object sender, System.EventArgs e )
        {
            ColorClick( 2 );
        }

        private void pbColor4_Click( object sender, System.EventArgs e )
        {
            ColorClick( 3 );
        }

        private void pbColor5_Click( object sender, System.EventArgs e )
        {
            ColorClick( 4 );
        }

        private void pbColor6_Click( object sender, System.EventArgs e )
        {
            ColorClick( 5 );
        }

        private void pbColor7_Click( object sender, System.EventArgs e )
        {
            ColorClick( 6 );
        }

        private void pbColor8_Click( object sender, System.EventArgs e )
        {
            ColorClick( 7 );
        }

        private void panel1_Paint( object sender, PaintEventArgs e )
        {
            Graphics g = e.Graphics;
            const int cMargin = 5;
            // The pen is 3 pixels wide and is disposed at the end of each paint.
            Pen p = new Pen( Color.Black, 3.0f );

            // The frame is drawn only if the selected picture is on the page shown.
            if( nImageSel >= 0 && nPageSel == nPageNo ) {
                // The frame sits 5 pixels outside the box. For pbImage1 at (62, 76), 100 by 100,
                // the result is (57, 71), 110 by 110.
                Rectangle rect = new Rectangle();
                rect.X = pbImageArray[nImageSel].Left - cMargin;
                rect.Y = pbImageArray[nImageSel].Top - cMargin;
                rect.Height = pbImageArray[nImageSel].Height + cMargin + cMargin;
                rect.Width = pbImageArray[nImageSel].Width + cMargin + cMargin;
                g.DrawRectangle( p, rect );
            }
            if( nColorSel >= 0 && bSelectSimColor ) {
                Rectangle rect = new Rectangle();
                rect.X = pbColorArray[nColorSel].Left - cMargin;
                rect.Y = pbColorArray[nColorSel].Top - cMargin;
                rect.Height = pbColorArray[nColorSel].Height + cMargin + cMargin;
                rect.Width = pbColorArray[nColorSel].Width + cMargin + cMargin;
                g.DrawRectangle( p, rect );
            }
            p.Dispose();
        }

        private void BtnAdd_Click( object sender, System.EventArgs e )
        {
            OpenFileDialog ofd = new OpenFileDialog();
            // Only JPEG files can be added.
            ofd.Filter = "Image Files(*.jpg; *.jpeg)" + " | *.jpg; *.jpeg";
            // Keeps the folder last used in the dialog for the next Add.
            ofd.RestoreDirectory = false;

            if( ofd.ShowDialog() == DialogResult.OK ) {
                try {
                    // Forward slashes become backslashes, so the LastIndexOf('\\') calls below
                    // find the file name.
                    String strSrcPath = ofd.FileName.Replace( '/', '\\' );
                    if( strLocalPath == null || strLocalPath.Length == 0 ) {
                        // With nothing shown yet, the target is the image folder plus the material
                        // name, created if needed.
                        strLocalPath = Program.refForm1.ImageDirec();
                        strLocalPath += '\\';
                        strLocalPath += strMaterial;
                        if( !Directory.Exists( strLocalPath ) ) {
                            Directory.CreateDirectory( strLocalPath );
                        }
                        strLocalPath += '\\';
                    }
                    // strLocalPath is either a shown file's path or a directory ending in a
                    // backslash. Cutting at the last backslash gives the directory in both cases.
                    int n = strLocalPath.LastIndexOf( '\\' );
                    string strDstPath;
                    if( n > 0 ) {
                        strDstPath = strLocalPath.Substring( 0, n );
                    }
                    else {
                        strDstPath = strLocalPath;
                    }
                    // add Filename to target directory
                    n = strSrcPath.LastIndexOf( '\\' );
                    if( n > 0 ) {
                        // Substring keeps the leading backslash, joining directory and file name.
                        strDstPath += strSrcPath.Substring( n );
                    }
                    // Overwrite is on, so a same-named file in the folder is replaced.
                    File.Copy( strSrcPath, strDstPath, true );
                    // add new entry to filetable
                    fpath fp = new fpath();
                    fp.strPath = strDstPath;
                    // The read-only flag comes from the source file's attributes.
                    fp.bReadOnly = IsReadOnly( strSrcPath );
                    // New pictures go at the end of the list, so they land on the last page.
                    this.imageFileList.Add( fp );
                    // set new page maximum
                    this.nImageFileCount++;
                    // The 9th file makes (9 - 1) / 8 = 1, so it moves to page 1, slot 0.
                    int nNewPageNo = ( nImageFileCount - 1 ) / nControlCnt;
                    if( nNewPageNo != nPageNo ) {
                        nPageNo = nNewPageNo;
                        UpdatePageButtons();
                    }
                    // set new selection
                    nPageSel = nPageNo;
                    // The new file's slot. For example, 12 files give (12 - 1) % 8 = 3.
                    nImageSel = ( nImageFileCount - 1 ) % nControlCnt;
                    CheckImageState();
                    // display temporary page with new image selected 
                    DisplayImages();
                }
                catch( Exception up ) {
                    FrmMain.WriteLog( up.Message );
                    Program.refForm1.MessageBoxError( up.Message );
                }
            }
        }

        private void UpdatePageButtons()
        {
            // Prev is available on every page after the first.
            btnPrev.Enabled = nPageNo > 0;
            // Next is enabled while files remain past this page. On page 1 with 17 files, 16 < 17
            // enables it.
            int nNextPageStart = ( nPageNo + 1 ) * nControlCnt;
            btnNext.Enabled = ( nImageFileCount > nNextPageStart );
        }

        private void BtnDelete_Click( object sender, System.EventArgs e )
        {
            if( nImageSel >= 0 && nPageSel == nPageNo ) {
                // release any image files
                System.GC.Collect();
                // Forces collection and waits for finalizers before the confirmation prompt is
                // shown.
                System.GC.RemoveMemoryPressure( 1024 );
                System.GC.WaitForPendingFinalizers();
                System.GC.Collect();

                // remove file from filetable (and delete)
                // confirm delete operation
                string strMessage = Program.refForm1.TText.Get( 5108 ) ;
                MsgBoxForm MsgFrm = new MsgBoxForm( null, strMessage, true, false, false, false );
                DialogResult selection = MsgFrm.ShowDialog();
                MsgFrm.Dispose();

                // Only a Yes from the confirmation box proceeds. Any other result changes nothing
                // apart from the repaint.
                if( selection == DialogResult.Yes ) {
                    try {
                        // The file is only queued here. It is removed from disk at the next save
                        // or on form close.
                        this.fileDeleteList.Add( selectedImage );
                        // remove from ifl
                        int nIndex = nPageNo * nControlCnt + nImageSel;
                        // The outer check makes nPageSel equal to nPageNo, so this is the selected
                        // entry.
                        fpath fp = imageFileList[nIndex];
                        imageFileList.Remove( fp );
                        this.nImageFileCount--;
                        // Steps back when the last page is emptied. For example, with 9 files on
                        // page 1, deleting one leaves 8, and 8 <= 8 moves to page 0.
                        if( nImageFileCount <= nPageNo * nControlCnt && nPageNo > 0 ) {
                            nPageNo--;
                        }
                        // Next goes off when no file is left past this page.
                        UpdatePageButtons();
                        // The selection is cleared, so no frame is drawn and Delete stays disabled
                        // until a new click.
                        nPageSel = 0;
                        nImageSel = -1;
                        this.BtnDelete.Enabled = false;
                        DisplayImages();
                    }
                    catch( Exception up ) {
                        FrmMain.WriteLog( up.Message );
                        Program.refForm1.MessageBoxError( up.Message );
                    }
                }
                panel1.Invalidate();
            }
        }

        private void btnPrev_Click( object sender, EventArgs e )
        {
            // Stays on page 0, and the list is not touched.
            if( nPageNo > 0 ) {
                nPageNo--;
                UpdatePageButtons();
                DisplayImages();
                panel1.Invalidate();
            }
        }

        private void btnNext_Click( object sender, EventArgs e )
        {
            // Page count rounded up, so 17 files give 3.
            int nPageCount = (nImageFileCount / nControlCnt) + ((nImageFileCount % nControlCnt) > 0 ? 1 : 0);
            // Example: with 17 files there are 3 pages, so this test passes on pages 0, 1 and 2.
            if( nPageNo < nPageCount ) {
                nPageNo++;
                UpdatePageButtons();
                DisplayImages();
                panel1.Invalidate();
            }
        }
    }
}
