namespace DiskCatalogue.Filters.AudioCDInfo
{
	/// <summary>
	/// Field values of the MMC READ CD command (0xBE), already shifted to their place in the CDB.
	/// </summary>
	public class SCSIDefs
	{
		private SCSIDefs() {}

		/// <summary>CDB byte 1, bits 2-4.</summary>
		public enum ReadCDExpectedSectorType : byte
		{
			AllTypes = 0x00, CDDA = 0x04, Mode1 = 0x08, Mode2Formless = 0x0C, Mode2Form1 = 0x10, Mode2Form2 = 0x14,
		}

		/// <summary>CDB byte 9, bits 5-6.</summary>
		public enum ReadCDHeaderCode : byte
		{
			None = 0x00, HeaderOnly = 0x20, SubHeaderOnly = 0x40, AllHeaders = 0x60,
		}

		/// <summary>CDB byte 9, bits 1-2.</summary>
		public enum ReadCDErrorField : byte
		{
			None = 0x00, C2ErrorFlags = 0x02, C2AndBlockErrorFlags = 0x04,
		}

		/// <summary>CDB byte 10, bits 0-2.</summary>
		public enum ReadCDSubchannel : byte
		{
			None = 0x00, RawPW = 0x01, FormattedQ = 0x02, CorrectedPW = 0x04,
		}
	}
}
