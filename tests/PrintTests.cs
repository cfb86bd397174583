using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class PrintTests
    {
        // A data root whose Program Files holds the laser system's stand-ins (built into laser/).
        static string LaserRoot()
        {
            string root = TestApp.NewRoot(), from = Path.Combine(TestApp.ExeDir, "laser");
            foreach (string f in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                string to = Path.Combine(root, "Program Files", f.Substring(from.Length + 1));
                Directory.CreateDirectory(Path.GetDirectoryName(to));
                File.Copy(f, to);
            }
            return root;
        }

        // The picture as filtering leaves it: 1 bit, 500 dpi, 2 x 1 in, black on the left.
        static FrmMain WithPicture(FrmMain frm)
        {
            Bitmap b = new Bitmap(1000, 500, PixelFormat.Format1bppIndexed);
            b.SetResolution(500, 500);
            BitmapData d = b.LockBits(new Rectangle(0, 0, 1000, 500), ImageLockMode.WriteOnly, PixelFormat.Format1bppIndexed);
            for (int y = 0; y < 500; y++)
                Marshal.Copy(Enumerable.Repeat((byte)0xFF, 62).ToArray(), 0, d.Scan0 + y * d.Stride + 63, 62);
            b.UnlockBits(d);
            TestApp.Set(frm, "sourceImage", b);
            return frm;
        }

        // A 0.2 x 0.1 in photo filtered with the first material.
        static FrmMain Filtered(FrmMain frm)
        {
            Bitmap photo = new Bitmap(20, 10, PixelFormat.Format24bppRgb);
            photo.SetResolution(100, 100);
            TestApp.Set(frm, "sourceImage", photo);
            TestApp.Set(frm, "fResolution", 100f);
            TestApp.Call(frm, "DisplayImage", photo, null);
            ((TextBox)TestApp.Get(frm, "tbFileNameValue")).Text = "photo.jpg";
            ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).SelectedIndex = 1;
            Assert.Equal("", Messages(() => TestApp.Call(frm, "btnApplyFilter_Click", null, EventArgs.Empty)));
            Assert.True((bool)TestApp.Get(frm, "filterApplied"));
            return frm;
        }

        static bool PrintEnabled(FrmMain frm) { return ((Control)TestApp.Get(frm, "btnPrint")).Enabled; }

        // cups-pdf, the printer test.sh sets up, writes each job to ~/PDF.
        static string[] Pdfs()
        {
            string dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            return Directory.Exists(dir) ? Directory.GetFiles(dir, "*.pdf") : new string[0];
        }

        // The text of the first PDF that lands (complete) besides those there before; it is removed.
        static string NewPdf(string[] before)
        {
            for (int i = 0; i < 300; i++)
            {
                foreach (string f in Pdfs().Except(before))
                {
                    string text = File.ReadAllText(f, Encoding.GetEncoding(28591));
                    if (!text.TrimEnd().EndsWith("%%EOF")) continue;
                    File.Delete(f);
                    return text;
                }
                Thread.Sleep(100);
            }
            throw new TimeoutException("No PDF from the printer");
        }

        // Runs the action, answering the program's messages it shows; returns their texts.
        internal static string Messages(Action action)
        {
            return string.Join("\n", TestApp.Dialogs(action));
        }

        static int Ini(FrmMain frm, string key)
        {
            return (int)TestApp.Call(typeof(FrmMain), "GetPrivateProfileInt", "PRINTJOB", key, 0, TestApp.Get(frm, "strGUIPath"));
        }

        [Fact]
        public void PrintPutsTheFilteredPictureOnOnePdfPageItsSize()
        {
            FrmMain frm = WithPicture(TestApp.Start(LaserRoot()));
            string[] before = Pdfs();
            Assert.Equal("", Messages(() => TestApp.Call(frm, "btnPrint_Click", frm, EventArgs.Empty)));
            string pdf = NewPdf(before);
            Assert.Single(Regex.Matches(pdf, @"/Type\s*/Page\b"));
            // 2 x 1 in at 72 points an inch
            Assert.Equal("0 0 144 72", Regex.Match(pdf, @"/MediaBox\s*\[\s*([^\]]*?)\s*\]").Groups[1].Value);
            // with the picture: 1 bit, 1000 x 500
            Assert.Matches(@"/Subtype\s*/Image\s*(/ColorSpace\s*/DeviceGray\s*)?/Width 1000\s*/Height 500\s*/BitsPerComponent 1\b", pdf);
        }

        // Print-Select with the laser GUI answering answer; true when a page was printed.
        static bool PrintSelect(FrmMain frm, string answer)
        {
            Environment.SetEnvironmentVariable("ONETOUCH_GUI_ANSWER", answer);
            TestApp.Set(frm, "printDoc", null);
            TestApp.Call(frm, "printToolStripMenuItem_Click", frm, EventArgs.Empty);
            Assert.Equal(1, Ini(frm, "Req"));
            for (int i = 0; i < 200 && Ini(frm, "Ack") == 0; i++) Thread.Sleep(50);
            Assert.Equal("", Messages(() => TestApp.Call(frm, "focusTimer_Tick", frm, EventArgs.Empty)));
            Assert.Equal(0, Ini(frm, "Req") + Ini(frm, "Ack"));
            return TestApp.Get(frm, "printDoc") != null;
        }

        [Fact]
        public void PrintSelectPrintsOnOkOnlyWhatPrintCould()
        {
            FrmMain frm = TestApp.Start(LaserRoot());
            // No picture yet, then a photo not filtered: the GUI's OK is only cleared.
            Assert.False(PrintSelect(frm, "OK"));
            Assert.False(PrintSelect(WithPicture(frm), "OK"));
            Filtered(frm);
            Assert.False(PrintSelect(frm, "Cancel"));
            string[] before = Pdfs();
            Assert.True(PrintSelect(frm, "OK"));
            NewPdf(before);
        }

        [Fact]
        public void PrintFollowsTheControlProgramsVersion()
        {
            // None: printing stays off after filtering.
            Assert.False(PrintEnabled(Filtered(TestApp.Start())));
            // The stand-in (1.2.0.0): the start passes and filtering turns printing on.
            string root = LaserRoot(), exe = Path.Combine(root, "Program Files/PELVEBEX/PELVEBEXControl.exe");
            Assert.Equal(0x01020000u, FileVersion.GetFileVersion(exe));
            Assert.True(PrintEnabled(Filtered(TestApp.Start(root))));
            // Made 0.9.0.0, older than the program needs: the start warns, printing stays off.
            Action<string, string> version = (strFrom, strTo) =>
            {
                byte[] b = File.ReadAllBytes(exe), from = Encoding.Unicode.GetBytes(strFrom), to = Encoding.Unicode.GetBytes(strTo);
                for (int i = 0; i + from.Length <= b.Length; i++)
                {
                    if (b.Skip(i).Take(from.Length).SequenceEqual(from)) Array.Copy(to, 0, b, i, to.Length);
                }
                File.WriteAllBytes(exe, b);
            };
            version("1.2.0.0", "0.9.0.0");
            List<string> shown = new List<string>();
            FrmMain frm = TestApp.Start(root, shown);
            Assert.Contains("control panel version 1.0.0.0", shown.Single());
            Assert.False(PrintEnabled(Filtered(frm)));
            // Made 1.2 (two parts): the missing parts count 0.
            version("0.9.0.0", "1.2\0\0\0\0");
            Assert.Equal(0x01020000u, FileVersion.GetFileVersion(exe));
        }
    }
}
