using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using OneTouchPhoto.Cropping;
using Xunit;

namespace OneTouchPhoto.Tests
{
    /// <summary>
    /// The tests drive the main form by calling its handlers and setting its fields by name, in the
    /// order a user's clicks and keys would reach them.
    /// </summary>
    public class CropTests
    {
        // A 400 x 200 picture (4 x 2 in at 100 dpi), every pixel its own colour, shown as File > Open shows it.
        internal static FrmMain Open(float dpi = 100)
        {
            FrmMain frm = TestApp.Start();
            Bitmap bmp = new Bitmap(400, 200, PixelFormat.Format24bppRgb);
            for (int y = 0; y < 200; y++)
                for (int x = 0; x < 400; x++)
                    bmp.SetPixel(x, y, Colour(x, y));
            // At 100 dpi the 400 x 200 pixels measure 4 x 2 in, and the crop boxes below are
            // checked in inches.
            bmp.SetResolution(dpi, dpi);
            // The crop frame's layout needs a shown window.
            TestApp.Show(frm);
            TestApp.Set(frm, "sourceImage", bmp);
            TestApp.Set(frm, "fResolution", dpi);
            TestApp.Set(frm, "fNormResolution", dpi);
            TestApp.Call(frm, "DisplayImage", bmp, null);
            TestApp.Call(frm, "SetInchRuler");
            TestApp.Call(frm, "SetWidthHeight");
            return frm;
        }

        /// <summary>
        /// Square crop mode is entered as a left click on the button arrives, with the Click
        /// handler first and then the MouseUp.
        /// </summary>
        internal static void CropMode(FrmMain frm)
        {
            TestApp.Call(frm, "btnCropSquare_Click", frm, EventArgs.Empty);
            TestApp.Call(frm, "btnCropSquare_MouseUp", frm, new MouseEventArgs(MouseButtons.Left, 1, 0, 0, 0));
        }

        /// <summary>
        /// Red is x's low byte and blue its high byte, so every pixel here has its own colour:
        /// (300, 10) gives (44, 10, 1). A y above 255 would make FromArgb throw.
        /// </summary>
        static Color Colour(int x, int y) { return Color.FromArgb(x & 255, y, x >> 8); }
        static ImageCropping Cropper(FrmMain frm) { return (ImageCropping)TestApp.Get(frm, "imageCropping"); }
        static decimal Box(FrmMain frm, string name) { return ((NumericUpDown)TestApp.Get(frm, name)).Value; }

        internal static void Key(FrmMain frm, Keys keys, int times = 1)
        {
            for (int i = 0; i < times; i++)
                TestApp.Call(frm, "FrmMain_KeyDown", frm, new KeyEventArgs(keys));
        }

        static void Mouse(PictureBox box, string what, int x, int y, MouseButtons b = MouseButtons.Left)
        {
            TestApp.Call(box, what, new MouseEventArgs(b, 1, x, y, 0));
        }

        [Fact]
        public void SquareCropOfTypedFrameGivesThatPart()
        {
            using (FrmMain frm = Open())
            {
                CropMode(frm);
                // With no size typed, the frame starts as the whole picture: 400 / 100 by 200 /
                // 100 in.
                Assert.Equal(4m, Box(frm, "ddCropWidth"));
                Assert.Equal(2m, Box(frm, "ddCropHeight"));

                // 2 x 1 in typed and Enter: the frame takes that size about its centre.
                TestApp.Set(frm, "bSuppressCropValEvent", true);
                ((NumericUpDown)TestApp.Get(frm, "ddCropWidth")).Value = 2;
                ((NumericUpDown)TestApp.Get(frm, "ddCropHeight")).Value = 1;
                TestApp.Set(frm, "bSuppressCropValEvent", false);
                TestApp.Call(frm, "UpdateCropSelectRect");
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);

                // Applying the cut also leaves crop mode.
                Assert.Null(Cropper(frm));
                Bitmap src = (Bitmap)TestApp.Get(frm, "sourceImage");
                Assert.Equal(new Size(200, 100), src.Size);
                Assert.Equal(100f, src.HorizontalResolution);
                // 200 x 100 pixels are cut from the centre, so the offset is (400 - 200) / 2 = 100
                // across and (200 - 100) / 2 = 50 down.
                for (int y = 0; y < 100; y++)
                    for (int x = 0; x < 200; x++)
                        Assert.Equal(Colour(x + 100, y + 50).ToArgb(), src.GetPixel(x, y).ToArgb());
                // A square cut leaves no mask.
                Assert.Null(TestApp.Get(frm, "cropImageMask"));
                Assert.Equal(2m, Box(frm, "ddCropWidth"));
            }
        }

        [Fact]
        public void CircleCropKeepsAMaskClearOutsideTheCircle()
        {
            using (FrmMain frm = Open())
            {
                TestApp.Call(frm, "btnCropCircle_Click", frm, EventArgs.Empty);
                // The circle's frame fits the shorter side, so 2 x 2 in from a 4 x 2 in picture.
                Assert.Equal(2m, Box(frm, "ddCropWidth"));
                Assert.Equal(2m, Box(frm, "ddCropHeight"));
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);

                Bitmap src = (Bitmap)TestApp.Get(frm, "sourceImage");
                Assert.Equal(new Size(200, 200), src.Size);
                // The 200 x 200 cut starts at x = 100 and y = 0 of the original.
                Assert.Equal(Colour(100, 0).ToArgb(), src.GetPixel(0, 0).ToArgb());
                Bitmap mask = (Bitmap)TestApp.Get(frm, "cropImageMask");
                Assert.Equal(PixelFormat.Format8bppIndexed, mask.PixelFormat);
                Assert.Equal(src.Size, mask.Size);
                // Raw bytes hold palette indexes (255 outside and 0 inside), and rows are Stride
                // bytes apart, which may be more than 200.
                BitmapData d = mask.LockBits(new Rectangle(0, 0, 200, 200), ImageLockMode.ReadOnly, PixelFormat.Format8bppIndexed);
                byte[] px = new byte[d.Stride * 200];
                System.Runtime.InteropServices.Marshal.Copy(d.Scan0, px, 0, px.Length);
                mask.UnlockBits(d);
                Assert.Equal(255, px[0]);                           // corners outside
                Assert.Equal(255, px[199 * d.Stride + 199]);
                // (20, 20) is 80 * 1.41, about 113, from the centre (100, 100), so it is past the
                // radius of 100. (40, 40) is about 85 away and (5, 100) is 95 away, both inside.
                Assert.Equal(255, px[20 * d.Stride + 20]);
                Assert.Equal(0, px[100 * d.Stride + 100]);          // inside kept
                Assert.Equal(0, px[100 * d.Stride + 5]);
                Assert.Equal(0, px[40 * d.Stride + 40]);

                // Resized, the mask still lets the inside show.
                ResizeTests.TypeWidth(frm, "1");
                TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty);
                Bitmap shown = (Bitmap)TestApp.Get(frm, "CropPicture");
                // The middle shows original pixel (200, 100), whose red is 200. The range allows
                // for resampling.
                Assert.InRange(shown.GetPixel(shown.Width / 2, shown.Height / 2).R, 180, 220);
            }
        }

        [Fact]
        public void KeysMoveScaleAndSizeTheFrameInsideThePicture()
        {
            using (FrmMain frm = Open())
            {
                TestApp.Call(frm, "btnCropEllipse_Click", frm, EventArgs.Empty);
                ImageCropping crop = Cropper(frm);
                Rectangle box = crop.ImageRectangle;
                Key(frm, Keys.Alt | Keys.Down, 20);                 // about two thirds the size, same shape
                Rectangle r = crop.CurrentRectangle;
                Assert.InRange(r.Width, box.Width * 6 / 10, box.Width * 7 / 10);
                // The frame keeps the picture's 2:1 shape.
                Assert.InRange((double)r.Width / r.Height, 1.95, 2.05);
                // A box shows the frame's pixels divided by the ruler's RulerValueHr, rounded to
                // two places.
                Assert.Equal(Math.Round((decimal)(r.Width / frm.ruler.RulerValueHr), 2), Box(frm, "ddCropWidth"));

                Key(frm, Keys.Shift | Keys.Right);
                Assert.Equal(r.X + 1, crop.CurrentRectangle.X);
                // More presses than the room left: the frame stops at the right edge, and below at
                // the top edge.
                Key(frm, Keys.Shift | Keys.Right, box.Width - r.Right + 3);
                Key(frm, Keys.Shift | Keys.Up, r.Y + 3);
                Assert.Equal(new Rectangle(box.Width - r.Width, 0, r.Width, r.Height), crop.CurrentRectangle);

                Key(frm, Keys.Control | Keys.Right, 5);             // at the right edge it widens leftwards
                // At the top edge the extra height goes downwards.
                Key(frm, Keys.Control | Keys.Down, 3);
                Assert.Equal(new Rectangle(box.Width - r.Width - 5, 0, r.Width + 5, r.Height + 3), crop.CurrentRectangle);

                // Cut twice with one frame (as again after a failed cut): the first cut's mask stays whole.
                Bitmap mask = null, none = null;
                // Dialogs returns the texts of any message boxes shown, so Empty means none came
                // up.
                Assert.Empty(TestApp.Dialogs(() =>
                {
                    crop.GetCroppedImage(ref mask, ref none);
                    crop.GetCroppedImage(ref mask, ref none);
                }));
                Assert.Equal(PixelFormat.Format8bppIndexed, mask.PixelFormat);
                // A cut with no shape chosen leaves the frame's pictures as they were.
                frm.cropEllipse = false;
                crop.CropImage();
                Assert.NotNull(crop.OriginalImage);
                // The flag is set back so that Escape is seen to clear it.
                frm.cropEllipse = true;

                // Escape leaves crop mode without cutting: the shape flag is cleared, the boxes
                // show the whole 4 in again, and the picture stays 400 x 200.
                Key(frm, Keys.Escape);
                Assert.Null(Cropper(frm));
                Assert.False(frm.cropEllipse);
                Assert.Equal(4m, Box(frm, "ddCropWidth"));
                Assert.Equal(new Size(400, 200), ((Bitmap)TestApp.Get(frm, "sourceImage")).Size);
            }
        }

        [Fact]
        public void MouseOverCornersAndEdgesPicksTheResizeAndADragFillsTheBoxes()
        {
            using (FrmMain frm = Open())
            {
                CropMode(frm);
                ImageCropping crop = Cropper(frm);
                // The frame's first child control is the picture box that takes the mouse.
                PictureBox pb = (PictureBox)crop.Controls[0];
                Key(frm, Keys.Alt | Keys.Down, 20);
                Rectangle r = crop.CurrentRectangle;

                // A point within a few pixels of a corner counts as that corner.
                Mouse(pb, "OnMouseMove", r.Left + 1, r.Top + 2, MouseButtons.None);
                Assert.Equal(Cursors.SizeNWSE, pb.Cursor);
                Mouse(pb, "OnMouseMove", r.Right, r.Top, MouseButtons.None);
                Assert.Equal(Cursors.SizeNESW, pb.Cursor);
                Mouse(pb, "OnMouseMove", r.Left + r.Width / 2, r.Bottom - 1, MouseButtons.None);
                Assert.Equal(Cursors.SizeNS, pb.Cursor);
                // Inside the frame, away from the edges, the cursor offers a move.
                Mouse(pb, "OnMouseMove", r.Left + r.Width / 2, r.Top + r.Height / 2, MouseButtons.None);
                Assert.Equal(Cursors.Hand, pb.Cursor);

                // The right edge dragged 20 pixels out: the frame keeps its shape and the boxes follow.
                Mouse(pb, "OnMouseMove", r.Right, r.Top + r.Height / 2, MouseButtons.None);
                Assert.Equal(Cursors.SizeWE, pb.Cursor);
                Mouse(pb, "OnMouseDown", r.Right, r.Top + r.Height / 2);
                Mouse(pb, "OnMouseMove", r.Right + 20, r.Top + r.Height / 2);
                Mouse(pb, "OnMouseUp", r.Right + 20, r.Top + r.Height / 2);
                // The height follows the width, keeping 2:1.
                Assert.Equal(r.Width + 20, crop.CurrentRectangle.Width);
                Assert.Equal(Math.Round((decimal)((r.Width + 20) / frm.ruler.RulerValueHr), 2), Box(frm, "ddCropWidth"));
                Assert.InRange((double)Box(frm, "ddCropWidth") / (double)Box(frm, "ddCropHeight"), 1.95, 2.05);
            }
        }

        [Fact]
        public void RotateInCropModeLeavesItAndANewFrameCropsTheTurnedPicture()
        {
            using (FrmMain frm = Open())
            {
                CropMode(frm);
                // Rotating while cropping leaves crop mode without any message.
                Assert.Empty(TestApp.Dialogs(() => TestApp.Call(frm, "btnRotate_Click", frm, EventArgs.Empty)));
                Assert.Null(Cropper(frm));
                CropMode(frm);
                // The turned picture is 2 x 4 in, so the fresh frame is 2 in wide.
                Assert.Equal(2m, Box(frm, "ddCropWidth"));
                Assert.Empty(TestApp.Dialogs(() => TestApp.Call(frm, "btnApplyCrop_Click", frm, EventArgs.Empty)));
                Bitmap src = (Bitmap)TestApp.Get(frm, "sourceImage");
                Assert.Equal(new Size(200, 400), src.Size);
                // A quarter turn clockwise puts the original's bottom-left pixel (0, 199) at the
                // top-left.
                Assert.Equal(Colour(0, 199).ToArgb(), src.GetPixel(0, 0).ToArgb());
            }
        }
    }
}
