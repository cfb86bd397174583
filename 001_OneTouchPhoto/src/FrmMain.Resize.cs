using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void btnMirror_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnSwap_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void btnApplyCrop_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropWidth_ValueChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropWidth_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropWidth_Enter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropWidth_Leave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropWidth_KeyUp(object sender, KeyEventArgs e) { throw new NotImplementedException(); }
        private void ddCropWidth_KeyPress(object sender, KeyPressEventArgs e) { throw new NotImplementedException(); }
        private void ddCropHeight_ValueChanged(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropHeight_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropHeight_Enter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropHeight_Leave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void ddCropHeight_KeyUp(object sender, KeyEventArgs e) { throw new NotImplementedException(); }
        private void ddCropHeight_KeyPress(object sender, KeyPressEventArgs e) { throw new NotImplementedException(); }
    }
}
