/*
 * Builds a static table of loadable image formats, which holds a single JPEG entry, and joins
 * their file-dialog filters into formatfilter. SetImageType fills the table on first use, clamps
 * the index and returns that entry, so formatfilter stays null until InitFormats or SetImageType
 * has run.
 */
using System;
using System.Windows.Forms;
using System.Drawing.Imaging;

namespace OneTouchPhoto.Cropping
{
    // This structure provides Image file load services. 
    internal struct ImageEditorImageLoader
    {
        static ImageEditorImageLoader[] allFormat;	// File format available.
        static int formatIndex;
        internal static string formatfilter;

        internal ImageFormat format;				// File Format.
        internal string extension;					// Extension letter.
        internal string filter; 					// Load Format Dialog box initializer.

        internal ImageEditorImageLoader(ImageFormat argformat, string argextension, string description)
        {
            format = argformat;
            extension = argextension;

            // Yields a description/pattern pair such as "... (*.jpg)|*.jpg".
            filter = description + " (*." + this.extension + ")|*." + this.extension;
        }
        internal static void InitFormats()
        {
            allFormat = new ImageEditorImageLoader[1];

            allFormat[0] = new ImageEditorImageLoader(ImageFormat.Jpeg, "jpg", "Joint Photographic Experts Group");

            formatfilter = allFormat[0].filter;
            // Entry 0 seeds the string, so with one format this loop never runs.
            for (int i = 1; i < allFormat.Length; i++)
            {
                formatfilter += "|" + allFormat[i].filter;
            }

            formatIndex = 0;				// Index into collection.
        }
        internal static ImageEditorImageLoader SetImageType(int index)
        {
            if (allFormat == null) InitFormats();
            // Out-of-range indexes are clamped rather than rejected: with one format, -2 and 5
            // both select entry 0.
            if (index < 0) index = 0;
            if (index >= allFormat.Length) index = allFormat.Length - 1;
            formatIndex = index;
            return allFormat[formatIndex];
        }
    }
}
