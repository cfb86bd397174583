using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void btnPrint_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void printToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private void focusTimer_Tick(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
