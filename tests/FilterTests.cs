/*
 * Exercises the picture filters and the main form's Apply path on small synthetic pictures built
 * pixel by pixel. Photo builds 24-bit inputs from a grey-level function, Filtered runs
 * CorrectedLineFilter strip by strip into a 1-bit picture, and Black measures the share of black
 * pixels in a region, so results are checked as proportions rather than exact dot patterns. The
 * form tests reach private fields and handlers by name through TestApp; Loaded and Dpi pick a
 * material in the combo box, whose positions are one ahead of the filterComboList indexes.
 * BitmapFilter.ThresholdCLF and PBCount.StepAbort are static, so values set here are shared with
 * whatever runs later in the process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class FilterTests
    {
        // A 24-bit picture at 100 dpi, each pixel's grey level from f(x, y).
        static Bitmap Photo(int w, int h, Func<int, int, int> f)
        {
            // The 24-bit format keeps R, G and B equal to the grey level, and 100 dpi makes a
            // picture's size in inches its pixel count divided by 100.
            Bitmap b = new Bitmap(w, h, PixelFormat.Format24bppRgb);
            b.SetResolution(100, 100);
            for (int y = 0; y < h; y++)
                for (int x = 0; x < w; x++)
                    b.SetPixel(x, y, Color.FromArgb(f(x, y), f(x, y), f(x, y)));
            return b;
        }

        // The share of black pixels of a 1-bit picture within r.
        static double Black(Bitmap b, Rectangle r)
        {
            // Rows are packed 8 pixels to a byte with the leftmost pixel in the high bit and
            // padded to Stride. A clear bit is counted as black. For example, x = 10 reads byte 1
            // with mask 0x80 >> 2 = 0x20.
            BitmapData d = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), ImageLockMode.ReadOnly, PixelFormat.Format1bppIndexed);
            byte[] a = new byte[d.Stride * b.Height];
            // The whole buffer is copied before UnlockBits, so the bits are read from managed
            // memory afterwards.
            Marshal.Copy(d.Scan0, a, 0, a.Length);
            b.UnlockBits(d);
            int n = 0;
            for (int y = r.Top; y < r.Bottom; y++)
                for (int x = r.Left; x < r.Right; x++)
                    n += (a[y * d.Stride + x / 8] & (0x80 >> (x & 7))) == 0 ? 1 : 0;
            // An empty rectangle gives 0.0 / 0, which is NaN.
            return (double)n / (r.Width * r.Height);
        }

        // Filtered in strips of 50 columns, as FilterTheImage does in strips of 1000.
        static Bitmap Filtered(Bitmap gray, bool bInvert, bool bUseMatrix)
        {
            // A new 1-bit bitmap starts with every bit clear.
            Bitmap o = new Bitmap(gray.Width, gray.Height, PixelFormat.Format1bppIndexed);
            // The last strip is narrower when the width isn't a multiple of 50. A width of 30 or 1
            // is done in one strip.
            for (int x = 0; x < gray.Width; x += 50)
                Assert.True(BitmapFilter.CorrectedLineFilter(o, gray, new Rectangle(x, 0, Math.Min(50, gray.Width - x), gray.Height), bInvert, bUseMatrix));
            return o;
        }

        [Fact]
        public void GrayScaleScalesToTheOutputLevelAndInverts()
        {
            // The left pixel is white and the right one is black.
            Func<int, int, int> wb = (x, y) => x == 0 ? 255 : 0;
            Bitmap b = Photo(2, 1, wb);
            BitmapFilter.GrayScale(b, 200, 0);
            // White is scaled to the output level 200 and black stays 0. Reading R from one pixel
            // and B from the other checks more than one channel.
            Assert.Equal(new[] { 200, 0 }, new int[] { b.GetPixel(0, 0).R, b.GetPixel(1, 0).B });
            b = Photo(2, 1, wb);
            // A level of 200 - 255 = -55 gives the inverted range, with black becoming 200 and
            // white 0.
            BitmapFilter.GrayScaleInvert(b, 200 - 255, 0);
            Assert.Equal(new[] { 0, 200 }, new int[] { b.GetPixel(0, 0).G, b.GetPixel(1, 0).G });
            b = Photo(2, 1, wb);
            BitmapFilter.GrayScaleInvert(b, 255, 0);
            Assert.Equal(new[] { 0, 255 }, new int[] { b.GetPixel(0, 0).G, b.GetPixel(1, 0).G });
            // An indexed picture turns grey through its palette.
            Bitmap i = new Bitmap(1, 1, PixelFormat.Format1bppIndexed);
            // The single pixel starts at palette index 0, which is black. It reads back white, so
            // the palette colours are what changed.
            BitmapFilter.GrayScaleInvert(i, 255, 0);
            Assert.Equal(Color.FromArgb(255, 255, 255).ToArgb(), i.GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void AdjustResolutionKeepsInchesAndGrey()
        {
            float fRes;
            // 40 x 30 pixels at 100 dpi is 0.4 x 0.3 in, which at 250 dpi is 100 x 75 pixels.
            Bitmap b = BitmapFilter.AdjustResolution(Photo(40, 30, (x, y) => 90), 250, PixelFormat.Format8bppIndexed, out fRes);
            Assert.Equal(new object[] { 100, 75, 250f, 250f, PixelFormat.Format8bppIndexed },
                new object[] { b.Width, b.Height, fRes, b.HorizontalResolution, b.PixelFormat });
            // The last corner pixel of a uniform picture keeps its grey, so resampling doesn't
            // darken the edges.
            Assert.Equal(90, b.GetPixel(99, 74).R);
            // The palette index equals the grey level: entry 90 is grey 90.
            Assert.Equal(Color.FromArgb(90, 90, 90).ToArgb(), b.Palette.Entries[90].ToArgb());
        }

        [Fact]
        public void CorrectedLineFilterKeepsTheGreyAsBlackShare()
        {
            Bitmap gray = BitmapFilter.CopyAsGrayscale(Photo(200, 50, (x, y) => 64), 100);
            BitmapFilter.ThresholdCLF = 119;
            // At grey 64 the expected black share is 1 - 64/255 ≈ 0.749. The bounds hold for both
            // values of bUseMatrix.
            Assert.InRange(Black(Filtered(gray, false, false), new Rectangle(0, 0, 200, 50)), 0.73, 0.77);
            Assert.InRange(Black(Filtered(gray, false, true), new Rectangle(0, 0, 200, 50)), 0.73, 0.77);
        }

        [Fact]
        public void CorrectedLineFilterThresholdAndInvert()
        {
            Bitmap gray = BitmapFilter.CopyAsGrayscale(Photo(1, 1, (x, y) => 120), 100);
            BitmapFilter.ThresholdCLF = 119;
            // A lone pixel has no neighbours to pass error to, so only the threshold decides. Grey
            // 120 over 119 is white, and under 121 it is black.
            Assert.Equal(0, Black(Filtered(gray, false, false), new Rectangle(0, 0, 1, 1)));
            BitmapFilter.ThresholdCLF = 121;
            Assert.Equal(1, Black(Filtered(gray, false, false), new Rectangle(0, 0, 1, 1)));
            // An inverted grey, filtered inverted, is the exact negative of the plain result.
            Bitmap plain = Photo(30, 20, (x, y) => (x * 37 + y * 11) % 256), inv = (Bitmap)plain.Clone();
            BitmapFilter.GrayScale(plain, 255, 0);
            BitmapFilter.GrayScaleInvert(inv, 255, 0);
            // The inverted grey is filtered with bInvert set. Every output pixel must differ from
            // the plain one, because a 1-bit pixel reads back R = 0 or 255.
            Bitmap p = Filtered(plain, false, true), n = Filtered(inv, true, true);
            for (int y = 0; y < 20; y++)
                for (int x = 0; x < 30; x++)
                    Assert.NotEqual(p.GetPixel(x, y).R, n.GetPixel(x, y).R);
        }

        [Fact]
        public void BlurAndUnsharpMaskOnAStepEdge()
        {
            // A step from 50 to 200 at x = 10. Both rows are equal, so the vertical pass, split at
            // the edge, leaves the values unchanged.
            Bitmap b = BitmapFilter.CopyAsGrayscale(Photo(20, 2, (x, y) => x < 10 ? 50 : 200), 100);
            // The unblurred copy is what ApplyMask sharpens against.
            Bitmap orig = (Bitmap)b.Clone();
            Rectangle r = new Rectangle(0, 0, 20, 2);
            Blur blur = new Blur(20, true);
            // In strips, as FilterTheImage blurs.
            Assert.True(blur.ApplyX(b, new Rectangle(0, 0, 20, 1)) && blur.ApplyX(b, new Rectangle(0, 1, 20, 1)));
            Assert.True(blur.ApplyY(b, new Rectangle(0, 0, 10, 2)) && blur.ApplyY(b, new Rectangle(10, 0, 10, 2)));
            for (int y = 0; y < 2; y++)
                Assert.Equal(new[] { 50, 80, 110, 140, 170, 200 }, new[] { 7, 8, 9, 10, 11, 12 }.Select(x => (int)b.GetPixel(x, y).R));
            UnsharpMask um = new UnsharpMask { Amount = 50, Threshold = 0 };
            Assert.True(um.ApplyMask(b, orig, r));
            // The result is orig + (orig - blurred) × Amount / 100. At x = 9 that is 50 + (50 -
            // 110) / 2 = 20, and at x = 10 it is 200 + (200 - 140) / 2 = 230. Flat parts stay the
            // same.
            Assert.Equal(new[] { 50, 20, 230, 200 }, new[] { 7, 9, 10, 12 }.Select(x => (int)b.GetPixel(x, 0).R));
            // Below the threshold the original stays.
            um.Threshold = 200;
            Assert.True(um.ApplyMask(b, orig, r));
            Assert.Equal(50, b.GetPixel(9, 0).R);
            // With the static abort flag set, each step returns false. The finally block clears
            // the flag so later filtering isn't cut short.
            PBCount.StepAbort = true;
            try
            {
                Assert.False(blur.ApplyX(b, r));
                Assert.False(um.ApplyMask(b, orig, r));
            }
            finally
            {
                PBCount.StepAbort = false;
            }
        }

        [Fact]
        public void CropMaskAndBorderClearToWhite()
        {
            // Kept where the mask is dark: columns 2..5, rows 1..3.
            Bitmap mask = BitmapFilter.CopyAsGrayscale(Photo(10, 10, (x, y) => x >= 2 && x < 6 && y >= 1 && y < 4 ? 0 : 255), 100);
            Rectangle r = Rectangle.Empty;
            BitmapFilter.GetCropBorder(ref mask, ref r);
            // The border is the bounding box of the dark mask pixels.
            Assert.Equal(new Rectangle(2, 1, 4, 3), r);
            // All black at the start. The 10 × 10 mask scales by 2, so the kept part is (4, 2, 8,
            // 6): 48 of 400 pixels. Everything else is cleared to white.
            Bitmap b = new Bitmap(20, 20, PixelFormat.Format1bppIndexed);
            BitmapFilter.CropFilteredImage(ref b, mask, false);
            Assert.Equal(48.0 / 400, Black(b, new Rectangle(0, 0, 20, 20)));
            Assert.Equal(1, Black(b, new Rectangle(4, 2, 8, 6)));
            Bitmap g = Photo(4, 4, (x, y) => 0);
            // Clearing outside (1, 1, 2, 2) turns row 1's columns 0 and 3 white and leaves 1..2
            // black.
            BitmapFilter.ClearImageBorder(ref g, new Rectangle(1, 1, 2, 2));
            Assert.Equal(new[] { 255, 0, 0, 255 }, new[] { 0, 1, 2, 3 }.Select(x => (int)g.GetPixel(x, 1).R));
        }

        [Fact]
        public void ChoosingAMaterialReadsItsSavedSettings()
        {
            FrmMain frm = TestApp.Start();
            // filterComboList[0] is the material that combo position 1 selects.
            FilterListItem item = ((List<FilterListItem>)TestApp.Get(frm, "filterList"))[((List<int>)TestApp.Get(frm, "filterComboList"))[0]];
            FilterSettings saved = new FilterSettings();
            saved.Copy(item.fSettings);
            saved.nDPI = 250;
            // The changed copy goes only to the settings file. Selecting the material must read
            // nDPI = 250 from it into item.fSettings.
            saved.WriteSettings(item.strAbbrev, (string)TestApp.Get(frm, "strDataPath"));
            ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = 1;
            Assert.Equal(250, item.fSettings.nDPI);
        }

        [Fact]
        public void FilterSettingsWrittenReadBackAndAnAbsentKeyKeepsItsValue()
        {
            string dir = TestApp.NewRoot();
            FilterSettings fs = new FilterSettings(120, 40, 3, 600, 128, 230, true, false);
            fs.WriteSettings("Marble", dir);
            File.WriteAllText(Path.Combine(dir, "1-TouchPhoto.ini"),
                File.ReadAllText(Path.Combine(dir, "1-TouchPhoto.ini")).Replace("Radius=40\n", ""));
            FilterSettings back = new FilterSettings();
            back.nRadius = 77;
            back.ReadSettings("Marble", dir);
            // The absent key leaves the preset 77, and every other value round-trips.
            Assert.Equal(new object[] { 120, 77, 3, 600, 128, 230, true, false },
                new object[] { back.nAmount, back.nRadius, back.nThreshold, back.nDPI, back.nThresholdCLF, back.nOutputLevel, back.bInvert, back.bEnhance });
        }

        // Picks the first material (in the material box) that inverts or does not.
        static FrmMain Loaded(Bitmap photo, bool bInverting)
        {
            // The .jpg name lets the tests see the extension that Apply gives the result.
            FrmMain frm = TestApp.Start();
            TestApp.Set(frm, "sourceImage", photo);
            TestApp.Set(frm, "fResolution", 100f);
            TestApp.Call(frm, "DisplayImage", photo, null);
            ((TextBox)TestApp.Get(frm, "tbFileNameValue")).Text = "photo.jpg";
            List<FilterListItem> fl = (List<FilterListItem>)TestApp.Get(frm, "filterList");
            List<int> combo = (List<int>)TestApp.Get(frm, "filterComboList");
            // When no material matches, FindIndex gives -1 and combo position 0 is selected.
            int k = combo.FindIndex(n => fl[n].fSettings.bInvert == bInverting);
            ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = k + 1;
            return frm;
        }

        static int Dpi(FrmMain frm)
        {
            List<FilterListItem> fl = (List<FilterListItem>)TestApp.Get(frm, "filterList");
            List<int> combo = (List<int>)TestApp.Get(frm, "filterComboList");
            // Subtracting 1 maps the combo position back to a filterComboList index.
            return fl[combo[((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex - 1]].fSettings.nDPI;
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void ApplyTurnsThePhotoIntoOneBitAtTheMaterialDpi(bool bInverting)
        {
            // 1 x 0.75 in, dark on the left, light on the right.
            FrmMain frm = Loaded(Photo(100, 75, (x, y) => x * 255 / 99), bInverting);
            // Grey goes from 0 at x = 0 to 255 at x = 99. The output is nDpi wide and round(0.75 ×
            // nDpi) high; for example, 500 dpi gives 500 × 375.
            int nDpi = Dpi(frm);
            TestApp.Call(frm, "btnApplyFilter_Click", null, EventArgs.Empty);
            Bitmap b = (Bitmap)TestApp.Get(frm, "sourceImage");
            Assert.Equal(new object[] { PixelFormat.Format1bppIndexed, nDpi, (int)Math.Round(0.75 * nDpi), (float)nDpi, true, "photo.bmp" },
                new object[] { b.PixelFormat, b.Width, b.Height, b.HorizontalResolution, TestApp.Get(frm, "filterApplied"),
                    ((TextBox)TestApp.Get(frm, "tbFileNameValue")).Text });
            double dLeft = Black(b, new Rectangle(0, 0, b.Width / 5, b.Height));
            double dRight = Black(b, new Rectangle(b.Width * 4 / 5, 0, b.Width / 5, b.Height));
            // The left fifth is mostly black and the right fifth mostly white, or the other way
            // round for an inverting material.
            Assert.True(bInverting ? (dLeft < 0.2 && dRight > 0.8) : (dLeft > 0.8 && dRight < 0.2), dLeft + " " + dRight);
            // Apply again only says the filter was applied.
            Assert.Single(TestApp.Dialogs(() => TestApp.Call(frm, "btnApplyFilter_Click", null, EventArgs.Empty)));
            // A second Apply leaves the same picture object in place.
            Assert.Same(b, TestApp.Get(frm, "sourceImage"));
        }

        [Fact]
        public void ApplyWithoutTheLineFilterStepGivesTheGreyPictureAtTheMaterialDpi()
        {
            FrmMain frm = Loaded(Photo(100, 75, (x, y) => x * 255 / 99), false);
            ((TestSettings)TestApp.Get(frm, "ts")).bCLFStep = false;
            int nDpi = Dpi(frm);
            // Without the line-filter step, no message is shown, the picture stays 8-bit grey and
            // filterApplied stays false.
            Assert.Empty(TestApp.Dialogs(() => TestApp.Call(frm, "btnApplyFilter_Click", null, EventArgs.Empty)));
            Bitmap b = (Bitmap)TestApp.Get(frm, "sourceImage");
            Assert.Equal(new object[] { PixelFormat.Format8bppIndexed, nDpi, (float)nDpi, false },
                new object[] { b.PixelFormat, b.Width, b.HorizontalResolution, TestApp.Get(frm, "filterApplied") });
            Assert.True(b.GetPixel(2, 10).R < 40 && b.GetPixel(nDpi - 3, 10).R > 200);
        }

        [Fact]
        public void ApplyWithACircleCropClearsOutside()
        {
            FrmMain frm = Loaded(Photo(60, 60, (x, y) => 0), false);
            // A dark disc of radius 30 centred in the picture marks what to keep.
            Bitmap mask = Photo(60, 60, (x, y) => (x - 30) * (x - 30) + (y - 30) * (y - 30) < 900 ? 0 : 255);
            TestApp.Set(frm, "cropImageMask", mask);
            frm.cropCircle = true;
            TestApp.Call(frm, "btnApplyFilter_Click", null, EventArgs.Empty);
            Bitmap b = (Bitmap)TestApp.Get(frm, "sourceImage");
            int n = b.Width;
            // The corner square of side n/8 lies outside the circle: its inner corner is about
            // 0.53n from the centre, against a radius of 0.5n.
            Assert.Equal(0, Black(b, new Rectangle(0, 0, n / 8, n / 8)));
            Assert.Equal(1, Black(b, new Rectangle(n * 3 / 8, n * 3 / 8, n / 4, n / 4)));
            Assert.EndsWith(".png", ((TextBox)TestApp.Get(frm, "tbFileNameValue")).Text);
        }
    }
}
