using System;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Implements MPEG EBU/Teletext data handling functions.
	/// </summary>
	public class MpegEBU
	{
		/// <summary>
		/// Constructor shouldn't be called never, this class is only container for MPEG handling classes.
		/// </summary>
		private MpegEBU() { }

		/// <summary>
		/// Values of data_unit_id in the EBU_data stream structure.
		/// </summary>
		public enum DataUnitID : byte
		{
			/// <summary>
			/// Reserved
			/// </summary>
			Reserved1 = 0x00,
			/// <summary>
			/// Reserved
			/// </summary>
			Reserved2 = 0x01,
			/// <summary>
			/// EBU teletext non-subtitle data
			/// </summary>
			EBUTeletextNonSubtitle = 0x02,
			/// <summary>
			/// EBU teletext subtitle data
			/// </summary>
			EBUTeletextSubtitle = 0x03,
			/// <summary>
			/// Start of reserved3 range
			/// </summary>
			Reserved3Start = 0x04,
			/// <summary>
			/// End of reserved3 range
			/// </summary>
			Reserved3End = 0x7f,
			/// <summary>
			/// Start of user-defined1 range
			/// </summary>
			UserDefined1Start = 0x80,
			/// <summary>
			/// End of user-defined1 range
			/// </summary>
			UserDefined1End = 0xbf,
			/// <summary>
			/// Inverted teletext
			/// </summary>
			InvertedTeletext = 0xc0,
			/// <summary>
			/// Reserved
			/// </summary>
			Reserved4 = 0xc1,
			/// <summary>
			/// Reserved
			/// </summary>
			Reserved5 = 0xc2,
			/// <summary>
			/// video programming system
			/// </summary>
			VPS = 0xc3,
			/// <summary>
			/// wide screen signalling
			/// </summary>
			/// <remarks>http://www.ebu.ch/trev_272-weynand.pdf</remarks>
			WSS = 0xc4,
			/// <summary>
			/// closed captioning
			/// </summary>
			ClosedCaptioning = 0xc5,
			/// <summary>
			/// monochrome 4:2:2 samples
			/// </summary>
			Monochrome_4_2_2_Samples = 0xc6,
			/// <summary>
			/// Start of user-defined2 range
			/// </summary>
			UserDefined2Start = 0xc7,
			/// <summary>
			/// End of user-defined2 range
			/// </summary>
			UserDefined2End = 0xfe,
			/// <summary>
			/// Stuffing data
			/// </summary>
			Stuffing = 0xff,
		}

		/// <summary>
		/// Implements a single EBU/teletext PES packet.
		/// </summary>
		internal class EBUPesPacket
		{
			/// <summary>
			/// Reason of last operation failure.
			/// </summary>
			internal string lastError = string.Empty;
			/// <summary>
			/// Type of the data unit stored in this packet.
			/// </summary>
			internal DataUnitID data_unit_id = DataUnitID.Reserved1;
			/// <summary>
			/// Length of the packet in bytes.
			/// </summary>
			internal byte data_unit_length = 0x00;

			/// <summary>
			/// Will construct a new packet.
			/// </summary>
			internal EBUPesPacket() { }

			/// <summary>
			/// Will clear the instance setting all properties to their default values.
			/// </summary>
			protected void Clear()
			{
				data_unit_id = DataUnitID.Reserved1;
				data_unit_length = 0x00;
			}

			#region File Reading
			/// <summary>
			/// Will try to read a single PES stream data_unit_id data structure from the current position on a stream.
			/// </summary>
			/// <param name="bs">Stream which will provide the data.</param>
			/// <param name="packetEndPos">Position of the end of the EBU teletext segment end on the stream.</param>
			/// <returns>true if successful, otherwise false.</returns>
			public bool ReadFromStream(BitStream bs, long packetEndPos)
			{
				// The whole segment must lie inside the stream; otherwise nothing is read and the
				// packet is cleared.
				bool result = (packetEndPos <= bs.Length);
				if (result) // stream won't break the limit
				{
					while (result && bs.Position < packetEndPos)
					{
						// Each data unit starts with a one-byte id and a one-byte length, so 16
						// bits must remain before reading them.
						result = bs.HasMoreBits(16);
						if (result) // stream won't break the limit
						{
							data_unit_id = (DataUnitID)bs.GetByte();
							data_unit_length = bs.GetByte();
							// The length counts only the payload after the id and length bytes, so
							// a unit spans at most 2 + 255 bytes.
							long ebu_packet_end = bs.Position + data_unit_length;
							// Every listed id is accepted without parsing its payload; only ids
							// outside this list are traced.
							switch (data_unit_id)
							{
								case DataUnitID.EBUTeletextNonSubtitle:
									break;
								case DataUnitID.EBUTeletextSubtitle:
									break;
								case DataUnitID.InvertedTeletext:
									break;
								case DataUnitID.Reserved4:
									break;
								case DataUnitID.VPS:
									break;
								case DataUnitID.WSS:
									break;
								case DataUnitID.ClosedCaptioning:
									break;
								case DataUnitID.Monochrome_4_2_2_Samples:
									break;
								default:
									FilterConfig.Log.trace("Unknown EBU teletext data_unit_id (0x{0})", ((byte)data_unit_id).ToString("X2"));
									break;
							}
							// The payload is skipped by jumping to the end computed from
							// data_unit_length, whatever the case above consumed.
							if (result && bs.Position != ebu_packet_end)
								bs.Position = ebu_packet_end;
						}
					}
					// A unit whose length runs past packetEndPos leaves the loop beyond the end;
					// the position is then pulled back to packetEndPos.
					if (result)
						bs.Position = packetEndPos;
				}

				if (!result)
				{
					// An earlier, more specific message is kept; the generic text is only a
					// fallback.
					if (lastError.Length == 0)
						lastError = "Error reading ebu_packet.";
					Clear();
				}
				return result;
			}
			#endregion
		}
	}
}
