/*
 * Shows a modal progress dialog that learns nothing from the job directly but polls the shared
 * PBCount counters every 100 ms on a timer. The timer starts when the form loads and stops on
 * either way out. PBCount.Prompting is shared between the Cancel handler and the tick, so a
 * finished job cannot close the dialog under an open abort prompt.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    /// <summary>
    /// The progress dialog ProgressThread shows during a long job: it follows PBCount's steps,
    /// closes itself (OK) when the job is complete, and answers Cancel, once the job's abort
    /// prompt (PBCount.AbortPrompt) is confirmed, with DialogResult.Cancel.
    /// </summary>
    public class FrmProgress : Form
    {
        private ProgressBar progressBar = new ProgressBar();
        private Button btnCancel = new Button();
        private Timer timer = new Timer();

        public FrmProgress(string strTitle)
        {
            Text = strTitle;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(300, 78);
            progressBar.SetBounds(12, 12, 276, 20);
            btnCancel.SetBounds(213, 44, 75, 23);
            btnCancel.Text = "Cancel";
            btnCancel.Click += new EventHandler(btnCancel_Click);
            Controls.Add(progressBar);
            Controls.Add(btnCancel);
            CancelButton = btnCancel;
            timer.Interval = 100;
            timer.Tick += new EventHandler(timer_Tick);
        }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            // Polling starts on load rather than in the constructor, so ticks run only once the
            // dialog is up.
            timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Both counters are read once, so the percentage and the completion test use the same
            // pair.
            int nTotal = PBCount.StepTotal;
            int nCount = PBCount.StepCount;
            // With no positive total the tick does nothing, which also avoids dividing by zero.
            if (nTotal <= 0)
            {
                return;
            }
            // The product is taken as a long so a large count cannot overflow before the division;
            // e.g. 3 of 8 steps gives 300 / 8 = 37, and the clamp keeps out-of-range counts within
            // 0 to 100.
            progressBar.Value = Math.Max(0, Math.Min(100, (int)(100L * nCount / nTotal)));
            // An abort prompt still open keeps the dialog until it is answered.
            if (nCount >= nTotal && !PBCount.Prompting)
            {
                timer.Stop();
                DialogResult = DialogResult.OK;
            }
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // With no abort prompt set, Cancel ends the dialog at once.
            if (!string.IsNullOrEmpty(PBCount.AbortPrompt))
            {
                PBCount.Prompting = true;
                MsgBoxForm frm = new MsgBoxForm(null, PBCount.AbortPrompt, true, false, false, false);
                DialogResult dr = frm.ShowDialog(this);
                frm.Dispose();
                PBCount.Prompting = false;
                // Only Yes cancels; No leaves the timer and the job running.
                if (dr != DialogResult.Yes)
                {
                    return;
                }
            }
            timer.Stop();
            DialogResult = DialogResult.Cancel;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The timer is a plain field, not held in a components container, so it is
                // disposed here.
                timer.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
