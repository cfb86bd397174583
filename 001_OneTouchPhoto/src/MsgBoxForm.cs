using System;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public class MsgBoxForm : Form
    {
        public bool DontShowAgain;
        public MsgBoxForm(string strCaption, string strText, bool bYesNo, bool bError, bool b3, bool bDontShow) { throw new NotImplementedException(); }
    }
}
