using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void oneTouchPhotoHelpToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void aboutToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
