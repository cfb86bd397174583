using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void GetSavedMatSettings() { throw new NotImplementedException(); }
        private void btnApplyFilter_MouseUp(object sender, MouseEventArgs e) { throw new NotImplementedException(); }
        private void btnApplyFilter_MouseLeave(object sender, EventArgs e) { throw new NotImplementedException(); }
    }
}
