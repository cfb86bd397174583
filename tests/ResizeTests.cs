using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class ResizeTests
    {
        /// <summary>A picture of w × h pixels at dpi whose pixels are f(x, y), as an open leaves it.</summary>
        public static FrmMain Open(int w, int h, float dpi, Func<int, int, Color> f)
        {
            FrmMain frm = TestApp.Start();
            Bitmap bmp = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            // Size in inches is pixels / dpi: 60 × 40 px at 10 dpi is 6 × 4 in.
            bmp.SetResolution(dpi, dpi);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    bmp.SetPixel(x, y, f(x, y));
            TestApp.Set(frm, "sourceImage", bmp);
            TestApp.Call(frm, "DisplayImage", bmp, null);
            TestApp.Call(frm, "SetInchRuler");
            TestApp.Call(frm, "SetWidthHeight");
            TestApp.Call(frm, "EnablePrimaryControls");
            return frm;
        }

        /// <summary>
        /// Channels stay within 255 up to x = 63 and y = 42 (both 252). At 60 × 40 they reach at
        /// most 236 and 234.
        /// </summary>
        public static Color Gradient(int x, int y) { return Color.FromArgb(x * 4, y * 6, 100); }

        public static Bitmap Source(FrmMain frm) { return (Bitmap)TestApp.Get(frm, "sourceImage"); }

        public static NumericUpDown Box(FrmMain frm, string name) { return (NumericUpDown)TestApp.Get(frm, name); }

        /// <summary>Types text into the width box as a user does: focus, a digit key, the text, key up.</summary>
        public static void TypeWidth(FrmMain frm, string text)
        {
            NumericUpDown dd = Box(frm, "ddCropWidth");
            TestApp.Call(frm, "ddCropWidth_Enter", dd, EventArgs.Empty);
            // The key is made from the first character, which must be a digit: "0.3" gives D0,
            // "4.5" gives D4.
            TestApp.Call(frm, "FrmMain_KeyDown", frm, new KeyEventArgs(Keys.D0 + (text[0] - '0')));
            foreach (Control c in dd.Controls)
                if (c is TextBox) c.Text = text;   // the edit part, as keys fill it
            // Key up is where the typed value is taken and the other box recomputed.
            TestApp.Call(frm, "ddCropWidth_KeyUp", dd, new KeyEventArgs(Keys.D0));
        }

        [Fact]
        public void MirrorFlipsThePictureLeftToRight()
        {
            using (FrmMain frm = Open(60, 40, 10, Gradient))
            {
                TestApp.Call(frm, "btnMirror_Click", frm, EventArgs.Empty);
                Bitmap b = Source(frm);
                Assert.Equal(new Size(60, 40), b.Size);
                // Column x now holds what column 59 - x held.
                for (int y = 0; y < 40; y++)
                    for (int x = 0; x < 60; x++)
                        Assert.Equal(Gradient(59 - x, y).ToArgb(), b.GetPixel(x, y).ToArgb());
                Assert.Equal(6.00m, Box(frm, "ddCropWidth").Value);
            }
        }

        [Fact]
        public void RotateTurnsThePictureAQuarterClockwise()
        {
            using (FrmMain frm = Open(60, 40, 10, Gradient))
            {
                TestApp.Call(frm, "btnRotate_Click", frm, EventArgs.Empty);
                Bitmap b = Source(frm);
                Assert.Equal(new Size(40, 60), b.Size);
                // A clockwise quarter turn moves the old bottom-left (0, 39) to (0, 0) and the old
                // top-right (59, 0) to (39, 59).
                Assert.Equal(Gradient(0, 39).ToArgb(), b.GetPixel(0, 0).ToArgb());
                Assert.Equal(Gradient(59, 0).ToArgb(), b.GetPixel(39, 59).ToArgb());
                // The old 60 px width is now the height: 60 / 10 = 6.00 in.
                Assert.Equal(6.00m, Box(frm, "ddCropHeight").Value);
            }
        }

        [Fact]
        public void TypedWidthResizesInProportionAtTheSameDpi()
        {
            using (FrmMain frm = Open(60, 40, 10, (x, y) => x < 30 ? Color.Red : Color.Blue))
            {
                // Half of 6 in wide, so the height follows at half of 4 in: 2.00 in.
                TypeWidth(frm, "3");
                Assert.True((bool)TestApp.Get(frm, "bResizing"));
                Assert.Equal(2.00m, Box(frm, "ddCropHeight").Value);
                TestApp.Call(frm, "ddCropWidth_Leave", Box(frm, "ddCropWidth"), EventArgs.Empty);
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);

                Bitmap b = Source(frm);
                Assert.Equal(new Size(30, 20), b.Size);
                Assert.Equal(10f, b.HorizontalResolution);
                // x = 5 and x = 25 lie well inside each half, away from the edge that scaling can
                // blend.
                Assert.Equal(Color.Red.ToArgb(), b.GetPixel(5, 10).ToArgb());
                Assert.Equal(Color.Blue.ToArgb(), b.GetPixel(25, 10).ToArgb());
                Assert.Equal(3.00m, Box(frm, "ddCropWidth").Value);
                Assert.Equal(2.00m, Box(frm, "ddCropHeight").Value);
                Assert.False((bool)TestApp.Get(frm, "bResizing"));

                // A filtered (1-bit) picture resizes too, at its own DPI.
                ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = 1;
                TestApp.Call(frm, "btnApplyFilter_Click", null, EventArgs.Empty);
                float fDpi = Source(frm).HorizontalResolution;
                Assert.Equal(PixelFormat.Format1bppIndexed, Source(frm).PixelFormat);
                TypeWidth(frm, "1.5");
                TestApp.Call(frm, "ddCropWidth_Leave", Box(frm, "ddCropWidth"), EventArgs.Empty);
                Assert.Empty(TestApp.Dialogs(() => TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty)));
                // 1.5 in wide and, in the 3 : 2 proportion, 1 in high, both at the picture's own
                // DPI. The cast truncates.
                Assert.Equal(new Size((int)(1.5 * fDpi), (int)fDpi), Source(frm).Size);
                Assert.Equal(fDpi, Source(frm).HorizontalResolution);
            }
        }

        [Fact]
        public void SizeOutOfRangeIsRefusedAndEscapeRestores()
        {
            using (FrmMain frm = Open(60, 40, 10, Gradient))
            {
                ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = 1;
                // The width box left (Tab), and left again as its message takes the focus: one message.
                TypeWidth(frm, "90");
                bool bLeftAgain = false;
                // The dialog callback calls Leave a second time while the message is open, the way
                // focus moving to it does.
                List<string> shown = TestApp.Dialogs(() => TestApp.Call(frm, "ddCropWidth_Leave", Box(frm, "ddCropWidth"), EventArgs.Empty), f =>
                {
                    if (!bLeftAgain)
                    {
                        bLeftAgain = true;
                        TestApp.Call(frm, "ddCropWidth_Leave", Box(frm, "ddCropWidth"), EventArgs.Empty);
                    }
                    TestApp.Press(DialogResult.OK)(f);
                });
                Assert.Contains((string)TestApp.Get(frm, "strValidWidthIN"), Assert.Single(shown));
                // The refused width puts back 6 × 4 in.
                Assert.Equal(6.00m, Box(frm, "ddCropWidth").Value);
                Assert.Equal(4.00m, Box(frm, "ddCropHeight").Value);

                // Height follows width while typing; Escape puts the size back and gives Apply back.
                TypeWidth(frm, "4.5");
                // 4.5 of 6 in is three quarters, so the height is 4 × 0.75 = 3.00 in.
                Assert.Equal(3.00m, Box(frm, "ddCropHeight").Value);
                Assert.False(((Control)TestApp.Get(frm, "btnApplyFilter")).Enabled);
                // Both key events are sent, as a real Escape press gives both.
                TestApp.Call(frm, "FrmMain_KeyDown", frm, new KeyEventArgs(Keys.Escape));
                TestApp.Call(frm, "ddCropWidth_KeyUp", Box(frm, "ddCropWidth"), new KeyEventArgs(Keys.Escape));
                Assert.Equal(6.00m, Box(frm, "ddCropWidth").Value);
                Assert.Equal(4.00m, Box(frm, "ddCropHeight").Value);
                Assert.Equal(new Size(60, 40), Source(frm).Size);
                Assert.True(((Control)TestApp.Get(frm, "btnApplyFilter")).Enabled);
            }
        }
    }
}
