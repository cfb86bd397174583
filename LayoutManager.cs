using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    /// <summary>
    /// Keeps the borderless main window's parts where the designer put them for 800 x 626 and
    /// follows a change of the window's size: the frame, picture and ruler grow, the toolbox and
    /// the window buttons keep to the right edge, the lines to their edges, the titles centred.
    /// </summary>
    public class LayoutManager
    {
        private FrmMain frm;
        private Size szDesign;
        private Dictionary<Control, Rectangle> rcDesign = new Dictionary<Control, Rectangle>();
        // Per part: x moves with the right edge, c with the middle, y with the bottom edge;
        // w and h grow with the width and height.
        private static readonly string[,] rules = {
            { "pnlFrmMain", "wh" }, { "MainPanel", "wh" }, { "pnlHeader", "w" }, { "pnlPhotoImport", "w" },
            { "lblPhotoImport", "c" }, { "ruler", "wh" }, { "pnlPbMain", "wh" }, { "BgPanel", "wh" },
            { "pbLineRight1", "xh" }, { "pnlToolbox", "x" }, { "pbLineLeft", "h" }, { "pbLineRight", "xh" },
            { "pbLineBottom", "yw" }, { "pnlLogo", "c" }, { "btnFrmMinimize", "x" }, { "btnFrmMaxRestore", "x" },
            { "btnFrmClose", "x" }, { "pbLineBottom2", "w" }, { "btnConfigSim", "c" }, { "btnExitSim", "c" } };

        public LayoutManager(FrmMain frm)
        {
            this.frm = frm;
            szDesign = frm.ClientSize;
            for (int i = 0; i < rules.GetLength(0); i++)
            {
                Control ctl = frm.Controls.Find(rules[i, 0], true)[0];
                rcDesign[ctl] = ctl.Bounds;
            }
        }

        public void alignItems()
        {
            int dx = frm.ClientSize.Width - szDesign.Width;
            int dy = frm.ClientSize.Height - szDesign.Height;
            frm.SuspendLayout();
            for (int i = 0; i < rules.GetLength(0); i++)
            {
                Control ctl = frm.Controls.Find(rules[i, 0], true)[0];
                Rectangle rc = rcDesign[ctl];
                string strRule = rules[i, 1];
                if (strRule.Contains("x")) rc.X += dx;
                if (strRule.Contains("c")) rc.X += dx / 2;
                if (strRule.Contains("y")) rc.Y += dy;
                if (strRule.Contains("w")) rc.Width += dx;
                if (strRule.Contains("h")) rc.Height += dy;
                ctl.Bounds = rc;
            }
            frm.ResumeLayout();
        }
    }
}
