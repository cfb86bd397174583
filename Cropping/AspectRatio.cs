using System;
using System.Globalization;

namespace OneTouchPhoto.Cropping
{
    /// <summary>
    /// This is the relationship between width and length
    /// (such as 3x4) that is then scaled to pixels.
    /// </summary>
    public class AspectRatio
    {
        #region Member Variables
        private OrientationType orientation;            // Horizontal or Vertical
        private double length;                          // This value is equal if the width were 1 pixel.
        private int defaultDigits = 3;                  // Rounding digits for new aspect ratios.
        #endregion

        /// <summary>
        /// Creates an AspectRatio object from an aspect ratio string
        /// specified in width:height format, such as 4:6.
        /// </summary>
        /// <param name="value">A string in width:height format.</param>
        public AspectRatio(String value)
        {
            // Only a single colon is accepted; "4:6:8" or "4x6" throws below. A null value fails
            // here before any check.
            String[] ary = value.Split(':');
            if (ary.Length == 2)
            {
                // Parsing uses en-US so "1.5:1" reads the same under any user culture; a comma
                // decimal would not parse.
                double width = Convert.ToDouble(ary[0], new CultureInfo("en-US"));
                double height = Convert.ToDouble(ary[1], new CultureInfo("en-US"));
                Initialize(width, height, defaultDigits);
            }
            else throw new System.ApplicationException("An aspect ratio string value must have exactly one colon (\":\") separating width and height.");
            // This repeats the same parse and Initialize, so the fields end up with identical
            // values.
            Initialize(Convert.ToDouble(ary[0], new CultureInfo("en-US")),
                Convert.ToDouble(ary[1], new CultureInfo("en-US")), defaultDigits);
        }

        /// <summary>
        /// Creates an AspectRatio from a width and a height to specify aspect ratio.
        /// </summary>
        /// <param name="width">A double</param>
        /// <param name="height">A double</param>
        public AspectRatio(double width, double height)
        {
            Initialize(width, height, defaultDigits);
        }

        /// <summary>
        /// Initializes this AspectRatio based on width and length as doubles.
        /// </summary>
        /// <param name="width">A double</param>
        /// <param name="height">A double</param>
        /// <param name="digits">An int indicating the significant digits after the fraction.</param>
        private void Initialize(double width, double height, int digits)
        {
            // This forces aspect ratios into standard width:length format, which is easier for computations.
            // We could use modulus and integer division to make 2:3 into 2:1 + remainder 1/3,
            // but I don't contemplate that at this point.
            // For now, we'll sacrifice some elegance for simplicity.
            if (height > width)
            {   // If length > width, ratio must be like 2:3 == 1:1.5
                // For 2:3 this stores 1.5 (3/2) with Vertical orientation, so length is always at
                // least 1.
                this.length = Math.Round(height / width, digits);
                this.orientation = OrientationType.Vertical;
            }
            else
            {
                // For 4:3 this stores 1.333 rounded to three digits. Equal sides land here as
                // Horizontal with length 1. A zero height gives infinity, and 0:0 gives NaN.
                this.length = Math.Round(width / height, digits);
                this.orientation = OrientationType.Horizontal;
            }
        }

        #region Public Methods
        /// <summary>
        /// This is the width when length equals 1.
        /// </summary>
        public double AspectWidth
        {
            get
            {
                // A vertical ratio has width 1 because length was taken as height divided by
                // width.
                return (this.orientation == OrientationType.Horizontal ? this.length : 1);
            }
        }

        /// <summary>
        /// This is the height when (width == 1)
        /// </summary>
        public double AspectHeight
        {
            get
            {
                return (this.orientation == OrientationType.Vertical ? this.length : 1);
            }
        }

        /// <summary>
        /// Always the longer side divided by the shorter, rounded to three digits, whatever the
        /// orientation.
        /// </summary>
        public double Length
        {
            get
            {
                return this.length;
            }
        }

        public OrientationType Orientation
        {
            get
            {
                return this.orientation;
            }
        }

        /// <summary>
        /// Returns the aspect ratio in width:height format.
        /// A vertical aspect ratio is written as 1:length,
        /// a horizontal one as length:1.
        /// </summary>
        /// <returns>A String</returns>
        public override string ToString()
        {
            if (this.orientation == OrientationType.Vertical)
            {
                // Output also uses en-US so it parses back through the string constructor.
                return "1:" + Convert.ToString(this.length, new CultureInfo("en-US"));
            }
            // This number is rounded down to 3 places by the constructor.
            else return Convert.ToString(this.length, new CultureInfo("en-US")) + ":1";
        }
        #endregion
    }
}
