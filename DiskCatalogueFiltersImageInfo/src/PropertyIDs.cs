/*
 * Declares enums whose members name numeric values of image tag fields, each with its number
 * written out. Casting a number that has no member still succeeds, and ToString then gives just
 * the digits. For example, 5 cast to HalftoneShapeEnum, or 1 cast to FlashReturnEnum, prints as
 * the number.
 */
namespace DiskCatalogue.Filters.ImageInfo {

	public enum ContrastEnum {
		Normal = 0,
		Soft = 1,
		Hard = 2,
	}

	public enum ComponentsConfigurationEnum {
		x = 0,
		Y = 1,
		Cb = 2,
		Cr = 3,
		R = 4,
		G = 5,
		B = 6,
	}

	public enum GainControlEnum {
		None = 0,
		LowGainUp = 1,
		HighGainUp = 2,
		LowGainDown = 3,
		HighGainDown = 4,
	}

	public enum CustomRenderedEnum {
		NormalProcess = 0,
		CustomProcess = 1,
	}

	public enum ExposureModeEnum {
		Auto = 0,
		Manual = 1,
		AutoBracket = 2,
	}

	public enum ExposureProgEnum {
		Undefined = 0,
		Manual = 1,
		Normal = 2,
		AperturePriority = 3,
		ShutterPriority = 4,
		CreativeProgram = 5,
		ActionProgram = 6,
		PortraitMode = 7,
		LandscapeMode = 8,
	}

	public enum FileSourceEnum {
		/// <summary>
		/// Only the value 3 is named here; any other file source value prints as its number.
		/// </summary>
		DSC = 3,
	}

	public enum FlashReturnEnum {
		NoStrobeDetect = 0,
		ReturnLightNotDetected = 2,
		ReturnLightDetected = 3,
	}

	public enum FlashModeEnum {
		Unknown = 0,
		CompulsoryFlashFiring = 1,
		CompulsoryFlashSuppression = 2,
		AutoMode = 3,
	}

	public enum ColorSpaceEnum {
		sRGB = 1,
		Uncalibrated = 0xFFFF,
	}

	public enum HalftoneShapeEnum {
		Round = 0,
		Ellipse = 1,
		Line = 2,
		Square = 3,
		Cross = 4,
		Daimond = 6,
	}

	public enum HalftoneLPIUnitEnum {
		LinesPerInch = 1,
		LinesPerCentimeter = 2,
	}

}
