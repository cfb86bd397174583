using System;
using System.Windows.Forms;

namespace OneTouchPhoto
{
    public class FilterForm : Form
    {
        public FilterForm(ref FilterSettings fSet, ref string strName, bool bMatIsCustom, int nMat, string strDataPath) { throw new NotImplementedException(); }
    }

    public class TestForm : Form
    {
        public TestForm(ref TestSettings ts, string strDataPath) { throw new NotImplementedException(); }
    }
}
