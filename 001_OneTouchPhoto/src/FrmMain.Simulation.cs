using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        private void DoSimulationMode(bool bSimulate) { throw new NotImplementedException(); }
        private void ConfigSimulation() { throw new NotImplementedException(); }
        private void configSimToolStripMenuItem_Click(object sender, EventArgs e) { throw new NotImplementedException(); }
        private string getBackground(string strMat) { throw new NotImplementedException(); }
        private int getEngrSimColor(string strMat) { throw new NotImplementedException(); }
    }
}
