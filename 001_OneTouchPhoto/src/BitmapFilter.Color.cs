using System;
using System.Drawing;

namespace OneTouchPhoto
{
    public static partial class BitmapFilter
    {
        public static Color ExtractEngrColor(Bitmap b) { throw new NotImplementedException(); }
        public static Color AverageColor(Bitmap b) { throw new NotImplementedException(); }
        public static void RGBtoHSL(RGB rgb, HSL hsl) { throw new NotImplementedException(); }
        public static void HSLtoRGB(HSL hsl, RGB rgb) { throw new NotImplementedException(); }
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
