using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void openToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private bool CheckReadAbort() { throw new NotImplementedException(); }
        private bool DisplayImage(Bitmap image, Bitmap mask) { throw new NotImplementedException(); }
        private void SetWidthHeight() { throw new NotImplementedException(); }
        private void SetInchRuler() { throw new NotImplementedException(); }
        private void SetMillimeterRuler() { throw new NotImplementedException(); }
        private void inchToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void millimeterToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tbFileNameValue_Enter(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tbFileNameValue_Leave(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void tbFileNameValue_KeyPress(object sender, KeyPressEventArgs e) { throw new NotImplementedException(); }
        private void EnablePrimaryControls() { throw new NotImplementedException(); }
        private void DisablePrimaryControls() { throw new NotImplementedException(); }
    }
}
