/*
 * Turns the raw metadata properties of a System.Drawing image into readable, serializable text.
 * Assigning a PropertyItem array to the outer class's Metas setter wraps each item in a MetaItem
 * that keeps only its id, type code and raw bytes. AsString decodes those bytes by data type.
 * Value then adds per-tag formatting such as units, enum names, flash bit flags and subject-area
 * shapes. Resolution tags get their unit text from a sibling tag found through the item's
 * metaOwner reference and the owner's GetItemByID.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Runtime.Serialization;
using System.Text;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ImageInfo
{
    /// <summary>
    /// Custom ISerializable keeps the stored form to a version number plus the MetaItem array, so
    /// no System.Drawing objects need to be serialized.
    /// </summary>
    [Serializable]
    internal class ImageMetaTags : ISerializable
    {
        /// <summary>
        /// Written under the "ClassVersion" key on serialization. The deserializing constructor
        /// reads it back but ignores the value.
        /// </summary>
        internal const Double ClassVersion = 1.0;

        internal ImageMetaTags() {}

        /// <summary>
        /// Reads the keys in the same names GetObjectData writes. The MetaItems are rebuilt by
        /// their own deserializing constructor. Their metaOwner references are not part of the
        /// stored data, so they come back null.
        /// </summary>
        protected ImageMetaTags(SerializationInfo info, StreamingContext context)
        {
            info.GetDouble("ClassVersion");
            metas = (MetaItem[])info.GetValue("Metas", typeof(MetaItem[]));
        }

        public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            info.AddValue("ClassVersion", ClassVersion);
            info.AddValue("Metas", metas);
        }

        /// <summary>
        /// Null until the Metas setter runs or deserialization fills it. GetItemByID checks for
        /// null before searching.
        /// </summary>
        internal MetaItem[] metas = null;

        /// <summary>
        /// Write-only. Each assignment replaces the whole array with one MetaItem per PropertyItem,
        /// in the same order, copying id, type and value.
        /// </summary>
        internal PropertyItem[] Metas
        {
            set
            {
                metas = new MetaItem[value.Length];

                int idx = 0;

                foreach (PropertyItem item in value)
                {
                    metas[idx] = new MetaItem(item);
                    idx++;
                }
            }
        }

        /// <summary>
        /// Linear search that returns the first item with a matching id. If ids repeat, later
        /// duplicates are never found. Returns null when nothing has been loaded or no tag matches.
        /// </summary>
        public MetaItem GetItemByID(ImagePropertyIDs id)
        {
            if (metas != null)
                foreach (MetaItem tag in metas)
                    if (tag.PropId == id) return tag;

            return null;
        }

        /// <summary>
        /// One tag as id, type code and raw value bytes. AsString decodes it generically, and Value
        /// layers tag-specific formatting on top.
        /// </summary>
        [Serializable]
        internal class MetaItem : ISerializable
        {
            internal const Double ClassVersion = 1.0;

            /// <summary>
            /// A rational is two 32-bit integers, numerator then denominator, so each rational
            /// takes 8 bytes in val. Rational index 1 starts at byte 8, and its denominator at byte
            /// 12.
            /// </summary>
            internal const int RationalElementSize = 4; //32 bit

            internal const int RationalSize = 2 * RationalElementSize;

            private int id = 0;

            private short type = 0;

            /// <summary>
            /// Raw little-endian bytes of the tag value. Null when built from a null PropertyItem
            /// or through the parameterless constructor; AsString then returns an empty string.
            /// </summary>
            private byte[] val = null;

            /// <summary>
            /// Back reference that GetOwnerTag uses to reach sibling tags. It is not serialized.
            /// When it is null, neighbour lookups return null and Value leaves out the unit suffix.
            /// </summary>
            internal ImageMetaTags metaOwner = null;

            internal MetaItem() {}

            /// <summary>
            /// A null PropertyItem leaves id 0, type 0 and val null rather than throwing.
            /// </summary>
            internal MetaItem(PropertyItem meta)
            {
                if (meta != null)
                {
                    id = meta.Id;
                    type = meta.Type;
                    val = meta.Value;
                }
            }

            /// <summary>
            /// Keys "I", "T" and "V" must match the ones GetObjectData writes. The stored
            /// ClassVersion is read but not checked.
            /// </summary>
            protected MetaItem(SerializationInfo info, StreamingContext context)
            {
                info.GetDouble("ClassVersion");
                id = info.GetInt32("I");
                type = info.GetInt16("T");
                val = (byte[])info.GetValue("V", typeof(byte[]));
            }

            public virtual void GetObjectData(SerializationInfo info, StreamingContext context)
            {
                info.AddValue("ClassVersion", ClassVersion);
                info.AddValue("I", id);
                info.AddValue("T", type);
                info.AddValue("V", val);
            }

            /// <summary>
            /// The cast goes through UInt16 so that a negative short maps to its unsigned 16-bit
            /// value instead of a sign-extended int.
            /// </summary>
            internal ImagePropertyTypes PropType
            {
                get { return (ImagePropertyTypes) (UInt16) type; }
            }

            internal ImagePropertyIDs PropId
            {
                get { return (ImagePropertyIDs) id; }
            }

            internal String PropDescription
            {
                get
                {
                    return
                        PropertyDescriptions.Descriptions[PropId].ToString();
                }
            }

            /// <summary>
            /// Little-endian: the byte at startIdx is the low byte. For bytes {0x34, 0x12} the
            /// result is 0x1234, which is 4660.
            /// </summary>
            private static UInt16 MakeUShort(byte[] b, int startIdx)
            {
                UInt16 ui = (UInt16) ((b[startIdx + 1] << 8) | b[startIdx]);
                return ui;
            }

            private static UInt32 MakeUInt(byte[] b, int startIdx)
            {
                return MiscFunc.MakeUInt(b, startIdx);
            }

            /// <summary>
            /// Integer division already drops an odd trailing byte, so 5 bytes give 2 values from
            /// bytes 0-1 and 2-3, and the Floor call changes nothing. Returns null for null or
            /// empty input.
            /// </summary>
            private static UInt16[] ByteArrayToUShortArray(byte[] b)
            {
                UInt16[] res = null;

                if (b != null)
                    if (b.Length > 0)
                    {
                        res = new UInt16[Convert.ToInt32(Math.Floor((double) (b.Length/2)))];

                        for (int idx = 0; idx < res.Length; idx++)
                            res[idx] = MakeUShort(b, idx*2);
                    }

                return res;
            }

            /// <summary>
            /// Groups of 4 bytes go through MiscFunc.MakeUInt, and leftover bytes past the last
            /// full group are ignored. 10 bytes give 2 values. Returns null for null or empty
            /// input.
            /// </summary>
            private static UInt32[] ByteArrayToUIntArray(byte[] b)
            {
                UInt32[] res = null;

                if (b != null)
                    if (b.Length > 0)
                    {
                        res = new UInt32[Convert.ToInt32(Math.Floor((double) (b.Length/4)))];

                        for (int idx = 0; idx < res.Length; idx++)
                            res[idx] = MakeUInt(b, idx*4);
                    }

                return res;
            }

            /// <summary>
            /// Same grouping as ByteArrayToUIntArray. Each 32-bit pattern is cast to int, so
            /// 0xFFFFFFFF reads as -1 for the signed tag types.
            /// </summary>
            private static int[] ByteArrayToIntArray(byte[] b)
            {
                int[] res = null;

                if (b != null)
                    if (b.Length > 0)
                    {
                        res = new int[Convert.ToInt32(Math.Floor((double) (b.Length/4)))];

                        for (int idx = 0; idx < res.Length; idx++)
                            res[idx] = (int) MakeUInt(b, idx*4);
                    }

                return res;
            }

            /// <summary>
            /// Joins the elements' ToString results with ", ". Null or empty input gives an empty
            /// string, not null.
            /// </summary>
            private static String ArrayAsString(Array a)
            {
                if (a != null)
                    if (a.Length > 0)
                    {
                        String[] sa = new String[a.Length];

                        int idx = 0;

                        foreach (Object o in a) sa[idx++] = o.ToString();

                        return String.Join(", ", sa);
                    }

                return String.Empty;
            }

            /// <summary>
            /// Pairs consecutive 32-bit values as numerator/denominator text. 16 bytes give 4
            /// values, which become "n0/d0, n1/d1". An odd trailing value is dropped.
            /// </summary>
            private static String ByteArrayToRationalArrayString(byte[] b, Boolean isSigned)
            {
                String[] sa = null;

                Array a = null;

                if (isSigned)
                    a = ByteArrayToIntArray(b);
                else
                    a = ByteArrayToUIntArray(b);

                if (a != null)
                    if (a.Length > 0)
                    {
                        sa = new String[Convert.ToInt32(Math.Floor((double) (a.Length/2)))];

                        for (int idx = 0; idx < sa.Length; idx++)
                            sa[idx] = String.Format("{0}/{1}",
                                                    a.GetValue(idx*2).ToString(),
                                                    a.GetValue((idx*2) + 1).ToString());
                    }

                return ArrayAsString(sa);
            }

            /// <summary>
            /// Reads the rational at byte offset rationalIndex*8. The division is done in double,
            /// so a zero denominator gives Infinity or NaN instead of an exception. For example,
            /// 28/10 returns 2.8.
            /// </summary>
            internal double RationalAsDouble(int rationalIndex, Boolean isSigned)
            {
                UInt32 num = MakeUInt(val, rationalIndex*RationalSize);
                UInt32 den = MakeUInt(val, (rationalIndex*RationalSize) + RationalElementSize);

                if (isSigned)
                    return 1.0*(int) num/(int) den;

                return 1.0*num/den;
            }

            /// <summary>
            /// Same offsets as RationalAsDouble, but keeps the fraction as text, such as "1/250". A
            /// signed rational's parts are printed as ints, so negative values show a minus sign.
            /// </summary>
            internal String RationalAsBrokenNumber(int rationalIndex, Boolean isSigned)
            {
                UInt32 num = MakeUInt(val, rationalIndex*RationalSize);
                UInt32 den = MakeUInt(val, (rationalIndex*RationalSize) + RationalElementSize);

                if (isSigned)
                    return String.Format("{0}/{1}", (int) num, (int) den);
                else
                    return String.Format("{0}/{1}", num, den);
            }

            /// <summary>
            /// Converts the generic AsString text to an int, with defValue passed to
            /// MiscFunc.Str2IntDef as the fallback. If that int is a defined member of enumType,
            /// its name is returned. Otherwise the original text is returned unchanged.
            /// </summary>
            internal String GetAsEnumString(Type enumType, int defValue)
            {
                String s = AsString;

                int i = MiscFunc.Str2IntDef(s, defValue);

                if (Enum.IsDefined(enumType, i))
                    return Enum.ToObject(enumType, i).ToString();
                else
                    return s;
            }

            /// <summary>
            /// Generic decoding by type code. A single value prints as a plain number, while
            /// several values print as a comma-separated list. Null or empty val gives an empty
            /// string.
            /// </summary>
            internal String AsString
            {
                get
                {
                    String s = String.Empty;

                    if (val != null)
                        if (val.Length > 0)
                        {
                            switch (PropType)
                            {
                                case ImagePropertyTypes.ASCII:
                                    // Drops the last byte as the string terminator and decodes the
                                    // rest with the system default ANSI code page. A 1-byte value
                                    // therefore yields an empty string.
                                    s = Encoding.Default.GetString(val, 0, val.Length - 1);
                                    break;
                                case ImagePropertyTypes.Short:
                                    if (val.Length == 2)
                                        s = MakeUShort(val, 0).ToString();
                                    else
                                        s = ArrayAsString(ByteArrayToUShortArray(val));
                                    break;
                                case ImagePropertyTypes.Long:
                                    if (val.Length == 4)
                                        s = MakeUInt(val, 0).ToString();
                                    else
                                        s = ArrayAsString(ByteArrayToUIntArray(val));
                                    break;
                                // A lone rational is shown as a decimal, such as 72/1 giving "72".
                                // Several rationals are shown as fraction pairs instead.
                                case ImagePropertyTypes.Rational:
                                    if (val.Length == RationalSize)
                                        s = RationalAsDouble(0, false).ToString();
                                    else
                                        s = ByteArrayToRationalArrayString(val, false);
                                    break;
                                case ImagePropertyTypes.SLONG:
                                    if (val.Length == 4)
                                        s = ((int) MakeUInt(val, 0)).ToString();
                                    else
                                        s = ArrayAsString(ByteArrayToIntArray(val));
                                    break;

                                case ImagePropertyTypes.SRational:
                                    if (val.Length == RationalSize)
                                        s = RationalAsDouble(0, true).ToString();
                                    else
                                        s = ByteArrayToRationalArrayString(val, true);
                                    break;

                                // Any other type code prints the bytes as decimal numbers: one
                                // byte as a bare number, more as a list such as "48, 50, 50, 48".
                                default:
                                    if (val.Length == 1)
                                        s = val[0].ToString();
                                    else
                                        s = ArrayAsString(val);
                                    break;
                            }
                        }

                    return s;
                }
            }

            /// <summary>
            /// Lets one tag read another tag from the same owner. Returns null when metaOwner is
            /// unset or the owner has no such tag.
            /// </summary>
            internal MetaItem GetOwnerTag(ImagePropertyIDs id)
            {
                if (metaOwner != null) return metaOwner.GetItemByID(id);

                return null;
            }

            /// <summary>
            /// Bit 5 of the flash byte is set when the camera has no flash function, so a clear bit
            /// means a flash is present. For 0x20 this returns false.
            /// </summary>
            public static Boolean IsFlashFuncionPresent(byte b)
            {
                Boolean res = (((b >> 5) & 1) == 0);
                return res;
            }

            /// <summary>
            /// Bit 0 set means the flash fired. For 0x19 this is true.
            /// </summary>
            public static Boolean IsFlashFired(byte b)
            {
                Boolean res = ((b & 1) == 1);
                return res;
            }

            /// <summary>
            /// Bit 6 set means red-eye reduction was active. For 0x59 this is true.
            /// </summary>
            public static Boolean IsFlashInRedEyeMode(byte b)
            {
                Boolean res = (((b >> 6) & 1) == 1);
                return res;
            }

            /// <summary>
            /// Tag-specific display text. Ids not listed fall back to AsString. Several cases index
            /// val directly, so they expect a non-null val of the length the tag normally has.
            /// </summary>
            internal String Value
            {
                get
                {
                    MetaItem neighbour = null;
                    switch (PropId)
                    {
                        case ImagePropertyIDs.ImageWidth:
                        case ImagePropertyIDs.ImageHeight:
                        case ImagePropertyIDs.RelatedImageWidth:
                        case ImagePropertyIDs.RelatedImageLength:
                        case ImagePropertyIDs.CellWidth:
                        case ImagePropertyIDs.CellHeight:
                        case ImagePropertyIDs.ExifPixXDim:
                        case ImagePropertyIDs.ExifPixYDim:
                            return AsString + " Pixels";

                        // The value is followed by the unit text of the matching ResolutionUnit
                        // tag, so 72 becomes "72 Pixels per ..." with the unit name. Without that
                        // tag only the number is shown.
                        case ImagePropertyIDs.XResolution:
                        case ImagePropertyIDs.YResolution:
                            neighbour = GetOwnerTag(ImagePropertyIDs.ResolutionUnit);
                            return AsString + (neighbour == null ? String.Empty : " " + neighbour.Value);

                        case ImagePropertyIDs.ThumbnailResolutionX:
                        case ImagePropertyIDs.ThumbnailResolutionY:
                            neighbour = GetOwnerTag(ImagePropertyIDs.ThumbnailResolutionUnit);
                            return AsString + (neighbour == null ? String.Empty : " " + neighbour.Value);

                        case ImagePropertyIDs.ExifFocalXRes:
                        case ImagePropertyIDs.ExifFocalYRes:
                            neighbour = GetOwnerTag(ImagePropertyIDs.ExifFocalResUnit);
                            return AsString + (neighbour == null ? String.Empty : " " + neighbour.Value);

                        // Unit tags convert to an int with 2 as the fallback. A defined
                        // ResolutionUnitEnum value prints as "Pixels per " plus the member name;
                        // any other value prints as raw text.
                        case ImagePropertyIDs.ResolutionUnit:
                        case ImagePropertyIDs.ThumbnailResolutionUnit:
                        case ImagePropertyIDs.ExifFocalResUnit:
                            ResolutionUnitEnum ru =
                                (ResolutionUnitEnum) MiscFunc.Str2IntDef(AsString, 2);

                            if (Enum.IsDefined(typeof (ResolutionUnitEnum), ru))
                                return "Pixels per " + ru.ToString();
                            else
                                return
                                    AsString;

                        // Kept as a fraction, because exposure times read better that way, for
                        // example "1/125 s" rather than "0.008 s".
                        case ImagePropertyIDs.ExifExposureTime: //seconds 
                            return String.Concat(RationalAsBrokenNumber(0, false), " s");

                        case ImagePropertyIDs.ExifFNumber:
                            Double fv = RationalAsDouble(0, false);
                            return fv.ToString();

                        case ImagePropertyIDs.Orientation:
                            return GetAsEnumString(typeof (OrientationEnum), 1);

                        case ImagePropertyIDs.ExifExposureProg:
                            return GetAsEnumString(typeof (ExposureProgEnum), 1);

                        case ImagePropertyIDs.PhotometricInterp:
                            return GetAsEnumString(typeof (PhotometricInterpretationEnum), 0);

                        case ImagePropertyIDs.YCbCrPositioning:
                            return GetAsEnumString(typeof (YCbCrPositioningEnum), 0);

                        // The first 32 bits of the value all set, 0xFFFFFFFF, is treated as the
                        // marker for an unknown brightness.
                        case ImagePropertyIDs.ExifBrightness:
                            if (MakeUInt(val, 0) != UInt32.MaxValue)
                                return AsString;
                            else
                                return "Unknown";

                        case ImagePropertyIDs.ExifMeteringMode:
                            return GetAsEnumString(typeof (MeteringModeEnum), 0);

                        case ImagePropertyIDs.ExifLightSource:
                            return GetAsEnumString(typeof (LightSourceEnum), 0);

                        // Decoding order: bit 5 clear means a flash is present, then bit 0 tells
                        // whether it fired, and only a fired flash gets the red-eye, mode and
                        // return details. For 0x19, bit 5 is 0 and bit 0 is 1, so it fired. Mode
                        // is (0x19>>3)&3 = 3, and return is (0x19>>1)&3 = 0.
                        case ImagePropertyIDs.ExifFlash:
                            if (IsFlashFuncionPresent(val[0]))
                            {
                                if (IsFlashFired(val[0]))
                                {
                                    String s = "Flash Fired";

                                    s += IsFlashInRedEyeMode(val[0]) ? " + Red-Eye" : string.Empty;

                                    // Bits 3-4 hold the flash mode. Only the three enum members
                                    // tested below add text, and any other value adds nothing.
                                    FlashModeEnum mode = (FlashModeEnum) ((val[0] >> 3) & 3);

                                    if (mode == FlashModeEnum.CompulsoryFlashFiring)
                                        s += " + Compulsory Flash Firing";
                                    else if (mode == FlashModeEnum.CompulsoryFlashSuppression)
                                        s += " + Compulsory Flash Suppression";
                                    else if (mode == FlashModeEnum.AutoMode)
                                        s += " + Auto Mode";

                                    // Bits 1-2 hold the strobe return state. Values other than the
                                    // two tested below add nothing.
                                    FlashReturnEnum r = (FlashReturnEnum) ((val[0] >> 1) & 3);

                                    if (r == FlashReturnEnum.ReturnLightNotDetected)
                                        s += " + Strobe Return Light Not Detected";
                                    else if (r == FlashReturnEnum.ReturnLightDetected)
                                        s += " + Strobe Return Light Detected";

                                    return s;
                                }
                                else
                                    return "Flash Not Fired";
                            }
                            else
                                return "No Flash Function";

                        case ImagePropertyIDs.ExifColorSpace:
                            return GetAsEnumString(typeof (ColorSpaceEnum), 1);

                        // Each of the four bytes names one colour component and is cast to
                        // ComponentsConfigurationEnum. A byte with no matching member prints as
                        // its number.
                        case ImagePropertyIDs.ExifCompConfig:
                            if (val.Length == 4)
                                return
                                    String.Format("{0}-{1}-{2}-{3}",
                                                  (ComponentsConfigurationEnum) val[0],
                                                  (ComponentsConfigurationEnum) val[1], (ComponentsConfigurationEnum) val[2],
                                                  (ComponentsConfigurationEnum) val[3]);
                            else
                                return AsString;

                        // These version tags store four ASCII digit bytes. Each byte is cast to a
                        // char, so {0x30,0x32,0x32,0x30} prints as "0220". Other lengths fall back
                        // to AsString.
                        case ImagePropertyIDs.PrintFlagsVersion:
                        case ImagePropertyIDs.ExifVer:
                        case ImagePropertyIDs.ExifFPXVer:
                        case ImagePropertyIDs.InteroperabilityVersion:
                            if (val.Length == 4)
                                return String.Format("{0}{1}{2}{3}", (char) val[0],
                                                     (char) val[1], (char) val[2], (char) val[3]);
                            else
                                return AsString;

                        // The byte length sets the shape: 4 bytes are two 16-bit values giving a
                        // point, 6 bytes add a radius for a circle, and 8 bytes give two corners
                        // of a rectangle. Other lengths use AsString.
                        case ImagePropertyIDs.ExifSubjectArea:
                            switch (val.Length)
                            {
                                case 4:
                                    return String.Format("Point ({0}, {1})",
                                                         MakeUShort(val, 0),
                                                         MakeUShort(val, 2));

                                case 6:
                                    return String.Format("Circle ({0}, {1}), R = {2}",
                                                         MakeUShort(val, 0),
                                                         MakeUShort(val, 2),
                                                         MakeUShort(val, 4));

                                case 8:
                                    return String.Format("Rectangle ({0}, {1}) - ({2}, {3})",
                                                         MakeUShort(val, 0),
                                                         MakeUShort(val, 2),
                                                         MakeUShort(val, 4),
                                                         MakeUShort(val, 6));

                                default:
                                    return AsString;
                            }


                        case ImagePropertyIDs.ExifSensingMethod:
                            return GetAsEnumString(typeof (SensingMethodEnum), 1);

                        case ImagePropertyIDs.ExifFileSource:
                            return GetAsEnumString(typeof (FileSourceEnum), 0);

                        case ImagePropertyIDs.CustomRendered:
                            return GetAsEnumString(typeof (CustomRenderedEnum), 0);

                        case ImagePropertyIDs.ExposureMode:
                            return GetAsEnumString(typeof (ExposureModeEnum), 0);

                        case ImagePropertyIDs.WhiteBalance:
                            return GetAsEnumString(typeof (WhiteBalanceEnum), 0);

                        // Only the first 32-bit value, the numerator of the rational, is tested. A
                        // zero numerator means digital zoom was not used.
                        case ImagePropertyIDs.DigitalZoomRatio:
                            if (MakeUInt(val, 0) == 0)
                                return "Not Used";
                            else
                                return AsString;

                        // A 16-bit value of 0 means the 35 mm equivalent focal length is unknown.
                        // Any other value is printed with an " mm" suffix.
                        case ImagePropertyIDs.FocalLengthIn35mmFilm:
                            if (MakeUShort(val, 0) != 0)
                                return AsString + " mm";
                            else
                                return "Unknown";

                        case ImagePropertyIDs.SceneCaptureType:
                            return GetAsEnumString(typeof (SceneCaptureTypeEnum), 0);

                        case ImagePropertyIDs.GainControl:
                            return GetAsEnumString(typeof (GainControlEnum), 0);

                        case ImagePropertyIDs.Contrast:
                            return GetAsEnumString(typeof (ContrastEnum), 0);

                        case ImagePropertyIDs.Saturation:
                            return GetAsEnumString(typeof (SaturationEnum), 0);

                        case ImagePropertyIDs.Sharpness:
                            return GetAsEnumString(typeof (SharpnessEnum), 0);

                        case ImagePropertyIDs.SubjectDistanceRange:
                            return GetAsEnumString(typeof (SubjectDistanceRangeEnum), 0);

                        // Tags with no special case, including any id not in the enum, show the
                        // generic type-based decoding.
                        default:
                            return AsString;
                    }
                }
            }
        }
    }
}
