/*
 * Builds a message dialog entirely in code, laid out top to bottom: a stretched header, then an
 * icon beside word-wrapped text, then an optional check box, then one or two image buttons aligned
 * to the right. The form's width and height are worked out from the measured text. Each button
 * carries a DialogResult, so clicking it closes a ShowDialog call with that result. DontShowAgain
 * is kept in step with the check box, so the caller reads it after ShowDialog returns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    /// <summary>
    /// The program's message box: strCaption in the red title bar (null: the program's name),
    /// strText beside an icon, Yes and No buttons when bYesNo (else OK), the error icon when
    /// bError, the warning icon when bWarning (else a question or information icon), and a
    /// "don't show again" box when bDontShow, read back through DontShowAgain.
    /// </summary>
    public class MsgBoxForm : Form
    {
        /// <summary>
        /// Set only by the check box's CheckedChanged handler, so it stays false when bDontShow is
        /// off.
        /// </summary>
        public bool DontShowAgain;

        public MsgBoxForm(string strCaption, string strText, bool bYesNo, bool bError, bool bWarning, bool bDontShow)
        {
            Text = strCaption ?? "1-Touch Laser Photo";
            FormBorderStyle = FormBorderStyle.FixedSingle;
            ControlBox = false;
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            BackColor = SystemColors.ControlDark;
            Font = new Font("Microsoft Sans Serif", 9F);

            Panel pnlHeader = new Panel();
            pnlHeader.BackgroundImage = Resource1.bg_redtop;
            pnlHeader.BackgroundImageLayout = ImageLayout.Stretch;
            pnlHeader.Dock = DockStyle.Top;
            pnlHeader.Height = 25;
            Label lblHeader = new Label();
            lblHeader.Text = Text;
            lblHeader.Dock = DockStyle.Fill;
            lblHeader.BackColor = Color.Transparent;
            lblHeader.ForeColor = SystemColors.ControlLightLight;
            lblHeader.Font = new Font("Microsoft Sans Serif", 11.25F, FontStyle.Bold);
            lblHeader.TextAlign = ContentAlignment.MiddleCenter;
            pnlHeader.Controls.Add(lblHeader);

            // Error takes precedence over warning, and warning over question; the question icon
            // appears only with Yes and No.
            Icon icon = bError ? SystemIcons.Error : bWarning ? SystemIcons.Warning : bYesNo ? SystemIcons.Question : SystemIcons.Information;
            PictureBox pbIcon = new PictureBox();
            pbIcon.Image = icon.ToBitmap();
            pbIcon.SizeMode = PictureBoxSizeMode.CenterImage;
            // Content starts at y = 41, which is 16 pixels below the 25-pixel header.
            pbIcon.Bounds = new Rectangle(16, 41, 32, 32);

            Label lblText = new Label();
            lblText.Text = strText;
            lblText.ForeColor = bError ? Color.DarkRed : SystemColors.ControlText;
            lblText.Location = new Point(60, 41);
            // The text wraps at 400 pixels wide, and 4 pixels are added to the measured size each
            // way as a margin.
            lblText.Size = TextRenderer.MeasureText(strText, Font, new Size(400, 0), TextFormatFlags.WordBreak) + new Size(4, 4);
            // The next row starts 12 pixels below whichever is lower, the text or the icon; e.g.
            // text ending at 59 against the icon's 73 gives y = 85.
            int y = Math.Max(lblText.Bottom, pbIcon.Bottom) + 12;
            // The width is the text's right edge plus 16, but never less than 300.
            int nWidth = Math.Max(lblText.Right + 16, 300);

            Controls.Add(pbIcon);
            Controls.Add(lblText);
            if (bDontShow)
            {
                CheckBox chkDontShow = new CheckBox();
                chkDontShow.Text = "Don't show this message again";
                chkDontShow.AutoSize = true;
                chkDontShow.Location = new Point(60, y);
                chkDontShow.CheckedChanged += delegate { DontShowAgain = chkDontShow.Checked; };
                Controls.Add(chkDontShow);
                y += 28;
            }
            string[] strButtons = bYesNo ? new string[] { "Yes", "No" } : new string[] { "OK" };
            DialogResult[] results = bYesNo ? new DialogResult[] { DialogResult.Yes, DialogResult.No } : new DialogResult[] { DialogResult.OK };
            // Buttons sit in 110-pixel slots counted back from the right edge: with width 300 and
            // Yes/No, x = 80, so the buttons start at 80 and 190, are 100 wide, and end 10 pixels
            // from the edge.
            int x = nWidth - strButtons.Length * 110;
            for (int i = 0; i < strButtons.Length; i++)
            {
                navButton btn = new navButton();
                btn.BackgroundImage = Resource1.med_rect_but_normal;
                btn.HoverImage = Resource1.med_rect_but_hover;
                btn.Image = Resource1.med_rect_but_press;
                btn.DisableImage = Resource1.med_rect_but_disable;
                btn.MMargin = 1;
                btn.MRadius = 13;
                btn.FHMargin = 8;
                btn.FVMargin = 4;
                btn.Font = new Font("Microsoft Sans Serif", 8F, FontStyle.Bold);
                btn.ForeColor = SystemColors.ControlLight;
                btn.Text = strButtons[i];
                btn.DialogResult = results[i];
                btn.Bounds = new Rectangle(x + i * 110, y, 100, 23);
                Controls.Add(btn);
                // The first button answers Enter.
                if (i == 0)
                {
                    AcceptButton = btn;
                }
                // CancelButton is reassigned on every pass, so the last button (No, or the lone
                // OK) answers Escape.
                CancelButton = btn;
            }
            Controls.Add(pnlHeader);
            // The height ends 35 pixels below the top of the button row: the 23-pixel buttons plus
            // a 12-pixel margin.
            ClientSize = new Size(nWidth, y + 35);
        }
    }
}
