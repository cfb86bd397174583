namespace OneTouchPhoto.Cropping
{
    /// <summary>
    /// This indicates the orientation for an image whose contents, at maximum resolution and no cropping (the full picture),
    /// has either a vertical or horizontal aspect ratio (length)
    /// </summary>
    public enum OrientationType { Horizontal, Vertical };

    /// <summary>
    /// Specifies the version of the image being edited.
    /// </summary>
    public enum ImageVersionType
    {
        /// <summary>
        /// Explicit values keep each version's number fixed if entries are reordered or stored as
        /// integers.
        /// </summary>
        Original = 0,
        Retouched = 1,
        ScreenMaster = 2,
        Widescreen = 3,
        Letterbox = 4,
        SquareThumb = 5,
        WidescreenThumb = 6,
        LetterboxThumb = 7,
        DvdBoxThumb = 8
    }

    /// <summary>
    /// Compares proportions, not pixel sizes.
    /// </summary>
    public enum AspectRatioCompareType { Equal, Wider, Taller };
}
