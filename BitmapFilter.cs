using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.InteropServices;

namespace OneTouchPhoto
{
    /// <summary>
    /// The material filter's steps on pixel data. 8-bit indexed pictures made here carry a grey
    /// ramp, so a pixel's index is its grey level; 1-bit pictures have black at 0 and white at 1.
    /// A crop mask is white where the picture is cleared and dark where it is kept.
    /// </summary>
    public static partial class BitmapFilter
    {
        public static int ThresholdCLF;
        // Error each line hands on to the next strip of the corrected line filter.
        private static int[] nCarry;

        public static bool GrayScale(Bitmap b, int nOutputLevel, int nBlocks) { return GrayLevel(b, nOutputLevel, nBlocks, false); }
        public static bool GrayScaleInvert(Bitmap b, int nOutputLevel, int nBlocks) { return GrayLevel(b, nOutputLevel, nBlocks, true); }

        // Makes b grey in place with its range scaled to 0..nLevel (a negative level is an offset
        // from 255: -55 is 200), black and white swapped when bInvert. Indexed pictures get a grey
        // palette; others are done in nBlocks bands, one progress step each.
        private static bool GrayLevel(Bitmap b, int nLevel, int nBlocks, bool bInvert)
        {
            if (nLevel < 0)
            {
                nLevel += 255;
            }
            if ((b.PixelFormat & PixelFormat.Indexed) != 0)
            {
                ColorPalette p = b.Palette;
                for (int i = 0; i < p.Entries.Length; i++)
                {
                    Color c = p.Entries[i];
                    int g = Lum(new byte[] { c.B, c.G, c.R, c.A }, 0) * nLevel / 255;
                    g = bInvert ? nLevel - g : g;
                    p.Entries[i] = Color.FromArgb(g, g, g);
                }
                b.Palette = p;
                return true;
            }
            int nRows = (b.Height + Math.Max(nBlocks, 1) - 1) / Math.Max(nBlocks, 1);
            for (int y = 0; y < b.Height; y += nRows)
            {
                if (PBCount.StepAbort)
                {
                    return false;
                }
                Rectangle r = new Rectangle(0, y, b.Width, Math.Min(nRows, b.Height - y));
                byte[] a = Pixels(b, r, PixelFormat.Format32bppArgb, null);
                for (int i = 0; i < a.Length; i += 4)
                {
                    int g = Lum(a, i) * nLevel / 255;
                    a[i] = a[i + 1] = a[i + 2] = (byte)(bInvert ? nLevel - g : g);
                    a[i + 3] = 255;
                }
                Pixels(b, r, PixelFormat.Format32bppArgb, a);
                if (nBlocks > 0)
                {
                    PBCount.IncCount();
                }
            }
            return true;
        }

        // Resamples b to nDPI keeping its size in inches; an 8-bit indexed result is grey.
        public static Bitmap AdjustResolution(Bitmap b, int nDPI, PixelFormat format, out float fResolution)
        {
            fResolution = nDPI;
            int w = (int)Math.Round(b.Width * nDPI / b.HorizontalResolution);
            int h = (int)Math.Round(b.Height * nDPI / b.VerticalResolution);
            Bitmap o = new Bitmap(w, h, format);
            o.SetResolution(nDPI, nDPI);
            Rectangle r = new Rectangle(0, 0, b.Width, b.Height), ro = new Rectangle(0, 0, w, h);
            if (format == PixelFormat.Format8bppIndexed)
            {
                SetGray(o, ro, ScaleAndTurn(ScaleAndTurn(Gray(b, r), b.Width, b.Height, w, 1), b.Height, w, h, 1));
                if ((b.PixelFormat & PixelFormat.Indexed) != 0 && (b.Palette.Flags & 1) != 0)
                {
                    // A mask keeps its see-through palette.
                    ConvertToIndexed(ref o, false, false);
                }
            }
            else
            {
                byte[] a = ScaleAndTurn(Pixels(b, r, PixelFormat.Format32bppArgb, null), b.Width, b.Height, w, 4);
                Pixels(o, ro, PixelFormat.Format32bppArgb, ScaleAndTurn(a, b.Height, w, h, 4));
            }
            return o;
        }

        // Scales each of nLines lines of ns pixels (nCh bytes each) to nd pixels, every output pixel
        // a tent-weighted mean of the source pixels under it, and returns the result turned (nd
        // lines of nLines pixels), so that two passes scale both directions.
        private static byte[] ScaleAndTurn(byte[] s, int ns, int nLines, int nd, int nCh)
        {
            byte[] d = new byte[nd * nLines * nCh];
            double dScale = (double)ns / nd, dWidth = Math.Max(1.0, dScale);
            double[] v = new double[nCh];
            for (int i = 0; i < nd; i++)
            {
                double c = (i + 0.5) * dScale - 0.5;
                int x0 = Math.Max(0, (int)Math.Floor(c - dWidth) + 1), x1 = Math.Min(ns - 1, (int)Math.Ceiling(c + dWidth) - 1);
                double[] wt = new double[x1 - x0 + 1];
                double dSum = 0;
                for (int x = x0; x <= x1; x++)
                {
                    dSum += wt[x - x0] = 1 - Math.Abs(x - c) / dWidth;
                }
                for (int l = 0; l < nLines; l++)
                {
                    Array.Clear(v, 0, nCh);
                    for (int x = x0; x <= x1; x++)
                    {
                        for (int k = 0; k < nCh; k++)
                        {
                            v[k] += wt[x - x0] * s[(l * ns + x) * nCh + k];
                        }
                    }
                    for (int k = 0; k < nCh; k++)
                    {
                        d[(i * nLines + l) * nCh + k] = (byte)(v[k] / dSum + 0.5);
                    }
                }
            }
            return d;
        }

        public static Bitmap CopyAsGrayscale(Bitmap b, float fResolution)
        {
            Bitmap o = new Bitmap(b.Width, b.Height, PixelFormat.Format8bppIndexed);
            o.SetResolution(fResolution, fResolution);
            Rectangle r = new Rectangle(0, 0, b.Width, b.Height);
            SetGray(o, r, Gray(b, r));
            return o;
        }

        // Turns the grey picture within rect into 1-bit pixels of outImage: each pixel is white from
        // ThresholdCLF up, its error goes on along the line (to the next strip too), or over the
        // neighbours right and below (7, 3, 5, 1 sixteenths) with bUseMatrix. bInvert mirrors the
        // threshold for an inverted grey picture, so it gives the exact negative of the plain one.
        public static bool CorrectedLineFilter(Bitmap outImage, Bitmap grayImage, Rectangle rect, bool bInvert, bool bUseMatrix)
        {
            int w = rect.Width, nRow = (outImage.Width + 7) / 8;
            byte[] g = Gray(grayImage, rect);
            Rectangle ro = new Rectangle(0, rect.Y, outImage.Width, rect.Height);
            byte[] o = Pixels(outImage, ro, PixelFormat.Format1bppIndexed, null);
            if (rect.X == 0 || nCarry == null)
            {
                nCarry = new int[grayImage.Height];
            }
            int[] e0 = new int[w + 2], e1 = new int[w + 2];
            for (int y = 0; y < rect.Height; y++)
            {
                if (PBCount.StepAbort)
                {
                    return false;
                }
                int e = nCarry[rect.Y + y];
                for (int x = 0; x < w; x++)
                {
                    int v = g[y * w + x] + e + e0[x + 1];
                    bool bWhite = bInvert ? (v > 255 - ThresholdCLF) : (v >= ThresholdCLF);
                    int err = v - (bWhite ? 255 : 0);
                    e = err;
                    if (bUseMatrix)
                    {
                        e = err * 7 / 16;
                        e1[x] += err * 3 / 16;
                        e1[x + 1] += err * 5 / 16;
                        e1[x + 2] += err - e - err * 3 / 16 - err * 5 / 16;
                    }
                    int X = rect.X + x, bit = 0x80 >> (X & 7);
                    o[y * nRow + X / 8] = (byte)(bWhite ? (o[y * nRow + X / 8] | bit) : (o[y * nRow + X / 8] & ~bit));
                }
                nCarry[rect.Y + y] = e;
                int[] t = e0;
                e0 = e1;
                e1 = t;
                Array.Clear(e1, 0, e1.Length);
            }
            Pixels(outImage, ro, PixelFormat.Format1bppIndexed, o);
            return true;
        }

        // The bounding rectangle of the mask's kept (dark) area.
        public static void GetCropBorder(ref Bitmap mask, ref Rectangle rectBorder)
        {
            int w = mask.Width, h = mask.Height, x0 = w, y0 = h, x1 = 0, y1 = 0;
            byte[] g = Gray(mask, new Rectangle(0, 0, w, h));
            for (int y = 0; y < h; y++)
            {
                for (int x = 0; x < w; x++)
                {
                    if (g[y * w + x] < 128)
                    {
                        x0 = Math.Min(x0, x);
                        y0 = Math.Min(y0, y);
                        x1 = Math.Max(x1, x + 1);
                        y1 = Math.Max(y1, y + 1);
                    }
                }
            }
            rectBorder = Rectangle.FromLTRB(x0, y0, x1, y1);
        }

        // Whitens the picture where the mask is white (where it is dark with bInvert).
        public static void CropFilteredImage(ref Bitmap image, Bitmap mask, bool bInvert)
        {
            int w = image.Width, h = image.Height, mw = mask.Width, mh = mask.Height;
            byte[] m = Gray(mask, new Rectangle(0, 0, mw, mh));
            Whiten(image, (x, y) => bInvert ? 255 - m[y * mh / h * mw + x * mw / w] : m[y * mh / h * mw + x * mw / w]);
        }

        public static void ClearImageBorder(ref Bitmap image, Rectangle rectBorder)
        {
            Whiten(image, (x, y) => rectBorder.Contains(x, y) ? 0 : 255);
        }

        // rect is the part of src copied to the top left of dest.
        public static void CopyTo24bppRgb(Bitmap dest, Bitmap src, Rectangle rect)
        {
            Pixels(dest, new Rectangle(Point.Empty, rect.Size), PixelFormat.Format32bppArgb, Pixels(src, rect, PixelFormat.Format32bppArgb, null));
        }

        public static void CopyTo32bppRgb(Bitmap dest, Bitmap src, Rectangle rect)
        {
            CopyTo24bppRgb(dest, src, rect);
        }

        // rect is the part of dest filled from the top left of src.
        public static void CopyTo8bppGrayscale(Bitmap dest, Bitmap src, Rectangle rect)
        {
            SetGray(dest, rect, Gray(src, new Rectangle(Point.Empty, rect.Size)));
        }

        // Blends each pixel of b toward white by f(x, y): 0 keeps it, 255 makes it white; 1-bit
        // pixels turn white from 128.
        private static void Whiten(Bitmap b, Func<int, int, int> f)
        {
            Rectangle r = new Rectangle(0, 0, b.Width, b.Height);
            byte[] a = Pixels(b, r, b.PixelFormat, null);
            int nBits = Image.GetPixelFormatSize(b.PixelFormat), n = a.Length / b.Height;
            for (int y = 0; y < b.Height; y++)
            {
                for (int x = 0; x < b.Width; x++)
                {
                    int m = f(x, y);
                    if (nBits == 1 && m >= 128)
                    {
                        a[y * n + x / 8] |= (byte)(0x80 >> (x & 7));
                    }
                    for (int c = 0, i = y * n + x * nBits / 8; c < nBits / 8; c++)
                    {
                        a[i + c] += (byte)((255 - a[i + c]) * m / 255);
                    }
                }
            }
            Pixels(b, r, b.PixelFormat, a);
        }

        // Grey level of the B, G, R, A pixel at a[i], as if laid over white.
        private static int Lum(byte[] a, int i)
        {
            int l = (a[i + 2] * 299 + a[i + 1] * 587 + a[i] * 114) / 1000;
            return (l * a[i + 3] + 255 * (255 - a[i + 3])) / 255;
        }

        // Grey levels of b within r, row after row. An 8-bit picture's level is its grey, whatever
        // its palette's alpha (the round crop mask, see BitmapFilter.Crop.cs).
        internal static byte[] Gray(Bitmap b, Rectangle r)
        {
            byte[] a = Pixels(b, r, PixelFormat.Format32bppArgb, null), g = new byte[a.Length / 4];
            bool bOpaque = (b.PixelFormat == PixelFormat.Format8bppIndexed);
            for (int i = 0; i < g.Length; i++)
            {
                a[4 * i + 3] = bOpaque ? (byte)255 : a[4 * i + 3];
                g[i] = (byte)Lum(a, 4 * i);
            }
            return g;
        }

        // Writes grey levels into the 8-bit indexed b within r and gives b the grey ramp.
        private static void SetGray(Bitmap b, Rectangle r, byte[] g)
        {
            ColorPalette p = b.Palette;
            for (int i = 0; i < 256; i++)
            {
                p.Entries[i] = Color.FromArgb(i, i, i);
            }
            b.Palette = p;
            Pixels(b, r, PixelFormat.Format8bppIndexed, g);
        }

        // Copies the rows of b within r, in format f, out into a new array (a == null) or in from a.
        // The whole picture is locked: libgdiplus writes a part locked in the picture's own format
        // back to the top left as well. A 1-bit r starts on a byte.
        internal static byte[] Pixels(Bitmap b, Rectangle r, PixelFormat f, byte[] a)
        {
            bool bRead = (a == null);
            int nBits = Image.GetPixelFormatSize(f), n = (nBits * r.Width + 7) / 8;
            BitmapData d = b.LockBits(new Rectangle(0, 0, b.Width, b.Height), bRead ? ImageLockMode.ReadOnly : ImageLockMode.ReadWrite, f);
            a = bRead ? new byte[n * r.Height] : a;
            for (int y = 0; y < r.Height; y++)
            {
                IntPtr p = d.Scan0 + (r.Y + y) * d.Stride + r.X * nBits / 8;
                if (bRead)
                {
                    Marshal.Copy(p, a, y * n, n);
                }
                else
                {
                    Marshal.Copy(a, y * n, p, n);
                }
            }
            b.UnlockBits(d);
            return a;
        }
    }

    public class UnsharpMask : IDisposable
    {
        public int Amount;
        public int Radius;
        public int Threshold;
        public bool GrayScale;
        public bool UseY = true;

        // Sharpens original within rect by Amount % of its difference from the blurred copy, where
        // that difference reaches Threshold, and writes the result into blurred.
        public bool ApplyMask(Bitmap blurred, Bitmap original, Rectangle rect)
        {
            if (PBCount.StepAbort)
            {
                return false;
            }
            byte[] a = BitmapFilter.Pixels(blurred, rect, blurred.PixelFormat, null);
            byte[] o = BitmapFilter.Pixels(original, rect, original.PixelFormat, null);
            for (int i = 0; i < a.Length; i++)
            {
                int d = o[i] - a[i];
                a[i] = (byte)((Math.Abs(d) < Threshold) ? o[i] : Math.Min(255, Math.Max(0, o[i] + d * Amount / 100)));
            }
            BitmapFilter.Pixels(blurred, rect, blurred.PixelFormat, a);
            return true;
        }

        public void Dispose() { }
    }

    public abstract class Correlation2
    {
        public abstract bool ApplyX(Bitmap b, Rectangle rect);
        public abstract bool ApplyY(Bitmap b, Rectangle rect);
    }

    /// <summary>
    /// A box blur, 2r + 1 pixels wide, r being the radius setting in tenths of a pixel; each byte
    /// of a pixel is blurred on its own. Without bUseY it blurs along X only.
    /// </summary>
    public class Blur : Correlation2
    {
        private int nRadius;
        private bool bUseY;

        public Blur(int nRadius, bool bUseY)
        {
            this.nRadius = Math.Max(1, (nRadius + 5) / 10);
            this.bUseY = bUseY;
        }

        public override bool ApplyX(Bitmap b, Rectangle rect) { return Apply(b, rect, true); }
        public override bool ApplyY(Bitmap b, Rectangle rect) { return !bUseY || Apply(b, rect, false); }

        private bool Apply(Bitmap b, Rectangle r, bool bX)
        {
            int nCh = Image.GetPixelFormatSize(b.PixelFormat) / 8, nRow = r.Width * nCh, w = 2 * nRadius + 1;
            int n = bX ? r.Width : r.Height, nLines = bX ? r.Height : r.Width, dp = bX ? nCh : nRow, dl = bX ? nRow : nCh;
            byte[] a = BitmapFilter.Pixels(b, r, b.PixelFormat, null);
            int[] v = new int[n];
            for (int l = 0; l < nLines; l++)
            {
                if (PBCount.StepAbort)
                {
                    return false;
                }
                for (int c = 0; c < nCh; c++)
                {
                    int o = l * dl + c, s = 0;
                    for (int i = 0; i < n; i++)
                    {
                        v[i] = a[o + i * dp];
                    }
                    for (int k = -nRadius; k <= nRadius; k++)
                    {
                        s += v[Math.Min(Math.Max(k, 0), n - 1)];
                    }
                    for (int i = 0; i < n; i++)
                    {
                        a[o + i * dp] = (byte)((s + nRadius) / w);
                        s += v[Math.Min(i + nRadius + 1, n - 1)] - v[Math.Max(i - nRadius, 0)];
                    }
                }
            }
            BitmapFilter.Pixels(b, r, b.PixelFormat, a);
            return true;
        }
    }
}
