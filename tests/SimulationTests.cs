using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class SimulationTests
    {
        static void Near(Color want, Color got)
        {
            Assert.True(Math.Abs(want.R - got.R) <= 4 && Math.Abs(want.G - got.G) <= 4 && Math.Abs(want.B - got.B) <= 4, want + " != " + got);
        }

        // Pictures are written through System.IO: the \-joined paths rely on MONO_IOMAP there.
        static void Picture(string file, Color c, ImageFormat fmt)
        {
            using (Bitmap b = new Bitmap(8, 8))
            using (FileStream fs = File.Create(file))
            {
                using (Graphics g = Graphics.FromImage(b)) g.Clear(c);
                b.Save(fs, fmt);
            }
        }

        [Fact]
        public void SimulateConfigureOnAPictureAndExit()
        {
            FrmMain frm = TestApp.Start();
            TestApp.Set(frm, "backImageDirec", SaveTests.TempDir());
            // A material that engraves dark: black in the photo takes the engraving colour.
            ComboBox materials = (ComboBox)TestApp.Get(frm, "comboBoxFilter");
            int n = Enumerable.Range(1, materials.Items.Count - 1).First(i => frm.nSimulationMode(i) == 0);
            string mat = frm.strMaterialName(n);
            string dir = frm.ImageDirec() + "\\" + mat;
            Directory.CreateDirectory(dir);
            Picture(dir + "\\red.jpg", Color.Red, ImageFormat.Jpeg);
            Picture(dir + "\\blue.jpg", Color.Blue, ImageFormat.Jpeg);
            Bitmap photo = new Bitmap(8, 4, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(photo))
            {
                g.Clear(Color.White);
                g.FillRectangle(Brushes.Black, 0, 0, 4, 4);
            }
            TestApp.Set(frm, "sourceImage", photo);
            TestApp.Call(frm, "DisplayImage", photo, null);
            materials.SelectedIndex = n;

            TestApp.Call(frm, "btnSimulation_Click", null, EventArgs.Empty);
            Assert.True((bool)TestApp.Get(frm, "bSimulating"));
            Assert.False(((Control)TestApp.Get(frm, "pnlStep1")).Enabled);
            Assert.True(((Control)TestApp.Get(frm, "btnExitSim")).Enabled);

            Color chosen = Color.Empty;
            List<string> met = TestApp.Dialogs(() => TestApp.Call(frm, "btnConfigSim_Click", null, EventArgs.Empty), f =>
            {
                BackgroundForm bf = (BackgroundForm)f;
                List<fpath> pictures = (List<fpath>)TestApp.Get(bf, "imageFileList");
                Assert.Equal(2, pictures.Count);
                TestApp.Call(bf, "ImageClick", pictures.FindIndex(p => p.strPath.EndsWith("blue.jpg")));
                TestApp.Call(bf, "ColorClick", Math.Min(1, (int)TestApp.Get(bf, "nColorCount") - 1));
                chosen = bf.selectedColor;
                TestApp.Call(bf, "BtnOK_Click", null, EventArgs.Empty);
            });
            Assert.Single(met);
            Assert.Equal("blue.jpg", frm.GetPrivateProfileString(mat, "Background"));
            Bitmap shown = (Bitmap)((PictureBox)TestApp.Get(frm, "pbMain")).Image;
            Near(chosen, shown.GetPixel(shown.Width / 4, shown.Height / 2));
            Near(Color.Blue, shown.GetPixel(shown.Width * 3 / 4, shown.Height / 2));

            TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
            Assert.False((bool)TestApp.Get(frm, "bSimulating"));
            Assert.True(((Control)TestApp.Get(frm, "pnlStep1")).Enabled);
            shown = (Bitmap)((PictureBox)TestApp.Get(frm, "pbMain")).Image;
            Near(Color.White, shown.GetPixel(shown.Width * 3 / 4, shown.Height / 2));
        }

        [Fact]
        public void PreviewTakesEngravingColourOnPictureOrWhite()
        {
            FrmMain frm = TestApp.Start();
            string file = SaveTests.TempDir() + "\\tile.png";
            Picture(file, Color.FromArgb(200, 160, 40), ImageFormat.Png);
            Bitmap grey = new Bitmap(3, 1, PixelFormat.Format24bppRgb);
            grey.SetPixel(0, 0, Color.Black);
            grey.SetPixel(1, 0, Color.FromArgb(128, 128, 128));
            grey.SetPixel(2, 0, Color.White);
            TestApp.Set(frm, "dispImage", grey);
            TestApp.Set(frm, "nEngrColor", Color.FromArgb(40, 20, 10).ToArgb());

            TestApp.Set(frm, "strBackImage", file);
            Bitmap sim = (Bitmap)TestApp.Call(frm, "SimulationImage");
            Near(Color.FromArgb(40, 20, 10), sim.GetPixel(0, 0));
            Near(Color.FromArgb(120, 90, 25), sim.GetPixel(1, 0));
            Near(Color.FromArgb(200, 160, 40), sim.GetPixel(2, 0));

            TestApp.Set(frm, "strBackImage", "");
            TestApp.Set(frm, "backImage", null);
            sim = (Bitmap)TestApp.Call(frm, "SimulationImage");
            Near(Color.FromArgb(40, 20, 10), sim.GetPixel(0, 0));
            Near(Color.White, sim.GetPixel(2, 0));
        }

        [Fact]
        public void ShadeListWrittenForAPictureReadsBack()
        {
            FrmMain frm = TestApp.Start();
            string file = SaveTests.TempDir() + "\\Oak tile.png";
            Picture(file, Color.FromArgb(180, 120, 60), ImageFormat.Png);
            Color[] made = new Color[8], read = new Color[8];
            Assert.Equal(2, SimulationMode.initColorArray(3, "Wood", file, made));
            Assert.Equal(2, SimulationMode.getColorSel(3, "Wood", file, read));
            Assert.Equal(made, read);
            HSL avg = new HSL(), shade = new HSL();
            BitmapFilter.RGBtoHSL(new RGB { Red = 180, Green = 120, Blue = 60 }, avg);
            Assert.Equal(Color.Black.ToArgb(), read[0].ToArgb());
            for (int i = 1; i < 8; i++)
            {
                BitmapFilter.RGBtoHSL(new RGB { Red = read[i].R, Green = read[i].G, Blue = read[i].B }, shade);
                Assert.InRange(shade.Luminance, 0.1 * i - 0.005, 0.1 * i + 0.005);
                Assert.InRange(shade.Hue, avg.Hue - 0.02, avg.Hue + 0.02);
            }
        }
    }
}
