using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace OneTouchPhoto.Tests
{
    /// <summary>
    /// These helpers raise hot keys and press dialog buttons as a user would.
    /// </summary>
    static class Dialogs
    {
        /// <summary>The hot key as the desktop sends it: WM_HOTKEY with the key in LParam's high word.</summary>
        public static void HotKey(FrmMain frm, Keys key, int nModifiers)
        {
            // The low word holds the modifiers, where 5 is Alt (1) with Shift (4). D0 gives (0x30
            // << 16) | 5 = 0x00300005.
            Message m = Message.Create(frm.Handle, 0x0312, IntPtr.Zero, (IntPtr)(((int)key << 16) | nModifiers));
            TestApp.Call(frm, "WndProc", m);
        }

        /// <summary>
        /// Only buttons one container down from the form are searched. Any other button throws with
        /// its text.
        /// </summary>
        public static void Click(Form f, string strButton)
        {
            foreach (Control c in f.Controls)
                foreach (Control b in c.Controls)
                    if (b is navButton && b.Text == strButton) { ((navButton)b).PerformClick(); return; }
            throw new InvalidOperationException(strButton);
        }
    }

    public class DialogTests
    {
        static FrmMain StartWithHotkeys(bool bCustom)
        {
            FrmMain frm = TestApp.Start();
            TestApp.Set(frm, "bEnableHotkeys", true);
            TestSettings ts = (TestSettings)TestApp.Get(frm, "ts");
            // The material list is rebuilt only when the custom flag changes, so it always matches
            // the flag.
            if (ts.bEnableCustom != bCustom)
            {
                ts.bEnableCustom = bCustom;
                TestApp.Call(frm, "InitFilterCombo");
            }
            return frm;
        }

        static ComboBox Materials(FrmMain frm)
        {
            return (ComboBox)TestApp.Get(frm, "comboBoxFilter");
        }

        [Fact]
        public void MaterialSettingsOkSavesTheMaterialAndTheNextFilterUsesThem()
        {
            FrmMain frm = StartWithHotkeys(false);
            Materials(frm).SelectedIndex = Materials(frm).Items.IndexOf("Acrylic");
            // Alt+Shift+0 opens the material settings for the selected material. The callback gets
            // each dialog as it shows.
            TestApp.Dialogs(() => Dialogs.HotKey(frm, Keys.D0, 5), f =>
            {
                ((NumericUpDown)TestApp.Get(f, "nudDPI")).Value = 400;
                ((NumericUpDown)TestApp.Get(f, "nudAmount")).Value = 77;
                ((CheckBox)TestApp.Get(f, "cbEnhance")).Checked = true;
                Dialogs.Click(f, "OK");
            });
            FilterSettings fs = new FilterSettings();
            fs.ReadSettings("Acrylic", (string)TestApp.Get(frm, "strDataPath"));
            Assert.Equal(new[] { 400, 77, 1 }, new[] { fs.nDPI, fs.nAmount, fs.bEnhance ? 1 : 0 });
            // The material stays selected and the filter takes its settings from the list.
            Assert.Equal("Acrylic", Materials(frm).Text);
            // The saved values reach the in-memory list as well as the file.
            FilterListItem item = ((List<FilterListItem>)TestApp.Get(frm, "filterList")).Find(x => x.strAbbrev == "Acrylic");
            Assert.Equal(400, item.fSettings.nDPI);
        }

        [Fact]
        public void ValuesOutsideTheRangesAreHeldToThem()
        {
            FrmMain frm = StartWithHotkeys(false);
            string strDataPath = (string)TestApp.Get(frm, "strDataPath");
            // Amount 1, radius 999, dpi 5000 and line-filter threshold 0 are all saved outside the
            // dialog's ranges.
            new FilterSettings(1, 999, 0, 5000, 0, 255, false, false).WriteSettings("Tile", strDataPath);
            Materials(frm).SelectedIndex = Materials(frm).Items.IndexOf("Tile");
            TestApp.Dialogs(() => Dialogs.HotKey(frm, Keys.D0, 5), f =>
            {
                // Text goes into the up-down's inner text box because setting Value outside
                // Minimum..Maximum throws.
                foreach (Control c in ((Control)TestApp.Get(f, "nudThreshold")).Controls)
                {
                    // typed into its box a key at a time
                    foreach (string strTyped in new[] { "5", "50", "500" }) if (c is TextBox) c.Text = strTyped;
                }
                Dialogs.Click(f, "OK");
            });
            FilterSettings read = new FilterSettings();
            read.ReadSettings("Tile", strDataPath);
            // The saved 1, 999, 5000 and 0 come back as 10, 200, 1000 and 1, and the 500 typed as
            // the threshold comes back as 128.
            Assert.Equal(new[] { 10, 200, 128, 1000, 1 }, new[] { read.nAmount, read.nRadius, read.nThreshold, read.nDPI, read.nThresholdCLF });
        }

        [Fact]
        public void AddCopiesTheMaterialAsACustomOneThatIsListed()
        {
            FrmMain frm = StartWithHotkeys(true);
            Materials(frm).SelectedIndex = Materials(frm).Items.IndexOf("Marble");
            List<string> texts = TestApp.Dialogs(() => Dialogs.HotKey(frm, Keys.D0, 5), f =>
            {
                // The callback also gets the message box that refuses the name, so only the filter
                // form is filled in.
                if (!(f is FilterForm)) return;
                ((NumericUpDown)TestApp.Get(f, "nudDPI")).Value = 250;
                Dialogs.Click(f, "Add");              // the name in use is refused
                Assert.True(f.Visible);
                ((TextBox)TestApp.Get(f, "tbName")).Text = "My Marble";
                Dialogs.Click(f, "Add");
            });
            // The refusal quotes the name already in use.
            Assert.Contains(texts, t => t.Contains("\"Marble\""));
            string[] strCustom;
            Assert.Equal(1, ((XMLParser)TestApp.Get(frm, "xp")).ReadCustomList(out strCustom));
            Assert.Equal("My Marble", strCustom[0]);
            // A custom material is listed with CUSTOMCHARSTR before its name and is left selected.
            Assert.Equal(FrmMain.CUSTOMCHARSTR + "My Marble", Materials(frm).Text);
            List<FilterListItem> filterList = (List<FilterListItem>)TestApp.Get(frm, "filterList");
            FilterListItem item = filterList[filterList.Count - 1];
            Assert.Equal(new[] { 250, 2 }, new[] { item.fSettings.nDPI, item.nSimType });
        }

        [Fact]
        public void TestSettingsRoundTripAndTurnCustomMaterialsOnAndOff()
        {
            FrmMain frm = StartWithHotkeys(false);
            Materials(frm).SelectedIndex = Materials(frm).Items.IndexOf("Acrylic");
            TestApp.Dialogs(() => Dialogs.HotKey(frm, Keys.D0, 5), f =>
            {
                ((TextBox)TestApp.Get(f, "tbName")).Text = "Mine";
                Dialogs.Click(f, "Add");
            });
            // With custom materials off, Add still saves, but the list does not show the entry.
            Assert.DoesNotContain(FrmMain.CUSTOMCHARSTR + "Mine", Materials(frm).Items.Cast<string>());
            // The order matches the dialog's check boxes and the fields compared below.
            bool[] bSet = { true, true, false, false, true, false, true, false, true };
            TestApp.Dialogs(() => Dialogs.HotKey(frm, Keys.D1, 5), f =>
            {
                CheckBox[] cb = (CheckBox[])TestApp.Get(f, "cb");
                for (int i = 0; i < cb.Length; i++) cb[i].Checked = bSet[i];
                Dialogs.Click(f, "OK");
            });
            TestSettings ts = new TestSettings();
            ts.ReadSettings((string)TestApp.Get(frm, "strIniPath"));
            Assert.Equal(bSet, new[] { ts.bEnableCustom, ts.bFileOpenAtStart, ts.bShowSaveWarning, ts.bAllowInvert,
                ts.bGrayscaleStep, ts.bBlurXStep, ts.bBlurYStep, ts.bCLFStep, ts.bUseMatrix });
            // The form's own settings take the change, not just the file.
            Assert.True(((TestSettings)TestApp.Get(frm, "ts")).bUseMatrix);
            Assert.Contains(FrmMain.CUSTOMCHARSTR + "Mine", Materials(frm).Items.Cast<string>());
            TestApp.Dialogs(() => Dialogs.HotKey(frm, Keys.D1, 5), f =>
            {
                ((CheckBox[])TestApp.Get(f, "cb"))[0].Checked = false;
                Dialogs.Click(f, "OK");
            });
            Assert.DoesNotContain(FrmMain.CUSTOMCHARSTR + "Mine", Materials(frm).Items.Cast<string>());
        }

        [Fact]
        public void HotKeysForTheDialogsDoNothingWhenNotEnabled()
        {
            FrmMain frm = TestApp.Start();
            TestApp.Set(frm, "bEnableHotkeys", false);
            // The empty callback would see any dialog. None is expected, because hot keys are off.
            List<string> texts = TestApp.Dialogs(() =>
            {
                Dialogs.HotKey(frm, Keys.D0, 5);
                Dialogs.HotKey(frm, Keys.D1, 5);
            }, f => { });
            Assert.Empty(texts);
        }
    }
}
