using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        // The last print job: one page the picture's size, for the laser system's printer.
        private PrintDocument printDoc;

        // Prints the filtered picture at its physical size (pixels over DPI) on the default
        // printer, the laser system's; a missing printer is reported as the error it raises.
        private void btnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                printDoc = new PrintDocument();
                // hundredths of an inch
                printDoc.DefaultPageSettings.PaperSize = new PaperSize("Picture",
                    (int)Math.Round(100 * sourceImage.Width / sourceImage.HorizontalResolution),
                    (int)Math.Round(100 * sourceImage.Height / sourceImage.VerticalResolution));
                printDoc.DefaultPageSettings.Margins = new Margins(0, 0, 0, 0);
                printDoc.PrintPage += printDoc_PrintPage;
                printDoc.Print();
            }
            catch (Exception ex)
            {
                WriteLog("Print: " + ex.Message);
                MessageBoxError(TText.Get(5014) + ":\n" + ex.Message);
            }
        }

        private void printDoc_PrintPage(object sender, PrintPageEventArgs e)
        {
            e.Graphics.PageUnit = GraphicsUnit.Inch;
            e.Graphics.DrawImage(sourceImage, 0, 0, sourceImage.Width / sourceImage.HorizontalResolution,
                sourceImage.Height / sourceImage.VerticalResolution);
        }

        // Print-Select: the laser system's GUI lets the user choose the material settings first.
        // It is asked through UCPGUI.INI [PRINTJOB] Req and answers in Ack and OK_WAS_PRESSED,
        // which focusTimer_Tick follows.
        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                WritePrivateProfileString("PRINTJOB", "Ack", "0", strGUIPath);
                WritePrivateProfileString("PRINTJOB", "OK_WAS_PRESSED", "0", strGUIPath);
                WritePrivateProfileString("PRINTJOB", "Req", "1", strGUIPath);
                Process.Start(strLauncherPath != null ? strLauncherPath : strDLLPath);
            }
            catch (Exception ex)
            {
                WriteLog("Print-Select: " + ex.Message);
                MessageBoxError(TText.Get(5014) + ":\n" + ex.Message);
            }
        }

        private void focusTimer_Tick(object sender, EventArgs e)
        {
            if (GetPrivateProfileInt("PRINTJOB", "Req", 0, strGUIPath) != 0 &&
                GetPrivateProfileInt("PRINTJOB", "Ack", 0, strGUIPath) != 0)
            {
                bool bOK = GetPrivateProfileInt("PRINTJOB", "OK_WAS_PRESSED", 0, strGUIPath) != 0;
                // The request is cleared before printing: the timer goes on ticking while a
                // message is shown.
                WritePrivateProfileString("PRINTJOB", "Req", "0", strGUIPath);
                WritePrivateProfileString("PRINTJOB", "Ack", "0", strGUIPath);
                WritePrivateProfileString("PRINTJOB", "OK_WAS_PRESSED", "0", strGUIPath);
                // Only what the Print button could print now.
                if (bOK && btnPrint.Enabled)
                {
                    btnPrint_Click(sender, e);
                }
            }
        }
    }
}
