/*
 * Two settings dialogs built in code with a shared look: FilterForm edits one material's filter
 * values and TestForm edits test options. FilterForm's static helpers lay out the borderless frame
 * and stack controls down a grey panel, each call advancing a running y that is passed by ref;
 * TestForm reuses these helpers. Each form copies its control values into its settings object only
 * when OK or Add is clicked, then writes 1-TouchPhoto.ini and sets DialogResult for the caller.
 * Cancel and the close button write nothing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    /// <summary>
    /// Material settings (Alt+Shift+0): one material's filter values, each held to its
    /// FilterSettings range. OK saves them in the material's section of 1-TouchPhoto.ini; Add
    /// saves them as a new custom material under the name typed (DialogResult.Yes).
    /// </summary>
    public class FilterForm : Form
    {
        /// <summary>
        /// Starting values for the controls; GetValues overwrites its fields just before each
        /// write.
        /// </summary>
        private FilterSettings fs;
        /// <summary>
        /// Row of the material box matched by name in the constructor. It picks the section OK
        /// writes to and the simulation type Add copies.
        /// </summary>
        private int nRow;
        private string strDataPath;
        private Panel panel1;
        private TextBox tbName;
        private NumericUpDown nudAmount, nudRadius, nudThreshold, nudDPI, nudThresholdCLF, nudOutputLevel;
        private CheckBox cbInvert, cbEnhance;
        private navButton BtnOK, BtnAdd, BtnCancel;
        /// <summary>
        /// Running y of the last row laid out, starting at 0 and advanced by AddRow and AddCheck.
        /// </summary>
        private int nRowY;

        public FilterForm(ref FilterSettings fSet, ref string strName, bool bMatIsCustom, int nMat, string strDataPath)
        {
            fs = fSet;
            this.strDataPath = strDataPath;
            // The material box row showing the material gives its key (its section) and its
            // simulation type; row 0 when none is selected.
            for (nRow = Program.refForm1.comboFilterCnt() - 1; nRow > 0; nRow--)
            {
                // Leading CUSTOMCHAR marks are stripped, so a custom entry matches its plain name.
                // Searching downward means the highest matching row wins. If nothing matches, nRow
                // ends below 1: 0 normally, or -1 when the box is empty.
                if (Program.refForm1.comboFilterItem(nRow).TrimStart(FrmMain.CUSTOMCHAR) == strName)
                {
                    break;
                }
            }
            // 290 is the panel height; InitLook makes the form 56 pixels taller than that.
            panel1 = InitLook(this, "Material Settings", 290);
            int nMin, nMax;
            tbName = (TextBox)AddRow(panel1, ref nRowY, "Material", new TextBox());
            tbName.Text = strName;
            fs.AmountRange(out nMin, out nMax);
            nudAmount = AddNumber("Amount", fs.nAmount, nMin, nMax);
            fs.RadiusRange(out nMin, out nMax);
            nudRadius = AddNumber("Radius", fs.nRadius, nMin, nMax);
            fs.ThresholdRange(out nMin, out nMax);
            nudThreshold = AddNumber("Threshold", fs.nThreshold, nMin, nMax);
            fs.DPIRange(out nMin, out nMax);
            nudDPI = AddNumber("DPI", fs.nDPI, nMin, nMax);
            fs.ThresholdCLFRange(out nMin, out nMax);
            nudThresholdCLF = AddNumber("Line filter threshold", fs.nThresholdCLF, nMin, nMax);
            fs.OutputLevelRange(out nMin, out nMax);
            nudOutputLevel = AddNumber("Output level", fs.nOutputLevel, nMin, nMax);
            cbInvert = AddCheck(panel1, ref nRowY, "Invert", fs.bInvert);
            cbEnhance = AddCheck(panel1, ref nRowY, "Enhance", fs.bEnhance);
            BtnOK = AddButton(panel1, "OK", 0, BtnOK_Click);
            BtnAdd = AddButton(panel1, "Add", 1, BtnAdd_Click);
            BtnCancel = AddButton(panel1, "Cancel", 2, BtnCancel_Click);
            // Row 0 of the material box (nMat -1, no name) is no material: nothing to save or copy.
            BtnOK.Enabled = BtnAdd.Enabled = nRow > 0;
        }

        private NumericUpDown AddNumber(string strLabel, int nValue, int nMin, int nMax)
        {
            NumericUpDown nud = new NumericUpDown();
            nud.Minimum = nMin;
            nud.Maximum = nMax;
            // NumericUpDown throws on a Value outside Minimum..Maximum, so a stored value is
            // clamped first. A stored 300 with a range of 0-255 shows as 255 and is saved that way
            // on OK.
            nud.Value = Math.Max(nMin, Math.Min(nMax, nValue));
            // The label shows the allowed range; for example, nMin 1 and nMax 10 give "Radius
            // (1-10)".
            return (NumericUpDown)AddRow(panel1, ref nRowY, strLabel + " (" + nMin + "-" + nMax + ")", nud);
        }

        private void GetValues()
        {
            fs.nAmount = (int)nudAmount.Value;
            fs.nRadius = (int)nudRadius.Value;
            fs.nThreshold = (int)nudThreshold.Value;
            fs.nDPI = (int)nudDPI.Value;
            fs.nThresholdCLF = (int)nudThresholdCLF.Value;
            fs.nOutputLevel = (int)nudOutputLevel.Value;
            fs.bInvert = cbInvert.Checked;
            fs.bEnhance = cbEnhance.Checked;
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            GetValues();
            // Writes under the matched row's material name, not the text box, so text typed in the
            // name box does not affect OK.
            fs.WriteSettings(Program.refForm1.strMaterialName(nRow), strDataPath);
            DialogResult = DialogResult.OK;
            Close();
        }

        private void BtnAdd_Click(object sender, EventArgs e)
        {
            string strNew = tbName.Text.Trim();
            // An empty name, or one already in the filter or material list, is refused and the
            // dialog stays open. Trimming means "  Oak " is checked and saved as "Oak".
            if (strNew.Length == 0 || Program.refForm1.inFilterList(strNew) || Program.refForm1.inMaterialList(strNew))
            {
                Program.refForm1.MessageBoxError("\"" + strNew + "\": enter a material name not in use.");
                return;
            }
            // Listed in [CUSTOM] as XMLParser reads it, with the copied material's simulation type.
            string strIni = strDataPath + "\\1-TouchPhoto.ini";
            // Count goes up by one and the name is stored under Material plus the new count. With
            // Count at 2, it becomes 3 and the key is Material3.
            int nCount = FilterSettings.GetPrivateProfileInt("CUSTOM", "Count", 0, strIni) + 1;
            FilterSettings.WritePrivateProfileString("CUSTOM", "Count", nCount.ToString(), strIni);
            FilterSettings.WritePrivateProfileString("CUSTOM", "Material" + nCount, strNew, strIni);
            // The simulation type of the copied row goes into the new material's own section,
            // which WriteSettings then fills with the filter values.
            FilterSettings.WritePrivateProfileString(strNew, "SimType", Program.refForm1.nSimulationMode(nRow).ToString(), strIni);
            // Values are read only after the name checks pass, so a refused name leaves fs as it
            // was.
            GetValues();
            fs.WriteSettings(strNew, strDataPath);
            // Yes rather than OK tells the caller a new material was added instead of an existing
            // one being saved.
            DialogResult = DialogResult.Yes;
            Close();
        }

        private void BtnCancel_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.Cancel;
            Close();
        }

        /// <summary>
        /// The program's dialog look (as BackgroundForm): borderless on the main panel picture,
        /// a red title strip, a light grey panel of nHeight for the rows and a close button.
        /// </summary>
        internal static Panel InitLook(Form frm, string strTitle, int nHeight)
        {
            frm.FormBorderStyle = FormBorderStyle.None;
            frm.BackgroundImage = Resource1.bg_mainpanel1;
            // Width is fixed at 400. The height adds 56 to nHeight because the panel starts at y
            // 40 and 16 pixels remain below it.
            frm.ClientSize = new Size(400, nHeight + 56);
            frm.StartPosition = FormStartPosition.CenterScreen;
            frm.ShowInTaskbar = false;
            Label lblHeader = new Label();
            lblHeader.Text = Program.refForm1.TText.Get(5001, "1-Touch Laser Photo") + " - " + strTitle;
            lblHeader.BackgroundImage = Resource1.bg_redtop;
            lblHeader.BackgroundImageLayout = ImageLayout.Stretch;
            lblHeader.Bounds = new Rectangle(18, 10, 364, 30);
            lblHeader.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            lblHeader.ForeColor = SystemColors.ControlLightLight;
            lblHeader.TextAlign = ContentAlignment.MiddleCenter;
            navButton btnFrmClose = new navButton();
            btnFrmClose.BackgroundImage = Resource1.btn_close;
            btnFrmClose.HoverImage = Resource1.btn_close_over;
            btnFrmClose.Image = Resource1.btn_close_press;
            btnFrmClose.Bounds = new Rectangle(382, 2, 14, 14);
            btnFrmClose.TabStop = false;
            // Closes without setting DialogResult, which a modal ShowDialog caller receives as
            // Cancel.
            btnFrmClose.Click += delegate { frm.Close(); };
            Panel panel1 = new Panel();
            panel1.BackColor = Color.LightGray;
            panel1.Bounds = new Rectangle(18, 40, 364, nHeight);
            frm.Controls.AddRange(new Control[] { btnFrmClose, lblHeader, panel1 });
            return panel1;
        }

        internal static Control AddRow(Panel panel, ref int nY, string strLabel, Control ctrl)
        {
            // Rows are 28 pixels apart. The label sits 18 pixels and the control 20 pixels above
            // the new nY, so the first control starts at y 8.
            nY += 28;
            Label lbl = new Label();
            lbl.Text = strLabel;
            lbl.Bounds = new Rectangle(12, nY - 18, 190, 20);
            ctrl.Bounds = new Rectangle(210, nY - 20, 140, 20);
            panel.Controls.Add(lbl);
            panel.Controls.Add(ctrl);
            return ctrl;
        }

        internal static CheckBox AddCheck(Panel panel, ref int nY, string strLabel, bool bChecked)
        {
            // Check boxes step 24 pixels, closer than AddRow's 28. Both use the same nY, so the
            // two kinds can be mixed in one column.
            nY += 24;
            CheckBox cb = new CheckBox();
            cb.Text = strLabel;
            cb.Checked = bChecked;
            cb.Bounds = new Rectangle(12, nY - 18, 330, 20);
            panel.Controls.Add(cb);
            return cb;
        }

        /// <summary>A navButton in column nCol of the row at the bottom of the panel.</summary>
        internal static navButton AddButton(Panel panel, string strText, int nCol, EventHandler click)
        {
            navButton btn = new navButton();
            btn.BackgroundImage = Resource1.med_rect_but_normal;
            btn.DisableImage = Resource1.med_rect_but_disable;
            btn.HoverImage = Resource1.med_rect_but_hover;
            btn.Image = Resource1.med_rect_but_press;
            btn.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
            btn.ForeColor = SystemColors.ControlLight;
            btn.FHMargin = 8;
            btn.FVMargin = 4;
            btn.MMargin = 1;
            btn.MRadius = 13;
            btn.Text = strText;
            // Columns are 116 apart with 108-wide buttons, so column 2 spans x 244 to 352 inside
            // the 364-wide panel. Buttons sit 34 pixels above the panel's bottom. FilterForm's
            // rows end at y 246, above its buttons at 256, and TestForm's end at 218, above its
            // buttons at 236.
            btn.Bounds = new Rectangle(12 + nCol * 116, panel.Height - 34, 108, 23);
            btn.Click += click;
            panel.Controls.Add(btn);
            return btn;
        }
    }

    /// <summary>
    /// Test settings (Alt+Shift+1): the filter steps and options in TestSettings; OK writes them
    /// to 1-TouchPhoto.ini, where TestSettings.ReadSettings reads them.
    /// </summary>
    public class TestForm : Form
    {
        private TestSettings ts;
        private string strDataPath;
        /// <summary>
        /// Nine boxes, matching the label and value arrays in the constructor by index; BtnOK_Click
        /// reads them back by the same indexes.
        /// </summary>
        private CheckBox[] cb = new CheckBox[9];

        public TestForm(ref TestSettings ts, string strDataPath)
        {
            this.ts = ts;
            this.strDataPath = strDataPath;
            Panel panel1 = FilterForm.InitLook(this, "Test Settings", 270);
            int nY = 0;
            string[] strLabels = { "Custom materials", "Open a file at start", "Save warning", "Allow invert",
                "Grey scale step", "Blur X step", "Blur Y step", "Line filter step", "Use matrix" };
            bool[] bValues = { ts.bEnableCustom, ts.bFileOpenAtStart, ts.bShowSaveWarning, ts.bAllowInvert,
                ts.bGrayscaleStep, ts.bBlurXStep, ts.bBlurYStep, ts.bCLFStep, ts.bUseMatrix };
            for (int i = 0; i < cb.Length; i++)
            {
                cb[i] = FilterForm.AddCheck(panel1, ref nY, strLabels[i], bValues[i]);
            }
            // Column 1 is left empty, so OK and Cancel sit where FilterForm's OK and Cancel do.
            FilterForm.AddButton(panel1, "OK", 0, BtnOK_Click);
            // Cancel returns without touching ts or the file.
            FilterForm.AddButton(panel1, "Cancel", 2, delegate { DialogResult = DialogResult.Cancel; Close(); });
        }

        private void BtnOK_Click(object sender, EventArgs e)
        {
            ts.bEnableCustom = cb[0].Checked;
            ts.bFileOpenAtStart = cb[1].Checked;
            ts.bShowSaveWarning = cb[2].Checked;
            ts.bAllowInvert = cb[3].Checked;
            ts.bGrayscaleStep = cb[4].Checked;
            ts.bBlurXStep = cb[5].Checked;
            ts.bBlurYStep = cb[6].Checked;
            ts.bCLFStep = cb[7].Checked;
            ts.bUseMatrix = cb[8].Checked;
            // The file is written only after all nine fields are set from the boxes.
            ts.WriteSettings(strDataPath + "\\1-TouchPhoto.ini");
            DialogResult = DialogResult.OK;
            Close();
        }
    }
}
