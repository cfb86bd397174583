using System;
using System.Drawing;
using System.Windows.Forms;
using OneTouchPhoto.Cropping;

namespace OneTouchPhoto
{
    /// <summary>
    /// Crop mode: the crop frame (imageCropping) lies over the picture; the width and height
    /// boxes show the frame's size in ruler units (RulerValueHr/Vr are picture pixels a unit).
    /// </summary>
    public partial class FrmMain
    {
        // Scale applied to the size in the boxes when the frame is sized from them (1: as typed).
        public double CropScaleDim = 1.0;

        // The picture shown, which the crop frame draws undimmed inside itself.
        internal Image CropPicture { get { return pbMain.Image; } }

        private void btnCropSquare_Click(object sender, EventArgs e) { StartCropMode(true, false, false); }
        private void btnCropCircle_Click(object sender, EventArgs e) { StartCropMode(false, true, false); }
        private void btnCropEllipse_Click(object sender, EventArgs e) { StartCropMode(false, false, true); }

        // Once the button is released the frame is selected, ready to move with mouse or keys.
        private void btnCropSquare_MouseUp(object sender, MouseEventArgs e) { SelectCropFrame(); }
        private void btnCropCircle_MouseUp(object sender, MouseEventArgs e) { SelectCropFrame(); }
        private void btnCropEllipse_MouseUp(object sender, MouseEventArgs e) { SelectCropFrame(); }

        private void StartCropMode(bool bSquare, bool bCircle, bool bEllipse)
        {
            ExitCropMode();
            cropSquare = bSquare;
            cropCircle = bCircle;
            cropEllipse = bEllipse;
            imageCropping = new ImageCropping(this);
            imageCropping.Location = pnlPbMain.PointToClient(pbMain.PointToScreen(Point.Empty));
            pnlPbMain.Controls.Add(imageCropping);
            imageCropping.BringToFront();
            imageCropping.OriginalImage = sourceImage;
            imageCropping.InputImage = (Bitmap)pbMain.Image;
            // After the control's own handler: a finished drag puts the frame's size in the boxes.
            imageCropping.Controls[0].MouseUp += CroppingBox_MouseUp;
            lblCropInstruc.Visible = true;
            btnApplyCrop.Enabled = true;
            SetCropBoxes();
        }

        private void SelectCropFrame()
        {
            if (imageCropping != null)
            {
                imageCropping.CroppingMouseDown();
                imageCropping.Refresh();
            }
        }

        private void CroppingBox_MouseUp(object sender, MouseEventArgs e)
        {
            if (dragFlag)
            {
                dragFlag = false;
                SetCropBoxes();
            }
        }

        // The frame's size in ruler units into the width and height boxes; the frame's aspect
        // ratio is locked to it for mouse drags.
        private void SetCropBoxes()
        {
            Rectangle r = imageCropping.CurrentRectangle;
            bSuppressCropValEvent = true;
            ddCropWidth.Value = Math.Max(ddCropWidth.Minimum, Math.Min(ddCropWidth.Maximum, Math.Round((decimal)(r.Width / ruler.RulerValueHr), 2)));
            ddCropHeight.Value = Math.Max(ddCropHeight.Minimum, Math.Min(ddCropHeight.Maximum, Math.Round((decimal)(r.Height / ruler.RulerValueVr), 2)));
            bSuppressCropValEvent = false;
            imageCropping.AspectRatio = (double)r.Width / r.Height;
        }

        // Draws the frame at r (picture pixels); the control keeps it inside the picture.
        private void SetCropFrame(RectangleF r)
        {
            imageCropping.DrawCropXY(r);
            imageCropping.setCroppingOffset();
            imageCropping.Refresh();
            SetCropBoxes();
            bCropMoved = true;
        }

        // Resize / Crop in crop mode: the picture becomes the part inside the frame.
        private void CropToFrame()
        {
            bool bAddHistory = false;
            this.Cursor = Cursors.WaitCursor;
            try
            {
                if (!AddToHistory(filterApplied, ref bAddHistory))
                {
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                cropEnabled = true;
                DropSimulationCopy();
                Bitmap bmpCrop = (Bitmap)imageCropping.GetCroppedImage(ref cropImageMask, ref dispImage);
                // A failed cut has already been reported; the picture and history stay as they were.
                if (bmpCrop == null)
                {
                    if (bAddHistory)
                    {
                        RemoveFromHistory();
                    }
                    this.Cursor = Cursors.Arrow;
                    return;
                }
                sourceImage.Dispose();
                sourceImage = bmpCrop;
                DisplayImage(sourceImage, cropImageMask);
                if (rulerInch)
                {
                    SetInchRuler();
                }
                else if (rulerMM)
                {
                    SetMillimeterRuler();
                }
                ExitCropMode();
            }
            catch (Exception exc)
            {
                WriteLog(exc.Message);
                MessageBoxWarning(exc.Message);
                if (bAddHistory)
                {
                    RemoveFromHistory();
                }
            }
            this.Cursor = Cursors.Arrow;
        }

        // Removes the frame (crop done, or Escape: then no shape was cut) and puts the picture's
        // size back in the boxes.
        private void ExitCropMode()
        {
            if (imageCropping == null)
            {
                return;
            }
            pnlPbMain.Controls.Remove(imageCropping);
            imageCropping.Dispose();
            imageCropping = null;
            lblCropInstruc.Visible = false;
            if (bEscapePressed)
            {
                cropSquare = cropCircle = cropEllipse = false;
            }
            ResetCropSettings();
            SetWidthHeight();
        }

        // Shift+arrows move the frame a pixel.
        private void MoveCropByKey(Keys key)
        {
            Rectangle r = imageCropping.CurrentRectangle;
            r.X += (key == Keys.Right) ? 1 : (key == Keys.Left) ? -1 : 0;
            r.Y += (key == Keys.Down) ? 1 : (key == Keys.Up) ? -1 : 0;
            SetCropFrame(r);
        }

        // Ctrl+arrows: Right/Left widen or narrow the frame a pixel, Down/Up make it taller or
        // shorter; a circle keeps both sides equal.
        private void SizeCropByKey(Keys key)
        {
            Rectangle r = imageCropping.CurrentRectangle;
            Rectangle box = imageCropping.ImageRectangle;
            int dw = (key == Keys.Right) ? 1 : (key == Keys.Left) ? -1 : 0;
            int dh = (key == Keys.Down) ? 1 : (key == Keys.Up) ? -1 : 0;
            if (cropCircle)
            {
                dw = dh = dw + dh;
                if (r.Width + dw > Math.Min(box.Width, box.Height))
                {
                    return;
                }
            }
            r.Width += dw;
            r.Height += dh;
            SetCropFrame(r);
        }

        // Alt+arrows: Up/Right enlarge the frame by 2 %, Down/Left shrink it, keeping its shape.
        private void ScaleCropByKey(Keys key)
        {
            ScaleUpdateCropSelect(CropScaleDim * ((key == Keys.Up || key == Keys.Right) ? 1.02 : (key == Keys.Down || key == Keys.Left) ? 0.98 : 1.0));
        }

        // Enter in the width or height box: the frame takes the typed size (a circle takes the
        // typed side for both).
        private void UpdateCropSelectRect()
        {
            if (cropCircle)
            {
                bSuppressCropValEvent = true;
                if (ddCropWidth.Focused)
                {
                    ddCropHeight.Value = ddCropWidth.Value;
                }
                else
                {
                    ddCropWidth.Value = ddCropHeight.Value;
                }
                bSuppressCropValEvent = false;
            }
            ScaleUpdateCropSelect(CropScaleDim);
        }

        // Sizes the frame to the boxes' size times dScale about its centre, shrunk in proportion
        // to fit the picture.
        public void ScaleUpdateCropSelect(double dScale)
        {
            RectangleF r = SelectedRectXY;
            Rectangle box = imageCropping.ImageRectangle;
            float w = (float)(r.Width * dScale);
            float h = (float)(r.Height * dScale);
            if (cropCircle)
            {
                w = h;
            }
            float fit = Math.Min(1f, Math.Min(box.Width / w, box.Height / h));
            w *= fit;
            h *= fit;
            Rectangle cur = imageCropping.CurrentRectangle;
            float x = Math.Max(0, Math.Min(box.Width - w, cur.X + (cur.Width - w) / 2));
            float y = Math.Max(0, Math.Min(box.Height - h, cur.Y + (cur.Height - h) / 2));
            SetCropFrame(new RectangleF(x, y, w, h));
        }

        // The frame the boxes ask for, in picture pixels, at the frame's position.
        public RectangleF SelectedRectXY
        {
            get
            {
                Rectangle cur = imageCropping.CurrentRectangle;
                return new RectangleF(cur.X, cur.Y, (float)ddCropWidth.Value * ruler.RulerValueHr, (float)ddCropHeight.Value * ruler.RulerValueVr);
            }
        }

        // Width over height of the size in the boxes.
        public double GetAspectRatio()
        {
            return (double)ddCropWidth.Value / (double)ddCropHeight.Value;
        }

        // Clears the crop flags; in crop mode (the frame's Cancel) the frame goes back to where
        // it started.
        public void ResetCropSettings()
        {
            cropEnabled = dragFlag = dragCircle = bCropMoved = false;
            CropScaleDim = 1.0;
            if (imageCropping != null)
            {
                imageCropping.LoadCropBoxImage();
                imageCropping.Refresh();
                SetCropBoxes();
            }
        }
    }
}
