using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void SaveFilterMatSettings(int n) { throw new NotImplementedException(); }
    }
}
