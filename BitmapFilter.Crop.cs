using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Reflection;

namespace OneTouchPhoto
{
    /// <summary>
    /// The round crop mask (cropImageMask) is an 8bpp indexed bitmap the size of the cropped
    /// picture: index 0 inside the shape (kept), 255 outside (cleared), greys along the edge.
    /// Palette entry i is grey i with alpha i, so drawn over a picture it blanks the outside
    /// and lets the inside show through; its level is the index (grey, alpha aside).
    /// </summary>
    public static partial class BitmapFilter
    {
        // Writes the grey level of each mask pixel into dest (24bpp, the mask's size); bInvert
        // writes 255 - level.
        public static unsafe void SaveCrop(Bitmap dest, Bitmap mask, bool bInvert)
        {
            Rectangle rect = new Rectangle(0, 0, mask.Width, mask.Height);
            BitmapData src = mask.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData dst = dest.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format24bppRgb);
            for (int y = 0; y < rect.Height; y++)
            {
                byte* s = (byte*)src.Scan0 + y * src.Stride;
                byte* d = (byte*)dst.Scan0 + y * dst.Stride;
                for (int x = 0; x < rect.Width; x++, s += 4, d += 3)
                {
                    int v = (s[2] * 299 + s[1] * 587 + s[0] * 114) / 1000;
                    d[0] = d[1] = d[2] = (byte)(bInvert ? 255 - v : v);
                }
            }
            dest.UnlockBits(dst);
            mask.UnlockBits(src);
        }

        // Replaces b with an 8bpp indexed mask of its grey levels (see above); bInvert stores
        // 255 - level, bKeep leaves the old bitmap undisposed.
        public static unsafe void ConvertToIndexed(ref Bitmap b, bool bInvert, bool bKeep)
        {
            Rectangle rect = new Rectangle(0, 0, b.Width, b.Height);
            Bitmap bmp = new Bitmap(b.Width, b.Height, PixelFormat.Format8bppIndexed);
            bmp.SetResolution(b.HorizontalResolution, b.VerticalResolution);
            ColorPalette pal = bmp.Palette;
            for (int i = 0; i < 256; i++)
            {
                pal.Entries[i] = Color.FromArgb(i, i, i, i);
            }
            // libgdiplus draws a palette's alpha only with its HasAlpha flag (1) set, which
            // ColorPalette has no setter for (the field is "flags" in .NET, "_flags" in Mono).
            FieldInfo fi = typeof(ColorPalette).GetField("flags", BindingFlags.NonPublic | BindingFlags.Instance) ?? typeof(ColorPalette).GetField("_flags", BindingFlags.NonPublic | BindingFlags.Instance);
            fi.SetValue(pal, pal.Flags | 1);
            bmp.Palette = pal;
            BitmapData src = b.LockBits(rect, ImageLockMode.ReadOnly, PixelFormat.Format32bppArgb);
            BitmapData dst = bmp.LockBits(rect, ImageLockMode.WriteOnly, PixelFormat.Format8bppIndexed);
            for (int y = 0; y < rect.Height; y++)
            {
                byte* s = (byte*)src.Scan0 + y * src.Stride;
                byte* d = (byte*)dst.Scan0 + y * dst.Stride;
                for (int x = 0; x < rect.Width; x++, s += 4)
                {
                    int v = (s[2] * 299 + s[1] * 587 + s[0] * 114) / 1000;
                    d[x] = (byte)(bInvert ? 255 - v : v);
                }
            }
            bmp.UnlockBits(dst);
            b.UnlockBits(src);
            if (!bKeep)
            {
                b.Dispose();
            }
            b = bmp;
        }
    }
}
