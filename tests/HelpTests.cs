/*
 * Drives the About and Help menu handlers and collects the messages each one shows. For the Help
 * tests, F1 swaps the process's PATH for a single directory during the call and restores it in a
 * finally block, so the handler's search for a program to open the page sees only that directory.
 * One test puts an executable xdg-open script there that writes its first argument to a file; the
 * other gives an empty directory and expects one message.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class HelpTests
    {
        /// <summary>Calls the menu item's handler; returns the messages it showed.</summary>
        static List<string> Menu(FrmMain frm, string strHandler)
        {
            return TestApp.Dialogs(() => TestApp.Call(frm, strHandler, frm, EventArgs.Empty));
        }

        [Fact]
        public void AboutShowsTheNameAndTheAssemblyVersion()
        {
            // The About handler shows exactly one message.
            string text = Assert.Single(Menu(TestApp.Start(), "aboutToolStripMenuItem_Click"));
            Assert.Contains("1-Touch Laser Photo", text);
            Assert.Contains(typeof(FrmMain).Assembly.GetName().Version.ToString(), text);
        }

        /// <summary>F1 with PATH holding only dir: the desktop's opener, if any, is there.</summary>
        static List<string> F1(string dir)
        {
            FrmMain frm = TestApp.Start();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            // PATH is process-wide, so the finally block restores it even when the handler throws.
            Environment.SetEnvironmentVariable("PATH", dir);
            try
            {
                return Menu(frm, "oneTouchPhotoHelpToolStripMenuItem_Click");
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", strPath);
            }
        }

        [Fact]
        public void HelpHandsThePageToTheViewer()
        {
            string dir = TestApp.NewRoot();
            // The script records the path it is asked to open. The test waits for chmod to finish
            // so the file is executable before F1.
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + dir + "/opened\"\n");
            Process.Start("/bin/chmod", "+x \"" + dir + "/xdg-open\"").WaitForExit();
            Assert.Empty(F1(dir));
            string opened = Path.Combine(dir, "opened");
            // The opener runs as a separate process, so the test polls for at most 100 × 20 ms. If
            // the file never appears, ReadAllText throws.
            for (int i = 0; i < 100 && !File.Exists(opened); i++) Thread.Sleep(20);
            string strPage = File.ReadAllText(opened).Trim();
            Assert.Equal(Path.Combine(TestApp.ExeDir, "1-TouchPhoto.htm"), strPage);
        }

        [Fact]
        public void HelpWithoutAViewerSaysSo()
        {
            Assert.Contains("No program to show the help", Assert.Single(F1(TestApp.NewRoot())));
        }
    }
}
