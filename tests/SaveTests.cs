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
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "otp-" + Guid.NewGuid().ToString("N"))).FullName;
        }

        static Bitmap OneBit(int w, int h, float dpi)
        {
            Bitmap b = new Bitmap(w, h, PixelFormat.Format1bppIndexed);
            b.SetResolution(dpi, dpi);
            BitmapData bd = b.LockBits(new Rectangle(0, 0, w, h), ImageLockMode.WriteOnly, b.PixelFormat);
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
                Assert.Equal(300, b[14] << 8 | b[15]);
            }
            Assert.True(sizes[0] * 2 < sizes[1]);
        }

        [Fact]
        public void OverSizeSaveIsRefusedAndFailedWriteIsShown()
        {
            FrmMain frm = TestApp.Start();
            string dir = TempDir();
            TestApp.Set(frm, "sourceImage", OneBit(8, 8, 500));
            TestApp.Set(frm, "inputFileDirec", dir);
            TestApp.Set(frm, "bDontSaveImage", true);
            string text = "";
            List<Form> met = Modal.Run(() => TestApp.Call(frm, "btnSave_Click", null, EventArgs.Empty), f => text = Modal.AllText(f));
            Assert.Single(met);
            Assert.Contains(frm.TText.GetFmtStr(5040, "2304 sq in. "), text);

            string bad = Path.Combine(dir, "missing", "x.bmp");
            met = Modal.Run(() => TestApp.Call(frm, "SaveImage", bad, ImageFormat.Bmp));
            Assert.Single(met);
            Assert.Empty(Directory.GetFileSystemEntries(dir));
        }
    }

    /// <summary>
    /// Runs body while an Application.Idle handler meets each modal form opened on this thread:
    /// answer gets it first; one still unanswered is then cancelled, so no test waits on a dialog.
    /// The progress dialog (its own thread) closes itself and is left alone.
    /// </summary>
    internal static class Modal
    {
        public static List<Form> Run(Action body, Action<Form> answer = null)
        {
            List<Form> met = new List<Form>();
            Exception failed = null;
            EventHandler idle = (s, e) =>
            {
                foreach (Form f in Application.OpenForms.OfType<Form>().ToList())
                {
                    if (!f.Modal || f is FrmProgress || met.Contains(f)) continue;
                    met.Add(f);
                    try { answer?.Invoke(f); }
                    catch (Exception exc) { failed = failed ?? exc; }
                    if (!f.IsDisposed && f.DialogResult == DialogResult.None) f.DialogResult = DialogResult.Cancel;
                }
            };
            Application.Idle += idle;
            try { body(); }
            finally { Application.Idle -= idle; }
            if (failed != null) throw failed;
            return met;
        }

        public static string AllText(Control c)
        {
            return c.Text + "\n" + string.Join("\n", c.Controls.OfType<Control>().Select(AllText));
        }
    }
}
