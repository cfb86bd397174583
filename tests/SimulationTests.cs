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
            // Up to 4 per channel is allowed for rounding and JPEG changes.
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

        static int Row(FrmMain frm, string strMaterial)
        {
            // Index 0 is the select row, so the search starts at 1. First throws if no row has the
            // name.
            return Enumerable.Range(1, ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).Items.Count - 1).First(i => frm.strMaterialName(i) == strMaterial);
        }

        static void Simulate(FrmMain frm)
        {
            // Exit first, so a new simulation starts even while one is running.
            TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
            TestApp.Call(frm, "btnSimulation_Click", null, EventArgs.Empty);
        }

        // The preview's size in inches against the picture's.
        static void SameInches(FrmMain frm)
        {
            Bitmap disp = (Bitmap)TestApp.Get(frm, "dispImage"), src = (Bitmap)TestApp.Get(frm, "sourceImage");
            // Inches are pixels / dpi on each side. The 0.02 in of slack absorbs rounding of the
            // smaller preview.
            Assert.InRange(disp.Width / disp.HorizontalResolution, src.Width / src.HorizontalResolution - 0.02, src.Width / src.HorizontalResolution + 0.02);
            Assert.InRange(disp.Height / disp.VerticalResolution, src.Height / src.VerticalResolution - 0.02, src.Height / src.VerticalResolution + 0.02);
        }

        [Fact]
        public void SimulateShowsThePictureAndSettingsOfThatMoment()
        {
            // 1 x 0.5 in at 400 dpi: the preview is made at a quarter of that.
            using (FrmMain frm = CropTests.Open(400))
            {
                // A new empty directory, so no background picture from elsewhere is found.
                TestApp.Set(frm, "backImageDirec", SaveTests.TempDir());
                ComboBox materials = (ComboBox)TestApp.Get(frm, "comboBoxFilter");
                materials.SelectedIndex = Row(frm, "Tile");
                Simulate(frm);
                TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
                materials.SelectedIndex = Row(frm, "Marble");
                TestApp.Call(frm, "btnSimulation_Click", null, EventArgs.Empty);
                // Marble was chosen while not simulating, and the new simulation takes it.
                Assert.Equal("Marble", TestApp.Get(frm, "dispMaterial"));
                // Another material while simulating simulates again; then a crop to about two
                // thirds and a resize to half an inch wide.
                materials.SelectedIndex = Row(frm, "Tile");
                TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
                CropTests.CropMode(frm);
                CropTests.Key(frm, Keys.Alt | Keys.Down, 20);
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);
                Simulate(frm);
                SameInches(frm);
                TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
                ResizeTests.TypeWidth(frm, "0.5");
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);
                Simulate(frm);
                SameInches(frm);
                // A background chosen while not simulating.
                TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
                // The \-joined path depends on MONO_IOMAP, as Picture does.
                string dir = frm.ImageDirec() + "\\Tile";
                Directory.CreateDirectory(dir);
                Picture(dir + "\\veined.jpg", Color.Gray, ImageFormat.Jpeg);
                TestApp.Dialogs(() => TestApp.Call(frm, "btnConfigSim_Click", null, EventArgs.Empty), f =>
                {
                    // veined.jpg is the only picture in the folder, so it is index 0.
                    TestApp.Call(f, "ImageClick", 0);
                    TestApp.Call(f, "BtnOK_Click", null, EventArgs.Empty);
                });
                TestApp.Call(frm, "btnSimulation_Click", null, EventArgs.Empty);
                Assert.EndsWith("veined.jpg", (string)TestApp.Get(frm, "strBackImage"));
            }
        }

        [Fact]
        public void SimulateConfigureOnAPictureAndExit()
        {
            FrmMain frm = TestApp.Start();
            TestApp.Set(frm, "backImageDirec", SaveTests.TempDir());
            // Tile engraves dark (black in the photo takes the engraving colour) and keeps a shade
            // list for each background picture.
            ComboBox materials = (ComboBox)TestApp.Get(frm, "comboBoxFilter");
            int n = Row(frm, "Tile");
            string mat = frm.strMaterialName(n);
            string dir = frm.ImageDirec() + "\\" + mat;
            Directory.CreateDirectory(dir);
            // Two pictures, so the background list must hold 2.
            Picture(dir + "\\red.jpg", Color.Red, ImageFormat.Jpeg);
            Picture(dir + "\\blue.jpg", Color.Blue, ImageFormat.Jpeg);
            Bitmap photo = new Bitmap(8, 4, PixelFormat.Format24bppRgb);
            using (Graphics g = Graphics.FromImage(photo))
            {
                g.Clear(Color.White);
                // Left half black, right half white, 8 × 4 px.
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
            // Only the background form may open; any other message shown would also be counted in
            // met.
            List<string> met = TestApp.Dialogs(() => TestApp.Call(frm, "btnConfigSim_Click", null, EventArgs.Empty), f =>
            {
                BackgroundForm bf = (BackgroundForm)f;
                List<fpath> pictures = (List<fpath>)TestApp.Get(bf, "imageFileList");
                Assert.Equal(2, pictures.Count);
                TestApp.Call(bf, "ImageClick", pictures.FindIndex(p => p.strPath.EndsWith("blue.jpg")));
                // The last of the picture's shades.
                TestApp.Call(bf, "ColorClick", (int)TestApp.Get(bf, "nColorCount") - 1);
                chosen = bf.selectedColor;
                TestApp.Call(bf, "BtnOK_Click", null, EventArgs.Empty);
            });
            Assert.Single(met);
            // Only the file name is kept, under the material's section.
            Assert.Equal("blue.jpg", frm.GetPrivateProfileString(mat, "Background"));
            Bitmap shown = (Bitmap)((PictureBox)TestApp.Get(frm, "pbMain")).Image;
            // A quarter across lies in the black half, which takes the chosen colour.
            Near(chosen, shown.GetPixel(shown.Width / 4, shown.Height / 2));
            // White in the photo is Tile's output level, 240: nearly all background.
            Near(Color.FromArgb(chosen.R * 15 / 255, chosen.G * 15 / 255, chosen.B + (255 - chosen.B) * 240 / 255), shown.GetPixel(shown.Width * 3 / 4, shown.Height / 2));

            TestApp.Call(frm, "btnExitSim_Click", null, EventArgs.Empty);
            Assert.False((bool)TestApp.Get(frm, "bSimulating"));
            Assert.True(((Control)TestApp.Get(frm, "pnlStep1")).Enabled);
            shown = (Bitmap)((PictureBox)TestApp.Get(frm, "pbMain")).Image;
            // After exit the plain photo shows again, so its white half is white.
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
            // Mid grey lies halfway between engraving and background: (40 + 200) / 2 = 120, (20 +
            // 160) / 2 = 90, (10 + 40) / 2 = 25.
            Near(Color.FromArgb(120, 90, 25), sim.GetPixel(1, 0));
            Near(Color.FromArgb(200, 160, 40), sim.GetPixel(2, 0));

            TestApp.Set(frm, "strBackImage", "");
            TestApp.Set(frm, "nSimType", 0);
            // With no picture path and backImage null, nSimType 0 lays the preview on white.
            TestApp.Set(frm, "backImage", null);
            sim = (Bitmap)TestApp.Call(frm, "SimulationImage");
            Near(Color.FromArgb(40, 20, 10), sim.GetPixel(0, 0));
            Near(Color.White, sim.GetPixel(2, 0));

            // Inverse engraving (light marks on a dark material) lays the preview on black.
            TestApp.Set(frm, "nSimType", 1);
            TestApp.Set(frm, "nEngrColor", Color.White.ToArgb());
            TestApp.Set(frm, "backImage", null);
            sim = (Bitmap)TestApp.Call(frm, "SimulationImage");
            Near(Color.White, sim.GetPixel(0, 0));
            Near(Color.Black, sim.GetPixel(2, 0));
        }

        [Fact]
        public void ShadeListWrittenForAPictureReadsBack()
        {
            FrmMain frm = TestApp.Start();
            string file = SaveTests.TempDir() + "\\Oak tile.png";
            Picture(file, Color.FromArgb(180, 120, 60), ImageFormat.Png);
            Color[] made = new Color[8], read = new Color[8];
            // A plain picture averages (180, 120, 60). Both calls return 2, the selected shade of
            // a new list.
            Assert.Equal(2, SimulationMode.initColorArray(3, "Wood", file, made));
            Assert.Equal(2, SimulationMode.getColorSel(3, "Wood", file, read));
            Assert.Equal(made, read);
            // A shade chosen for the picture by its path is the one read back.
            SimulationMode.updateColorSel(5, 3, "Wood", file);
            // getColorSel returns the selected index, now 5.
            Assert.Equal(5, SimulationMode.getColorSel(3, "Wood", file, new Color[8]));
            HSL avg = new HSL(), shade = new HSL();
            BitmapFilter.RGBtoHSL(new RGB { Red = 180, Green = 120, Blue = 60 }, avg);
            // Shade 0 is black. Shades 1 to 7 have luminance 0.1 × i within 0.005 and the
            // picture's hue within 0.02.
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
