using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class StartTests
    {
        /// <summary>
        /// Backslashes become / so File can use the path on Linux.
        /// </summary>
        static string DataPath(FrmMain frm) { return ((string)TestApp.Get(frm, "strDataPath")).Replace('\\', '/'); }

        // Run until the form has closed itself (it ends its own start), at most a few seconds.
        static void ShowUntilClosed(Form frm)
        {
            frm.Show();
            // This waits at most 100 × 20 ms = 2 s. DoEvents lets the form's start run and close
            // it.
            for (int i = 0; i < 100 && !frm.IsDisposed && frm.Visible; i++)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
        }

        // The program's own start (FrmMain_Load) up to its end; returns the messages it showed.
        static List<string> RealStart(FrmMain frm)
        {
            // Program.refForm1 is set so the start code works on this form.
            TestApp.Set(typeof(FrmMain).Assembly.GetType("OneTouchPhoto.Program"), "refForm1", frm);
            return TestApp.Dialogs(() => ShowUntilClosed(frm));
        }

        [Fact]
        public void RealStartIsRefusedByTheLicenceCheck()
        {
            // Without the licence library beside the program the query fails: no licence either.
            bool bLibrary = File.Exists(Path.Combine(TestApp.ExeDir, "liblicencestub.so"));
            TestApp.NewRoot();
            FrmMain frm = new FrmMain();
            // Exactly one message, given as "caption|text".
            Assert.Equal(new[] { "Error|Licensing error" }, RealStart(frm));
            Assert.True(frm.IsDisposed || !frm.Visible);
            // The log tells the two cases apart: the library refused, or it could not be asked.
            Assert.Contains(bLibrary ? "refused" : "could not be asked", File.ReadAllText(DataPath(frm) + "/1-TouchPhoto.log"));
            // It let go of its instance mutex and kept no settings it never read.
            Assert.False(File.Exists(DataPath(frm) + "/1-TouchPhoto.ini"));
            object[] args = { null, "1-Touch Laser Photo" };
            // false means nobody held the mutex, so the refused start let it go. This call now
            // owns it and must release it.
            Assert.False((bool)TestApp.Call(new FrmMain(), "AnotherInstanceRunning", args));
            Mutex m = (Mutex)args[0];
            m.ReleaseMutex();
            m.Close();
            if (bLibrary)
            {
                // Mono keeps, for the whole process, what the first call bound: this test runs again
                // in a copy of the build without the library.
                string copy = TestApp.NewRoot();
                foreach (string f in Directory.GetFiles(TestApp.ExeDir))
                {
                    // Everything but the licence library is copied, so the copy's run takes the
                    // other branch and starts no further copy.
                    if (Path.GetFileName(f) != "liblicencestub.so") File.Copy(f, Path.Combine(copy, Path.GetFileName(f)));
                }
                // The same runner runs only this test from the copy, without shadow copying, so
                // the copy's own files are loaded.
                ProcessStartInfo psi = new ProcessStartInfo("mono", "\"" + Environment.GetCommandLineArgs()[0] + "\" \"" +
                    Path.Combine(copy, "Tests.dll") + "\" -noshadow -method " + typeof(StartTests).FullName + ".RealStartIsRefusedByTheLicenceCheck");
                psi.UseShellExecute = false;
                psi.RedirectStandardOutput = true;
                using (Process p = Process.Start(psi))
                {
                    string output = p.StandardOutput.ReadToEnd();
                    p.WaitForExit();
                    // The child's output is the failure text, so its results show in this test's
                    // report.
                    Assert.True(p.ExitCode == 0 && output.Contains("Total: 1, Errors: 0, Failed: 0"), output);
                }
            }
        }

        [Fact]
        public void SecondInstanceEndsAtOnce()
        {
            TestApp.NewRoot();
            object[] args = { null, "1-Touch Laser Photo" };
            // This call holds the mutex for the rest of the test, as a first instance would.
            Assert.False((bool)TestApp.Call(new FrmMain(), "AnotherInstanceRunning", args));
            Mutex first = (Mutex)args[0];
            try
            {
                FrmMain second = new FrmMain();
                // Ended before the licence check: no message at all.
                Assert.Empty(RealStart(second));
                Assert.True(second.IsDisposed || !second.Visible);
            }
            finally
            {
                // Released in finally so later tests can take the mutex.
                first.ReleaseMutex();
                first.Close();
            }
        }

        [Fact]
        public void MaterialBoxListsStandardMaterialsAndKeepsTheChoice()
        {
            FrmMain frm = TestApp.Start();
            ComboBox cb = (ComboBox)TestApp.Get(frm, "comboBoxFilter");
            Assert.Equal(new[] { "--- Select Material ---", "Acrylic", "Anodized Aluminum", "Coated Metal", "Marble",
                "Microsurfaced Plastic Dark on Light", "Microsurfaced Plastic Light on Dark", "Tile" },
                cb.Items.Cast<object>().Select(o => o.ToString()));

            // Index 3 is "Coated Metal".
            cb.SelectedIndex = 3;
            TestApp.Set(frm, "rulerMM", true);
            // Closing writes the settings, and a start from the same root reads them back.
            TestApp.Call(frm, "FrmMain_FormClosed", frm, new FormClosedEventArgs(CloseReason.UserClosing));
            string root = Environment.GetEnvironmentVariable("ONETOUCH_ROOT");

            FrmMain again = TestApp.Start(root);
            Assert.Equal("Coated Metal", ((ComboBox)TestApp.Get(again, "comboBoxFilter")).Text);
            Assert.Equal("Coated Metal", TestApp.Get(again, "strMaterial"));
            Assert.True((bool)TestApp.Get(again, "rulerMM"));

            // A material without a name id is listed by its own name.
            ((List<FilterListItem>)TestApp.Get(again, "filterList"))[1].nCatName = 0;
            TestApp.Call(again, "InitFilterCombo");
            // filterList[1] is box row 2, since row 0 is the select row.
            Assert.Equal("Anodized Aluminum", ((ComboBox)TestApp.Get(again, "comboBoxFilter")).Items[2]);
        }

        [Fact]
        public void LanguageBoxRelabelsAndKeepsTheLanguage()
        {
            FrmMain frm = TestApp.Start();
            string strLang = TestApp.ExeDir + "\\lang";
            frm.TText.Init((string)TestApp.Get(frm, "strDataPath"), strLang);
            TestApp.Call(frm, "InitLangCombo");
            ComboBox cbLanguage = (ComboBox)TestApp.Get(frm, "cbLanguage");
            Assert.Equal(new[] { "Deutsch", "English" }, cbLanguage.Items.Cast<object>().Select(o => o.ToString()));

            // Index 0 is "Deutsch".
            cbLanguage.SelectedIndex = 0;
            Assert.Equal("&Datei", ((ToolStripMenuItem)TestApp.Get(frm, "fileToolStripMenuItem")).Text);
            Assert.Equal("Schließen", ((Button)TestApp.Get(frm, "btnClose")).Text);
            // Absent in German: the first language's text; absent in both: the caller's fallback.
            Assert.Equal("Mirror", ((Button)TestApp.Get(frm, "btnMirror")).Text);
            Assert.Equal("Schritt 1 (Optional)", ((Label)TestApp.Get(frm, "lblStep1")).Text);
            Assert.Equal("--- Material wählen ---", ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).Items[0]);
            // German numbers use a comma as the decimal separator.
            Assert.Equal(",", frm.TText.nfInfo.NumberDecimalSeparator);

            // The next start comes back in German.
            TText next = new TText();
            next.Init((string)TestApp.Get(frm, "strDataPath"), strLang);
            Assert.Equal("Deutsch", next.LangName(next.GetLang()));
        }

        [Fact]
        public void DontShowAgainStopsTheSaveWarning()
        {
            FrmMain frm = TestApp.Start();
            Bitmap big = new Bitmap(10, 10);
            big.SetResolution(0.1f, 0.1f); // 100 x 100 in, over the 48 x 48 in limit
            TestApp.Set(frm, "sourceImage", big);
            TestSettings ts = (TestSettings)TestApp.Get(frm, "ts");
            // Answering No makes the check return false and clears bShowSaveWarning.
            Assert.Equal(new[] { "1-Touch Laser Photo|" + frm.TText.Get(5146) },
                TestApp.Dialogs(() => Assert.False((bool)TestApp.Call(frm, "CheckForSaveWarning")), TestApp.Press(DialogResult.No, true)));
            Assert.False(ts.bShowSaveWarning);
            // Once it is cleared no message is shown, the check returns true and bDontSaveImage is
            // set.
            Assert.Empty(TestApp.Dialogs(() => Assert.True((bool)TestApp.Call(frm, "CheckForSaveWarning"))));
            Assert.True((bool)TestApp.Get(frm, "bDontSaveImage"));
        }

        [Fact]
        public void WindowPartsFollowMaximizeAndRestore()
        {
            FrmMain frm = TestApp.Start();
            Control toolbox = (Control)TestApp.Get(frm, "pnlToolbox");
            Control picture = (Control)TestApp.Get(frm, "pnlPbMain");
            // The start fills the working area; Restore makes the window smaller, Maximize fills it again.
            Assert.Equal(Screen.PrimaryScreen.WorkingArea.Size, frm.Size);
            // Gaps are measured while maximized, and Restore must keep them.
            int nRightGap = frm.ClientSize.Width - toolbox.Right;
            int nPictureGap = frm.ClientSize.Height - picture.Height;
            TestApp.Call(frm, "btnFrmMaxRestore_Click", frm, EventArgs.Empty);
            Assert.True(frm.Width < Screen.PrimaryScreen.WorkingArea.Width);
            Assert.Equal(nRightGap, frm.ClientSize.Width - toolbox.Right);
            Assert.Equal(nPictureGap, frm.ClientSize.Height - picture.Height);
            // The picture panel ends 6 px left of the toolbox.
            Assert.Equal(toolbox.Left - 6, picture.Right);
            TestApp.Call(frm, "btnFrmMaxRestore_Click", frm, EventArgs.Empty);
            Assert.Equal(Screen.PrimaryScreen.WorkingArea, frm.Bounds);
            Assert.Equal(nRightGap, frm.ClientSize.Width - toolbox.Right);
        }
    }
}
