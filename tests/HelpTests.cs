using System;
using System.IO;
using System.Threading;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class HelpTests
    {
        [Fact]
        public void AboutShowsTheNameAndTheAssemblyVersion()
        {
            FrmMain frm = TestApp.Start();
            var texts = Dialogs.Run(() => TestApp.Call(frm, "aboutToolStripMenuItem_Click", frm, EventArgs.Empty), f => { });
            Assert.Contains("1-Touch Laser Photo", Assert.Single(texts));
            Assert.Contains(typeof(FrmMain).Assembly.GetName().Version.ToString(), texts[0]);
        }

        /// <summary>F1 with PATH holding only dir: the desktop's opener, if any, is there.</summary>
        static System.Collections.Generic.List<string> F1(string dir)
        {
            FrmMain frm = TestApp.Start();
            string strPath = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", dir);
            try
            {
                return Dialogs.Run(() => TestApp.Call(frm, "oneTouchPhotoHelpToolStripMenuItem_Click", frm, EventArgs.Empty), f => { });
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
            File.WriteAllText(Path.Combine(dir, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + dir + "/opened\"\n");
            System.Diagnostics.Process.Start("/bin/chmod", "+x \"" + dir + "/xdg-open\"").WaitForExit();
            Assert.Empty(F1(dir));
            string opened = Path.Combine(dir, "opened");
            for (int i = 0; i < 100 && !File.Exists(opened); i++) Thread.Sleep(20);
            Assert.Equal(Path.Combine(TestApp.ExeDir, "1-TouchPhoto.htm"), File.ReadAllText(opened).Trim());
            Assert.True(File.Exists(Path.Combine(TestApp.ExeDir, "1-TouchPhoto.htm")));
        }

        [Fact]
        public void HelpWithoutAViewerSaysSo()
        {
            string text = Assert.Single(F1(TestApp.NewRoot()));
            Assert.Contains("No program to show the help", text);
        }
    }
}
