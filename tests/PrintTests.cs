using System;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class PrintTests
    {
        // A form with a filtered picture 2 x 1 in (20 x 10 pixels at 10 dpi).
        static FrmMain Filtered()
        {
            FrmMain frm = TestApp.Start();
            Bitmap bmp = new Bitmap(20, 10);
            bmp.SetResolution(10, 10);
            TestApp.Set(frm, "sourceImage", bmp);
            return frm;
        }

        // Runs the action, answering the program's messages it shows; returns their texts.
        internal static string Messages(Action action)
        {
            using (DialogAnswerer answerer = new DialogAnswerer())
            {
                action();
                return string.Join("\n", answerer.Shown);
            }
        }

        static int Ini(FrmMain frm, string key)
        {
            return (int)TestApp.Call(typeof(FrmMain), "GetPrivateProfileInt", "PRINTJOB", key, 0, TestApp.Get(frm, "strGUIPath"));
        }

        [Fact]
        public void PrintMakesOnePageThePicturesSizeAndSaysWhenNoPrinterAnswers()
        {
            FrmMain frm = Filtered();
            string shown = Messages(() => TestApp.Call(frm, "btnPrint_Click", frm, EventArgs.Empty));
            // Read as set: with no printer, Mono's PaperSize getter throws.
            PaperSize page = (PaperSize)TestApp.Get(((PrintDocument)TestApp.Get(frm, "printDoc")).DefaultPageSettings, "paperSize");
            Assert.Equal(200, page.Width);
            Assert.Equal(100, page.Height);
            Assert.Equal(PrinterSettings.InstalledPrinters.Count == 0, shown.Contains("No printers are installed"));
        }

        [Fact]
        public void PrintSelectPrintsOnlyWhenTheGuiAnswersOk()
        {
            FrmMain frm = Filtered();
            TestApp.Set(frm, "strLauncherPath", Path.GetFullPath(Path.Combine(TestApp.ExeDir, "../../../../stubs/laser/UILauncher.sh")));
            foreach (string answer in new[] { "Cancel", "OK" })
            {
                Environment.SetEnvironmentVariable("ONETOUCH_GUI_ANSWER", answer);
                TestApp.Call(frm, "printToolStripMenuItem_Click", frm, EventArgs.Empty);
                Assert.Equal(1, Ini(frm, "Req"));
                for (int i = 0; i < 200 && Ini(frm, "Ack") == 0; i++) Thread.Sleep(50);
                string shown = Messages(() => TestApp.Call(frm, "focusTimer_Tick", frm, EventArgs.Empty));
                Assert.Equal(answer == "OK", TestApp.Get(frm, "printDoc") != null);
                Assert.Equal(answer == "OK" && PrinterSettings.InstalledPrinters.Count == 0, shown.Length > 0);
                Assert.Equal(0, Ini(frm, "Req") + Ini(frm, "Ack"));
            }
        }
    }
}
