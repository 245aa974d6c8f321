/*
 * Turns the status fields and sense bytes of a completed ASPI SCSI execute request into a success
 * flag and readable error text. The constructor stores the request block, and every property reads
 * it afresh, so each result reflects its current field values. ErrorMessage branches first on the
 * overall SRB status. For status 0x04 it looks at the host adapter status and then the target
 * status. For a target check condition it builds a dump of the sense data, using SenseToString and
 * SenceKeyDescription.
 */
using System.Text;

namespace DiskCatalogue.Filters.AudioCDInfo
{
	public class AspiError
	{
		/// <summary>
		/// The request block every property reads; set once by the constructor.
		/// </summary>
		private AspiDefs.SRB_ExecSCSICmd source;

		public AspiError(AspiDefs.SRB_ExecSCSICmd source)
		{
			this.source = source;
		}

		/// <summary>
		/// Check whether an error occured or not
		/// </summary>
		public bool Succeeded
		{
			get { return source.SRB_Status == 0x01; }
		}

		/// <summary>
		/// True for status 0x04, the only status under which ErrorMessage consults the host adapter
		/// and target statuses.
		/// </summary>
		private bool ShouldCheckStatuses
		{
			get { return source.SRB_Status == 0x04; }
		}

		/// <summary>
		/// Check whether there were HA errors
		/// (Not applicable to all commands - applied to SRB_ExecSCSICmd)
		/// </summary>
		public bool IsHAStatusOK
		{
			get { return source.SRB_HaStat == 0x00; }
		}

		/// <summary>
		/// Check whether there were TARG errors
		/// (Not applicable to all commands - applied to SRB_ExecSCSICmd)
		/// </summary>
		public bool IsTargetStatusOK
		{
			get { return source.SRB_TargStat == 0x00; }
		}

		/// <summary>
		/// Renders every sense byte as unpadded lower-case hex followed by two spaces, so byte 0x05
		/// becomes "0x5  ". The string keeps its trailing spaces.
		/// </summary>
		private string SenseToString()
		{
			// Each byte yields at most six characters ("0x", two digits, two spaces), so seven per
			// byte means the builder never has to grow.
			StringBuilder result = new StringBuilder(source.SenseArea.Length * 7);
			foreach (byte b in source.SenseArea)
			{
				result.AppendFormat("0x{0:x}  ", b);
			}
			return result.ToString();
		}

		/// <summary>
		/// Maps the sense key to a fixed label, or to an empty string when no listed value matches.
		/// </summary>
		private string SenceKeyDescription
		{
			get
			{
				AspiDefs.AspiSense e = new AspiDefs.AspiSense(source.SenseArea);
				// Only the low four bits are compared, so sense key bytes 0x83 and 0x03 get the
				// same label.
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.NO_SENSE)
				{
					return "No Sense";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.RECOVERED_ERROR)
				{
					return "Recovered Error";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.NOT_READY)
				{
					return "Not Ready";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.MEDIUM_ERROR)
				{
					return "Medium Error";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.HARDWARE_ERROR)
				{
					return "Hardware Error";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.ILLEGAL_REQUEST)
				{
					return "Illegal Request";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.UNIT_ATTENTION)
				{
					return "Unit Attention";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.DATA_PROTECT)
				{
					return "Data Protect";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.BLANK_CHECK)
				{
					return "Blank Check";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.VENDOR_SPECIFIC)
				{
					return "Vendor Specific";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.COPY_ABORT)
				{
					return "Copy Abort";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.EQUAL)
				{
					return "Equal (Search)";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.VOLUME_OVERFLOW)
				{
					return "Volume Overflow";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.MISCOMPARE)
				{
					return "Miscompare (Search)";
				}
				if ((e.SenseKey & 0x0F) == (byte)AspiDefs.SenseKey.RESERVED)
				{
					return "Reserved";
				}
				return string.Empty;
			}
		}

		/// <summary>
		/// Gives an empty string on success and a message for every other status, falling back to
		/// "Unknown error" for status codes not listed.
		/// </summary>
		public string ErrorMessage
		{
			get
			{
				AspiDefs.AspiSense e;
				switch (source.SRB_Status)
				{
					case 0x00:
						// Status 0x00 means the request has not completed, so reading this before
						// completion yields this text rather than a result.
						return "Pending ASPI command is in progress";
					case 0x01:
						return string.Empty;
					case 0x02:
						return "ASPI command aborted due to external events";
					case 0x03:
						return "ASPI abort command has failed";
					case 0x04:
						// The host adapter status is checked before the target status, so a
						// non-zero adapter status hides any target status.
						if (!IsHAStatusOK)
						{
							switch (source.SRB_HaStat)
							{
								case 0x00:
									return "No error";
								case 0x09:
									return "The time allocated for a bus transaction ran out";
								case 0x0b:
									return "SRB expired while waiting to be processed";
								case 0x0d:
									return "MESSAGE REJECT received while processing SRB";
								case 0x0e:
									return "A bus reset was detected";
								case 0x0f:
									return "A parity error was detected";
								case 0x10:
									return "The adapter failed in issuing a Request Sense after a check condition was reported by the target device";
								case 0x11:
									return "Selection of target timed out";
								case 0x12:
									return "Data overrun";
								case 0x13:
									return "Unexpected Bus Free";
								case 0x14:
									return "Target Bus phase sequence failure";
								default:
									// Adapter statuses without their own message all share this
									// generic text.
									return "General ASPI call error";
							}
						}
						if (!IsTargetStatusOK)
						{
							switch (source.SRB_TargStat)
							{
								case 0x00:
									return "No error";
								case 0x02:
									// Target status 0x02 is the one case where the sense area is
									// decoded.
									e = new AspiDefs.AspiSense(source.SenseArea);

									// For string arguments such as the deferred/current text and
									// the sense key label, the x format has no effect, so they
									// appear as plain words.
									return string.Format("Invalid condition.\r\n" +
"Sense data follows: {0}\r\n" +
"ErrorCode:      {1:x}\r\n" +
"SegmentNum:     0x{2:x}\r\n" +
"SenseKey:       {3:x}\r\n" +
"InfoByte0:      0x{4:x}\r\n" +
"InfoByte1:      0x{5:x}\r\n" +
"InfoByte2:      0x{6:x}\r\n" +
"InfoByte3:      0x{7:x}\r\n" +
"AddSenLen:      0x{8:x}\r\n" +
"ComSpecInf0:    0x{9:x}\r\n" +
"ComSpecInf1:    0x{10:x}\r\n" +
"ComSpecInf2:    0x{11:x}\r\n" +
"ComSpecInf3:    0x{12:x}\r\n" +
"AddSenseCode:   0x{13:x}\r\n" +
"AddSenQual:     0x{14:x}\r\n" +
"FieldRepUCode:  0x{15:x}\r\n" +
"SenKeySpec15:   0x{16:x}\r\n" +
"SenKeySpec16:   0x{17:x}\r\n" +
"SenKeySpec17:   0x{18:x}",
										SenseToString(),
										(e.IsDeferred ? "Deferred" : "Current"),
										e.SegmentNum,
										SenceKeyDescription,
										e.InfoByte0,
										e.InfoByte1,
										e.InfoByte2,
										e.InfoByte3,
										e.AddSenLen,
										e.ComSpecInf0,
										e.ComSpecInf1,
										e.ComSpecInf2,
										e.ComSpecInf3,
										e.AddSenseCode,
										e.AddSenQual,
										e.FieldRepUCode,
										e.SenKeySpec15,
										e.SenKeySpec16,
										e.SenKeySpec17);
								case 0x04:
									return "Condition Met";
								case 0x08:
									return "Specified Target/LUN is busy";
								case 0x10:
									return "Intermediate";
								case 0x14:
									return "Intermediate-condition met";
								case 0x18:
									return "Target reservation conflict";
								case 0x22:
									return "Command Terminated";
								case 0x28:
									return "Queue full";
							}
						}
						// Reached when both statuses are zero, or when the target status is not
						// one of the listed values.
						return "General ASPI call error";
					case 0x80:
						return "Invalid ASPI command code";
					case 0x81:
						return "Invalid host adapter number";
					case 0x82:
						return "No device at SCSI-ID/LUN supplied";
					case 0xE0:
						return "Malformed SCSI Request Block";
					case 0xE1:
						return "SRB data buffers must meet alignment requirements";
					case 0xE2:
						return "An attempt was made to start ASPI for Win32 from Win32s";
					case 0xE3:
						return "WNASPI32.DLL could not find it’s helper driver";
					case 0xE4:
						return "A general internal failure has occurred within ASPI";
					case 0xE5:
						return "ASPI did not have enough resources to complete the requested SRB at the present time";
					case 0xE6:
						return "The buffer associated with the SRB did not meet internal operating system constraints for a valid transfer buffer";
					case 0xE7:
						return "ASPI components of different version numbers have been installed on the system";
					case 0xE8:
						return "There are no host adapters on the system";
					case 0xE9:
						return "There are not enough system resources to fully initialize ASPI";
					case 0xEA:
						return "ASPI is shutting down";
					case 0xEB:
						return "Improper ASPI installation";
				}
				return "Unknown error";
			}
		}
	}
}
