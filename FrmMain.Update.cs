/*
 * Opens the client update dialog modally from the menu and disposes of it once it closes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void updateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClientUpdateForm dlg = new ClientUpdateForm();
            dlg.ShowDialog();
            dlg.Dispose();
        }
    }
}
