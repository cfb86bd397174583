/*
 * Draws the crop frame and its handles onto a preview bitmap and tests where the mouse is relative
 * to that frame. The constructor fixes the colours, line width, handle size and dash style, and
 * keeps the main form so the drawing can read its circle and ellipse flags and its undimmed
 * CropPicture. DrawDragSelectionBox paints the frame shape and DrawSelectionBox adds the handle
 * boxes; both draw straight into the bitmap they are given. CursorCheck returns a cursor for a
 * point and reports the ImageEditorCroppingCornerBoxType value under it as an int.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace OneTouchPhoto.Cropping
{
    /// <summary>
    /// Draws the crop frame on the dimmed preview and finds the corner box or edge under the
    /// mouse. Circle and ellipse crops get a round frame inside the same rectangle.
    /// </summary>
    public class ImageEditorDrawCornerBoxType
    {
        private Color lineColor;
        private Color boxColor;
        private int lineWidth;
        /// <summary>
        /// Side of each handle square, and also the distance within which CursorCheck counts a
        /// point as on an edge.
        /// </summary>
        private int boxSize;
        private DashStyle lineStyle;
        private FrmMain frmMain;

        public ImageEditorDrawCornerBoxType(Color lineColor, Color boxColor, int lineWidth, int boxSize, DashStyle lineStyle, FrmMain frmMain)
        {
            this.lineColor = lineColor;
            this.boxColor = boxColor;
            this.lineWidth = lineWidth;
            this.boxSize = boxSize;
            this.lineStyle = lineStyle;
            this.frmMain = frmMain;
        }

        // The boxes at the four corners and the middle of each edge.
        public void DrawSelectionBox(Rectangle rect, Bitmap image)
        {
            Graphics g = Graphics.FromImage(image);
            Brush brush = new SolidBrush(boxColor);
            Pen pen = new Pen(Color.Black, lineWidth);
            // Right - 1 and Bottom - 1 are the last pixels inside the rectangle, so the boxes
            // centre on the frame's own edge pixels.
            int[] xs = { rect.Left, rect.Left + rect.Width / 2, rect.Right - 1 };
            int[] ys = { rect.Top, rect.Top + rect.Height / 2, rect.Bottom - 1 };
            foreach (int x in xs)
            {
                foreach (int y in ys)
                {
                    // Skips only the centre point, which leaves eight boxes: the four corners and
                    // the four edge midpoints.
                    if (x != xs[1] || y != ys[1])
                    {
                        Rectangle box = new Rectangle(x - boxSize / 2, y - boxSize / 2, boxSize, boxSize);
                        g.FillRectangle(brush, box);
                        g.DrawRectangle(pen, box);
                    }
                }
            }
            pen.Dispose();
            brush.Dispose();
            g.Dispose();
        }

        // The picture inside the frame is drawn again undimmed, so only the outside stays
        // shaded; then the dashed frame line.
        public void DrawDragSelectionBox(Rectangle rect, Bitmap image)
        {
            Graphics g = Graphics.FromImage(image);
            GraphicsPath path = new GraphicsPath();
            // One pixel narrower and shorter, so the outline falls on rect's last column and row
            // rather than just past them.
            Rectangle line = new Rectangle(rect.X, rect.Y, rect.Width - 1, rect.Height - 1);
            if (frmMain.cropCircle || frmMain.cropEllipse)
            {
                path.AddEllipse(line);
            }
            else
            {
                path.AddRectangle(line);
            }
            if (frmMain.CropPicture != null)
            {
                // Clipping to the ellipse path means a round crop shows undimmed only inside the
                // round frame. Source and destination are the same rect, so CropPicture must line
                // up pixel for pixel with image.
                g.SetClip(path);
                g.DrawImage(frmMain.CropPicture, rect, rect, GraphicsUnit.Pixel);
                g.ResetClip();
            }
            Pen pen = new Pen(lineColor, lineWidth);
            pen.DashStyle = lineStyle;
            g.DrawPath(pen, path);
            pen.Dispose();
            path.Dispose();
            g.Dispose();
        }

        // Within boxSize of a corner the frame resizes diagonally, along an edge straight
        // across; inside it moves (Hand), outside nothing (Default).
        public Cursor CursorCheck(Rectangle rect, Point pt, ref int nCornerBox)
        {
            // Each flag holds within boxSize on either side of its edge. With boxSize 5 and
            // rect.Left 100, any X from 95 to 105 counts as left.
            bool bLeft = Math.Abs(pt.X - rect.Left) <= boxSize;
            bool bRight = Math.Abs(pt.X - rect.Right) <= boxSize;
            bool bTop = Math.Abs(pt.Y - rect.Top) <= boxSize;
            bool bBottom = Math.Abs(pt.Y - rect.Bottom) <= boxSize;
            // Limits edge hits to the frame's span, widened by boxSize, so a point far out along
            // an edge's line is not taken as on that edge.
            bool bInX = pt.X > rect.Left - boxSize && pt.X < rect.Right + boxSize;
            bool bInY = pt.Y > rect.Top - boxSize && pt.Y < rect.Bottom + boxSize;

            ImageEditorCroppingCornerBoxType type = ImageEditorCroppingCornerBoxType.None;
            Cursor cursor = rect.Contains(pt) ? Cursors.Hand : Cursors.Default;
            // Corners are tested before edges, so a point near two edges takes the corner. On a
            // frame narrower than twice boxSize, left and right can both hold, and the earlier
            // test in this chain wins.
            if (bLeft && bTop) { type = ImageEditorCroppingCornerBoxType.LeftTop; cursor = Cursors.SizeNWSE; }
            else if (bRight && bBottom) { type = ImageEditorCroppingCornerBoxType.RightBottom; cursor = Cursors.SizeNWSE; }
            else if (bRight && bTop) { type = ImageEditorCroppingCornerBoxType.RightTop; cursor = Cursors.SizeNESW; }
            else if (bLeft && bBottom) { type = ImageEditorCroppingCornerBoxType.LeftBottom; cursor = Cursors.SizeNESW; }
            else if (bLeft && bInY) { type = ImageEditorCroppingCornerBoxType.Left; cursor = Cursors.SizeWE; }
            else if (bRight && bInY) { type = ImageEditorCroppingCornerBoxType.Right; cursor = Cursors.SizeWE; }
            else if (bTop && bInX) { type = ImageEditorCroppingCornerBoxType.Top; cursor = Cursors.SizeNS; }
            else if (bBottom && bInX) { type = ImageEditorCroppingCornerBoxType.Bottom; cursor = Cursors.SizeNS; }

            // None is 0, so the caller gets 0 off every handle, whether the cursor is Hand or
            // Default.
            nCornerBox = (int)type;
            return cursor;
        }
    }
}
