using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        /// <summary>
        /// Opens the help page shipped beside the exe in the desktop's viewer; where the desktop
        /// has no opener for it, xdg-open is tried, and without either the user is told so.
        /// </summary>
        private void oneTouchPhotoHelpToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strHelp = Path.Combine(strExecPath, "1-TouchPhoto.htm");
            try
            {
                Process.Start(strHelp);
            }
            catch (Exception)
            {
                try
                {
                    Process.Start("xdg-open", "\"" + strHelp + "\"");
                }
                catch (Exception ex)
                {
                    MessageBoxError("No program to show the help is installed.\n" + strHelp + "\n" + ex.Message);
                }
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            string strText = TText.Get(5001, "1-Touch Laser Photo") + "\nVersion " + typeof(FrmMain).Assembly.GetName().Version;
            using (MsgBoxForm frm = new MsgBoxForm(aboutToolStripMenuItem.Text.Replace("&", ""), strText, false, false, false, false))
            {
                frm.ShowDialog();
            }
        }
    }
}
