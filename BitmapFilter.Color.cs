/*
 * Derives colours from a bitmap's pixels and converts single colours between RGB and HSL. The two
 * picture methods read the whole bitmap once through ArgbBytes as packed B, G, R, A bytes, total
 * each channel in longs and ignore alpha. RGBtoHSL and HSLtoRGB return nothing; they write into
 * the HSL or RGB object the caller passes in.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace OneTouchPhoto
{
    public static partial class BitmapFilter
    {
        /// <summary>
        /// The engraving colour an artwork picture carries: the mean of its pixels darker than the
        /// picture's mean luminance, the parts a burn would darken.
        /// </summary>
        public static Color ExtractEngrColor(Bitmap b)
        {
            byte[] px = ArgbBytes(b);
            long nLum = 0;
            for (int i = 0; i < px.Length; i += 4)
            {
                // The sum of B, G and R (0 to 765) stands in for luminance; both sides of the
                // later comparison use the same undivided sum.
                nLum += px[i] + px[i + 1] + px[i + 2];
            }
            long nMean = nLum / (px.Length / 4);
            long r = 0, g = 0, bl = 0, n = 0;
            for (int i = 0; i < px.Length; i += 4)
            {
                // Ties count as dark. The darkest pixel's sum is a whole number no greater than
                // the mean, so it is never above the truncated mean either, and n is at least 1
                // for any picture with pixels. For example, sums of 100 and 300 give a mean of
                // 200, so only the first pixel is averaged.
                if (px[i] + px[i + 1] + px[i + 2] <= nMean)
                {
                    bl += px[i]; g += px[i + 1]; r += px[i + 2]; n++;
                }
            }
            return Color.FromArgb((int)(r / n), (int)(g / n), (int)(bl / n));
        }

        public static Color AverageColor(Bitmap b)
        {
            byte[] px = ArgbBytes(b);
            // Here n is the pixel count, since each pixel takes four bytes.
            long r = 0, g = 0, bl = 0, n = px.Length / 4;
            for (int i = 0; i < px.Length; i += 4)
            {
                bl += px[i]; g += px[i + 1]; r += px[i + 2];
            }
            return Color.FromArgb((int)(r / n), (int)(g / n), (int)(bl / n));
        }

        /// <summary>
        /// RGB 0–255 to hue, saturation and luminance 0–1.
        /// </summary>
        public static void RGBtoHSL(RGB rgb, HSL hsl)
        {
            double r = rgb.Red / 255.0, g = rgb.Green / 255.0, b = rgb.Blue / 255.0;
            double max = Math.Max(r, Math.Max(g, b)), min = Math.Min(r, Math.Min(g, b)), d = max - min;
            hsl.Luminance = (max + min) / 2;
            // Dividing by 1 - |2L - 1| scales chroma to the largest span possible at this
            // luminance; L 0.25 with d 0.5 gives saturation 1.
            hsl.Saturation = (d == 0) ? 0 : d / (1 - Math.Abs(2 * hsl.Luminance - 1));
            if (d == 0)
                hsl.Hue = 0;
            else if (max == r)
                hsl.Hue = ((g - b) / d + 6) % 6 / 6;
            else if (max == g)
                hsl.Hue = ((b - r) / d + 2) / 6;
            else
                hsl.Hue = ((r - g) / d + 4) / 6;
        }

        public static void HSLtoRGB(HSL hsl, RGB rgb)
        {
            double c = (1 - Math.Abs(2 * hsl.Luminance - 1)) * hsl.Saturation;
            double h = hsl.Hue * 6;
            double x = c * (1 - Math.Abs(h % 2 - 1));
            double[] rgb1;
            // A hue of 1 makes h 6, which % 6 sends to sector 0, the same as hue 0.
            switch ((int)h % 6)
            {
                case 0: rgb1 = new double[] { c, x, 0 }; break;
                case 1: rgb1 = new double[] { x, c, 0 }; break;
                case 2: rgb1 = new double[] { 0, c, x }; break;
                case 3: rgb1 = new double[] { 0, x, c }; break;
                case 4: rgb1 = new double[] { x, 0, c }; break;
                default: rgb1 = new double[] { c, 0, x }; break;
            }
            // m raises all three channels to reach the luminance. Hue 1/3, saturation 1 and
            // luminance 0.5 give c 1, x 0 and m 0, and so (0, 255, 0).
            double m = hsl.Luminance - c / 2;
            rgb.Red = (int)Math.Round((rgb1[0] + m) * 255);
            rgb.Green = (int)Math.Round((rgb1[1] + m) * 255);
            rgb.Blue = (int)Math.Round((rgb1[2] + m) * 255);
        }

        /// <summary>
        /// The pixels as 32 bpp ARGB bytes (B, G, R, A), rows without padding.
        /// </summary>
        internal static byte[] ArgbBytes(Bitmap b)
        {
            // Copies the whole picture into one array, width × 4 bytes per row.
            return Pixels(b, new Rectangle(Point.Empty, b.Size), PixelFormat.Format32bppArgb, null);
        }
    }

    public class RGB
    {
        public int Red;
        public int Green;
        public int Blue;
    }

    public class HSL
    {
        public double Hue;
        public double Saturation;
        public double Luminance;
    }
}
