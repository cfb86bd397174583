using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        /// <summary>
        /// In simulation Exit and Configure are shown and only the material list stays in use:
        /// steps 1 and 3, Apply and Simulate wait until the simulation is left.
        /// </summary>
        private void DoSimulationMode(bool bSimulate)
        {
            btnExitSim.Visible = btnExitSim.Enabled = bSimulate;
            btnConfigSim.Visible = btnConfigSim.Enabled = bSimulate;
            pnlStep1.Enabled = pnlStep3.Enabled = !bSimulate;
            btnSimulation.Enabled = btnApplyFilter.Enabled = !bSimulate && comboBoxFilter.SelectedIndex > 0 && pbMain.Image != null && !filterApplied;
        }

        /// <summary>
        /// BackgroundForm saves the picture and colour chosen on OK; a running simulation is then
        /// drawn again with them.
        /// </summary>
        private void ConfigSimulation()
        {
            using (BackgroundForm frm = new BackgroundForm(comboBoxFilter.SelectedIndex, strBackImage, Color.FromArgb(nEngrColor), nSimType, true))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    if (backImage != null)
                    {
                        backImage.Dispose();
                        backImage = null;
                    }
                    if (bSimulating)
                    {
                        SimulateTheResult();
                    }
                    else
                    {
                        // The next Simulate makes the preview anew with the new background and colour.
                        DropSimulationCopy();
                    }
                }
            }
        }

        // The simulation copy (dispImage) belongs to the picture that goes: Simulate makes it anew.
        private void DropSimulationCopy()
        {
            if (dispImage != null)
            {
                dispImage.Dispose();
                dispImage = null;
            }
        }

        private void configSimToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ConfigSimulation();
        }

        /// <summary>
        /// The material's picture named in the INI ("Background"), in its folder under ImageDirec();
        /// empty when none is set or the file is gone.
        /// </summary>
        private string getBackground(string strMat)
        {
            string strFile = GetPrivateProfileString(strMat, "Background");
            if (strFile.Length > 0)
            {
                strFile = ImageDirec() + "\\" + strMat + "\\" + strFile;
                if (File.Exists(strFile))
                {
                    return strFile;
                }
            }
            return "";
        }

        /// <summary>
        /// The selected colour of the material's list (per picture, or "Colors"), building the list
        /// when there is none yet; black when there is nothing to build it from.
        /// </summary>
        private int getEngrSimColor(string strMat)
        {
            Color[] colorArray = new Color[8];
            int nSel = SimulationMode.getColorSel(nSimType, strMat, strBackImage, colorArray);
            if (nSel < 0 && (nSimType < 2 || strBackImage.Length > 0))
            {
                nSel = SimulationMode.initColorArray(nSimType, strMat, strBackImage, colorArray);
            }
            return (nSel >= 0) ? colorArray[nSel].ToArgb() : Color.Black.ToArgb();
        }

        // The last picture SimulationImage made; it is kept until the next one replaces it.
        private Bitmap simImage;

        /// <summary>
        /// The picture DisplayImage shows while simulating: the grey preview laid on the background
        /// picture (stretched to it, kept in backImage) or, with none, on black for inverse engraving
        /// (nSimType 1) and on white for the others. Black gives the engraving colour, white the
        /// background, grey the mix between.
        /// </summary>
        private Bitmap SimulationImage()
        {
            int nW = dispImage.Width, nH = dispImage.Height;
            if (backImage == null || backImage.Size != dispImage.Size)
            {
                if (backImage != null)
                {
                    backImage.Dispose();
                }
                backImage = new Bitmap(nW, nH, PixelFormat.Format32bppArgb);
                using (Graphics g = Graphics.FromImage(backImage))
                {
                    g.Clear(nSimType == 1 ? Color.Black : Color.White);
                    if (strBackImage != null && strBackImage.Length > 0)
                    {
                        // Image.FromFile does not map the \ of the joined path (MONO_IOMAP covers System.IO only).
                        using (Image img = Image.FromFile(strBackImage.Replace('\\', Path.DirectorySeparatorChar)))
                        {
                            g.DrawImage(img, 0, 0, nW, nH);
                        }
                    }
                }
            }

            byte[] back = BitmapFilter.ArgbBytes(backImage);
            if (simImage != null)
            {
                simImage.Dispose();
            }
            Bitmap sim = simImage = new Bitmap(dispImage);
            byte[] px = BitmapFilter.ArgbBytes(sim);
            Color c = Color.FromArgb(nEngrColor);
            for (int i = 0; i < px.Length; i += 4)
            {
                // Transparent preview pixels count as white, so the background shows there.
                int nGrey = 255 - (255 - px[i + 2]) * px[i + 3] / 255;
                px[i] = (byte)(c.B + (back[i] - c.B) * nGrey / 255);
                px[i + 1] = (byte)(c.G + (back[i + 1] - c.G) * nGrey / 255);
                px[i + 2] = (byte)(c.R + (back[i + 2] - c.R) * nGrey / 255);
                px[i + 3] = 255;
            }
            BitmapFilter.Pixels(sim, new Rectangle(0, 0, nW, nH), PixelFormat.Format32bppArgb, px);
            return sim;
        }
    }
}
