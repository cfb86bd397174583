using System;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public class FrmProgress : Form
    {
        public FrmProgress(string strTitle) { throw new NotImplementedException(); }
    }
}
