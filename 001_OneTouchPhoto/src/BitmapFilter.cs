using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace OneTouchPhoto
{
    public static partial class BitmapFilter
    {
        public static int ThresholdCLF;
        public static bool GrayScale(Bitmap b, int nOutputLevel, int nBlocks) { throw new NotImplementedException(); }
        public static bool GrayScaleInvert(Bitmap b, int nOutputLevel, int nBlocks) { throw new NotImplementedException(); }
        public static Bitmap AdjustResolution(Bitmap b, int nDPI, PixelFormat format, out float fResolution) { throw new NotImplementedException(); }
        public static Bitmap CopyAsGrayscale(Bitmap b, float fResolution) { throw new NotImplementedException(); }
        public static bool CorrectedLineFilter(Bitmap outImage, Bitmap grayImage, Rectangle rect, bool bInvert, bool bUseMatrix) { throw new NotImplementedException(); }
        public static void GetCropBorder(ref Bitmap mask, ref Rectangle rectBorder) { throw new NotImplementedException(); }
        public static void CropFilteredImage(ref Bitmap image, Bitmap mask, bool bInvert) { throw new NotImplementedException(); }
        public static void ClearImageBorder(ref Bitmap image, Rectangle rectBorder) { throw new NotImplementedException(); }
        public static void CopyTo24bppRgb(Bitmap dest, Bitmap src, Rectangle rect) { throw new NotImplementedException(); }
        public static void CopyTo32bppRgb(Bitmap dest, Bitmap src, Rectangle rect) { throw new NotImplementedException(); }
        public static void CopyTo8bppGrayscale(Bitmap dest, Bitmap src, Rectangle rect) { throw new NotImplementedException(); }
    }

    public class UnsharpMask : IDisposable
    {
        public int Amount;
        public int Radius;
        public int Threshold;
        public bool GrayScale;
        public bool UseY = true;
        public bool ApplyMask(Bitmap blurred, Bitmap original, Rectangle rect) { throw new NotImplementedException(); }
        public void Dispose() { }
    }

    public abstract class Correlation2
    {
        public abstract bool ApplyX(Bitmap b, Rectangle rect);
        public abstract bool ApplyY(Bitmap b, Rectangle rect);
    }

    public class Blur : Correlation2
    {
        public Blur(int nRadius, bool bUseY) { throw new NotImplementedException(); }
        public override bool ApplyX(Bitmap b, Rectangle rect) { throw new NotImplementedException(); }
        public override bool ApplyY(Bitmap b, Rectangle rect) { throw new NotImplementedException(); }
    }
}
