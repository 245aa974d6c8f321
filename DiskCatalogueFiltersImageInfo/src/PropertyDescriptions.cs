/*
 * Maps image property ids to fixed English display labels in a hashtable keyed by boxed
 * ImagePropertyIDs values. The constructor fills the table through the overridden indexer, and the
 * static Descriptions field holds one shared copy, built when the type is first used. Reads go
 * through the same indexer, which falls back to returning the key itself. A caller therefore gets
 * back the label for a listed id, or the key for anything else. Lookups must pass an
 * ImagePropertyIDs value, since a plain integer key never equals a boxed enum key.
 */
using System;
using System.Collections;

namespace DiskCatalogue.Filters.ImageInfo {

	/// <summary>
	/// Derives from the non-generic Hashtable, so keys and values are typed object and each enum
	/// key is boxed when stored; keys match only when both enum type and value are equal.
	/// </summary>
	internal class PropertyDescriptions : Hashtable {
		/// <summary>
		/// Sets the initial capacity to the number of ImagePropertyIDs members, since the
		/// constructor adds only keys of that type; each assignment below runs through the
		/// overridden setter, which stores straight into the base table.
		/// </summary>
		public PropertyDescriptions() : base(Enum.GetValues(typeof(ImagePropertyIDs)).Length) {
			//GPS Attributes
			this[ImagePropertyIDs.GpsVer] = "GPS Version";
			// Assigning an id that already has a label replaces it, so for any id the last
			// assignment in this constructor is the one lookups see.
			this[ImagePropertyIDs.GpsLatitudeRef] = "GPS Latitude Ref";
			this[ImagePropertyIDs.GpsLatitude] = "GPS Latitude";
			this[ImagePropertyIDs.GpsLongitudeRef] = "GPS Longitude Ref";
			this[ImagePropertyIDs.GpsLongitude] = "GPS Longitude";
			this[ImagePropertyIDs.GpsAltitudeRef] = "GPS Altitude Ref";
			this[ImagePropertyIDs.GpsAltitude] = "GPS Altitude";
			this[ImagePropertyIDs.GpsGpsTime] = "GPS Time";
			this[ImagePropertyIDs.GpsGpsSatellites] = "GPS Satellites";
			this[ImagePropertyIDs.GpsGpsStatus] = "GPS Status";
			this[ImagePropertyIDs.GpsGpsMeasureMode] = "GPS Measure Mode";
			this[ImagePropertyIDs.GpsGpsDop] = "GPS DOP";
			this[ImagePropertyIDs.GpsSpeedRef] = "GPS Speed Ref";
			this[ImagePropertyIDs.GpsSpeed] = "GPS Speed";
			this[ImagePropertyIDs.GpsTrackRef] = "GPS Track Ref";
			this[ImagePropertyIDs.GpsTrack] = "GPS Track";
			this[ImagePropertyIDs.GpsImgDirRef] = "GPS Image Direction Ref";
			this[ImagePropertyIDs.GpsImgDir] = "GPS Image Direction";
			this[ImagePropertyIDs.GpsMapDatum] = "GPS Map Datum";
			this[ImagePropertyIDs.GpsDestLatRef] = "GPS Destination Latitude Ref";
			this[ImagePropertyIDs.GpsDestLat] = "GPS Destination Latitude";
			this[ImagePropertyIDs.GpsDestLongRef] = "GPS Destination Longitude Ref";
			this[ImagePropertyIDs.GpsDestLong] = "GPS Destination Longitude";
			this[ImagePropertyIDs.GpsDestBearRef] = "GPS Destination Bearing Ref";
			this[ImagePropertyIDs.GpsDestBear] = "GPS Destination Bearing";
			this[ImagePropertyIDs.GpsDestDistRef] = "GPS Destination Distance Ref";
			this[ImagePropertyIDs.GpsDestDist] = "GPS Destination Distance";
			
			//Baseline Attributes
			this[ImagePropertyIDs.NewSubfileType] = "New Subfile Type";
			// Labels are literal strings rather than Loc.GetString lookups, so they read the same
			// under every UI culture, unlike the resource strings.
			this[ImagePropertyIDs.SubfileType] = "Subfile Type";
			this[ImagePropertyIDs.ThreshHolding] = "Thresh Holding";
			this[ImagePropertyIDs.FillOrder] = "Fill Order";
			this[ImagePropertyIDs.DocumentName] = "Document Name";
			this[ImagePropertyIDs.ImageDescription] = "ImageDescription";
			this[ImagePropertyIDs.StripOffsets] = "Strip Offsets";
			this[ImagePropertyIDs.SamplesPerPixel] = "Samples Per Pixel";
			this[ImagePropertyIDs.RowsPerStrip] = "Rows Per Strip";
			this[ImagePropertyIDs.StripBytesCount] = "Strip Bytes Count";
			this[ImagePropertyIDs.MinSampleValue] = "Min Sample Value";
			this[ImagePropertyIDs.MaxSampleValue] = "Max Sample Value";
			this[ImagePropertyIDs.PlanarConfig] = "Planar Config";
			this[ImagePropertyIDs.PageName] = "Page Name";
			// XPosition shows as Position X, with the axis letter last like Resolution X and Pixel
			// Per Unit X further down.
			this[ImagePropertyIDs.XPosition] = "Position X";
			this[ImagePropertyIDs.YPosition] = "Position Y";
			this[ImagePropertyIDs.FreeOffset] = "Free Offset";
			this[ImagePropertyIDs.FreeByteCounts] = "Free Byte Counts";
			this[ImagePropertyIDs.GrayResponseUnit] = "Gray Response Unit";
			this[ImagePropertyIDs.GrayResponseCurve] = "Gray Response Curve";
			this[ImagePropertyIDs.T4Option] = "T4 Option";
			this[ImagePropertyIDs.T6Option] = "T6 Option";
			this[ImagePropertyIDs.PageNumber] = "Page Number";
			this[ImagePropertyIDs.TransferFunction] = "Transfer Function";
			this[ImagePropertyIDs.SoftwareUsed] = "Software Used";
			this[ImagePropertyIDs.HostComputer] = "Host Computer";
			this[ImagePropertyIDs.PrimaryChromaticities] = "Primary Chromaticities";
			this[ImagePropertyIDs.ColorMap] = "Color Map";
			this[ImagePropertyIDs.HalftoneHints] = "Halftone Hints";
			this[ImagePropertyIDs.TileWidth] = "Tile Width";
			this[ImagePropertyIDs.TileLength] = "Tile Length";
			this[ImagePropertyIDs.TileOffset] = "Tile Offset";
			this[ImagePropertyIDs.TileByteCounts] = "Tile Byte Counts";
			this[ImagePropertyIDs.InkSet] = "Ink Set";
			this[ImagePropertyIDs.InkNames] = "Ink Names";
			this[ImagePropertyIDs.NumberOfInks] = "Number Of Inks";
			this[ImagePropertyIDs.DotRange] = "Dot Range";
			this[ImagePropertyIDs.TargetPrinter] = "Target Printer";
			this[ImagePropertyIDs.ExtraSamples] = "Extra Samples";
			this[ImagePropertyIDs.SampleFormat] = "Sample Format";
			this[ImagePropertyIDs.SMinSampleValue] = "S Min Sample Value";
			this[ImagePropertyIDs.SMaxSampleValue] = "S Max Sample Value";
			this[ImagePropertyIDs.TransferRange] = "Transfer Range";

			//JPEG Attributes
			this[ImagePropertyIDs.JPEGProc] = "JPEG Proc";
			// Only the label text is stored for these JPEG ids; the table holds no tag data or
			// value formatting.
			this[ImagePropertyIDs.JPEGInterFormat] = "JPEG Inter Format";
			this[ImagePropertyIDs.JPEGInterLength] = "JPEG Inter Length";
			this[ImagePropertyIDs.JPEGRestartInterval] = "JPEG Restart Interval";
			this[ImagePropertyIDs.JPEGLosslessPredictors] = "JPEG Lossless Predictors";
			this[ImagePropertyIDs.JPEGPointTransforms] = "JPEG Point Transforms";
			this[ImagePropertyIDs.JPEGQTables] = "JPEG Q Tables";
			this[ImagePropertyIDs.JPEGDCTables] = "JPEG DC Tables";
			this[ImagePropertyIDs.JPEGACTables] = "JPEG AC Tables";
			this[ImagePropertyIDs.YCbCrCoefficients] = "Y:Cb:Cr Coefficients";
			// Both of these ids are assigned again in the Exif block below: YCbCrSubsampling ends
			// up as Y:Cb:Cr Sub Sampling, while YCbCrPositioning is rewritten with the same text.
			this[ImagePropertyIDs.YCbCrSubsampling] = "Y:Cb:Cr Subsampling";
			this[ImagePropertyIDs.YCbCrPositioning] = "Y:Cb:Cr Positioning";
			this[ImagePropertyIDs.REFBlackWhite] = "REF Black White";
			this[ImagePropertyIDs.ICCProfileDescriptor] = "ICC Profile Descriptor";
			this[ImagePropertyIDs.SRGBRenderingIntent] = "sRGB Rendering Intent";
			
			//image information
			this[ImagePropertyIDs.ImageTitle] = "Image Title";
			this[ImagePropertyIDs.ResolutionXUnit] = "Resolution Unit X";
			this[ImagePropertyIDs.ResolutionYUnit] = "Resolution Unit Y";
			this[ImagePropertyIDs.ResolutionXLengthUnit] = "Resolution Length Unit X";
			this[ImagePropertyIDs.ResolutionYLengthUnit] = "Resolution Length Unit Y";
			this[ImagePropertyIDs.PrintFlags] = "Print Flags";
			this[ImagePropertyIDs.PrintFlagsVersion] = "Print Flags Version";
			this[ImagePropertyIDs.PrintFlagsCrop] = "Print Flags Crop";
			this[ImagePropertyIDs.PrintFlagsBleedWidth] = "Print Flags Bleed Width";
			this[ImagePropertyIDs.PrintFlagsBleedWidthScale] = "Print Flags Bleed Width Scale";
			this[ImagePropertyIDs.HalftoneLPI] = "Halftone LPI";
			this[ImagePropertyIDs.HalftoneLPIUnit] = "Halftone LPI Unit";
			this[ImagePropertyIDs.HalftoneDegree] = "Halftone Degree";
			this[ImagePropertyIDs.HalftoneShape] = "Halftone Shape";
			this[ImagePropertyIDs.HalftoneMisc] = "Halftone Misc";
			this[ImagePropertyIDs.HalftoneScreen] = "Halftone Screen";
			this[ImagePropertyIDs.JPEGQuality] = "JPEG Quality";
			this[ImagePropertyIDs.GridSize] = "Grid Size";
			this[ImagePropertyIDs.ThumbnailFormat] = "Thumbnail Format";
			this[ImagePropertyIDs.ThumbnailWidth] = "Thumbnail Width";
			this[ImagePropertyIDs.ThumbnailHeight] = "Thumbnail Height";
			this[ImagePropertyIDs.ThumbnailColorDepth] = "Thumbnail Color Depth";
			this[ImagePropertyIDs.ThumbnailPlanes] = "Thumbnail Planes";
			this[ImagePropertyIDs.ThumbnailRawBytes] = "Thumbnail Raw Bytes";
			this[ImagePropertyIDs.ThumbnailSize] = "Thumbnail Size";
			this[ImagePropertyIDs.ThumbnailCompressedSize] = "Thumbnail Compressed Size";
			this[ImagePropertyIDs.ColorTransferFunction] = "Color Transfer Function";
			this[ImagePropertyIDs.ThumbnailData] = "Thumbnail Data";
			// Thumbnail entries carry a Thumbnail prefix, so ThumbnailImageDescription shows apart
			// from ImageDescription even when both tags are present on one image.
			this[ImagePropertyIDs.ThumbnailImageWidth] = "Thumbnail Image Width";
			this[ImagePropertyIDs.ThumbnailImageHeight] = "Thumbnail Image Height";
			this[ImagePropertyIDs.ThumbnailBitsPerSample] = "Thumbnail Bits Per Sample";
			this[ImagePropertyIDs.ThumbnailCompression] = "Thumbnail Compression";
			this[ImagePropertyIDs.ThumbnailPhotometricInterp] = "Thumbnail Photometric Interp";
			this[ImagePropertyIDs.ThumbnailImageDescription] = "Thumbnail Image Description";
			this[ImagePropertyIDs.ThumbnailEquipMake] = "Thumbnail Equipment Make";
			this[ImagePropertyIDs.ThumbnailEquipModel] = "Thumbnail Equipmeny Model";
			this[ImagePropertyIDs.ThumbnailStripOffsets] = "Thumbnail Strip Offsets";
			this[ImagePropertyIDs.ThumbnailOrientation] = "Thumbnail Orientation";
			this[ImagePropertyIDs.ThumbnailSamplesPerPixel] = "Thumbnail Samples Per Pixel";
			this[ImagePropertyIDs.ThumbnailRowsPerStrip] = "Thumbnail Rows Per Strip";
			this[ImagePropertyIDs.ThumbnailStripBytesCount] = "Thumbnail Strip Bytes Count";
			this[ImagePropertyIDs.ThumbnailResolutionX] = "Thumbnail Resolution X";
			this[ImagePropertyIDs.ThumbnailResolutionY] = "Thumbnail Resolution Y";
			this[ImagePropertyIDs.ThumbnailPlanarConfig] = "Thumbnail Planar Config";
			this[ImagePropertyIDs.ThumbnailResolutionUnit] = "Thumbnail Resolution Unit";
			this[ImagePropertyIDs.ThumbnailTransferFunction] = "Thumbnail Transfer Function";
			this[ImagePropertyIDs.ThumbnailSoftwareUsed] = "Thumbnail Software Used";
			this[ImagePropertyIDs.ThumbnailDateTime] = "Thumbnail Date/Time";
			this[ImagePropertyIDs.ThumbnailArtist] = "Thumbnail Artist";
			this[ImagePropertyIDs.ThumbnailWhitePoint] = "Thumbnail White Point";
			this[ImagePropertyIDs.ThumbnailPrimaryChromaticities] = "Thumbnail Primary Chromaticities";
			this[ImagePropertyIDs.ThumbnailYCbCrCoefficients] = "Thumbnail Y:Cb:Cr Coefficients";
			this[ImagePropertyIDs.ThumbnailYCbCrSubsampling] = "Thumbnail Y:Cb:Cr Subsampling";
			this[ImagePropertyIDs.ThumbnailYCbCrPositioning] = "Thumbnail Y:Cb:Cr Positioning";
			this[ImagePropertyIDs.ThumbnailRefBlackWhite] = "Thumbnail Ref Black & White";
			this[ImagePropertyIDs.ThumbnailCopyRight] = "Thumbnail Copyright";
			
			// These entries follow the thumbnail group without a heading; grouping has no effect
			// on lookup, as a hashtable keeps no insertion order.
			this[ImagePropertyIDs.LuminanceTable] = "Luminance Table";
			this[ImagePropertyIDs.ChrominanceTable] = "Chrominance Table";
			this[ImagePropertyIDs.FrameDelay] = "Frame Delay";
			this[ImagePropertyIDs.LoopCount] = "Loop Count";
			this[ImagePropertyIDs.GlobalPalette] = "Global Palette";
			this[ImagePropertyIDs.IndexBackground] = "Index Background";
			this[ImagePropertyIDs.IndexTransparent] = "Index Transparent";
			this[ImagePropertyIDs.PixelUnit] = "Pixel Unit";
			this[ImagePropertyIDs.PixelPerUnitX] = "Pixel Per Unit X";
			this[ImagePropertyIDs.PixelPerUnitY] = "Pixel Per Unit Y";
			this[ImagePropertyIDs.PaletteHistogram] = "Palette Histogram";
			
			//Exif IFD
			this[ImagePropertyIDs.ExifIFD] = "Exif IFD";
			this[ImagePropertyIDs.GpsIFD] = "GPS IFD";
			this[ImagePropertyIDs.ExifCompBPP] = "Exif Comp BPP";
			this[ImagePropertyIDs.ExifDTSubsec] = "Time Subseconds";
			this[ImagePropertyIDs.ExifDTOrigSS] = "Original Time Subseconds";
			this[ImagePropertyIDs.ExifDTDigSS] = "Digitized Time Subseconds";
			this[ImagePropertyIDs.ExifRelatedWav] = "Related Sound File";
			this[ImagePropertyIDs.ExifInterop] = "Exif Interop";
			this[ImagePropertyIDs.FocalLengthIn35mmFilm] = "Focal Length In 35mm Film";
			this[ImagePropertyIDs.ImageUniqueID] = "Unique Image ID";
			this[ImagePropertyIDs.ImageWidth] = "Image Width";
			this[ImagePropertyIDs.ImageHeight] = "Image Height";
			// ExifPixXDim and ExifPixYDim get labels distinct from ImageWidth and ImageHeight, so
			// both pairs can be listed together without looking identical.
			this[ImagePropertyIDs.ExifPixXDim] = "Image Pixels X";
			this[ImagePropertyIDs.ExifPixYDim] = "Image Pixels Y";
			// Several labels here name a meaning rather than echo the id: BitsPerSample shows as
			// Color Depth, ExifDTOrig as Image Generated, ExifMaxAperture as Smallest F Number and
			// ExifCompConfig as Channels.
			this[ImagePropertyIDs.BitsPerSample] = "Color Depth";
			this[ImagePropertyIDs.CellWidth] = "Halftoning Cell X";
			this[ImagePropertyIDs.CellHeight] = "Halftoning Cell Y";
			this[ImagePropertyIDs.EquipMake] = "Equipment Make";
			this[ImagePropertyIDs.EquipModel] = "Equipment Model";
			this[ImagePropertyIDs.XResolution] = "Resolution X";
			this[ImagePropertyIDs.YResolution] = "Resolution Y";
			this[ImagePropertyIDs.ResolutionUnit] = "Resolution Unit";
			this[ImagePropertyIDs.ExifExposureTime] = "Exposure Time";
			this[ImagePropertyIDs.ExifFNumber] = "F Number";
			this[ImagePropertyIDs.ExifExposureProg] = "Exposure Program";
			this[ImagePropertyIDs.ExifSpectralSense] = "Spectral Sensitivity";
			this[ImagePropertyIDs.ExifISOSpeed] = "ISO Speed";
			this[ImagePropertyIDs.ExifOECF] = "OECF";
			this[ImagePropertyIDs.ExifVer] = "Exif Version";
			this[ImagePropertyIDs.ExifDTOrig] = "Image Generated";
			this[ImagePropertyIDs.ExifDTDigitized] = "Image Digitized";
			this[ImagePropertyIDs.ExifShutterSpeed] = "Shutter Speed";
			this[ImagePropertyIDs.ExifAperture] = "Lens Aperture";
			this[ImagePropertyIDs.ExifBrightness] = "Brightness";
			this[ImagePropertyIDs.ExifExposureBias] = "Exposure Bias";
			this[ImagePropertyIDs.ExifMaxAperture] = "Smallest F Number";
			this[ImagePropertyIDs.ExifSubjectDist] = "Subject Distance";
			this[ImagePropertyIDs.ExifMeteringMode] = "Metering Mode";
			this[ImagePropertyIDs.ExifLightSource] = "Light Source";
			this[ImagePropertyIDs.ExifFlash] = "Flash Status";
			this[ImagePropertyIDs.ExifFocalLength] = "Focal Length";
			this[ImagePropertyIDs.ExifMakerNote] = "Maker Note";
			this[ImagePropertyIDs.ExifUserComment] = "User Comment";
			this[ImagePropertyIDs.ExifFlashEnergy] = "Flash Energy";
			this[ImagePropertyIDs.ExifFocalXRes] = "Focal Resolution X";
			this[ImagePropertyIDs.ExifFocalYRes] = "Focal Resolution Y";
			this[ImagePropertyIDs.ExifFocalResUnit] = "Focal Resolution Unit";
			this[ImagePropertyIDs.ExifSubjectLoc] = "Subject Loc";
			this[ImagePropertyIDs.ExifExposureIndex] = "Exposure Index";
			this[ImagePropertyIDs.ExifSensingMethod] = "Sensing Method";
			this[ImagePropertyIDs.ExifSceneType] = "Scene Type";
			this[ImagePropertyIDs.ExifCfaPattern] = "Cfa Pattern";
			this[ImagePropertyIDs.PhotometricInterp] = "Photometric Interpetation";
			// Second assignment for this id: it replaces the Y:Cb:Cr Subsampling label from the
			// JPEG block, so lookups return Y:Cb:Cr Sub Sampling.
			this[ImagePropertyIDs.YCbCrSubsampling] = "Y:Cb:Cr Sub Sampling";
			// Same text as the earlier JPEG-block entry, so this reassignment leaves the visible
			// label unchanged.
			this[ImagePropertyIDs.YCbCrPositioning] = "Y:Cb:Cr Positioning";
			this[ImagePropertyIDs.ExifFPXVer] = "Flashpix Version";
			this[ImagePropertyIDs.ExifColorSpace] = "Color Space";
			this[ImagePropertyIDs.ExifCompConfig] = "Channels";
			this[ImagePropertyIDs.ExifSubjectArea] = "Subject Area";
			this[ImagePropertyIDs.ExifSpatialFR] = "Spatial Frequency Response";
			this[ImagePropertyIDs.ExifFileSource] = "File Source";
			this[ImagePropertyIDs.CustomRendered] = "Custom Rendered";
			this[ImagePropertyIDs.ExposureMode] = "Exposure Mode";
			this[ImagePropertyIDs.WhiteBalance] = "White Ballance";
			this[ImagePropertyIDs.DigitalZoomRatio] = "Digital Zoom Ratio";
			this[ImagePropertyIDs.SceneCaptureType] = "Scene Capture Type";
			this[ImagePropertyIDs.GainControl] = "Gain Control";
			this[ImagePropertyIDs.DeviceSettingDescription] = "Device Setting Description";
			this[ImagePropertyIDs.SubjectDistanceRange] = "Subject Distance Range";
			this[ImagePropertyIDs.InteroperabilityIndex] = "Interoperability Index";
			this[ImagePropertyIDs.InteroperabilityVersion] = "Interoperability Version";
			this[ImagePropertyIDs.RelatedImageFileFormat] = "Related Image File Format";
			this[ImagePropertyIDs.RelatedImageWidth] = "Related Image Width";
			// Last entry; any ImagePropertyIDs member not assigned in this constructor has no
			// label and falls through to the key in the getter.
			this[ImagePropertyIDs.RelatedImageLength] = "Related Image Length";
		}

		/// <summary>
		/// Overrides the Hashtable indexer so a read never returns null for a missing key; writes
		/// keep the base behaviour.
		/// </summary>
		public override object this[object key] {
			get {
				// Contains is the base key test, so boxed ImagePropertyIDs.ExifFlash finds Flash
				// Status, while an int of the same numeric value fails because an int never equals
				// a boxed enum; a null key makes Hashtable throw before any fallback.
				if (this.Contains(key)) return base[key];
				// Returns the key object itself, so an unlisted enum value shows through ToString
				// as its member name, or as digits if no member has that value, and a non-enum key
				// comes back unchanged.
				return key;
			}
			// Adds or replaces, as Hashtable does, which is why repeated ids in the constructor
			// keep their last label.
			set { base[key] = value; }
		}

		/// <summary>
		/// One shared table, built by the static field initializer when the type is first used, so
		/// the constructor's work runs once per application domain rather than per lookup.
		/// </summary>
		static public readonly PropertyDescriptions Descriptions = new PropertyDescriptions();
	}

}
