/*
 * Named constants for image metadata fields, each member pinned to an explicit integer so a raw
 * number read from a file can be cast straight to its enum. A cast of a number that no member
 * lists still succeeds in C#, but it matches no name.
 */
namespace DiskCatalogue.Filters.ImageInfo
{
    public enum YCbCrPositioningEnum
    {
        Centered = 1,
        CoSited = 2
    }

    public enum ResolutionUnitEnum
    {
        /// <summary>
        /// No member is 1, so a raw 1 cast here gives an unnamed value.
        /// </summary>
        Inch = 2,
        Centimeter = 3
    }

    public enum OrientationEnum
    {
        UpperLeft = 1,
        UpperRight = 2,
        LowerRight = 3,
        LowerLeft = 4,

        LeftTop = 5,
        RightTop = 6,
        RightBottom = 7,
        LeftBottom = 8,
    }

    public enum PhotometricInterpretationEnum
    {
        RGB = 2,
        YCbCr = 6,
    }

    public enum ResolutionDisplayUnitEnum
    {
        /// <summary>
        /// These unit numbers start at 1, while ResolutionUnitEnum gives inch the value 2, so the
        /// two kinds of unit numbers cannot be cast into each other.
        /// </summary>
        PixelsPerInch = 1,
        PixelsPerCentimeter = 2
    }

    public enum ResolutionLengthUnitEnum
    {
        Inches = 1,
        Centimeters = 2,
        Points = 3,
        Picas = 4,
        Columns = 5
    }

    public enum ThumbnailFormatEnum
    {
        /// <summary>
        /// Zero is this enum's default, so an unset field reads as RawRGB.
        /// </summary>
        RawRGB = 0,
        Jpeg = 1,
    }

    public enum WhiteBalanceEnum
    {
        Auto = 0,
        Manual = 1
    }

    public enum SceneCaptureTypeEnum
    {
        Standard = 0,
        Landscape = 1,
        Portrait = 2,
        NightScene = 3
    }

    public enum SharpnessEnum
    {
        Normal = 0,
        Soft = 1,
        Hard = 2
    }

    public enum SaturationEnum
    {
        Normal = 0,
        Low = 1,
        High = 2
    }

    public enum SubjectDistanceRangeEnum
    {
        /// <summary>
        /// Unknown is 0, which is also what an unset field holds.
        /// </summary>
        Unknown = 0,
        Macro = 1,
        CloseView = 2,
        DistantView = 3
    }

}
