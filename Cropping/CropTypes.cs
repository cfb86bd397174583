namespace OneTouchPhoto.Cropping
{
    /// <summary>What the mouse is doing with the crop frame.</summary>
    public enum MouseMode { None, Selected, Drawing }

    /// <summary>The corner box or edge of the crop frame under the mouse.</summary>
    public enum ImageEditorCroppingCornerBoxType { None, Left, Right, Top, Bottom, LeftTop, RightTop, LeftBottom, RightBottom }
}
