using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class UpdateTests
    {
        // Opens File > Update and runs check in the dialog once it has asked the server (or
        // after 20 s); no message may show.
        static void InUpdateDialog(FrmMain frm, Action<ClientUpdateForm> check)
        {
            // The 20-second deadline is set before the menu click, so it also covers the time the
            // dialog takes to open; if initWorker is still busy when it passes, check runs on
            // whatever the controls hold at that moment.
            DateTime end = DateTime.Now.AddSeconds(20);
            // Assert.Single fails unless TestApp.Dialogs yields exactly one item, and the DoEvents
            // loop pumps messages so the worker's results can reach the controls on this thread.
            Assert.Single(TestApp.Dialogs(() => TestApp.Call(frm, "updateToolStripMenuItem_Click", frm, EventArgs.Empty), f =>
            {
                ClientUpdateForm dlg = (ClientUpdateForm)f;
                while (((BackgroundWorker)TestApp.Get(dlg, "initWorker")).IsBusy && DateTime.Now < end) Application.DoEvents();
                check(dlg);
            }));
        }

        /// <summary>
        /// Looks up the private field by name, so a missing field or one that is not a Control
        /// fails the test.
        /// </summary>
        static string Text(ClientUpdateForm dlg, string name)
        {
            return ((Control)TestApp.Get(dlg, name)).Text;
        }

        [Fact]
        public void UpdateListsTheServedInstallersAndDownloadsTheLatestInChunks()
        {
            FrmMain frm = TestApp.Start();
            string served = Path.Combine(Environment.GetEnvironmentVariable("ONETOUCH_ROOT"), "Updates");
            Directory.CreateDirectory(served);
            // Seed 1 makes the random content repeatable, and the final assertion compares the
            // saved file with it byte for byte.
            byte[] latest = new byte[150000];
            new Random(1).NextBytes(latest);
            File.WriteAllBytes(Path.Combine(served, "OneTouchPhoto_1.10.exe"), latest);
            File.WriteAllBytes(Path.Combine(served, "OneTouchPhoto_1.9.exe"), new byte[10]);
            File.WriteAllBytes(Path.Combine(served, "OneTouchPhoto_2.0_Beta.exe"), new byte[10]);
            string saved = Path.Combine(Path.GetTempPath(), "otp-" + Guid.NewGuid().ToString("N"), "OneTouchPhoto_1.10.exe");
            Directory.CreateDirectory(Path.GetDirectoryName(saved));
            InUpdateDialog(frm, dlg =>
            {
                ComboBox previous = (ComboBox)TestApp.Get(dlg, "cbPreviousVersion");
                // Sorting keeps the check independent of the dialog's listing order, and the beta
                // installer must not appear among previous versions.
                Assert.Equal(new[] { "OneTouchPhoto_1.10.exe", "OneTouchPhoto_1.9.exe" }, previous.Items.Cast<string>().OrderBy(x => x));
                Assert.Equal("OneTouchPhoto_1.10.exe", Text(dlg, "tbLatestVersion"));
                Assert.Equal("OneTouchPhoto_2.0_Beta.exe", Text(dlg, "tbBetaVersion"));
                FileInfo file = new FileInfo(saved);
                TestApp.Set(dlg, "selectedFile", file);
                TestApp.Call(dlg, "InitializeDownloadWorker");
                TestApp.Call(dlg, "DownLoadSelectedVersion", file);
                // The full length is expected as soon as DownLoadSelectedVersion returns.
                Assert.Equal("150000", Text(dlg, "lblByteCount"));

                // A retrieval that stopped after its first release (of three) lists that one.
                TestApp.Set(dlg, "nRelVersions", 3u);
                TestApp.Set(dlg, "nCurRelVersion", 2u);
                // The two null slots must be left out of the list, so exactly one item remains.
                dlg.InitControlData(new[] { "OneTouchPhoto_1.9.exe", null, null }, null);
                Assert.Equal("OneTouchPhoto_1.9.exe", previous.Items.Cast<string>().Single());
            });
            // Checked after the dialog has closed, against the bytes written into the served
            // folder.
            Assert.Equal(latest, File.ReadAllBytes(saved));
        }

        [Fact]
        public void UpdateSaysTheServerCannotBeReachedWhenItsFolderIsMissing()
        {
            FrmMain frm = TestApp.Start();
            InUpdateDialog(frm, dlg =>
            {
                // Expected texts come from frm.TText, so the test does not hard-code the wording.
                Assert.Equal(frm.TText.Get(5117), Text(dlg, "lblClientUpdate"));
                Assert.Equal(frm.TText.Get(5122), Text(dlg, "tbLatestVersion"));
            });
        }
    }
}
