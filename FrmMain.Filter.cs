using System;
using System.Drawing;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public partial class FrmMain
    {
        // The chosen material's section of 1-TouchPhoto.ini holds the values saved for it; keys it
        // lacks keep the values the material has.
        private void GetSavedMatSettings()
        {
            int nSelIndex = comboBoxFilter.SelectedIndex;
            if (nSelIndex > 0 && filterComboList.Count >= nSelIndex)
            {
                FilterListItem item = filterList[filterComboList[nSelIndex - 1]];
                item.fSettings.ReadSettings(item.strAbbrev, strDataPath);
                strMaterial = item.strAbbrev;
            }
        }

        // Apply may have disabled the button under the mouse: it then shows neither the pressed
        // nor the hover face.
        private void btnApplyFilter_MouseUp(object sender, MouseEventArgs e)
        {
            btnApplyFilter.Clicked = false;
            btnApplyFilter.MouseOver = btnApplyFilter.Enabled && btnApplyFilter.ClientRectangle.Contains(e.Location);
        }

        private void btnApplyFilter_MouseLeave(object sender, EventArgs e)
        {
            btnApplyFilter.Clicked = false;
            btnApplyFilter.MouseOver = false;
        }
    }
}
