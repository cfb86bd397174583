using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class SaveTests
    {
        internal static string TempDir()
        {
            // Each call gets a new directory named by a GUID, so tests never share files.
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "otp-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        static Bitmap OneBit(int w, int h, float dpi)
        {
            Bitmap b = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
            b.SetResolution(dpi, dpi);
            BitmapData bd = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, b.PixelFormat);
            // Stride counts each row's padded bytes, so the buffer covers all h rows.
            byte[] bits = new byte[bd.Stride * h];
            for (int i = 0; i < bits.Length; i++) bits[i] = (byte)(i * 37 + 0x5A);
            Marshal.Copy(bits, 0, bd.Scan0, bits.Length);
            b.UnlockBits(bd);
            return b;
        }

        [Fact]
        public void BmpAndPngKeepSizeOneBitPixelsAndDpi()
        {
            FrmMain frm = TestApp.Start();
            // 13 px is not a multiple of 8, so the last byte of each row is only partly used.
            Bitmap src = OneBit(13, 5, 500);
            TestApp.Set(frm, "sourceImage", src);
            string dir = TempDir();
            foreach (ImageFormat fmt in new[] { ImageFormat.Bmp, ImageFormat.Png })
            {
                string file = Path.Combine(dir, "out." + fmt);
                TestApp.Call(frm, "SaveImage", file, fmt);
                byte[] bytes = File.ReadAllBytes(file);
                using (Bitmap back = new Bitmap(new MemoryStream(bytes)))
                {
                    Assert.Equal(PixelFormat.Format1bppIndexed, back.PixelFormat);
                    Assert.Equal(src.Size, back.Size);
                    for (int y = 0; y < 5; y++)
                        for (int x = 0; x < 13; x++)
                            Assert.Equal(src.GetPixel(x, y).ToArgb(), back.GetPixel(x, y).ToArgb());
                    // libgdiplus reads no BMP resolution: the header's pixels per metre are read here.
                    double dpi = fmt.Equals(ImageFormat.Bmp) ? BitConverter.ToInt32(bytes, 38) * 0.0254 : back.HorizontalResolution;
                    // 500 dpi is stored as about 19685 pixels per metre. 19685 × 0.0254 ≈ 499.999,
                    // which rounds to 500.
                    Assert.Equal(500, dpi, 0);
                }
            }
        }

        [Fact]
        public void JpegIsWrittenAtTheSetQualityAndDpi()
        {
            FrmMain frm = TestApp.Start();
            Bitmap photo = new Bitmap(32, 32, PixelFormat.Format24bppRgb);
            photo.SetResolution(300, 300);
            // Seeded noise gives the same pixels every run and a file size that depends clearly on
            // quality.
            Random rnd = new Random(1);
            for (int y = 0; y < 32; y++)
                for (int x = 0; x < 32; x++)
                    photo.SetPixel(x, y, Color.FromArgb(rnd.Next(256), rnd.Next(256), rnd.Next(256)));
            TestApp.Set(frm, "sourceImage", photo);
            string dir = TempDir();
            long[] sizes = new long[2];
            int[] qualities = { 10, 95 };
            for (int i = 0; i < 2; i++)
            {
                TestApp.Set(frm, "nJpegQuality", qualities[i]);
                string file = Path.Combine(dir, "q" + i + ".jpg");
                TestApp.Call(frm, "SaveImage", file, ImageFormat.Jpeg);
                sizes[i] = new FileInfo(file).Length;
                byte[] b = File.ReadAllBytes(file);
                // In the JFIF header, bytes 14 and 15 hold the horizontal density, high byte
                // first.
                Assert.Equal(300, b[14] << 8 | b[15]);
            }
            // The quality 10 file must be less than half the size of the quality 95 file.
            Assert.True(sizes[0] * 2 < sizes[1]);
        }

        [Fact]
        public void OverSizeSaveIsRefusedAndFailedWriteIsShown()
        {
            FrmMain frm = TestApp.Start();
            string dir = TempDir();
            TestApp.Set(frm, "sourceImage", OneBit(8, 8, 500));
            TestApp.Set(frm, "inputFileDirec", dir);
            // The refusal comes from bDontSaveImage, not the size, since 8 px at 500 dpi is far
            // under the limit.
            TestApp.Set(frm, "bDontSaveImage", true);
            // Any dialog is closed (a save dialog here would be a fault); the messages' texts are kept.
            List<string> shown = TestApp.Dialogs(() => TestApp.Call(frm, "btnSave_Click", null, EventArgs.Empty), f => { });
            // The directory "missing" is never created, so the write fails and its message names
            // the file.
            shown.AddRange(TestApp.Dialogs(() => TestApp.Call(frm, "SaveImage", Path.Combine(dir, "missing", "x.bmp"), ImageFormat.Bmp), f => { }));
            Assert.Equal(2, shown.Count);
            // 2304 sq in is the 48 × 48 in limit.
            Assert.Contains(frm.TText.GetFmtStr(5040, "2304 sq in. "), shown[0]);
            Assert.Contains("x.bmp", shown[1]);
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }
    }
}
