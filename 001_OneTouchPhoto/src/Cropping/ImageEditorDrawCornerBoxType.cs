using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OneTouchPhoto.Cropping
{
    public class ImageEditorDrawCornerBoxType
    {
        public ImageEditorDrawCornerBoxType(Color lineColor, Color boxColor, int lineWidth, int boxSize, DashStyle lineStyle, FrmMain frmMain) { throw new NotImplementedException(); }
        public void DrawSelectionBox(Rectangle rect, Bitmap image) { throw new NotImplementedException(); }
        public void DrawDragSelectionBox(Rectangle rect, Bitmap image) { throw new NotImplementedException(); }
        public Cursor CursorCheck(Rectangle rect, Point pt, ref int nCornerBox) { throw new NotImplementedException(); }
    }
}
