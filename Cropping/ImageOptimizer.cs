/*
 * Scales an image to fit inside a maximum width and height, or stretches it to exactly that box
 * when the shared static flag is set, and stamps the result with the requested resolution. The
 * overloads all lead into the full ResizeToMaxSize, which picks one of three drawing paths by
 * destination pixel format: banded grayscale into an 8-bit palette, banded 32-bit RGB, or a single
 * draw. Each resize first consults the shared PBCount progress state, returning null when an abort
 * is flagged and otherwise advancing the count. BitmapFilter copies convert pixels between formats
 * for the banded paths, and the returned bitmap is new and belongs to the caller.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace OneTouchPhoto.Cropping
{
	public sealed class ImageOptimizer
	{
        /// <summary>
        /// Shared by every call; when true the output is exactly maxWidth by maxHeight and the
        /// source is stretched, otherwise its aspect ratio is kept.
        /// </summary>
        static public bool bFreeAspect = false;
        static public void FreeAspectRatio(bool newFlag) { bFreeAspect = newFlag; }
		/// <summary>
		/// Resize an image preserving aspect ratio
		/// </summary>
		/// <param name="im">The original image.</param>
		/// <param name="maxWidth">The maximum width</param>
		/// <param name="maxHeight">The maximum height</param>
		/// <returns>A new resized image.</returns>
		
		static public Image ResizeToMaxSize(Image im, int maxWidth, int maxHeight, float xDpi, float yDpi, PixelFormat destFmt)
		{
            // Widens the int limits to float and always passes false for bRemoveOutline.
            return ResizeToMaxSize(im, (float)maxWidth, (float)maxHeight, xDpi, yDpi, destFmt, false);
		}
		static public Image ResizeToMaxSize(Image im, float maxWidth, float maxHeight, float xDpi, float yDpi)
		{ Bitmap frmt = (Bitmap)im;
			// Uses the source's own pixel format as the destination; the cast throws
			// InvalidCastException if im is not a Bitmap.
			return ResizeToMaxSize(im, maxWidth, maxHeight, xDpi, yDpi, frmt.PixelFormat, false);
		}

		public static Image ResizeToMaxSize(Image im, float maxWidth, float maxHeight, float xDpi, float yDpi, PixelFormat destFmt, bool bRemoveOutline)
		{
            Int32 width = im.Width;
            Int32 height = im.Height;

            double dXratio = Convert.ToDouble(width) / Convert.ToDouble(maxWidth);
            double dYratio = Convert.ToDouble(height) / Convert.ToDouble(maxHeight);
			// The larger ratio makes the tighter side fit exactly: 3000x2000 into 600x600 gives
			// ratios 5 and 3.33, so dRatio is 5 and the output is 600x400.
			Double dRatio  = ((dXratio>dYratio) ? dXratio : dYratio);

            Int32 tagWidth  = Convert.ToInt32(bFreeAspect ? maxWidth : System.Convert.ToDouble(width) /dRatio);
            Int32 tagHeight = Convert.ToInt32(bFreeAspect ? maxHeight : System.Convert.ToDouble(height) /dRatio);
			Bitmap pbim = new Bitmap(tagWidth, tagHeight, destFmt);
			pbim.SetResolution(xDpi, yDpi);
			// While steps remain, an abort disposes the new bitmap and returns null; otherwise the
			// progress count advances.
			if (PBCount.StepCount<PBCount.StepTotal) {
				if (PBCount.StepAbort) {
					pbim.Dispose();
					return null;
				}
				PBCount.IncCount();
			}
            if (destFmt==PixelFormat.Format8bppIndexed) {	// Gray scale.
				Bitmap im8bit=null;
                 // Indexed sources are expanded to 24-bit RGB so they can be drawn with scaling;
                 // others are cloned, so disposing im8bit later leaves the caller's image intact.
                 if (im.PixelFormat==PixelFormat.Format8bppIndexed || im.PixelFormat==PixelFormat.Format1bppIndexed) {
					im8bit = new Bitmap(width, height, PixelFormat.Format24bppRgb);
                     Rectangle bounds = new Rectangle(0, 0, width, height);
                     BitmapFilter.CopyTo24bppRgb(im8bit, (Bitmap)im, bounds);
                 }
                 else im8bit = (Bitmap)im.Clone();
			    ColorPalette imgPalette =pbim.Palette;


				// set the grayscale palette quick and dirty
				for (int i = 0; i < 256; ++i)
					imgPalette.Entries[i]=Color.FromArgb(i, i, i);
				// Bitmap.Palette hands back a copy, so the edited palette must be assigned back
				// for the gray entries to apply.
				pbim.Palette = imgPalette;
                // Bands here are counted in target rows, and height2 is the matching number of
                // source rows, rounded.
                Int32 height1 = 1000;	// scanlines to read.
                Int32 height2 = (Int32)(((double)height1 / (double)tagHeight * (double)height) + .5);
                Int32 top = 0;
				for (int y = 0; y < tagHeight; y += height1) {
					// For a target 400 rows high from 2000 source rows, the first band is clipped
					// to 400 and height2 recomputed to 2000, so one pass covers the whole image.
					if (y + height1 > tagHeight) {
						height1 = tagHeight - y;
						height2 = (Int32)(((double)height1 / (double)tagHeight * (double)height) + .5);	
					}
					Bitmap im24 = new Bitmap(tagWidth, height1, PixelFormat.Format32bppRgb);
					im24.SetResolution(xDpi, yDpi);
					Graphics gg = Graphics.FromImage(im24);
					gg.Clear(Color.White);	// fast & dirty way to lighten background.
					Rectangle boundsGray = new Rectangle(0, 0, tagWidth, height1);
					// The band is drawn scaled into a 32-bit buffer, then written at row y of the
					// paletted target, since Graphics cannot draw into an indexed bitmap.
					gg.DrawImage(im8bit, boundsGray, 0.0F, (float)top, (float)width, (float)height2, GraphicsUnit.Pixel);
					Rectangle boundsPb = new Rectangle(0, y, tagWidth, height1);
					BitmapFilter.CopyTo8bppGrayscale(pbim, im24, boundsPb);
					gg.Dispose();
					im24.Dispose();
					top += height2;
				}
				im8bit.Dispose();
			}
            else if (destFmt == PixelFormat.Format32bppRgb || destFmt==PixelFormat.Format32bppArgb) {	// RGB
                Graphics g = Graphics.FromImage(pbim);
				g.Clear(Color.White);	// fast & dirty way to lighten background.
				// Bands here are counted in source rows, and height2 is the scaled number of
				// target rows per band.
				Int32 height1 = 1000;	// scanlines to read.
                Int32 height2 = (Int32)(((double)height1 / (double)height * (double)tagHeight) + .5);
                Int32 top	  = 0;
				for (int y = 0; y < height; y += height1) {					
					// The last band takes whatever target rows remain, so the bands add up to
					// tagHeight exactly: 2500 source rows into 500 give 200, 200, then
					// 500-400=100.
					if (y + height1 > height) {
                        height1	= height - y;
						height2 = tagHeight - top;
                    }
                    Rectangle boundsR = new Rectangle(0, y, width, height1);
				    Bitmap im24 = new Bitmap(width, height1, PixelFormat.Format32bppRgb);
					im24.SetResolution(xDpi, yDpi);
					Bitmap im24x = null;
					 // 1bpp sources are expanded for just this band; other formats are cloned as
					 // the band rectangle.
					 if (im.PixelFormat==PixelFormat.Format1bppIndexed) {
						im24x = new Bitmap(width, height1, PixelFormat.Format24bppRgb);
						im24x.SetResolution(xDpi, yDpi);
						 BitmapFilter.CopyTo24bppRgb(im24x, (Bitmap)im, boundsR);
					 }
                     else im24x = ((Bitmap)im).Clone(boundsR, im.PixelFormat);
					Rectangle bounds = new Rectangle(0, 0, width, height1);
					// Normalizes the band to 32-bit RGB before the scaled draw onto the target.
					BitmapFilter.CopyTo32bppRgb(im24, im24x, bounds);
                    Rectangle targetBounds = new Rectangle(0, top, tagWidth, height2 + 1);  // weird: sometimes get artifacts of black line at bottom of image block unless we do +1.
                    g.DrawImage(im24, targetBounds, bounds, GraphicsUnit.Pixel);
                    top += height2;
                    im24.Dispose();
					im24x.Dispose();
				}
				g.Dispose();
			}
			else {	// RGB
				Graphics g = Graphics.FromImage(pbim);
				g.Clear(Color.White);
				// One scaled draw of the whole image; Graphics.FromImage needs a non-indexed
				// destFmt to reach this point.
				g.DrawImage(im, 0, 0, tagWidth, tagHeight);
				g.Dispose();
			}
			return pbim;
		}

		/// <summary>
		/// This version always draws in one pass and keeps the source's pixel format, except that an
		/// indexed source gives 24-bit RGB. It works on a clone, which is disposed once drawing is done.
		/// </summary>
		static public Image ResizeToMaxSizeLowRes(Image im, float maxWidth, float maxHeight, float xDpi, float yDpi)
		{
			Image imgo = (Image)im.Clone();
			float width = imgo.Width;
			float height = imgo.Height;
			// Same abort check as above, disposing the clone instead.
			if (PBCount.StepCount<PBCount.StepTotal) {
				if (PBCount.StepAbort) {
					imgo.Dispose();
					return null;
				}
				PBCount.IncCount();
			}
            double dXratio = System.Convert.ToDouble(width) / System.Convert.ToDouble(maxWidth);
            double dYratio = System.Convert.ToDouble(height) / System.Convert.ToDouble(maxHeight);
			float tagWidth; float tagHeight;
            if (dXratio > dYratio) {
                // Same fit as the banded version but ignores bFreeAspect; sizes are rounded to
                // whole pixels before being stored as floats.
                tagWidth = System.Convert.ToInt32(System.Convert.ToDouble(width) / dXratio);
                tagHeight = System.Convert.ToInt32(System.Convert.ToDouble(height) / dXratio);
			}
			else {
                tagWidth = System.Convert.ToInt32(System.Convert.ToDouble(width) / dYratio);
                tagHeight = System.Convert.ToInt32(System.Convert.ToDouble(height) / dYratio);
			}
			// Graphics cannot draw into an indexed format, so an indexed source gives a 24-bit copy.
			PixelFormat fmt = ((Bitmap)imgo).PixelFormat;
			Bitmap pbim = new Bitmap((int)tagWidth, (int)tagHeight, ((fmt & PixelFormat.Indexed) != 0) ? PixelFormat.Format24bppRgb : fmt);
			pbim.SetResolution(xDpi, yDpi);
			Graphics g = Graphics.FromImage(pbim);
			g.DrawImage(imgo, 0, 0, tagWidth, tagHeight);
			g.Dispose();
			imgo.Dispose();
			return pbim;
		}
	}
}
