/*
 * A Windows Forms user control that shows a picture, dims it and lets the user set a crop frame
 * with the mouse or from ruler values, then cuts that frame out of the full-size original. The
 * live frame is held in selectedRectangle, in picture-box pixels, and mirrored in the cropTop,
 * cropLeft, cropWidth and cropHeight fields. Every redraw starts from a fresh clone of
 * drawingImage, runs RePaintPic to clamp the frame into the box and dim the bitmap, then draws the
 * frame on top. GetCropMask turns the frame into source pixels through the ruler scale and image
 * resolution, and ApplyCrop copies that region. For circle and ellipse shapes a scaled template
 * mask is kept in cropImage for MaskTheImage and MergeCropMask.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.Drawing.Drawing2D;

namespace OneTouchPhoto.Cropping
{
    /// <summary>
    /// Two views of the frame are kept in step here. The CropTop and CropLeft setters write through
    /// to selectedRectangle, but CropWidth and CropHeight do not, so callers that change a size set
    /// selectedRectangle's width or height themselves. The Locked setters change the opposite side
    /// of selectedRectangle instead.
    /// </summary>
    public class ImageCropping : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Owning form. Most methods read its shape flags (cropSquare, cropCircle, cropEllipse),
        /// cropEnabled, rulerMM and ruler scale. Mouse-up writes its dragFlag and bCropMoved, and
        /// mouse-enter asks it for the aspect ratio and the rescaled selection.
        /// </summary>
        FrmMain frmMain;
        #region GLOBAL DECLARATION

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem cancelToolStripMenuItem;
        private System.Windows.Forms.PictureBox CroppingBox;

        /// <summary>
        /// Edge or corner handle the pointer was last over, taken from CursorCheck while no button
        /// is held. MouseMove uses it to pick a resize case; None means a held button moves the
        /// whole frame instead.
        /// </summary>
        private ImageEditorCroppingCornerBoxType cornerBoxBorder = ImageEditorCroppingCornerBoxType.None;
        /// <summary>
        /// Set after a drag has redrawn the preview. MouseUp only does its final redraw, with both
        /// frame drawings, when this is true.
        /// </summary>
        private Boolean rePaint = false;
        /// <summary>
        /// Set by every resize case in MouseMove but not by a plain move. MouseUp passes it on to
        /// FrmMain, recomputes dragW and dragH, then clears it.
        /// </summary>
        private bool dragFlag = false;
        /// <summary>
        /// Frame width and height scaled into original-image pixels by getCropSize.
        /// </summary>
        private double dragW;
        private double dragH;
        /// <summary>
        /// True from a press until the release. It selects the drag paths in MouseMove and keeps
        /// ImageCropping_Resize from reloading the preview, and with it the default frame, during a
        /// drag.
        /// </summary>
        private bool mouseDown = false;


        /////////////////////////////////////////////////////////////
        // Following is for calculating crop size and position: /////
        /////////////////////////////////////////////////////////////
        // Rectangle selection.
        public Rectangle originalRectangle;                 // Cropping box area (pixels of CroppingBox).
        public Rectangle selectedRectangle;                 // Cropping area (pixels of CroppingBox).
        public RectangleF selectedRectangleF;               // Cropping area (inches on printing paper)
        /// <summary>
        /// Copy of selectedRectangle taken at the end of every MouseMove and read back through
        /// SelectedRectangle.
        /// </summary>
        public Rectangle finalRectangle;

        /// <summary>
        /// Frame origin and size in box pixels as the ruler sees them. GetCropMask converts these,
        /// not selectedRectangle directly, into source pixels, after copying them from
        /// selectedRectangle when a shape is chosen.
        /// </summary>
        private int cropTop;
        private int cropLeft;
        private int cropWidth;
        private int cropHeight;

        /// <summary>
        /// Limits taken from the box size when an image is loaded. The Bottom and Right drag cases
        /// compare against newHeight and newWidth, and newLeft and newTop hold the frame origin
        /// when a circle or ellipse resize begins.
        /// </summary>
        private int newWidth;
        private int newHeight;
        private int newLeft;
        private int newTop;

        /// <summary>
        /// The edge margins are all zero, so the frame may touch every box edge. The 50 by 50
        /// minimum is kept both by RePaintPic and by each resize case.
        /// </summary>
        private const int minTop = 0;
        private const int minLeft = 0;
        private const int minRight = 0;
        private const int minBottom = 0;
        private const int minHeight = 50;
        private const int minWidth = 50;
        /////////////////////////////////////////////////////////////

        private Bitmap inputImage, originalImage, cropImage;
        /// <summary>
        /// Untouched copy of the input picture. Each redraw disposes the picture box's current
        /// bitmap and replaces it with a fresh clone of this, so no earlier dimming or frame
        /// lingers.
        /// </summary>
        private Image drawingImage;

        /// <summary>
        /// The line, surrounding and corner-box settings below are passed into every
        /// ImageEditorDrawCornerBoxType made for drawing; their property setters redraw the preview
        /// at once.
        /// </summary>
        private Color croppingAreaLineColor = Color.White;
        private int croppingAreaLineWidth = 1;
        private DashStyle croppingAreaLineStyle = DashStyle.Dash;

        private Color surroundingCroppingAreaColor = Color.Black;

        private int croppingCornerBoxSize = 5;
        private Color croppingCornerBoxColor = Color.White;
        private int croppingCornerBoxLineWidth = 1;

        private MouseMode mMode = MouseMode.Selected;

        private double dAspectRatio = 1.0;                                            // Locked aspect ratio. if 0, not locked
        /// <summary>
        /// Pointer position at the last move event. Each move shifts the frame by the distance from
        /// here and then stores the new position, so a drag is applied one small step at a time.
        /// </summary>
        private Point startPoint = new Point(0, 0);
        /// <summary>
        /// Original-to-box scale factors per axis, filled by getCropSize.
        /// </summary>
        double ratioW = 1.0;
        double ratioH = 1.0;
        #endregion

        #region CONSTRUCTOR
        /// <summary>
        /// Needs the owning FrmMain, since nearly every method reads its flags. Press, move and
        /// release handlers for the picture box are wired here, while MouseEnter, Load and Resize
        /// are wired in InitializeComponent. The mode starts as None, so the first press begins a
        /// selection.
        /// </summary>
        public ImageCropping(FrmMain form) : base()
        {
            InitializeComponent();
            frmMain = form;

            // Initial values for rectangle.
            originalRectangle.X = 0;
            originalRectangle.Y = 0;
            originalRectangle.Width = 0;
            originalRectangle.Height = 0;

            selectedRectangle.X = 0;
            selectedRectangle.Y = 0;
            selectedRectangle.Width = 0;
            selectedRectangle.Height = 0;

            selectedRectangleF.X = 0;
            selectedRectangleF.Y = 0;
            selectedRectangleF.Width = 0;
            selectedRectangleF.Height = 0;

            CroppingBox.MouseDown += new MouseEventHandler(CroppingBoxMouseDown);
            CroppingBox.MouseMove += new MouseEventHandler(CroppingBoxMouseMove);
            CroppingBox.MouseUp += new MouseEventHandler(CroppingBoxMouseUp);
            ImageEditorMouseMode = MouseMode.None;
            cornerBoxBorder = ImageEditorCroppingCornerBoxType.None;
            ImageEditorMouseMode = MouseMode.None;
            CroppingBox.Cursor = Cursors.Arrow;
        }

        /// <summary>
        /// Returns finalRectangle, the frame as it stood after the last MouseMove, rather than the
        /// live selectedRectangle; CurrentRectangle gives the live value.
        /// </summary>
        public Rectangle SelectedRectangle
        {
            get { return finalRectangle; }
            set { finalRectangle = value; }
        }

        public Rectangle CurrentRectangle
        {
            get { return selectedRectangle; }
            set { selectedRectangle = value; }
        }

        /// <summary>
        /// The setter rounds each float by adding 0.5 and truncating toward zero: 10.4 gives 10,
        /// 10.6 gives 11, and -0.7 gives 0. The crop fields are not updated here; DrawCropXY sets
        /// this and then redraws.
        /// </summary>
        public RectangleF CurrentRectangleF
        {
            get { return selectedRectangleF; }
            set { selectedRectangleF = value;
                selectedRectangle.X = (int)(selectedRectangleF.X + 0.5f);
                selectedRectangle.Y = (int)(selectedRectangleF.Y + 0.5f);
                selectedRectangle.Width = (int)(selectedRectangleF.Width + 0.5f);
                selectedRectangle.Height = (int)(selectedRectangleF.Height + 0.5f);
            }
        }

        /// <summary>
        /// Position and size of the picture box within this control, built fresh on each read.
        /// </summary>
        public Rectangle ImageRectangle
        {
            get
            {
                Rectangle imageRect = new Rectangle
                {
                    X = CroppingBox.Left,
                    Y = CroppingBox.Top,
                    Width = CroppingBox.Width,
                    Height = CroppingBox.Height
                };

                return imageRect;
            }
        }

        public Image CroppingBoxImage
        {
            get { return CroppingBox.Image; }
        }

        public ImageCropping(ImageCropping imageCropping)
        {
        }
        #endregion

        #region 'PROPERTIES
        /// <summary>
        /// Setting a picture rebuilds the preview: the old box bitmap is disposed and replaced by a
        /// clone, a new clean copy is taken, the default frame for the chosen shape is placed, then
        /// the bitmap is dimmed and the frame drawn. Setting null only stores the null and leaves
        /// the preview as it was. Since the box autosizes, the defaults below use the box size
        /// after the new image is in.
        /// </summary>
        public Bitmap InputImage
        {
            get
            {
                return this.inputImage;
            }
            set
            {
                this.inputImage = value;

                if (this.inputImage != null)
                {
                    // The preview works on clones, so the drawing done on it never changes
                    // inputImage. drawingImage is the clean copy that each redraw starts from; it
                    // is taken from inputImage because setting CroppingBox.Image can resize the
                    // control, and the reload that Resize runs leaves a framed preview there.
                    Image imgOld = CroppingBox.Image;
                    CroppingBox.Image = (Image)this.inputImage.Clone();
                    if (imgOld != null)
                    {
                        imgOld.Dispose();
                    }
                    // The box sits at the control origin, so box pixels and frame coordinates both
                    // start at 0.
                    CroppingBox.Location = new Point(0, 0);
                    if (drawingImage != null)
                    {
                        drawingImage.Dispose();
                    }
                    drawingImage = (Image)this.inputImage.Clone();

                    // load defaults
                    if (frmMain.cropSquare == true)
                    {
                        CropLeft = selectedRectangle.X = 0;
                        CropTop = selectedRectangle.Y = 0;
                        Console.WriteLine("InputImage1 SelectedRectangle.X,Y = " + selectedRectangle.X + " " + selectedRectangle.Y);
                        CropHeight = selectedRectangle.Height = CroppingBox.Height - minBottom;
                        CropWidth = selectedRectangle.Width = CroppingBox.Width - minRight;
                        Console.WriteLine("InputImage1 SelectedRectangle.Width,Height = " + selectedRectangle.Width + " " + selectedRectangle.Height);
                        newHeight = CroppingBox.Height - minBottom;
                        newWidth = CroppingBox.Width - minRight;
                    }

                    // A circle starts as the largest centred square. With a 400 by 300 box the
                    // first branch sets CropLeft to 0 + (400 - 300) / 2 = 50 and a 300 by 300
                    // frame; a 300 by 400 box sets CropTop to 50 instead. The conditions are >=
                    // and >, so exactly one branch runs.
                    if (frmMain.cropCircle == true)
                    {
                        CropLeft = selectedRectangle.X = 0;
                        CropTop = selectedRectangle.Y = 0;
                        Console.WriteLine("InputImage2 SelectedRectangle.X,Y = " + selectedRectangle.X + " " + selectedRectangle.Y);
                        if (CroppingBox.Width >= CroppingBox.Height)
                        {
                            CropLeft = CropLeft + (CroppingBox.Width - CroppingBox.Height) / 2;
                            newHeight = CropHeight = selectedRectangle.Height = CroppingBox.Height - minBottom;
                            // cropHeight was set through CropHeight on the line above, so the
                            // width copies the height just chosen.
                            newWidth = CropWidth = selectedRectangle.Width = cropHeight;
                            Console.WriteLine("InputImage3 SelectedRectangle.Width = " + selectedRectangle.Width);
                        }
                        if (CroppingBox.Height > CroppingBox.Width)
                        {
                            CropTop = CropTop + (CroppingBox.Height - CroppingBox.Width) / 2;
                            newWidth = CropWidth = selectedRectangle.Width = CroppingBox.Width - minRight;
                            newHeight = CropHeight = selectedRectangle.Height = cropWidth;
                            Console.WriteLine("InputImage3 SelectedRectangle.Height = " + selectedRectangle.Height);
                        }

                        selectedRectangle.X = cropLeft;
                        selectedRectangle.Y = cropTop;
                        Console.WriteLine("InputImage3 SelectedRectangle.X,Y,Width = " + selectedRectangle.X + " " + selectedRectangle.Y + " " + selectedRectangle.Width);
                    }

                    // An ellipse also starts as the whole box. With no shape flag set, the frame
                    // keeps whatever it held before.
                    if (frmMain.cropEllipse == true)
                    {
                        CropLeft = selectedRectangle.X = 0;
                        CropTop = selectedRectangle.Y = 0;
                        Console.WriteLine("InputImage4 SelectedRectangle.X,Y = " + selectedRectangle.X + " " + selectedRectangle.Y);
                        newHeight = CropHeight = selectedRectangle.Height = CroppingBox.Height - minBottom;
                        newWidth = CropWidth = selectedRectangle.Width = CroppingBox.Width - minRight;
                    }
                    // The frame is drawn after RePaintPic, so the dimming lies beneath it and the
                    // clamped frame is what gets drawn.
                    CroppingBox.Image.Dispose();
                    CroppingBox.Image = (Bitmap)drawingImage.Clone();
                    RePaintPic();

                    ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType = new ImageEditorDrawCornerBoxType(CroppingAreaLineColor, CroppingCornerBoxColor, CroppingAreaLineWidth, CroppingCornerBoxSize, CroppingAreaLineStyle, frmMain);
                    imageEditorDrawCornerBoxType.DrawDragSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);
                    imageEditorDrawCornerBoxType.DrawSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);
                }
            }
        }

        /// <summary>
        /// Stores the full-size source that cropping reads and sizes the frame to it. Pixels over
        /// dots per inch gives inches, times 25.4 gives millimetres when the ruler is metric, and
        /// times the ruler scale gives box pixels: 3000 pixels at 300 dpi is 10 inches, and with a
        /// ruler value of 30 the frame height becomes 300. The value must not be null, since its
        /// size is read at once; X, Y and the crop fields are left alone.
        /// </summary>
        public Bitmap OriginalImage
        {
            get
            {
                return this.originalImage;
            }
            set
            {
                this.originalImage = value;

                // load defaults
                double origHeightInch = (double)originalImage.Height / (double)originalImage.VerticalResolution;
                double origWidthInch = (double)originalImage.Width / (double)originalImage.HorizontalResolution;
                if (frmMain.rulerMM == true)
                {
                    origHeightInch = origHeightInch * 25.4;
                    origWidthInch = origWidthInch * 25.4;
                }
                selectedRectangle.Height = (int)(origHeightInch * frmMain.ruler.RulerValueVr);
                selectedRectangle.Width = (int)(origWidthInch * frmMain.ruler.RulerValueHr); 
            }
        }

        /// <summary>
        /// Exposes cropImage, the indexed shape mask that GetCropMask builds for circle and ellipse
        /// crops.
        /// </summary>
        public Bitmap CroppingImage
        {
            get
            {
                return this.cropImage;
            }

            set
            {
                cropImage = value;
            }
        }

        /// <summary>
        /// Fits the input picture inside this control, keeping its shape; the larger shrink ratio
        /// decides. For 800 by 400 in a 400 by 400 control, ratioW is 2 and ratioH 1, so the result
        /// is 400 by 200. Both outputs are 0 when there is no picture.
        /// </summary>
        private void ResizeImage(out int nWidth, out int nHeight)
        {
            nWidth = 0;
            nHeight = 0;

            if (this.InputImage != null)
            {
                int imgWidth = this.InputImage.Width;
                int imgHeight = this.InputImage.Height;

                double ratioW = System.Convert.ToDouble(imgWidth) / System.Convert.ToDouble(this.Size.Width);
                double ratioH = System.Convert.ToDouble(imgHeight) / System.Convert.ToDouble(this.Size.Height);

                if (ratioW > ratioH)
                {
                    nWidth = System.Convert.ToInt32(System.Convert.ToDouble(imgWidth) / ratioW);
                    nHeight = System.Convert.ToInt32(System.Convert.ToDouble(imgHeight) / ratioW);
                }
                else
                {
                    nWidth = System.Convert.ToInt32(System.Convert.ToDouble(imgWidth) / ratioH);
                    nHeight = System.Convert.ToInt32(System.Convert.ToDouble(imgHeight) / ratioH);
                }
            }
        }

        // Set/Get the desired aspect ratio of the crop.
        public double AspectRatio
        {
            get { return dAspectRatio; }
            set { dAspectRatio = value; }
        }

        public MouseMode ImageEditorMouseMode
        {
            get
            {
                return this.mMode;
            }
            set
            {
                this.mMode = value;
            }
        }

        /// <summary>
        /// Also moves selectedRectangle.Y, so a ruler change moves the frame at once. No clamping
        /// happens here; RePaintPic does that on the next redraw.
        /// </summary>
        public int CropTop     //RULER  Units are pixels
        {
            get
            {
                return cropTop;
            }
            set
            {
                cropTop = value;
                selectedRectangle.Y = cropTop;
            }
        }

        public int CropLeft  //RULER  Units are pixels
        {
            get
            {
                return cropLeft;
            }
            set
            {
                cropLeft = value;
                selectedRectangle.X = cropLeft;
            }
        }

        public int CropWidth   //RULER
        {
            get
            {
                return cropWidth;
            }
            set
            {
                cropWidth = value;
            }
        }

        /// <summary>
        /// With a ratio set, the height follows the width: width 300 at ratio 1.5 gives a height of
        /// (int)(300 / 1.5) = 200, written to selectedRectangle.Height as well.
        /// selectedRectangle.Width is left to the caller, as each drag case sets it next.
        /// </summary>
        public int CropWidthLocked     //RULER
        {
            get
            {
                return cropWidth;
            }
            set
            {
                if (dAspectRatio != 0)
                {
                    cropWidth = value;
                    cropHeight = (int)((double)cropWidth / dAspectRatio);
                    selectedRectangle.Height = cropHeight;
                    Console.WriteLine("selectedRectangle.Height = " + selectedRectangle.Height);
                }
                else
                    cropWidth = value;
            }
        }

        public int CropHeight  //RULER
        {
            get
            {
                return cropHeight;
            }
            set
            {
                cropHeight = value;
            }
        }

        /// <summary>
        /// Counterpart of CropWidthLocked: height 200 at ratio 1.5 gives width 300, written to
        /// selectedRectangle.Width. The cast truncates, so a height of 101 at 1.5 gives 151, not
        /// 152.
        /// </summary>
        public int CropHeightLocked     //RULER
        {
            get
            {
                return cropHeight;
            }
            set
            {
                if (dAspectRatio != 0)
                {
                    cropHeight = value;
                    cropWidth = (int)((double)cropHeight  * dAspectRatio);
                    selectedRectangle.Width = cropWidth;
                    Console.WriteLine("selectedRectangle.Height = " + selectedRectangle.Height);
                }
                else
                    cropHeight = value;
            }
        }

        /// <summary>
        /// An empty colour reads as white. Setting it redraws the preview only when drawingImage
        /// exists.
        /// </summary>
        public Color CroppingAreaLineColor
        {
            get
            {
                if (croppingAreaLineColor.IsEmpty)
                {
                    return Color.White;
                }
                else
                    return croppingAreaLineColor;
            }

            set
            {
                this.croppingAreaLineColor = value;
                if (drawingImage != null)
                {
                    ReDrawImage();
                }
            }
        }

        /// <summary>
        /// A stored width below 1 is raised to 1 on read, and since that goes through the setter,
        /// such a read also redraws the preview.
        /// </summary>
        public int CroppingAreaLineWidth
        {
            get
            {
                if (croppingAreaLineWidth < 1)
                {
                    CroppingAreaLineWidth = 1;
                    return croppingAreaLineWidth;
                }
                else
                    return croppingAreaLineWidth;
            }
            set
            {
                croppingAreaLineWidth = value;
                ReDrawImage();
            }
        }

        public DashStyle CroppingAreaLineStyle
        {
            get
            {
                return croppingAreaLineStyle;
            }
            set
            {
                croppingAreaLineStyle = value;
                ReDrawImage();
            }
        }

        /// <summary>
        /// An empty colour is replaced by black on read through the setter, which redraws.
        /// RePaintPic applies this colour at alpha 150.
        /// </summary>
        public Color SurroundingCroppingAreaColor
        {
            get
            {
                if (surroundingCroppingAreaColor.IsEmpty)
                {
                    SurroundingCroppingAreaColor = Color.Black;
                    return surroundingCroppingAreaColor;
                }
                else
                    return surroundingCroppingAreaColor;
            }
            set
            {
                surroundingCroppingAreaColor = value;
                ReDrawImage();
            }
        }

        /// <summary>
        /// Sizes below 3 are raised to 3 on read through the setter, which also redraws.
        /// </summary>
        public int CroppingCornerBoxSize
        {
            get
            {
                if (croppingCornerBoxSize < 3)
                {
                    CroppingCornerBoxSize = 3;
                    return croppingCornerBoxSize;
                }
                else
                    return croppingCornerBoxSize;
            }
            set
            {
                croppingCornerBoxSize = value;
                ReDrawImage();
            }
        }

        public Color CroppingCornerBoxColor
        {
            get
            {
                if (croppingCornerBoxColor.IsEmpty)
                {
                    return Color.White;
                }
                else
                    return croppingCornerBoxColor;
            }
            set
            {
                croppingCornerBoxColor = value;
                ReDrawImage();
            }
        }

        public int CroppingCornerBoxLineWidth
        {
            get
            {
                return croppingCornerBoxLineWidth;
            }
            set
            {
                croppingCornerBoxLineWidth = value;
                ReDrawImage();
            }
        }
        #endregion

        #region 'EVENTS

        #region CroppingBoxMouseDown, CroppingMouseDown, CroppingBoxMouseMove, CroppingBoxMouseUp

        /// <summary>
        /// Apart from setting mouseDown, acts only while FrmMain has not enabled cropping and the
        /// mode is None or Selected. Over a resize handle, shown by one of the four sizing cursors,
        /// it returns so MouseMove can resize, first saving the frame origin in newLeft and newTop
        /// for circles and ellipses. Otherwise it records startPoint for a move, redraws the frame
        /// and switches to Selected with a hand cursor.
        /// </summary>
        private void CroppingBoxMouseDown(object sender, MouseEventArgs e)
        {
            mouseDown = true;
            if (frmMain.cropEnabled == false)                  // Allow drawing of cropping area.
            {
                if (this.ImageEditorMouseMode == MouseMode.None || this.ImageEditorMouseMode == MouseMode.Selected)
                {
                    if (this.ImageEditorMouseMode == MouseMode.Selected)
                    {
                        if (CroppingBox.Cursor == Cursors.SizeNS || CroppingBox.Cursor == Cursors.SizeWE ||
                            CroppingBox.Cursor == Cursors.SizeNWSE || CroppingBox.Cursor == Cursors.SizeNESW)
                        {
                            if ((frmMain.cropCircle == true) || (frmMain.cropEllipse == true))
                            {
                                newLeft = selectedRectangle.X;
                                newTop = selectedRectangle.Y;
                            }
                            return;
                        }
                    }

                    // get start point with offset.
                    startPoint = new Point(e.X, e.Y);

                    ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType = new ImageEditorDrawCornerBoxType(CroppingAreaLineColor, CroppingCornerBoxColor, CroppingAreaLineWidth, CroppingCornerBoxSize, CroppingAreaLineStyle, frmMain);

                    // Order matters: fresh clone, then clamping and dimming, then both frame
                    // drawings, so nothing from an earlier frame remains.
                    CroppingBox.Image.Dispose();
                    CroppingBox.Image = (Bitmap)drawingImage.Clone();
                    RePaintPic();

                    imageEditorDrawCornerBoxType.DrawDragSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);
                    imageEditorDrawCornerBoxType.DrawSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);

                    // Paints the bitmap straight onto the box surface so the new frame shows
                    // before the next normal paint.
                    DrawImgOnPic(CroppingBox.Image);

                    this.ImageEditorMouseMode = MouseMode.Selected;
                    CroppingBox.Cursor = Cursors.Hand;
                }
            }
        }

        /// <summary>
        /// Same path as a press on the box but with no pointer position: startPoint is left
        /// unchanged, and mouseDown is cleared again at the end, so it only redraws the frame and
        /// enters Selected mode.
        /// </summary>
        public void CroppingMouseDown()
        {
            mouseDown = true;
            if (frmMain.cropEnabled == false)                  // Allow drawing of cropping area.
            {
                if (this.ImageEditorMouseMode == MouseMode.None || this.ImageEditorMouseMode == MouseMode.Selected)
                {
                    if (this.ImageEditorMouseMode == MouseMode.Selected)
                    {
                        if (CroppingBox.Cursor == Cursors.SizeNS || CroppingBox.Cursor == Cursors.SizeWE ||
                            CroppingBox.Cursor == Cursors.SizeNWSE || CroppingBox.Cursor == Cursors.SizeNESW)
                        {
                            return;
                        }
                    }

                    ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType = new ImageEditorDrawCornerBoxType(CroppingAreaLineColor, CroppingCornerBoxColor, CroppingAreaLineWidth, CroppingCornerBoxSize, CroppingAreaLineStyle, frmMain);

                    CroppingBox.Image.Dispose();
                    CroppingBox.Image = (Bitmap)drawingImage.Clone();
                    RePaintPic();

                    imageEditorDrawCornerBoxType.DrawDragSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);
                    imageEditorDrawCornerBoxType.DrawSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);

                    DrawImgOnPic(CroppingBox.Image);

                    this.ImageEditorMouseMode = MouseMode.Selected;
                    CroppingBox.Cursor = Cursors.Hand;
                }
            }
            mouseDown = false;

        }

        // Bridge to DrawDragSelectionBox by directly passing cropping area
        public void DrawCropXY(RectangleF selectedRect)
        {
            // The rectangle from the ruler is taken unless FrmMain reports a circle drag in
            // progress; in that case the current frame is redrawn as it stands.
            if (((frmMain.cropCircle == true) && (frmMain.dragCircle == false)) || (frmMain.cropCircle == false))
            {
                CurrentRectangleF = selectedRect;                       // Updates selectedRectangle, Height, Width 
            }
            DrawCrop();
        }

        /// <summary>
        /// Rebuilds the preview from the clean copy: clone, clamp and dim through RePaintPic, then
        /// both frame drawings on the new bitmap.
        /// </summary>
        private void DrawCrop()
        {
                ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType
                    = new ImageEditorDrawCornerBoxType(this.CroppingAreaLineColor, this.CroppingCornerBoxColor,
                        this.CroppingAreaLineWidth, this.CroppingCornerBoxSize, this.CroppingAreaLineStyle, frmMain);

                this.CroppingBox.Image.Dispose();
                this.CroppingBox.Image = (Image)drawingImage.Clone();

                RePaintPic();

                imageEditorDrawCornerBoxType.DrawDragSelectionBox(this.selectedRectangle, (Bitmap)this.CroppingBox.Image);
                imageEditorDrawCornerBoxType.DrawSelectionBox(this.selectedRectangle, (Bitmap)this.CroppingBox.Image);
        }

        /// <summary>
        /// After a successful cut the result becomes both the preview source and the new original,
        /// so a second crop works on the output of the first. OriginalImage is set after
        /// InputImage, so its ruler-based frame size replaces the default size InputImage placed.
        /// </summary>
        public void CropImage()
        {
            Bitmap bmpCrop = (Bitmap)GetCroppedImage();
            // With no shape chosen, or a cut that failed (already reported), the pictures stay.
            if (bmpCrop == null)
            {
                return;
            }
            InputImage = bmpCrop;
            OriginalImage = InputImage;
        }

        private void DrawImgOnPic(Image argImage)
        {
            Graphics g = this.CroppingBox.CreateGraphics();
            g.DrawImage(argImage, this.CroppingBox.ClientRectangle);
            g.Dispose();
        }

        /// <summary>
        /// Convert.ToInt32 rounds halves to the even neighbour, so the extra step fires only when
        /// that rounding went down by exactly one half: 2.5 becomes 2 and then 3, while 3.5 becomes
        /// 4 with a difference of -0.5 and stays. Halves therefore round upward; 2.6 becomes 3 with
        /// a difference of -0.4 and stays.
        /// </summary>
        public static int DecimalToInteger(double argDouble)   //RULER
        {
            int returnValue;
            returnValue = Convert.ToInt32(argDouble);
            if (Convert.ToDecimal(argDouble - returnValue) >= Convert.ToDecimal(0.5))
            {
                returnValue = returnValue+1;
            }
            return returnValue;
        }

        /// <summary>
        /// Draws srcBmp stretched to exactly expWidth by expHeight on a new bitmap. A null source
        /// gives null. If building the sized bitmap throws, a message box is shown and the 50 by 50
        /// placeholder is returned.
        /// </summary>
        private Bitmap FormPreview(Bitmap srcBmp, int expHeight, int expWidth)
        {
            Bitmap bmpPrev = new Bitmap(50, 50);
            try
            {
                Bitmap bmpSized = new Bitmap(expWidth, expHeight);
                bmpPrev.Dispose();
                bmpPrev = bmpSized;
                Graphics gPrev = Graphics.FromImage(bmpPrev);
                if (srcBmp == null)
                {
                    return null;
                }

                gPrev.DrawImage(srcBmp, 0, 0, bmpPrev.Width, bmpPrev.Height);
                gPrev.Dispose();
            }
            catch
            {
                System.Windows.Forms.MessageBox.Show("Error loading crop image");
            }

            return bmpPrev;
        }

        /// <summary>
        /// Clamps the frame into the box, then dims. Sizes are fixed first: below 50 is raised to
        /// 50, and box-sized or larger is cut to the box. Then position: negative origins go to 0,
        /// and a frame running past the far edge is shifted back. In a 400-wide box, X 380 with
        /// width 60 ends at 440, so X becomes 340. Finally the whole bitmap gets a fill of the
        /// surrounding colour at alpha 150, under the frame drawn afterwards.
        /// </summary>
        public void RePaintPic()
        {
            if (selectedRectangle.Height < minHeight)
            {
                CropHeight = minHeight;
                selectedRectangle.Height = cropHeight;
            }
            if (selectedRectangle.Width < minWidth)
            {
                CropWidth = minWidth;
                selectedRectangle.Width = cropWidth;
            }
            if (selectedRectangle.X < minLeft)
            {
                CropLeft = minLeft;
                selectedRectangle.X = CropLeft;
            }
            if (selectedRectangle.Y < minTop)
            {
                CropTop = minTop;
                selectedRectangle.Y = cropTop;
            }

            // The >= test also reassigns a frame that is exactly box-sized, which changes nothing
            // but keeps cropHeight in step.
            if (selectedRectangle.Height >= (CroppingBox.Height - minBottom))
            {
                selectedRectangle.Height = (CroppingBox.Height - minBottom);
                CropHeight = selectedRectangle.Height;
                Console.WriteLine("SelectedRectangle.Height = " + selectedRectangle.Height);
            }

            if (selectedRectangle.Width >= (CroppingBox.Width - minRight))
            {
                CropWidth = (CroppingBox.Width - minRight);
                selectedRectangle.Width = cropWidth;
                Console.WriteLine("RepaintPic2 SelectedRectangle.Width = " + selectedRectangle.Width);
            }

            // The far edges are taken from the frame as clamped above. If the bottom edge passes
            // the box, the top is moved up so the frame ends exactly on the box edge, and the
            // height stays the same.
            int by = selectedRectangle.Height + selectedRectangle.Y;
            int bx = selectedRectangle.Width + selectedRectangle.X;
            if (by > CroppingBox.Height - minBottom)
            {
                CropTop = (CroppingBox.Height - minBottom) - selectedRectangle.Height;
                selectedRectangle.Y = cropTop;
                Console.WriteLine("RepaintPic2 SelectedRectangle.Y = " + selectedRectangle.Y);
            }

            if (bx > CroppingBox.Width - minRight)
            {
                CropLeft = (CroppingBox.Width - minRight) - selectedRectangle.Width;
                selectedRectangle.X = CropLeft;
                Console.WriteLine("RePaintPic2 SelectedRectangle.X = " + selectedRectangle.X);
            }

            Brush brush = new SolidBrush(Color.FromArgb(150, this.SurroundingCroppingAreaColor));
            Graphics g = Graphics.FromImage(this.CroppingBox.Image);

            Rectangle rectangle = new Rectangle(0, 0, CroppingBox.Width, CroppingBox.Height);
            g.FillRectangle(brush, rectangle);

            g.Dispose();
            brush.Dispose();
        }

        /// <summary>
        /// Copies the live frame into the crop fields; CropLeft and CropTop write the same values
        /// back into selectedRectangle.
        /// </summary>
        public void setCroppingOffset()
        {
            this.CropLeft =  selectedRectangle.Left;
            this.CropTop = selectedRectangle.Top;
            this.CropWidth = selectedRectangle.Width;
            this.CropHeight = selectedRectangle.Height;
        }

        /// <summary>
        /// Scales the frame from box pixels to original pixels per axis. A 3000 by 2000 original in
        /// a 600 by 400 box gives ratios of 5 and 5, so a 100 by 80 frame becomes 500 by 400.
        /// originalImage must be set.
        /// </summary>
        public void getCropSize()
        {
            double origHeight = (double)originalImage.Height;               // original picture
            double origWidth = (double)originalImage.Width;

            ratioH = origHeight / (double)CroppingBox.Height;                //     Because CroppingBox.Height and CroppingBox.Width have fixed value in 
            ratioW = origWidth / (double)CroppingBox.Width;                // Cropping.cs, we must scale to maintain proper aspect ratio for raster printing,
            dragW = selectedRectangle.Width * ratioW;
            dragH = selectedRectangle.Height * ratioH;
        }
        #endregion
		/// <summary>
		/// Used by CropImage: cuts originalImage at the rectangle GetCropMask works out. With no
		/// shape flag set, nothing is cut and null is returned; ApplyCrop also yields null after
		/// reporting a failure.
		/// </summary>
		private Image GetCroppedImage()
        {
            Image resultImage = null;
            Rectangle imageRect = new Rectangle();

            if (GetCropMask(ref imageRect))
            {
                resultImage = ApplyCrop(imageRect, ref originalImage);
            }

            return resultImage;
        }

        /// <summary>
        /// Cuts the original, a display image and an accumulated mask with the same rectangle so
        /// all three stay aligned. The rectangle is first shrunk to fit the original, keeping its
        /// shape: 1200 by 800 against a 1000-wide original has aspect 1.5 and becomes 1000 by 667.
        /// On any exception the partial bitmaps and the mask are disposed, the mask reference
        /// becomes null, an error dialog is shown and null is returned.
        /// </summary>
        public Image GetCroppedImage(ref Bitmap accumCropMask, ref Bitmap dispImage)
        {
            Image resultImage = null;
            Bitmap tempImage = null;
            Bitmap tempDispImage = null;

            try
            {
                Rectangle cropRect = new Rectangle();
                if (GetCropMask(ref cropRect))
                {
                    double fileAspect;
                    // A zero height takes the original's aspect instead, so the division here
                    // never uses a zero height.
                    if(cropRect.Height != 0)
                        fileAspect = (double)cropRect.Width / (double)cropRect.Height;
                    else
                        fileAspect = (double)originalImage.Width / (double)originalImage.Height;

                    if (cropRect.Height > originalImage.Height)
                    {
                        cropRect.Height = originalImage.Height;
                        cropRect.Width = (int)Math.Round(cropRect.Height * fileAspect);
                    }
                    if (cropRect.Width > originalImage.Width)
                    {
                        cropRect.Width = originalImage.Width;
                        cropRect.Height = (int)Math.Round(cropRect.Width / fileAspect);
                    }
                    resultImage = ApplyCrop(cropRect, ref originalImage);

                    // The display image is widened to 24-bit so ApplyCrop can cut it, and the cut
                    // is copied into a new 8-bit indexed bitmap of the crop size through
                    // BitmapFilter.CopyTo8bppGrayscale. The caller's dispImage is disposed and
                    // replaced through the reference.
                    if ((dispImage != null) && (resultImage != null))
                    {
                        //*** first crop the pixelated version that is to be returned in the
                        //***     dispImage reference variable

                        Rectangle dispImageRect = new Rectangle(0, 0, dispImage.Width, dispImage.Height);
                        tempDispImage = new Bitmap(dispImage.Width, dispImage.Height, PixelFormat.Format24bppRgb);

                        //** make bitmap with same resolution as original so that the image retains its
                        //** original physical dimensions.
                        tempDispImage.SetResolution(dispImage.HorizontalResolution, dispImage.VerticalResolution);

                        BitmapFilter.CopyTo24bppRgb(tempDispImage, dispImage, dispImageRect);
                        dispImage.Dispose();
                        tempImage = (Bitmap)ApplyCrop(cropRect, ref tempDispImage);
                        tempDispImage.Dispose();
                        dispImage = new Bitmap(cropRect.Width, cropRect.Height, PixelFormat.Format8bppIndexed);
                        // The new display bitmap takes the resolution of the cut, which ApplyCrop
                        // copied from the display image, so its physical size is kept.
                        dispImage.SetResolution(tempImage.HorizontalResolution, tempImage.VerticalResolution);
                        dispImageRect.Width = cropRect.Width;
                        dispImageRect.Height = cropRect.Height;
                        BitmapFilter.CopyTo8bppGrayscale(dispImage, tempImage, dispImageRect);
                        tempImage.Dispose();
                        tempImage = null;
                    }

                    //*** merge crop mask with input mask if necessary

                    MergeCropMask(cropRect, ref accumCropMask);
                }
            }
            catch (Exception ex)
            {
                if (tempDispImage != null)
                    tempDispImage.Dispose();
                if (tempImage != null)
                    tempImage.Dispose();
                if (resultImage != null)
                {
                    resultImage.Dispose();
                    resultImage = null;
                }
                if (accumCropMask != null)
                {
                    accumCropMask.Dispose();
                    accumCropMask = null;
                }
                string errMsg = "GetCroppedImage: " + ex.Message;
                MsgBoxForm errDlg = new MsgBoxForm("Error!!!", errMsg, false, true, false, false);
                errDlg.ShowDialog();
                errDlg.Dispose();
            }

            return resultImage;
        }

        /// <summary>
        /// With no mask yet, the current shape mask is cloned and used as the start. Otherwise the
        /// old mask is flattened to 24-bit, cut with the image's rectangle and, for circles and
        /// ellipses, overlaid with the current shape mask; the result is made indexed and replaces
        /// the old mask, which is disposed. If the cut fails, the old mask stays.
        /// </summary>
        private void MergeCropMask(Rectangle cropRect, ref Bitmap accumCropMask)
        {
            // When there is no accumulated mask yet, a copy of the shape mask from GetCropMask is
            // taken, so a later GetCropMask that replaces cropImage leaves it whole.
            if (accumCropMask == null)
            {
                accumCropMask = (cropImage != null) ? (Bitmap)cropImage.Clone() : null;
                return;
            }

            Bitmap maskBitmap = new Bitmap(accumCropMask.Width, accumCropMask.Height, PixelFormat.Format24bppRgb);
            maskBitmap.SetResolution(accumCropMask.HorizontalResolution, accumCropMask.VerticalResolution);
            BitmapFilter.SaveCrop(maskBitmap, accumCropMask, false);
            Bitmap croppedMaskBitmap = (Bitmap)ApplyCrop(cropRect, ref maskBitmap);
            if (frmMain.cropCircle == true || frmMain.cropEllipse == true)
            {
                if (croppedMaskBitmap != null)
                {
                    // The rectangle starts at 0,0 because croppedMaskBitmap already holds only the
                    // cut region, so MaskTheImage copies all of it.
                    Rectangle tempRect = new Rectangle(0, 0, cropRect.Width, cropRect.Height);
                    Bitmap tempImage = (Bitmap)MaskTheImage(tempRect, ref croppedMaskBitmap);
                    croppedMaskBitmap.Dispose();
                    croppedMaskBitmap = tempImage;
                }
            }

            if (croppedMaskBitmap != null)
            {
                BitmapFilter.ConvertToIndexed(ref croppedMaskBitmap, false, false);
                accumCropMask.Dispose();
                accumCropMask = croppedMaskBitmap;
            }

            maskBitmap.Dispose();
        }

        // Crop area in pixel coordinates.
        public bool GetCropMask(ref Rectangle cropRect)
        {
            bool returnValue = false;

            float imgRes_x = originalImage.HorizontalResolution;
            float imgRes_y = originalImage.VerticalResolution;

            if (frmMain.cropSquare == true || frmMain.cropCircle == true || frmMain.cropEllipse == true)
            {
                CropLeft = selectedRectangle.X;
                CropTop = selectedRectangle.Y;
                CropHeight = selectedRectangle.Height;
                CropWidth = selectedRectangle.Width;
                returnValue = true;
            }

            float rulerVr = frmMain.ruler.RulerValueVr;
            float rulerHr = frmMain.ruler.RulerValueHr;
            if (frmMain.rulerMM == true)
            {
                rulerVr = rulerVr * 25.4f;
                rulerHr = rulerHr * 25.4f;
            }
            double orig_Top = (double)cropTop / (double)rulerVr * imgRes_y;
            double orig_Left = (double)cropLeft / (double)rulerHr * imgRes_x;
            double orig_Height = (double)cropHeight / (double)rulerVr * imgRes_y;
            double orig_Width = (double)cropWidth / (double)rulerHr * imgRes_x;
            // The whole box converted into source pixels the same way, used as the bound for the
            // checks below.
            int outputMatrix_Height = DecimalToInteger((double)CroppingBox.Height / (double)rulerVr * imgRes_y);                // RULER
            int outputMatrix_Width = DecimalToInteger((double)CroppingBox.Width / (double)rulerHr * imgRes_x);                // RULER

            if (cropTop < minTop)
            {
                CropTop = minTop;
            }
            if (cropLeft < minLeft)
            {
                CropLeft = minLeft;
            }

            // cropRect is built from these four values. The edge checks that follow change only
            // the crop fields and, through the setters, selectedRectangle's position.
            int cropHeight_int = DecimalToInteger(orig_Height);
            int cropWidth_int = DecimalToInteger(orig_Width);
            int left_int = DecimalToInteger(orig_Left);
            int top_int = DecimalToInteger(orig_Top);
            if (cropWidth_int + CropLeft > (outputMatrix_Width - minRight))
            {
                CropLeft = outputMatrix_Width - (cropWidth_int + minRight);
                if(CropLeft < 0)
                {
                    CropWidth = CropWidth + CropLeft;
                    CropLeft = 0;
                }
            }
            if (cropHeight_int + cropTop > (outputMatrix_Height - minBottom))
            {
                CropTop = outputMatrix_Height - (cropHeight_int + minBottom);
                if (CropTop < 0)
                {
                    CropHeight = CropHeight + CropTop;
                    CropTop = 0;
                }
            }
            // A circle cut is square, using the height for both sides.
            if (frmMain.cropCircle == true)
            {
                cropWidth_int = cropHeight_int;
            } 
            cropRect.X = left_int;
            cropRect.Width = cropWidth_int;
            cropRect.Y = top_int;
            cropRect.Height = cropHeight_int;

            // For circles and ellipses a template bitmap from the resources is flattened to
            // 24-bit, stretched onto a white bitmap of the cut size with high-quality smoothing
            // and given the source resolution, then made indexed. It replaces cropImage, whose old
            // bitmap is disposed first.
            if (frmMain.cropCircle == true || frmMain.cropEllipse == true)
            {               
                Bitmap template = Resource1.crop_circle_transparency;
                Rectangle newRect = new Rectangle(0, 0, template.Width, template.Height);
                Bitmap newImage = new Bitmap(newRect.Width, newRect.Height, PixelFormat.Format24bppRgb);
                BitmapFilter.SaveCrop(newImage, template, false);
                template.Dispose();
                Bitmap newImage2 = new Bitmap(cropRect.Width, cropRect.Height, PixelFormat.Format24bppRgb);
                newImage2.SetResolution(imgRes_x, imgRes_y);
                Graphics g = Graphics.FromImage(newImage2);
                g.Clear(Color.White);
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.InterpolationMode = InterpolationMode.High;
                g.DrawImage(newImage, 0, 0, cropRect.Width, cropRect.Height);
                g.Dispose();
                newImage.Dispose();
                BitmapFilter.ConvertToIndexed(ref newImage2, false, false);
                if (cropImage != null)
                {
                    cropImage.Dispose();
                }
                cropImage = newImage2;
            }
            return returnValue;
        }

        // Calculate and return the cropped area.
        public Image ApplyCrop(Rectangle srcRect, ref Bitmap srcImage)
        {
            //initialize Graphics
            Bitmap bmpCrop = null;
            Graphics g = null;

            // Copies srcRect of srcImage onto a new white 24-bit bitmap of srcRect's size that
            // carries the source resolution. Areas the draw does not reach stay white. On failure
            // a dialog is shown and null is returned; srcImage is passed by reference but never
            // replaced.
            try
            {
                bmpCrop = new Bitmap(srcRect.Width, srcRect.Height, PixelFormat.Format24bppRgb); // generic Bitmap object
                g = Graphics.FromImage(bmpCrop);
                g.Clear(Color.White);
                bmpCrop.SetResolution(srcImage.HorizontalResolution, srcImage.VerticalResolution);
                this.Cursor = Cursors.AppStarting;

                Rectangle bmpCropRect;
                // A circle draws into a square whose side is the height, so any width beyond the
                // height stays white.
                if (frmMain.cropCircle == true)
                {
                    bmpCropRect = new Rectangle(0, 0, srcRect.Height, srcRect.Height);
                }
                else
                    bmpCropRect = new Rectangle(0, 0, srcRect.Width, srcRect.Height);
                // GraphicsUnit.Pixel makes srcRect count source pixels, and the copy is stretched
                // when the two rectangles differ in size.
                g.DrawImage(srcImage, bmpCropRect, srcRect, GraphicsUnit.Pixel);
                g.Dispose();
            }
            catch (Exception ex)
            {
                if (bmpCrop != null)
                {
                    bmpCrop.Dispose();
                    bmpCrop = null;
                }
                if (g != null)
                {
                    g.Dispose();
                }
                string errMsg = "ApplyCrop: " + ex.Message;
                MsgBoxForm errDlg = new MsgBoxForm("Error!!!", errMsg, false, true, false, false);
                errDlg.ShowDialog();
                errDlg.Dispose();
            }

            return bmpCrop;
        }

        // Masks the cut image for transparency effects like circle or ellipse
        public Image MaskTheImage(Rectangle srcRect, ref Bitmap srcImage)
        {           
            // Copies srcRect of srcImage onto a new white bitmap of that size, then draws the
            // shape mask cropImage stretched over the same area, so the mask lies on top of the
            // picture. Circles use a square with the height as its side, as in ApplyCrop. Without
            // a mask the source is only cloned.
            this.Cursor = Cursors.AppStarting;
            Bitmap imgMask;
            if (cropImage != null)
            {
                Rectangle bmpCropRect = new Rectangle(0, 0, srcRect.Width, srcRect.Height);
                if (frmMain.cropCircle == true)
                {
                    bmpCropRect = new Rectangle(0, 0, srcRect.Height, srcRect.Height);
                }
                imgMask = new Bitmap(srcRect.Width, srcRect.Height); // generic Bitmap object
                Graphics g = Graphics.FromImage(imgMask);
                g.Clear(Color.White);
                imgMask.SetResolution(srcImage.HorizontalResolution, srcImage.VerticalResolution);
                g.DrawImage(srcImage, bmpCropRect, srcRect, GraphicsUnit.Pixel);

                g.DrawImage(cropImage, bmpCropRect);
                g.Dispose();
            }
            else
            {
                imgMask = (Bitmap)srcImage.Clone();
            }

            return imgMask;
        }

        /// <summary>
        /// Rebuilds the preview at the current box size from the clean copy, then clamps and dims;
        /// the frame itself is not drawn here. Each appearance setter calls this so the new setting
        /// shows on the next frame drawing.
        /// </summary>
        private void ReDrawImage()
        {
            CropWidth = cropWidth;
            CropHeight = cropHeight;
            // FormPreview redraws the clean copy into a fresh bitmap at box size before it is
            // dimmed again, so no earlier dimming or frame stays on it.
            this.CroppingBox.Image = FormPreview((Bitmap)drawingImage, this.CroppingBox.Height, this.CroppingBox.Width);
            this.RePaintPic();
        }

        /// <summary>
        /// Same fitting as the private overload, but against the given size, with the result
        /// returned in the point's X and Y. A 1000 by 500 picture fitted to 200 by 200 has ratios 5
        /// and 2.5, so the result is 200 by 100. With no picture it returns 0,0.
        /// </summary>
        public Point ResizeImage(int cropWidth, int cropHeight)
        {
            int imgWidth = 0, imgHeight = 0;

            if (this.inputImage != null)
            {
                int originalImgWidth = this.InputImage.Width;
                int originalImgHeight = this.InputImage.Height;

                double ratioW = System.Convert.ToDouble(originalImgWidth) / System.Convert.ToDouble(cropWidth);
                double ratioH = System.Convert.ToDouble(originalImgHeight) / System.Convert.ToDouble(cropHeight);

                if (ratioW > ratioH)
                {
                    imgWidth = System.Convert.ToInt32(System.Convert.ToDouble(originalImgWidth) / ratioW);
                    imgHeight = System.Convert.ToInt32(System.Convert.ToDouble(originalImgHeight) / ratioW);
                }
                else
                {
                    imgWidth = System.Convert.ToInt32(System.Convert.ToDouble(originalImgWidth) / ratioH);
                    imgHeight = System.Convert.ToInt32(System.Convert.ToDouble(originalImgHeight) / ratioH);
                }
            }

            Point imagePoint = new Point
            {
                X = imgWidth,
                Y = imgHeight
            };

            return imagePoint;
        }
        #endregion

        /// <summary>
        /// Reassigning the picture to itself reruns the InputImage setter, which reloads the
        /// preview and resets the default frame; RotateImageCounterClockWise does the same.
        /// </summary>
        public void RotateImageClockWise()
        {
            this.InputImage = this.InputImage;
        }

        public void RotateImageCounterClockWise()
        {
            this.InputImage = this.InputImage;
        }

        #region COMPONENTS
        /// <summary>
        /// The picture box autosizes to its bitmap and the control autosizes around it, so loading
        /// a picture can resize both and raise Resize. The box's context menu holds one Cancel
        /// item.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImageCropping));
            this.CroppingBox = new System.Windows.Forms.PictureBox();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.cancelToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.CroppingBox)).BeginInit();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // CroppingBox
            // 
            this.CroppingBox.BackColor = System.Drawing.Color.White;
            this.CroppingBox.ContextMenuStrip = this.contextMenuStrip;
            this.CroppingBox.Image = ((System.Drawing.Image)(resources.GetObject("CroppingBox.Image")));
            this.CroppingBox.Location = new System.Drawing.Point(0, 0);
            this.CroppingBox.Margin = new System.Windows.Forms.Padding(0);
            this.CroppingBox.Name = "CroppingBox";
            this.CroppingBox.Size = new System.Drawing.Size(349, 349);
            this.CroppingBox.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
            this.CroppingBox.TabIndex = 0;
            this.CroppingBox.TabStop = false;
            this.CroppingBox.MouseEnter += new System.EventHandler(this.CroppingBox_MouseEnter);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.cancelToolStripMenuItem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            this.contextMenuStrip.Size = new System.Drawing.Size(107, 26);
            // 
            // cancelToolStripMenuItem
            // 
            this.cancelToolStripMenuItem.Name = "cancelToolStripMenuItem";
            this.cancelToolStripMenuItem.Size = new System.Drawing.Size(106, 22);
            this.cancelToolStripMenuItem.Text = "&Cancel";
            this.cancelToolStripMenuItem.Click += new System.EventHandler(this.cancelToolStripMenuItem_Click);
            // 
            // ImageCropping
            // 
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.Controls.Add(this.CroppingBox);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ImageCropping";
            this.Size = new System.Drawing.Size(352, 352);
            this.Load += new System.EventHandler(this.ImageCropping_Load);
            this.Resize += new System.EventHandler(this.ImageCropping_Resize);
            ((System.ComponentModel.ISupportInitialize)(this.CroppingBox)).EndInit();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Reloads the preview when the control loads, provided a picture was set beforehand.
        /// </summary>
        public void ImageCropping_Load(object sender, EventArgs e)
        {
            LoadCropBoxImage();
        }

        #endregion

        #region EVENTS

        #region "Load image to cropping box"
        /// <summary>
        /// Reassigns InputImage to itself to rerun its setter, rebuilding the preview and default
        /// frame at the current box size. Nothing happens when no picture is set.
        /// </summary>
        public void LoadCropBoxImage()
        {
            if (this.InputImage != null)
            {
                this.InputImage = InputImage;
            }
        }
        #endregion

        #region "Image cropping resize event"
        /// <summary>
        /// Skipped while a button is held, so a resize during a drag does not put the default frame
        /// back under the pointer.
        /// </summary>
        private void ImageCropping_Resize(object sender, EventArgs e)
        {
            if (!this.mouseDown)
            {
                this.LoadCropBoxImage();
            }
        }

        #endregion

        #region "Contextmenu crop event"

        /// <summary>
        /// Cuts the current frame out of the original and reloads the result as the preview.
        /// </summary>
        private void cropToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CropImage();
        }

        /// <summary>
        /// The reset itself is left to FrmMain.
        /// </summary>
        private void cancelToolStripMenuItem_Click(object sender, EventArgs e)
        {
            frmMain.ResetCropSettings();
        }
        #endregion

        #region "Cropping box event handler"
        /// <summary>
        /// Three paths. With a button held over a handle, the edge or corner in cornerBoxBorder is
        /// resized; with a button held elsewhere in Selected mode, the whole frame moves by the
        /// pointer's step; with no button, only the cursor and handle under the pointer are chosen.
        /// After any of them a circle's width is forced to its height, and finalRectangle is
        /// refreshed.
        /// </summary>
        private void CroppingBoxMouseMove(object sender, MouseEventArgs e)
        {
            if (mouseDown)
            {
                // Each resize case updates both the crop fields and selectedRectangle, and the
                // Locked setters keep the aspect ratio by also changing the opposite side.
                if (this.cornerBoxBorder != ImageEditorCroppingCornerBoxType.None)
                {
                    this.CroppingBox.Image.Dispose();
                    this.CroppingBox.Image = (Bitmap)drawingImage.Clone();
                    Graphics g = Graphics.FromImage(CroppingBox.Image);

                    switch (cornerBoxBorder)
                    {
                        // Dragging the top edge keeps the bottom fixed: Y moves to the pointer and
                        // the height becomes the old bottom minus the pointer, so bottom 300 with
                        // the pointer at 120 gives Y 120 and height 180. A move that would leave
                        // under 50 pixels or cross the bottom is ignored. For circles the move is
                        // taken only when the frame is within its load-time size or the pointer is
                        // below newTop; squares also need the pointer above the bottom.
                        case ImageEditorCroppingCornerBoxType.Top:
                            dragFlag = true;
                            if (((frmMain.cropCircle == false) || (selectedRectangle.Height <= newHeight && selectedRectangle.Width <= newWidth) || (e.Y >= newTop)) && 
                                ((frmMain.cropSquare == false) || (e.Y <= selectedRectangle.Bottom)))
                            {
                                if (selectedRectangle.Y >= minTop)
                                {
                                    int setTop = 0;
                                    if (e.Y > selectedRectangle.Bottom)
                                    {
                                        setTop = 1;
                                    }

                                    if (e.Y > minTop && setTop == 0 && Math.Abs(selectedRectangle.Y + selectedRectangle.Height - e.Y) >= minHeight)
                                    {
                                        CropHeightLocked = Math.Abs(this.selectedRectangle.Y + this.selectedRectangle.Height - e.Y);    // RULER
                                        selectedRectangle.Height = cropHeight;
                                        CropTop = e.Y;              // RULER
                                        selectedRectangle.Y = cropTop;
                                    }
                                }
                                else
                                {
                                    CropTop = minTop;       // RULER
                                    selectedRectangle.Y = cropTop;
                                }
                            }
                            break;

                        // A frame that already passes newWidth is shifted left to end on the box
                        // edge instead of being resized. Otherwise the width becomes the pointer X
                        // minus the left edge, if that is at least 50 and the pointer is inside
                        // the box and right of the left edge.
                        case ImageEditorCroppingCornerBoxType.Right:
                            dragFlag = true;
                            if (selectedRectangle.Width + selectedRectangle.X > (newWidth))
                            {
                                CropLeft = (CroppingBox.Width - minRight) - selectedRectangle.Width;
                                selectedRectangle.X = CropLeft;
                            }
                            else
                            {
                                int setWidth = 0;
                                if (e.X < (this.selectedRectangle.X))
                                {
                                    setWidth = 1;
                                }
                                if (e.X <= this.CroppingBox.Width - minRight && setWidth == 0 && Math.Abs(e.X - this.selectedRectangle.X) >= minWidth)
                                {
                                    CropWidthLocked = Math.Abs(e.X - this.selectedRectangle.X);         // RULER
                                    selectedRectangle.Width = cropWidth;
                                }
                            }
                            break;

                        // The vertical form of the Right case, using newHeight: an overflowing
                        // frame is moved up to end at newHeight, otherwise the height becomes the
                        // pointer Y minus the top.
                        case ImageEditorCroppingCornerBoxType.Bottom:
                            dragFlag = true;
                            if (selectedRectangle.Height + selectedRectangle.Y > (newHeight))
                            {
                                CropTop = (newHeight) - selectedRectangle.Height;
                                selectedRectangle.Y = cropTop;
                                Console.WriteLine("selectedRectangle.Y = " + selectedRectangle.Y);
                            }
                            else
                            {
                                int setHeight = 0;
                                if (e.Y < this.selectedRectangle.Y)
                                {
                                    setHeight = 1;
                                }
                                if (e.Y <= (newHeight) && setHeight == 0 && Math.Abs(e.Y - this.selectedRectangle.Y) >= minHeight)
                                {
                                    CropHeightLocked = Math.Abs(e.Y - this.selectedRectangle.Y);         // RULER
                                    selectedRectangle.Height = cropHeight;
                                    Console.WriteLine("selectedRectangle.Height = " + selectedRectangle.Height);
                                }
                            }
                            break;

                        // Mirror of the Top case with the right edge fixed: X 100 and width 200,
                        // so right 300, with the pointer at 150 gives X 150 and width 150.
                        case ImageEditorCroppingCornerBoxType.Left:
                            dragFlag = true;
                            if (selectedRectangle.X >= minLeft)
                            {
                                int setWidth = 0;
                                if (e.X > selectedRectangle.Right)
                                {
                                    setWidth = 1;
                                }
                                if (e.X > minLeft && setWidth == 0 && Math.Abs(selectedRectangle.X + selectedRectangle.Width - e.X) >= minWidth)
                                {
                                    CropWidthLocked = Math.Abs(this.selectedRectangle.X + this.selectedRectangle.Width - e.X);         // RULER
                                    selectedRectangle.Width = cropWidth;
                                    CropLeft = e.X;         // RULER
                                    selectedRectangle.X = CropLeft;
                                }
                            }
                            else
                            {
                                CropLeft = minLeft;       // RULER
                                selectedRectangle.X = CropLeft;
                            }
                            break;

                        // Combines the Left and Top rules, each accepted or refused on its own, so
                        // a corner drag may change only one side. With a locked ratio the width
                        // step already changes the height, and the vertical step then works from
                        // that changed frame.
                        case ImageEditorCroppingCornerBoxType.LeftTop:
                            dragFlag = true;
                            if (selectedRectangle.X >= minLeft)
                            {
                                if (e.X >= minLeft && selectedRectangle.Right - e.X >= minWidth)
                                {
                                    CropWidthLocked = selectedRectangle.Right - e.X;       // RULER
                                    selectedRectangle.Width = cropWidth;
                                    Console.WriteLine("CBMM-LT selectedRectangle.Width = " + selectedRectangle.Width);
                                    CropLeft = e.X;         // RULER
                                    selectedRectangle.X = CropLeft;
                                    Console.WriteLine("CBMM-LT SelectedRectangle.X = " + selectedRectangle.X);
                                }
                            }
                            else
                            {
                                selectedRectangle.X = minLeft;
                                CropLeft = minLeft;       // RULER
                            }

                            if (selectedRectangle.Y >= minTop)
                            {
                                if (e.Y >= minTop && selectedRectangle.Bottom - e.Y >= minHeight)
                                {
                                    CropHeightLocked = selectedRectangle.Bottom - e.Y;        // RULER
                                    selectedRectangle.Height = cropHeight;
                                    CropTop = e.Y;       // RULER
                                    selectedRectangle.Y = cropTop;
                                }
                            }
                            else
                            {
                                CropTop = minTop;       // RULER
                                selectedRectangle.Y = cropTop;
                                Console.WriteLine("selectedRectangle.Y = " + selectedRectangle.Y);
                            }
                            break;

                        // Stops when the frame already spans the box width and the pointer would
                        // make it at least as wide. Further checks need the pointer left of the
                        // right edge and below the top. Then the Left rule applies, and the height
                        // becomes the pointer Y minus the top, unless the frame overflows the
                        // bottom, in which case it is moved up to end there.
                        case ImageEditorCroppingCornerBoxType.LeftBottom:
                            dragFlag = true;
                            if (cropWidth >= (CroppingBox.Width - minRight))
                            {
                                if (cropWidth <= Math.Abs(selectedRectangle.X + selectedRectangle.Width - e.X))
                                {
                                    break;
                                }
                            }
                            if (cropHeight < (CroppingBox.Height - minBottom) || cropHeight > Math.Abs(e.Y - this.selectedRectangle.Y))
                            {
                                if (this.selectedRectangle.Height < CroppingBox.Height - minBottom || (this.selectedRectangle.Bottom - e.Y <= this.selectedRectangle.Height && Math.Abs(e.Y - this.selectedRectangle.Y) < this.selectedRectangle.Height)) // The +ve cascading
                                {
                                    if (e.X <= this.selectedRectangle.Right || e.Y >= this.selectedRectangle.Top )                 // The -ve cascading
                                    {
                                        if (e.Y >= this.selectedRectangle.Top && e.X <= this.selectedRectangle.Right)             // The -ve cascading
                                        {
                                            if (this.selectedRectangle.X >= minLeft)
                                            {
                                                if (e.X >= minLeft && Math.Abs(selectedRectangle.X + selectedRectangle.Width - e.X) >= minWidth)
                                                {
                                                    CropWidthLocked = Math.Abs(this.selectedRectangle.X + this.selectedRectangle.Width - e.X);       // RULER
                                                    selectedRectangle.Width = cropWidth;
                                                    Console.WriteLine("CBMM-LB selectedRectangle.Width = " + selectedRectangle.Width);
                                                    CropLeft = e.X;         // RULER
                                                    selectedRectangle.X = CropLeft;
                                                    Console.WriteLine("CBMM-LB SelectedRectangle.X = " + selectedRectangle.X);
                                                }
                                            }
                                            else
                                            {
                                                CropLeft = minLeft;         // RULER
                                                selectedRectangle.X = minLeft;
                                                Console.WriteLine("CBMM-LB SelectedRectangle.X: " + selectedRectangle.X);
                                            }
                                            if (this.selectedRectangle.Height + this.selectedRectangle.Y > this.CroppingBox.Height - minBottom)
                                            {
                                                CropTop = (CroppingBox.Height - minBottom) - selectedRectangle.Height;
                                                selectedRectangle.Y = cropTop;
                                            }
                                            else if (e.Y <= this.CroppingBox.Height - minBottom && this.selectedRectangle.Height >= minHeight)
                                            {
                                                CropHeightLocked = Math.Abs(e.Y - this.selectedRectangle.Y);        // RULER
                                                selectedRectangle.Height = cropHeight;
                                            }
                                        }
                                    }
                                }
                            }
                            break;
            
                        // Applies the Top rule, then a Right rule measured against the full box
                        // width rather than newWidth. CropTop is set to its own Y again, which
                        // leaves the frame where it is.
                        case ImageEditorCroppingCornerBoxType.RightTop:
                            dragFlag = true;
                            if (selectedRectangle.Y >= minTop)
                            {
                                if (e.Y >= minTop && selectedRectangle.Bottom - e.Y >= minHeight)
                                {
                                    CropHeightLocked = selectedRectangle.Bottom - e.Y;        // RULER
                                    selectedRectangle.Height = cropHeight;
                                    CropTop = e.Y;       // RULER
                                    selectedRectangle.Y = cropTop;
                                    Console.WriteLine("selectedRectangle.Y = " + selectedRectangle.Y);
                                }
                            }
                            else
                            {
                                CropTop = minTop;       // RULER
                                selectedRectangle.Y = cropTop;
                            }

                            if (selectedRectangle.Width + selectedRectangle.X > CroppingBox.Width - minRight)
                            {
                                CropLeft = (CroppingBox.Width - minRight) - selectedRectangle.Width;
                                selectedRectangle.X = CropLeft;
                                Console.WriteLine("CBMM-RT SelectedRectangle.X = " + selectedRectangle.X);
                            }
                            else if (e.X <= CroppingBox.Width - minRight && (e.X - selectedRectangle.X) >= minWidth)
                            {
                                CropWidthLocked = e.X - this.selectedRectangle.X;       // RULER
                                selectedRectangle.Width = cropWidth;
                                Console.WriteLine("CBMM-RT selectedRectangle.Width = " + selectedRectangle.Width);
                                CropTop = selectedRectangle.Y;       // RULER
                                selectedRectangle.Y = cropTop;
                                Console.WriteLine("CBMM-RT selectedRectangle.Y = " + selectedRectangle.Y);
                            }
                            break;

                       // Applies the Right and Bottom rules against the box edges. The pointer
                       // must also be past the left and top edges, so the frame never turns inside
                       // out.
                       case ImageEditorCroppingCornerBoxType.RightBottom:
                            dragFlag = true;
                            if (selectedRectangle.Width + selectedRectangle.X > CroppingBox.Width - minRight)
                            {
                                CropLeft = (CroppingBox.Width - minRight) - selectedRectangle.Width;
                                selectedRectangle.X = CropLeft;
                                Console.WriteLine("CBMM-RB SelectedRectangle.X = " + selectedRectangle.X);
                            }
                            else if (e.X <= CroppingBox.Width - minRight & e.X > this.selectedRectangle.X && Math.Abs(e.X - this.selectedRectangle.X) >= minWidth)
                            {
                                CropWidthLocked = Math.Abs(e.X - this.selectedRectangle.X);     // RULER
                                selectedRectangle.Width = cropWidth;
                            }

                            if (this.selectedRectangle.Height + this.selectedRectangle.Y > (this.CroppingBox.Height - minBottom))
                            {
                                CropTop = (CroppingBox.Height - minBottom) - selectedRectangle.Height;
                                selectedRectangle.Y = cropTop;
                            }
                            else if (e.Y <= (this.CroppingBox.Height - minBottom) & e.Y > this.selectedRectangle.Y && Math.Abs(e.Y - this.selectedRectangle.Y) >= minHeight)
                            {
                                CropHeightLocked = Math.Abs(e.Y - this.selectedRectangle.Y);        // RULER
                                selectedRectangle.Height = cropHeight;
                            }
                           break;
                    }

                    // Whatever the case produced is clamped and dimmed by RePaintPic; then only
                    // the drag drawing is made and painted straight to the screen. Both drawings
                    // are made again on release.
                    ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType =
                        new ImageEditorDrawCornerBoxType(CroppingAreaLineColor, CroppingCornerBoxColor,
                            CroppingAreaLineWidth, CroppingCornerBoxSize, CroppingAreaLineStyle, frmMain);

                    RePaintPic();

                    imageEditorDrawCornerBoxType.DrawDragSelectionBox(selectedRectangle, (Bitmap)CroppingBox.Image);

                    DrawImgOnPic(CroppingBox.Image);

                    g.Dispose();
                    this.rePaint = true;
                }
                else if (this.ImageEditorMouseMode == MouseMode.Selected)
                {
                    //Right = Left + Width, Bottom = Top + Height
                    int bottom = selectedRectangle.Height + selectedRectangle.Y;
                    int right = selectedRectangle.Width + selectedRectangle.X;

                    // Move path: the frame is first pulled back inside the box using the far edges
                    // measured before any change, then shifted by the pointer's step, so it can
                    // pass an edge until RePaintPic clamps it a few lines later.
                    if (selectedRectangle.X < minLeft)
                    {
                        CropLeft = minLeft;         // RULER
                        selectedRectangle.X = minLeft;
                    }

                    if (selectedRectangle.Y < minTop)
                    {
                        CropTop = minTop;       // RULER
                        selectedRectangle.Y = minTop;
                    }

                    if (bottom > CroppingBox.Height - minBottom)
                    {
                        CropTop = (CroppingBox.Height - minBottom) - selectedRectangle.Height;
                        selectedRectangle.Y = cropTop;
                    }
                    if (right > CroppingBox.Width - minRight)
                    {
                        CropLeft = (CroppingBox.Width - minRight) - selectedRectangle.Width;
                        selectedRectangle.X = CropLeft;
                    }

                    CroppingBox.Image.Dispose();
                    CroppingBox.Image = (Image)drawingImage.Clone();
                    Graphics g = Graphics.FromImage(CroppingBox.Image);

                    // startPoint 100,100 with the pointer at 110,95 moves the frame by +10 and -5;
                    // startPoint then becomes 110,95 for the next event.
                    selectedRectangle.X += e.X - startPoint.X;
                    selectedRectangle.Y += e.Y - startPoint.Y;
                    Console.WriteLine("CBMM-MMSel SelectedRectangle.X,Y = " + selectedRectangle.X + " " + selectedRectangle.Y);
                    CropLeft = this.selectedRectangle.X;
                    CropTop = this.selectedRectangle.Y;
                    startPoint = new Point(e.X, e.Y);

                    ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType = new ImageEditorDrawCornerBoxType(CroppingAreaLineColor, CroppingCornerBoxColor, CroppingAreaLineWidth, CroppingCornerBoxSize, CroppingAreaLineStyle, frmMain);
                    RePaintPic();
                    imageEditorDrawCornerBoxType.DrawDragSelectionBox(this.selectedRectangle, (Bitmap)CroppingBox.Image);

                    DrawImgOnPic(CroppingBox.Image);

                    g.Dispose();
                    rePaint = true;
                }
            }
            else
            {
                // Checks the border to resize and sets mouse cursors.
                if (this.ImageEditorMouseMode == MouseMode.Selected)
                {
                    ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType
                        = new ImageEditorDrawCornerBoxType(this.CroppingAreaLineColor, this.CroppingCornerBoxColor,
                            this.CroppingAreaLineWidth, this.CroppingCornerBoxSize, this.CroppingAreaLineStyle, frmMain);

                    // CursorCheck picks the cursor for the pointer against the frame and reports
                    // the handle as an int, which is cast to the handle type for the next press.
                    int tempCornerBox = 0;

                    CroppingBox.Cursor = imageEditorDrawCornerBoxType.CursorCheck(selectedRectangle, new Point(e.X, e.Y), ref tempCornerBox);
                    cornerBoxBorder = (ImageEditorCroppingCornerBoxType)(tempCornerBox);
                }
            }

            // Forcing the width to the height here keeps a circle frame square after every move,
            // resize or hover.
            if (frmMain.cropCircle == true)
            {
                selectedRectangle.Width = selectedRectangle.Height;
                Console.WriteLine("CBMM-CC selectedRectangle.Width = " + selectedRectangle.Width);
            }

            // Refreshed on every event, including plain hovers with no button held.
            SelectedRectangle = selectedRectangle;
        }

        /// <summary>
        /// Ends a drag. If a drag redrew the frame in Selected mode, the preview is rebuilt with
        /// both frame drawings. Then the button state clears and Drawing mode falls back to None.
        /// After a resize FrmMain is told through dragFlag and bCropMoved, with dragW and dragH
        /// recomputed in original pixels first.
        /// </summary>
        private void CroppingBoxMouseUp(object sender, MouseEventArgs e)
        {
            if ((this.ImageEditorMouseMode == MouseMode.Selected) && (this.rePaint == true))
            {
                ImageEditorDrawCornerBoxType imageEditorDrawCornerBoxType
                    = new ImageEditorDrawCornerBoxType(this.CroppingAreaLineColor, this.CroppingCornerBoxColor,
                        this.CroppingAreaLineWidth, this.CroppingCornerBoxSize, this.CroppingAreaLineStyle, frmMain);

                this.CroppingBox.Image.Dispose();
                this.CroppingBox.Image = (Bitmap)drawingImage.Clone();
                RePaintPic();

                imageEditorDrawCornerBoxType.DrawDragSelectionBox(this.selectedRectangle, (Bitmap)this.CroppingBox.Image);
                imageEditorDrawCornerBoxType.DrawSelectionBox(this.selectedRectangle, (Bitmap)this.CroppingBox.Image);

                rePaint = true;
            }

            mouseDown = false;

            if (this.ImageEditorMouseMode == MouseMode.Drawing)
            {
                this.ImageEditorMouseMode = MouseMode.None;
            }

            if( dragFlag == true)
            {
                frmMain.dragFlag = true;
                getCropSize();
                dragFlag = false;
                frmMain.bCropMoved = true;
            }
        }

        #endregion

        #region "Context menu event handlers"
        /// <summary>
        /// Width over height of the live frame, or 0 when the height is not positive; 300 by 200
        /// gives 1.5.
        /// </summary>
        private double CropAspectRatio()
        {
            double ratio = 0.0;
            double bmpWidth  = selectedRectangle.Width;
            double bmpHeight = selectedRectangle.Height ;

            if (bmpHeight > 0)
            {
                ratio = bmpWidth / bmpHeight;
            }
            return ratio;
        }

        /// <summary>
        /// Both ratios are rounded to two places before comparing, and circles always aim for 1.0.
        /// On a mismatch this ratio is locked, FrmMain rescales its selection, the new size is read
        /// back from SelectedRectXY and the frame is redrawn. A 300 by 200 frame, ratio 1.5,
        /// against a setting of 1.33 takes this path.
        /// </summary>
        private void CroppingBox_MouseEnter(object sender, EventArgs e)
        {
            double cropAspectVal = Math.Round(CropAspectRatio(), 2);
            double aspectVal = Math.Round(frmMain.GetAspectRatio(), 2);
            if (frmMain.cropCircle == true)
            {
                aspectVal = 1.0;
            }
            // Cursor enters the cut / setting window. If there is a miniscule difference between
            // the crop box and the current settings, a spurious crop change is triggered. This eliminates
            // that possibility.
            if (aspectVal != cropAspectVal)
            {
                this.dAspectRatio = aspectVal;
                // Alters box to comply with aspect ratio
                frmMain.ScaleUpdateCropSelect(frmMain.CropScaleDim);

                RectangleF currentRect = new RectangleF();

                currentRect = frmMain.SelectedRectXY;

                // Only the width and height are read back, into the crop fields; the frame's
                // position is left as it was.
                this.CropWidth = Convert.ToInt32(currentRect.Width);
                this.CropHeight = Convert.ToInt32(currentRect.Height);

                DrawCrop();
                this.Refresh();                                     // Needed to refresh regularly to update cut box
            }
        }

        #endregion

        #endregion EVENTS
    }
}
