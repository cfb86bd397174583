using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        /// <summary>Saves material n's filter settings in its section of 1-TouchPhoto.ini.</summary>
        private void SaveFilterMatSettings(int n)
        {
            filterList[n].fSettings.WriteSettings(filterList[n].strAbbrev, strDataPath);
        }
    }
}
