using System;
using System.Drawing;

namespace OneTouchPhoto
{
    public static partial class BitmapFilter
    {
        public static void SaveCrop(Bitmap dest, Bitmap mask, bool bInvert) { throw new NotImplementedException(); }
        public static void ConvertToIndexed(ref Bitmap b, bool b1, bool b2) { throw new NotImplementedException(); }
    }
}
