using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        // The command line that Program hands over before the window is shown.
        private string[] strEntryArgs;
        // The output file name as it was when its box got the focus.
        private string strFileNameOnEnter;

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "Image Files|*.bmp;*.dib;*.gif;*.jpg;*.jpeg;*.jpe;*.jfif;*.png;*.tif;*.tiff|All Files|*.*";
            dlg.InitialDirectory = inputFileDirec;
            DialogResult dr = dlg.ShowDialog();
            string strFile = dlg.FileName;
            dlg.Dispose();
            if (dr == DialogResult.OK)
            {
                // The closed dialog goes from the screen before the open holds this thread.
                Application.DoEvents();
                OpenImageFile(strFile);
            }
        }

        /// <summary>
        /// Reads the picture on FileOpenThread while the progress dialog runs, then shows it with
        /// its name, size and ruler. A failed or cancelled open leaves the picture and the controls
        /// as they were.
        /// </summary>
        private bool OpenImageFile(string strFile)
        {
            if (bSimulating)
            {
                btnExitSim_Click(this, EventArgs.Empty);
            }
            if (imageCropping != null)
            {
                ExitCropMode();
            }
            Bitmap oldImage = sourceImage;
            string strOldFile = inputFile;
            inputFile = strFile;

            PBCount.AbortPrompt = TText.Get(5109);
            PBCount.StepAbort = false;
            PBCount.StepCount = 0;
            PBCount.StepTotal = 2;
            // Stays non-zero unless FileOpenThread reports success.
            FileOpenStatus = ERROR_OPERATION_ABORTED;
            this.Cursor = Cursors.WaitCursor;
            LaunchFileOpenThread();
            LaunchProgressForm(TText.Get(5074));
            trdOpen.Join();
            PBCount.StepComplete();
            // The dialog closes itself at completion; a Cancel pressed before that still counts.
            trdProgress.Join();
            this.Cursor = Cursors.Arrow;

            if (FileOpenStatus != 0 || PBCount.StepAbort)
            {
                if (sourceImage != oldImage)
                {
                    sourceImage.Dispose();
                }
                sourceImage = oldImage;
                inputFile = strOldFile;
                return false;
            }
            if (oldImage != null)
            {
                oldImage.Dispose();
            }
            if (cropImageMask != null)
            {
                cropImageMask.Dispose();
                cropImageMask = null;
            }
            DropSimulationCopy();
            filterApplied = false;
            bDontSaveImage = false;
            ClearHistory();
            btnPrint.Enabled = false;
            // libgdiplus reports no resolution (BMP, JPEG without units) where GDI+ gives the screen's.
            if (sourceImage.HorizontalResolution <= 0 || sourceImage.VerticalResolution <= 0)
            {
                sourceImage.SetResolution(fScreenDPI, fScreenDPI);
            }
            fResolution = fNormResolution = sourceImage.HorizontalResolution;
            inputFileDirec = Path.GetDirectoryName(strFile);
            WritePrivateProfileString("SETTINGS", "InputPath", inputFileDirec, strIniPath);
            tbFileNameValue.Text = Path.GetFileName(strFile);

            RedisplayImage();
            EnablePrimaryControls();
            return true;
        }

        /// <summary>
        /// Called when the window is first shown: a picture named on the command line is opened
        /// and filtered with the material selected at start; otherwise the open dialog comes up
        /// when the settings ask for it (bDoInitialOpen).
        /// </summary>
        private void OpenAtStart()
        {
            if (strEntryArgs != null && strEntryArgs.Length > 0)
            {
                int nIndex = 0;
                string strFile = new FileStreamIO().extractFileName(strEntryArgs, ref nIndex);
                if (OpenImageFile(strFile) && comboBoxFilter.SelectedIndex > 0)
                {
                    FilterTheImage();
                }
            }
            else if (bDoInitialOpen)
            {
                openToolStripMenuItem_Click(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Shows the picture again after a change, with its crop mask, ruler and size boxes.
        /// </summary>
        private void RedisplayImage()
        {
            DisplayImage(sourceImage, cropImageMask);
            pbMain.Refresh();
            if (rulerInch)
            {
                SetInchRuler();
            }
            else if (rulerMM)
            {
                SetMillimeterRuler();
            }
            SetWidthHeight();
        }

        private bool CheckReadAbort()
        {
            return PBCount.StepAbort;
        }

        /// <summary>
        /// Shows the picture fitted into pbMain, with the crop mask drawn over it when there is
        /// one (its white hides what lies outside the shape).
        /// </summary>
        private bool DisplayImage(Bitmap image, Bitmap mask)
        {
            if (bSimulating)
            {
                // Simulation: the grey preview laid on the material's background picture in its
                // engraving colour (FrmMain.Simulation.cs).
                image = SimulationImage();
            }
            Size area = pbMain.ClientSize;
            if (image == null || area.Width <= 0 || area.Height <= 0)
            {
                return false;
            }
            try
            {
                float fZoom = Math.Min((float)area.Width / image.Width, (float)area.Height / image.Height);
                int nWidth = Math.Max(1, (int)(image.Width * fZoom));
                int nHeight = Math.Max(1, (int)(image.Height * fZoom));
                // 32-bit: libgdiplus cannot turn a 24-bit picture that has been drawn on (TurnImage).
                Bitmap bmp = new Bitmap(nWidth, nHeight, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(bmp))
                {
                    g.Clear(Color.White);
                    g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    g.PixelOffsetMode = PixelOffsetMode.Half;
                    g.DrawImage(image, 0, 0, nWidth, nHeight);
                    if (mask != null)
                    {
                        g.DrawImage(mask, 0, 0, nWidth, nHeight);
                    }
                }
                Image oldImage = pbMain.Image;
                pbMain.Image = bmp;
                if (oldImage != null)
                {
                    oldImage.Dispose();
                }
            }
            catch (Exception exc)
            {
                WriteLog(exc.Message);
                MessageBoxError(exc.Message);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Puts the picture's size, pixels over DPI, into the width and height boxes in inches or
        /// millimetres. The boxes take any size; the resize handlers check the limits.
        /// </summary>
        private void SetWidthHeight()
        {
            if (sourceImage == null)
            {
                return;
            }
            double dWidth = sourceImage.Width / (double)sourceImage.HorizontalResolution;
            double dHeight = sourceImage.Height / (double)sourceImage.VerticalResolution;
            if (rulerMM)
            {
                dWidth *= 25.4;
                dHeight *= 25.4;
            }
            bSuppressCropValEvent = true;
            ddCropWidth.Minimum = ddCropHeight.Minimum = 0;
            ddCropWidth.Maximum = ddCropHeight.Maximum = decimal.MaxValue;
            ddCropWidth.Value = Math.Round((decimal)dWidth, 2);
            ddCropHeight.Value = Math.Round((decimal)dHeight, 2);
            bSuppressCropValEvent = false;
        }

        /// <summary>
        /// Scales the ruler to the picture on show: rulerCalibrationValue(Vr) is its DPI, the
        /// ruler values its screen pixels per inch.
        /// </summary>
        private void SetInchRuler()
        {
            Bitmap image = bSimulating ? dispImage : sourceImage;
            if (image == null || pbMain.Image == null)
            {
                return;
            }
            rulerCalibrationValue = (int)Math.Round(image.HorizontalResolution);
            rulerCalibrationValueVr = (int)Math.Round(image.VerticalResolution);
            float fZoom = (float)pbMain.Image.Width / image.Width;
            ruler.Metric = false;
            ruler.RulerValueHr = image.HorizontalResolution * fZoom;
            ruler.RulerValueVr = image.VerticalResolution * fZoom;
            ruler.RulerWidth = pbMain.Image.Width;
            ruler.RulerHeight = pbMain.Image.Height;
        }

        private void SetMillimeterRuler()
        {
            SetInchRuler();
            ruler.Metric = true;
            ruler.RulerValueHr /= 25.4f;
            ruler.RulerValueVr /= 25.4f;
        }

        private void inchToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rulerInch = inchToolStripMenuItem.Checked = true;
            rulerMM = millimeterToolStripMenuItem.Checked = false;
            WritePrivateProfileString("SETTINGS", "Metric", "0", strIniPath);
            SetInchRuler();
            SetWidthHeight();
        }

        private void millimeterToolStripMenuItem_Click(object sender, EventArgs e)
        {
            rulerMM = millimeterToolStripMenuItem.Checked = true;
            rulerInch = inchToolStripMenuItem.Checked = false;
            WritePrivateProfileString("SETTINGS", "Metric", "1", strIniPath);
            SetMillimeterRuler();
            SetWidthHeight();
        }

        private void tbFileNameValue_Enter(object sender, EventArgs e)
        {
            strFileNameOnEnter = tbFileNameValue.Text;
        }

        private void tbFileNameValue_Leave(object sender, EventArgs e)
        {
            // A name cannot be empty: the one it had comes back.
            if (tbFileNameValue.Text.Trim().Length == 0)
            {
                tbFileNameValue.Text = strFileNameOnEnter;
            }
        }

        private void tbFileNameValue_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Characters a Windows file name cannot hold are refused.
            e.Handled = "\\/:*?\"<>|".IndexOf(e.KeyChar) >= 0;
        }

        private void EnablePrimaryControls()
        {
            btnCropSquare.Enabled = btnCropCircle.Enabled = btnCropEllipse.Enabled = true;
            btnMirror.Enabled = btnRotate.Enabled = true;
            comboBoxFilter.Enabled = tbFileNameValue.Enabled = btnSave.Enabled = true;
            inchToolStripMenuItem.Enabled = millimeterToolStripMenuItem.Enabled = true;
            btnSimulation.Enabled = btnApplyFilter.Enabled = (comboBoxFilter.SelectedIndex > 0 && !filterApplied);
            this.Enabled = true;
        }

        private void DisablePrimaryControls()
        {
            btnCropSquare.Enabled = btnCropCircle.Enabled = btnCropEllipse.Enabled = false;
            btnMirror.Enabled = btnRotate.Enabled = false;
            comboBoxFilter.Enabled = tbFileNameValue.Enabled = btnSave.Enabled = false;
            inchToolStripMenuItem.Enabled = millimeterToolStripMenuItem.Enabled = false;
            btnSimulation.Enabled = btnApplyFilter.Enabled = false;
            this.Enabled = false;
        }
    }
}
