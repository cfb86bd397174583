using System;

namespace OneTouchPhoto
{
    public class LayoutManager
    {
        public LayoutManager(FrmMain frm) { }
        public void alignItems() { throw new NotImplementedException(); }
    }
}
