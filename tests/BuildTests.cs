using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    public class BuildTests
    {
        [Fact]
        public void FormBuildsEveryControlWithItsPlaceholderArt()
        {
            TestApp.NewRoot();
            using (FrmMain frm = new FrmMain())
            {
                Assert.NotNull(frm.Icon);
                Assert.NotNull(((Panel)TestApp.Get(frm, "pnlLogo")).BackgroundImage);
                foreach (string name in new[] { "btnSave", "btnPrint", "btnApplyFilter", "btnCropSquare", "btnMirror", "btnFrmClose" })
                {
                    navButton btn = (navButton)TestApp.Get(frm, name);
                    Assert.NotNull(btn.BackgroundImage);
                    Assert.NotNull(btn.HoverImage);
                }
                Assert.Equal(8, ((ComboBox)TestApp.Get(frm, "comboBoxFilter")).Items.Count);
                Assert.EndsWith("1-TouchPhoto.ini", (string)TestApp.Get(frm, "strIniPath"));
            }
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
            Assert.Equal(new object[] { 120, 77, 3, 600, 128, 230, true, false },
                new object[] { back.nAmount, back.nRadius, back.nThreshold, back.nDPI, back.nThresholdCLF, back.nOutputLevel, back.bInvert, back.bEnhance });
        }
    }
}
