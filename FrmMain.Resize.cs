/*
 * Handles mirroring, swapping and applying the crop or resize size, and the width and height boxes
 * that keep proportion in resize mode. While bResizing is set, typing in one box makes ResizeValue
 * set the other from dWidthOrig/dHeightOrig times the typed scale, and the size is checked when a
 * box is left or Apply is pressed. While imageCropping is set, the boxes drive the crop frame
 * instead. Every value set in code is wrapped in bSuppressCropValEvent so that CropValueChanged
 * does not re-enter.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OneTouchPhoto.Cropping;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void btnMirror_Click(object sender, EventArgs e)
        {
            TurnImage(RotateFlipType.RotateNoneFlipX);
        }

        private void btnSwap_Click(object sender, EventArgs e)
        {
            // Without the guard, the first assignment would fire CropValueChanged while both boxes
            // hold the same value, and the resize check or crop frame would work from that
            // half-swapped size.
            bSuppressCropValEvent = true;
            decimal dWidth = ddCropWidth.Value;
            ddCropWidth.Value = ddCropHeight.Value;
            ddCropHeight.Value = dWidth;
            bSuppressCropValEvent = false;

            if (imageCropping != null)
            {
                UpdateCropSelectRect();
            }
        }

        private void btnApplyCrop_Click(object sender, EventArgs e)
        {
            if (imageCropping != null)
            {
                // In crop mode Apply crops to the frame, and the resize code below does not run.
                CropToFrame();
                return;
            }

            // A size typed but not yet checked is checked now.
            if (!bResizing || !ResizeValue(true, true) || !CheckForSaveWarning())
            {
                return;
            }

            this.Cursor = Cursors.WaitCursor;
            // AddToHistory sets this once it has added an entry, so the catch removes only an
            // entry that this resize made.
            bool bAddHistory = false;

            try
            {
                // The new size in inches at the picture's own DPI gives its new pixel size.
                double w = (double)ddCropWidth.Value;
                double h = (double)ddCropHeight.Value;
                if (rulerMM)
                {
                    w /= 25.4;
                    h /= 25.4;
                }

                float fDpiX = sourceImage.HorizontalResolution;
                float fDpiY = sourceImage.VerticalResolution;
                // For example, 100 mm is 3.937 in, which at 300 DPI gives Math.Round(1181.1) =
                // 1181 pixels.
                int nW = (int)Math.Round(w * fDpiX);
                int nH = (int)Math.Round(h * fDpiY);

                // A refused history entry returns before resize mode is ended below, so bResizing
                // stays set.
                if (!AddToHistory(filterApplied, ref bAddHistory))
                {
                    this.Cursor = Cursors.Arrow;
                    return;
                }

                DropSimulationCopy();
                // Graphics cannot draw into an indexed format: an indexed (filtered 1-bit) picture is resized as grey.
                PixelFormat fmt = ((sourceImage.PixelFormat & PixelFormat.Indexed) != 0) ? PixelFormat.Format8bppIndexed : sourceImage.PixelFormat;
                Bitmap bmpResized = (Bitmap)ImageOptimizer.ResizeToMaxSize(sourceImage, nW, nH, fDpiX, fDpiY, fmt);
                // The old picture is disposed only after the new one exists, so a failed resize
                // leaves sourceImage untouched.
                sourceImage.Dispose();
                sourceImage = bmpResized;

                // The crop mask follows the picture pixel for pixel.
                if (cropImageMask != null)
                {
                    // The mask is resized to the same nW × nH, so it stays aligned with the
                    // picture.
                    Bitmap maskResized = (Bitmap)ImageOptimizer.ResizeToMaxSize(cropImageMask, nW, nH, fDpiX, fDpiY);
                    // The resize gives a plain grey palette: the mask's own palette again.
                    BitmapFilter.ConvertToIndexed(ref maskResized, false, false);
                    cropImageMask.Dispose();
                    cropImageMask = maskResized;
                }

                RedisplayImage();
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

            // Resize mode ends as Escape ends it.
            btnApplyCrop.Enabled = false;
            btnApplyCrop.Text = TText.Get(5130, btnApplyCrop.Text);
            btnApplyCrop.Enabled = true;
            btnSimulation.Enabled = btnApplyFilter.Enabled = (comboBoxFilter.SelectedIndex > 0 && !filterApplied);
            // Zero originals also turn off the Escape restore in CropKeyUp.
            dScaleDim = 1.0;
            dWidthOrig = dHeightOrig = 0.0m;
            bResizing = false;
            this.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Keeps the other side in proportion to the width or height typed in resize mode. A size
        /// outside fMinDimension…48 in (5.08…1219.2 mm) is left alone, or refused with its message
        /// (bRefuse), and the last good size is put back.
        /// </summary>
        private bool ResizeValue(bool bWidth, bool bRefuse)
        {
            NumericUpDown dd = bWidth ? ddCropWidth : ddCropHeight;
            decimal dValue;
            // Text is read rather than Value because it holds what is typed but not yet committed.
            // A non-number returns false, and the boxes are left as they are.
            if (!decimal.TryParse(dd.Text, out dValue))
            {
                return false;
            }

            // The scale is relative to the size when resize mode began. For example, with 4 × 6
            // in, typing a width of 2 gives a scale of 0.5 and a height of 3.00.
            decimal dScale = dValue / (bWidth ? dWidthOrig : dHeightOrig);
            decimal dWidth = Math.Round(dWidthOrig * dScale, 2);
            decimal dHeight = Math.Round(dHeightOrig * dScale, 2);
            decimal dMin = rulerMM ? 5.08m : (decimal)fMinDimension;
            // 48 in is 1219.2 mm.
            decimal dMax = rulerMM ? 1219.2m : 48m;
            string strValid = null;
            // The width is checked first, so only one message is shown even when both sides are
            // out of range.
            if (dWidth < dMin || dWidth > dMax)
            {
                strValid = rulerMM ? strValidWidthMM : strValidWidthIN;
            }
            else if (dHeight < dMin || dHeight > dMax)
            {
                strValid = rulerMM ? strValidHeightMM : strValidHeightIN;
            }

            if (strValid != null)
            {
                if (bRefuse)
                {
                    // The boxes go back before the message takes the focus (and leaves a box again).
                    bSuppressCropValEvent = true;
                    // The boxes go back to the last accepted size, which is the original size
                    // times dScaleDim.
                    ddCropWidth.Text = Math.Round(dWidthOrig * (decimal)dScaleDim, 2).ToString("F2");
                    ddCropHeight.Text = Math.Round(dHeightOrig * (decimal)dScaleDim, 2).ToString("F2");
                    bSuppressCropValEvent = false;
                    MessageBoxOk(strValid, null);
                }
                // With bRefuse false (while typing), the text stays as typed, so a half-typed
                // value such as "0." is not overwritten.
                return false;
            }

            // dScaleDim is what a later refusal restores to, and it is reset to 1 when the resize
            // is applied.
            dScaleDim = (double)dScale;
            bSuppressCropValEvent = true;
            // Only the other box is set, so the caret and text in the box being typed in stay as
            // they are.
            if (bWidth)
            {
                ddCropHeight.Value = dHeight;
            }
            else
            {
                ddCropWidth.Value = dWidth;
            }
            bSuppressCropValEvent = false;
            return true;
        }

        private void ddCropWidth_ValueChanged(object sender, EventArgs e)
        {
            CropValueChanged(true);
        }

        private void ddCropHeight_ValueChanged(object sender, EventArgs e)
        {
            CropValueChanged(false);
        }

        private void CropValueChanged(bool bWidth)
        {
            if (bSuppressCropValEvent)
            {
                return;
            }

            if (imageCropping != null)
            {
                // In crop mode, the selection frame follows the new size.
                UpdateCropSelectRect();
            }
            else if (bResizing)
            {
                // A value changed with the spin arrows is checked and refused at once.
                ResizeValue(bWidth, true);
            }
        }

        private void ddCropWidth_Click(object sender, EventArgs e)
        {
            // The whole value is selected so that a typed digit replaces it.
            ddCropWidth.Select(0, ddCropWidth.Text.Length);
        }

        private void ddCropHeight_Click(object sender, EventArgs e)
        {
            ddCropHeight.Select(0, ddCropHeight.Text.Length);
        }

        private void ddCropWidth_Enter(object sender, EventArgs e)
        {
            bWidthFocused = true;
        }

        private void ddCropHeight_Enter(object sender, EventArgs e)
        {
            bHeightFocused = true;
        }

        private void ddCropWidth_Leave(object sender, EventArgs e)
        {
            bWidthFocused = false;
            if (bResizing)
            {
                // Leaving the box is where a typed size is finally checked and refused if out of
                // range.
                ResizeValue(true, true);
            }
        }

        private void ddCropHeight_Leave(object sender, EventArgs e)
        {
            bHeightFocused = false;
            if (bResizing)
            {
                ResizeValue(false, true);
            }
        }

        private void ddCropWidth_KeyUp(object sender, KeyEventArgs e)
        {
            CropKeyUp(true, e);
        }

        private void ddCropHeight_KeyUp(object sender, KeyEventArgs e)
        {
            CropKeyUp(false, e);
        }

        private void CropKeyUp(bool bWidth, KeyEventArgs e)
        {
            if (bResizing)
            {
                // The other side follows while typing; the value is checked when it is done.
                ResizeValue(bWidth, false);
            }
            else if (e.KeyCode == Keys.Escape && dWidthOrig != 0.0m && dHeightOrig != 0.0m && imageCropping == null)
            {
                // Escape put the values back, but not over text still being typed.
                NumericUpDown dd = bWidth ? ddCropWidth : ddCropHeight;
                bSuppressCropValEvent = true;
                // After the restore, the originals are zeroed, so a second Escape does nothing.
                dd.Text = (bWidth ? dWidthOrig : dHeightOrig).ToString("F2");
                bSuppressCropValEvent = false;
                dWidthOrig = dHeightOrig = 0.0m;
            }
        }

        private void ddCropWidth_KeyPress(object sender, KeyPressEventArgs e)
        {
            CropKeyPress(e);
        }

        private void ddCropHeight_KeyPress(object sender, KeyPressEventArgs e)
        {
            CropKeyPress(e);
        }

        /// <summary>
        /// Only digits, the decimal separator and editing keys go into the size boxes.
        /// </summary>
        private void CropKeyPress(KeyPressEventArgs e)
        {
            string strSep = System.Globalization.CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            // Control characters such as Backspace pass. A minus sign is refused, so no negative
            // size can be typed.
            if (!char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar) && e.KeyChar.ToString() != strSep)
            {
                e.Handled = true;
            }
        }
    }
}
