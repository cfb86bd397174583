using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        public double CropScaleDim = 1.0;
        private void btnCropSquare_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnCropCircle_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnCropEllipse_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnCropSquare_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void btnCropCircle_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void btnCropEllipse_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void CropToFrame() { throw new NotImplementedException(); }
        private void ExitCropMode() { throw new NotImplementedException(); }
        private void MoveCropByKey(Keys key) { throw new NotImplementedException(); }
        private void SizeCropByKey(Keys key) { throw new NotImplementedException(); }
        private void ScaleCropByKey(Keys key) { throw new NotImplementedException(); }
        private void UpdateCropSelectRect() { throw new NotImplementedException(); }
        public void ScaleUpdateCropSelect(double dScale) { throw new NotImplementedException(); }
        public RectangleF SelectedRectXY { get { throw new NotImplementedException(); } }
        public double GetAspectRatio() { throw new NotImplementedException(); }
        public void ResetCropSettings() { throw new NotImplementedException(); }
    }
}
