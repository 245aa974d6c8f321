/*
 * Parses the headers of an MPEG-1/2 video elementary stream out of a BitStream, and saves and
 * restores them through a versioned binary dump. Each header class follows one pattern: the caller
 * reads the start code, then ReadFromStream reads the bit fields that follow and records in
 * packetLength how many bytes they covered; on failure the parsers set lastError and clear
 * themselves. Dump writes a version byte and then the fields, and ReadFromDump reads them back in
 * the same order after checking that enough bytes remain. VideoPESPacket drives the stream side:
 * it scans a PES payload from start code to start code and hands each one to the matching header
 * class. The ExtHeader subclasses share a two-step read: ReadExtensionType peeks the 4-bit
 * extension identifier and rewinds, and the chosen subclass then reads the identifier again and
 * checks it. The static tables at the end turn the 4-bit aspect ratio and picture rate codes into
 * numbers and display names.
 */
using System;
using System.IO;
using System.Collections;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Contains MPEG1/2 video related classes.
	/// </summary>
	internal class MpegVideo
	{
		/// <summary>
		/// The private constructor keeps MpegVideo from being instantiated, so it serves only as an
		/// enclosing scope for the nested header types, the enums and the static lookup tables.
		/// </summary>
		private MpegVideo()
		{
		}

		/// <summary>
		/// MPEG1, section 2.4.3.1
		/// MPEG2, section 6.3.3
		/// </summary>
		internal class SequenceHeader : ILoadable
		{
			#region Version
			/// <summary>
			/// SequenceHeader holds the fields that follow the sequence header start code: picture
			/// size, the aspect and rate codes, bit rate, buffer size and the two optional
			/// quantiser matrices.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			/// <summary>
			/// lastError keeps the first message set. ReadFromStream fills it only while it is
			/// still empty, and Clear never resets it, so it survives a failed read that wipes
			/// every other field.
			/// </summary>
			protected string lastError = string.Empty;
			/// <summary>
			/// packetLength is the number of bytes ReadFromStream consumed after the start code. It
			/// is derived from reader positions and is not a field of the bitstream.
			/// </summary>
			internal ushort packetLength = 0;
			/// <summary>
			/// width and height come from 12-bit fields, so each ranges from 0 to 4095.
			/// </summary>
			internal ushort width = 0;
			internal ushort height = 0;
			/// <summary>
			/// aspectRatio and pictureRate are raw 4-bit codes from 0 to 15, used as indexes into
			/// the AspectRatio and PictureRateValues tables.
			/// </summary>
			internal byte aspectRatio = 0;
			internal byte pictureRate = 0;
			/// <summary>
			/// bitrate keeps the raw 18-bit value as read. It is not converted to bits per second.
			/// </summary>
			internal uint bitrate = 0;
			internal ushort vbv_buffer_size = 0;
			internal bool constrained = false;
			internal bool hasIntraQuantizerMatrix = false;
			internal bool hasNonintraQuantizerMatrix = false;
			/// <summary>
			/// iqt and niqt are fixed 64-byte buffers. They are filled only when the matching
			/// has...QuantizerMatrix flag is set, and Clear zeroes them in place instead of
			/// replacing them, so their length stays 64.
			/// </summary>
			internal byte[] iqt = new byte[64];
			internal byte[] niqt = new byte[64];
			#endregion

			/// <summary>
			/// last error
			/// </summary>
			public string LastError
			{
				get
				{
					return this.lastError;
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal virtual void Clear()
			{
				// Resets every parsed field and zeroes the matrix buffers. ReadFromStream calls
				// this both before parsing and after a failure, so a failed read never leaves
				// half-parsed values behind.
				this.packetLength = 0;
				this.width = this.height = 0;
				this.aspectRatio = this.pictureRate = 0;
				this.bitrate = 0;
				this.vbv_buffer_size = 0;
				this.constrained = this.hasIntraQuantizerMatrix = this.hasNonintraQuantizerMatrix = false;
				Array.Clear(this.iqt, 0, this.iqt.Length);
				Array.Clear(this.niqt, 0, this.niqt.Length);
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public virtual void Dump(Stream stream)
			{
				// MpegEnterDump and MpegLeaveDump bracket the write. Because the leave call sits
				// in the finally block, it runs even when a stream write throws.
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					//version
					stream.WriteByte(1);

					// One four-byte scratch buffer serves every multi-byte field. Each conversion
					// call overwrites its head, and only the first 2 or 4 bytes are written out.
					byte[] b = new byte[4];

					// The fixed part of the record is version 1, length 2, width 2, height 2,
					// aspect 1, rate 1, bitrate 4, buffer size 2 and three flag bytes. That makes
					// 18 bytes, the minimum ReadFromDump checks for.
					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.width, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.height, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte(this.aspectRatio);

					stream.WriteByte(this.pictureRate);

					MiscFunc.UIntToBytes(this.bitrate, b, 0);
					stream.Write(b, 0, 4);

					MiscFunc.UShortToBytes(this.vbv_buffer_size, b, 0);
					stream.Write(b, 0, 2);

					// Booleans are written as one byte each, 1 for true and 0 for false. The
					// reading side treats only the value 1 as true.
					stream.WriteByte(this.constrained ? (byte)1 : (byte)0);

					stream.WriteByte(this.hasIntraQuantizerMatrix ? (byte)1 : (byte)0);

					stream.WriteByte(this.hasNonintraQuantizerMatrix ? (byte)1 : (byte)0);

					// Each matrix is appended only when its flag byte says so. The record grows by
					// 64 bytes per matrix present, reaching 146 bytes when both are stored.
					if (this.hasIntraQuantizerMatrix)
						stream.Write(this.iqt, 0, this.iqt.Length);

					if (this.hasNonintraQuantizerMatrix)
						stream.Write(this.niqt, 0, this.iqt.Length);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromDump(Stream stream)
			{
				// ret is declared outside the try so that the finally block can pass the latest
				// outcome to MpegLeaveReadFromDump.
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					// Clearing first means that after a failed or partial read, every field not
					// yet reached holds zero rather than a value left over from an earlier record.
					this.Clear();

					// The 18-byte check covers the whole fixed part, so the single-byte ReadByte
					// calls below stay inside the stream. At end of stream ReadByte would return
					// -1, and the byte casts would turn that into 255.
					ret = (stream.Length - stream.Position) >= 18;
					if (ret)
					{
						//version
						stream.ReadByte();

						// The version byte just read is skipped without being inspected. The
						// buffer below is reused for every 2- and 4-byte field.
						byte[] b = new byte[4];

						// Each step runs only if the previous Read returned its full byte count.
						// The first short read therefore ends the chain and leaves ret false.
						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.packetLength = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.width = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.height = MiscFunc.MakeUShort(b, 0);

							this.aspectRatio = (byte)stream.ReadByte();

							this.pictureRate = (byte)stream.ReadByte();

							ret = (stream.Read(b, 0, 4) == 4);
						}
						if (ret)
						{
							this.bitrate = MiscFunc.MakeUInt(b, 0);

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.vbv_buffer_size = MiscFunc.MakeUShort(b, 0);

							this.constrained = (stream.ReadByte() == 1);

							this.hasIntraQuantizerMatrix = (stream.ReadByte() == 1);

							this.hasNonintraQuantizerMatrix = (stream.ReadByte() == 1);

							// Matrix bytes are read only when the flag byte was 1, mirroring the
							// optional 64-byte blocks that Dump appends.
							if (this.hasIntraQuantizerMatrix)
								ret = stream.Read(this.iqt, 0, this.iqt.Length) == this.iqt.Length;
						}
						if (ret)
						{
							if (this.hasNonintraQuantizerMatrix)
								ret = stream.Read(this.niqt, 0, this.iqt.Length) == this.niqt.Length;
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromStream(BitStream bs)
			{
				// Clear runs here too, so a parse that fails partway leaves no stale values.
				// packetStartPos marks the byte after the start code, which the caller has already
				// read.
				this.Clear();
				long packetStartPos = bs.Position;

				// 64 bits covers the fixed part exactly: 12+12+4+4+18 bits, a marker bit, 10 bits
				// of buffer size and three 1-bit flags. The 512-bit matrices fall outside this
				// check.
				bool ret = bs.HasMoreBits(64);

				if (ret)
				{
					this.width = bs.GetUShort(12);
					this.height = bs.GetUShort(12);
					this.aspectRatio = bs.GetByte(4);
					this.pictureRate = bs.GetByte(4);
					this.bitrate = bs.GetUInt(18);
					// The bit that follows the bit rate must be 1. A 0 there fails the whole
					// header, and the fields read so far are then cleared.
					ret = (bs.GetNextBits(1) == 1);
					if (ret)
					{
						this.vbv_buffer_size = bs.GetUShort(10);

						this.constrained = bs.GetByte(1) == 1;

						// The intra flag comes before its matrix and the non-intra flag after it,
						// in bitstream order. GetBytes is handed the existing 64-byte array to
						// fill.
						this.hasIntraQuantizerMatrix = bs.GetByte(1) == 1;
						if (this.hasIntraQuantizerMatrix)
							bs.GetBytes(this.iqt);

						if (ret)
						{
							this.hasNonintraQuantizerMatrix = bs.GetByte(1) == 1;
							if (this.hasNonintraQuantizerMatrix)
								bs.GetBytes(this.niqt);
						}
					}
					if (ret)
					{
						// The length is the byte distance from packetStartPos to where parsing
						// stopped: 8 with no matrices, 72 with one and 136 with both. Because that
						// fits a ushort, setting Position to start plus length returns to the same
						// place.
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				// On failure the default message is set only if no message is present yet, and
				// Clear wipes the partly filled fields.
				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading sequence_header.";

					this.Clear();
				}


				return ret;
			}

			/// <summary>
			/// the length of the packet
			/// </summary>
			public ushort PacketLength
			{
				get
				{
					return this.packetLength;
				}
			}

			/// <summary>
			/// displayed frames per second
			/// </summary>
			public double PictureRate
			{
				get
				{
					// Maps the code through PictureRateValues: code 3 gives 25.0 and code 4 gives
					// 29.97. Codes 0 and 9 to 15 hold -1 in the table, and a code beyond the
					// table's end also yields -1.
					if (this.pictureRate >= 0 && this.pictureRate < PictureRateValues.Length)
						return PictureRateValues[this.pictureRate];

					return -1;
				}
			}
		}

		/// <summary>
		/// MPEG1, section 2.4.3.2
		/// MPEG2, section 6.3.4.1
		/// </summary>
		internal class GOPHeader : ILoadable
		{
			#region Version
			/// <summary>
			/// GOPHeader holds the group-of-pictures header: a 25-bit time code plus the closed-GOP
			/// and broken-link flags.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			protected string lastError = string.Empty;
			internal ushort packetLength = 0;
			/// <summary>
			/// time_code keeps all 25 bits as read, with hours in bits 19 to 23, minutes in 13 to
			/// 18 and seconds in 6 to 11. Following the standard layout, bit 12 is a marker, bits 0
			/// to 5 count pictures and bit 24 is the drop-frame flag; no getter here exposes those.
			/// </summary>
			internal uint time_code = 0;
			internal bool closed_gop = false;
			internal bool broken_link = false;
			#endregion

			/// <summary>
			/// last error
			/// </summary>
			public string LastError
			{
				get
				{
					return this.lastError;
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal virtual void Clear()
			{
				// Resets the time code and both flags, leaving lastError as it is.
				this.packetLength = 0;
				this.time_code = 0;
				this.closed_gop = this.broken_link = false;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public virtual void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					//version
					stream.WriteByte(1);

					// The record is version 1, length 2, time code 4 and two flag bytes, nine
					// bytes in all.
					byte[] b = new byte[4];

					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UIntToBytes(this.time_code, b, 0);
					stream.Write(b, 0, 4);

					stream.WriteByte(this.closed_gop ? (byte)1 : (byte)0);

					stream.WriteByte(this.broken_link ? (byte)1 : (byte)0);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();

					ret = (stream.Length - stream.Position) >= 18;
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[4];

						// Each field is read only after the previous one arrived whole. The two
						// flag bytes count as true only when they equal 1.
						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.packetLength = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 4) == 4);
						}
						if (ret)
						{
							this.time_code = MiscFunc.MakeUInt(b, 0);

							this.closed_gop = (stream.ReadByte() == 1);

							this.broken_link = (stream.ReadByte() == 1);
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromStream(BitStream bs)
			{
				this.Clear();
				long packetStartPos = bs.Position;

				// 27 bits are read here, 25 of time code plus the two flags, and the 32-bit check
				// rounds that up to four bytes.
				bool ret = bs.HasMoreBits(32);
				if (ret)
				{
					this.time_code = bs.GetUInt(25);
					this.closed_gop = (bs.GetNextBits(1) == 1);
					this.broken_link = (bs.GetNextBits(1) == 1);

					// No marker is tested in this method, so ret is still true here and the length
					// is computed whenever the bit check passed.
					if (ret)
					{
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading gop_header.";

					this.Clear();
				}


				return ret;
			}

			/// <summary>
			/// the length of the packet
			/// </summary>
			public ushort PacketLength
			{
				get
				{
					return this.packetLength;
				}
			}

			/// <summary>
			/// the displayed frame's second
			/// </summary>
			public byte TimeCodeSeconds
			{
				get
				{
					// Seconds sit in bits 6 to 11. For hours 1, minutes 2, seconds 3 and picture 4
					// with the marker set, time_code is 544964, and (544964 >> 6) & 0x3F gives 3.
					return (byte)((this.time_code >> 6) & 0x3F);
				}
			}

			/// <summary>
			/// the displayed frame's minute
			/// </summary>
			public byte TimeCodeMinutes
			{
				get
				{
					// Minutes sit in bits 13 to 18. The same 544964 shifted right by 13 is 66, and
					// 66 & 0x3F gives 2.
					return (byte)((this.time_code >> 13) & 0x3F);
				}
			}

			/// <summary>
			/// the displayed frame's hour
			/// </summary>
			public byte TimeCodeHours
			{
				get
				{
					// Hours sit in bits 19 to 23, and the 5-bit mask excludes bit 24. For the same
					// example, 544964 >> 19 gives 1.
					return (byte)((this.time_code >> 19) & 0x1F);
				}
			}

		}

		/// <summary>
		/// MPEG1, section 2.4.3.4
		/// MPEG2, section 6.3.9
		/// </summary>
		internal class PicHeader : ILoadable
		{
			#region Version
			/// <summary>
			/// PicHeader holds the picture header fields: temporal reference, picture type, buffer
			/// delay and, for P and B pictures, the motion vector flags and codes.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			protected string lastError = string.Empty;
			internal ushort packetLength = 0;
			internal ushort temporal_reference = 0;
			/// <summary>
			/// picture_coding_type starts as Forbidden (0), and Clear restores that value, so a
			/// cleared header never reads as an I, P or B picture.
			/// </summary>
			internal MpegPictureType picture_coding_type = MpegPictureType.Forbidden;
			internal ushort vbv_delay = 0;
			internal bool full_pel_forward_vector = false;
			internal byte forward_f_code = 0;
			internal bool full_pel_backward_vector = false;
			internal byte backward_f_code = 0;
			#endregion

			/// <summary>
			/// last error
			/// </summary>
			public string LastError
			{
				get
				{
					return this.lastError;
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal virtual void Clear()
			{
				this.packetLength = this.temporal_reference = 0;
				this.picture_coding_type = MpegPictureType.Forbidden;
				this.vbv_delay = 0;
				this.full_pel_forward_vector = false;
				this.forward_f_code = 0;
				this.full_pel_backward_vector = false;
				this.backward_f_code = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public virtual void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					//version
					stream.WriteByte(1);

					// The record is version 1, length 2, temporal reference 2, type 1, delay 2 and
					// four single bytes for the vector flags and codes, 12 bytes in all. A
					// two-byte scratch buffer is enough because no field is wider than 16 bits.
					byte[] b = new byte[2];

					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.temporal_reference, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte((byte)this.picture_coding_type);

					MiscFunc.UShortToBytes(this.vbv_delay, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte(this.full_pel_forward_vector ? (byte)1 : (byte)0);

					stream.WriteByte(this.forward_f_code);

					stream.WriteByte(this.full_pel_backward_vector ? (byte)1 : (byte)0);

					stream.WriteByte(this.backward_f_code);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();

					// 12 bytes is the whole record, so the single-byte reads that follow stay
					// within the stream.
					ret = (stream.Length - stream.Position) >= 12;
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.packetLength = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.temporal_reference = MiscFunc.MakeUShort(b, 0);

							// The type byte is cast to the enum without a range check, so a byte
							// outside 0 to 7 is kept as an unnamed enum value.
							this.picture_coding_type = (MpegPictureType)stream.ReadByte();

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.vbv_delay = MiscFunc.MakeUShort(b, 0);

							this.full_pel_forward_vector = (stream.ReadByte() == 1);

							this.forward_f_code = (byte)stream.ReadByte();

							this.full_pel_backward_vector = (stream.ReadByte() == 1);

							this.backward_f_code = (byte)stream.ReadByte();
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromStream(BitStream bs)
			{
				this.Clear();
				long packetStartPos = bs.Position;

				bool ret = bs.HasMoreBits(2048);
				if (ret)
				{
					// The fixed part is 10 bits of temporal reference, 3 of type and 16 of delay,
					// 29 bits in all. P pictures add 4 bits and B pictures add 8.
					this.temporal_reference = bs.GetUShort(10);
					this.picture_coding_type = (MpegPictureType)bs.GetByte(3);
					this.vbv_delay = bs.GetUShort(16);

					if (this.picture_coding_type == MpegPictureType.PFrame ||
						this.picture_coding_type == MpegPictureType.BFrame)
					{
						this.full_pel_forward_vector = (bs.GetNextBits(1) == 1);
						this.forward_f_code = bs.GetByte(3);

						if (this.picture_coding_type == MpegPictureType.BFrame)
						{
							this.full_pel_backward_vector = (bs.GetNextBits(1) == 1);
							this.backward_f_code = bs.GetByte(3);
						}
					}

					// Each extra-information byte is announced by a 1 bit. The loop skips bytes
					// until a 0 bit ends the list, so with no extras it consumes just that single
					// 0 bit.
					while (bs.GetNextBits(1) == 1)
						bs.GetByte();

					if (ret)
					{
						// ret cannot change after the bit check, so the length is always set once
						// that check passed. It spans from packetStartPos to the byte reached
						// after the extra-information loop.
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading picture_header.";

					this.Clear();
				}


				return ret;
			}

			/// <summary>
			/// the length of the packet
			/// </summary>
			public ushort PacketLength
			{
				get
				{
					return this.packetLength;
				}
			}
		}

		/// <summary>
		/// MPEG2, section 6.3.10
		/// MPEG2, section 6.2.2.3
		/// </summary>
		internal class ExtHeader : ILoadable
		{
			#region Version
			/// <summary>
			/// ExtHeader serves both as the probe that identifies an extension and as the base of
			/// every typed extension. It carries the shared packetLength, extType and extIndex.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			protected string lastError = string.Empty;
			internal ushort packetLength = 0;
			/// <summary>
			/// extIndex is this extension's place in the count VideoPESPacket keeps. Value 0 means
			/// it directly follows a sequence extension, and the counter rises with each further
			/// extension and GOP header.
			/// </summary>
			internal int extIndex = 0;
			/// <summary>
			/// extType defaults to Reserved (0), which is also what Clear restores.
			/// </summary>
			internal ExtensionType extType = ExtensionType.Reserved;
			#endregion

			internal ExtHeader(int extIndex)
			{
				this.extIndex = extIndex;
			}

			/// <summary>
			/// last error
			/// </summary>
			public string LastError
			{
				get
				{
					return this.lastError;
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal virtual void Clear()
			{
				// Resets length, index and type. Each subclass chains to this from its own Clear
				// override.
				this.packetLength = 0;
				this.extIndex = 0;
				this.extType = ExtensionType.Reserved;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public virtual void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					//version
					stream.WriteByte(1);

					// The record is version 1, length 2 and the type byte, four bytes in all,
					// matching the minimum ReadFromDump checks. Subclasses append their own
					// version byte and fields after it.
					byte[] b = new byte[2];

					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte((byte)this.extType);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();

					ret = (stream.Length - stream.Position) >= (1 + 2 + 1);
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.packetLength = MiscFunc.MakeUShort(b, 0);

							this.extType = (ExtensionType)stream.ReadByte();
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the extension type from the specified BitStream object.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public bool ReadExtensionType(BitStream bs)
			{
				// The 8-bit check covers the byte that holds the 4-bit identifier, which
				// GetByte(4) then reads.
				bool ret = bs.HasMoreBits(8);
				if (ret)
				{	//The 4 most significat bits of the byte following the start code contains the extension ID
					this.extType = (ExtensionType)bs.GetByte(4);
					// When the previous extension was the sequence extension (extIndex 0), any
					// identifier other than Sequence_Display is taken as Sequence_Scalable. The
					// extension right after the sequence extension is therefore routed only to one
					// of those two subclasses.
					switch (extIndex)
					{
						case 0:
						{
							if (this.extType != ExtensionType.Sequence_Display)
								this.extType = ExtensionType.Sequence_Scalable;
						}
						break;
						default:
							break;
					}
				}
				// Stepping back one byte returns to the byte that holds the identifier, so the
				// subclass picked from extType reads it again with GetNextBits(4) and checks it.
				// This step happens even when the bit check failed.
				bs.Position -= 1;

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromStream(BitStream bs)
			{
				// Subclasses call this first for its Clear, which reaches their own override
				// through the virtual call. The true result and the placeholder length of 1 are
				// then replaced by the subclass.
				this.Clear();

				bool ret = true;
				this.packetLength = 1;

				return ret;
			}

			/// <summary>
			/// the length of the packet
			/// </summary>
			public ushort PacketLength
			{
				get
				{
					return this.packetLength;
				}
			}
		}

		/// <summary>
		/// MPEG2, section 6.3.11.1
		/// </summary>
		internal class SequenceExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// SequenceExtension holds the sequence extension: profile and level, the progressive
			/// flag, chroma format, and the fields that extend the sequence header's size, bit
			/// rate, buffer size and frame rate values.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			internal byte profile_and_level_indication = 0;
			internal bool progressive_sequence = false;
			internal byte chroma_format = 0;
			internal byte horizontal_size_extension = 0;
			internal byte vertical_size_extension = 0;
			internal ushort bit_rate_extension = 0;
			internal byte vbv_buffer_size_extension = 0;
			internal bool low_delay = false;
			internal byte frame_rate_extension_n = 0;
			internal byte frame_rate_extension_d = 0;
			#endregion

			internal SequenceExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.profile_and_level_indication = 0;
				this.progressive_sequence = false;
				this.chroma_format = this.horizontal_size_extension = this.vertical_size_extension = 0;
				this.bit_rate_extension = 0;
				this.vbv_buffer_size_extension = 0;
				this.low_delay = false;
				this.frame_rate_extension_n = this.frame_rate_extension_d = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					// The base record comes first, then this class's own version byte and eleven
					// more bytes in field order. Each Enter/Leave pair nests inside the pair this
					// override opens.
					base.Dump(stream);

					stream.WriteByte(ClassVersion);

					byte[] b = new byte[2];

					stream.WriteByte(this.profile_and_level_indication);

					stream.WriteByte(this.progressive_sequence ? (byte)1 : (byte)0);

					stream.WriteByte(this.chroma_format);

					stream.WriteByte(this.horizontal_size_extension);

					stream.WriteByte(this.vertical_size_extension);

					MiscFunc.UShortToBytes(this.bit_rate_extension, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte(this.vbv_buffer_size_extension);

					stream.WriteByte(this.low_delay ? (byte)1 : (byte)0);

					stream.WriteByte(this.frame_rate_extension_n);

					stream.WriteByte(this.frame_rate_extension_d);

				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					// base.ReadFromDump clears the whole object through the virtual Clear and
					// reads the shared header. This class's part is read only if that succeeded.
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= 14);
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						this.profile_and_level_indication = (byte)stream.ReadByte();

						this.progressive_sequence = (stream.ReadByte() == 1);

						this.chroma_format = (byte)stream.ReadByte();

						this.horizontal_size_extension = (byte)stream.ReadByte();

						this.vertical_size_extension = (byte)stream.ReadByte();

						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.bit_rate_extension = MiscFunc.MakeUShort(b, 0);

							this.vbv_buffer_size_extension = (byte)stream.ReadByte();

							this.low_delay = (stream.ReadByte() == 1);

							this.frame_rate_extension_n = (byte)stream.ReadByte();

							this.frame_rate_extension_d = (byte)stream.ReadByte();
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromStream(BitStream bs)
			{
				// The entry position is the byte holding the extension identifier, the byte
				// ReadExtensionType rewound to.
				long packetStartPos = bs.Position;

				bool ret = base.ReadFromStream(bs);
				// 48 bits is the whole extension: 4 identifier, 8 profile and level, 1
				// progressive, 2 chroma, 2 and 2 size, 12 bit rate, 1 marker, 8 buffer size, 1 low
				// delay, and 2 and 5 frame rate. That is six bytes.
				ret = bs.HasMoreBits(48);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					// The identifier is checked again here, so a caller that picked the wrong
					// subclass gets a failure instead of misread fields.
					ret = (this.extType == ExtensionType.Sequence);
					if (ret)
					{
						this.profile_and_level_indication = bs.GetByte();

						this.progressive_sequence = (bs.GetNextBits(1) == 1);

						this.chroma_format = bs.GetByte(2);

						this.horizontal_size_extension = bs.GetByte(2);

						this.vertical_size_extension = bs.GetByte(2);

						this.bit_rate_extension = bs.GetUShort(12);

						// This marker bit must be 1. Otherwise the remaining fields are not read
						// and the extension fails.
						ret = (bs.GetNextBits(1) == 1);
						if (ret)
						{
							this.vbv_buffer_size_extension = bs.GetByte();

							this.low_delay = (bs.GetNextBits(1) == 1);

							this.frame_rate_extension_n = bs.GetByte(2);

							this.frame_rate_extension_d = bs.GetByte(5);
						}
					}
					if (ret)
					{
						// The length is measured from one byte past packetStartPos. After the six
						// bytes are consumed it comes to 5, and Position is then set to
						// packetStartPos + 5.
						this.packetLength = (ushort)(bs.Position -  (packetStartPos + 1));

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading ext_header.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// ColorPrimary, TransportCharacteristic and MatrixCoefficient name values of the three
		/// 8-bit colour description fields. SequenceDisplayExtension stores those fields as plain
		/// bytes, so values with no name here are kept as well.
		/// </summary>
		public enum ColorPrimary : byte
		{
			ITU_R_BT_709			= 1,
			Unspecified				= 2,
			Reserved				= 3,
			ITU_R_BT_470_2_M		= 4,
			ITU_R_BT_470_2_B_G		= 5,
			SMPTE_170M				= 6,
			SMPTE_240M				= 7,
			GenericFilm				= 8
		}

		public enum TransportCharacteristic : byte
		{
			Rec_ITU_R_BT_709_V		= 1,
			Unspecified				= 2,
			Reserved				= 3,
			Rec_ITU_R_BT_470_2_M	= 4,
			Rec_ITU_R_BT_470_2_B_G	= 5,
			SMPTE_170M_V			= 6,
			SMPTE_240M_V			= 7,
			Linear					= 8,
			Logarithmic_100_1		= 9,
			Logarithmic_316_22777_1	= 10
		}

		public enum MatrixCoefficient : byte
		{
			ITU_R_BT_709_E_Y		= 1,
			Unspecified				= 2,
			Reserved				= 3,
			FCC_E_Y					= 4,
			Rec_ITU_BT_470_2_B_G_E_Y= 5,
			SMPTE_170M_E_Y			= 6,
			SMPTE_240_E_Y			= 7
		}

		/// <summary>
		/// SignalFormat names all eight values of the 3-bit video_format field, 0 to 7.
		/// </summary>
		public enum SignalFormat : byte
		{
			Component	= 0,
			PAL			= 1,
			NTSC		= 2,
			SECAM		= 3,
			MAC			= 4,
			Unspecified	= 5,
			Reserved1	= 6,
			Reserved2	= 7
		}

		/// <summary>
		/// MPEG2, section 6.3.12.1
		/// </summary>
		internal class SequenceDisplayExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// SequenceDisplayExtension holds the video format, the optional colour description and
			/// the display width and height.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			/// <summary>
			/// video_format defaults to Unspecified (5), which Clear also restores, rather than to
			/// 0, which is Component.
			/// </summary>
			internal SignalFormat video_format = SignalFormat.Unspecified;
			internal bool colour_description = false;
			internal byte colour_primaries = 0;
			internal byte transfer_characteristics = 0;
			internal byte matrix_coefficients = 0;
			internal ushort display_horizontal_size = 0;
			internal ushort display_vertical_size = 0;
			#endregion

			internal SequenceDisplayExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.video_format = SignalFormat.Unspecified;
				this.colour_description = false;
				this.colour_primaries = this.transfer_characteristics = this.matrix_coefficients = 0;
				this.display_horizontal_size = this.display_vertical_size = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);

					stream.WriteByte(ClassVersion);

					byte[] b = new byte[2];

					// After the base record come the version byte, five single bytes and two
					// 2-byte sizes, ten bytes in all, the amount ReadFromDump requires.
					stream.WriteByte((byte)this.video_format);

					stream.WriteByte(this.colour_description ? (byte)1 : (byte)0);

					stream.WriteByte(this.colour_primaries);

					stream.WriteByte(this.transfer_characteristics);

					stream.WriteByte(this.matrix_coefficients);

					MiscFunc.UShortToBytes(this.display_horizontal_size, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.display_vertical_size, b, 0);
					stream.Write(b, 0, 2);

				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= (1 + 5 + 2*2));
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						this.video_format = (SignalFormat)stream.ReadByte();

						this.colour_description = (stream.ReadByte() == 1);

						this.colour_primaries = (byte)stream.ReadByte();

						this.transfer_characteristics = (byte)stream.ReadByte();

						this.matrix_coefficients = (byte)stream.ReadByte();

						ret = (stream.Read(b, 0, 2) == 2);
						this.display_horizontal_size = MiscFunc.MakeUShort(b, 0);

						ret = (stream.Read(b, 0, 2) == 2);
						this.display_vertical_size = MiscFunc.MakeUShort(b, 0);
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;
				// packetEndPos assumes the colour description is present: 4+3+1+24+14+1+14 = 61
				// bits, which rounds up to 8 bytes.
				long packetEndPos = bs.Position + 8;

				bool ret = base.ReadFromStream(bs);
				ret = bs.HasMoreBits(64);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Sequence_Display);
					if (ret)
					{
						this.video_format = (SignalFormat)bs.GetByte(3);

						this.colour_description = (bs.GetNextBits(1) == 1);
						if (this.colour_description)
						{
							this.colour_primaries = bs.GetByte();
							this.transfer_characteristics = bs.GetByte();
							this.matrix_coefficients = bs.GetByte();
						}
						else
						{
							// Without the colour description its three 8-bit fields are absent,
							// and the remaining 37 bits fit in 5 bytes, so the end moves back by
							// 3.
							packetEndPos -= 3;
						}

						this.display_horizontal_size = bs.GetUShort(14);

						ret = (bs.GetNextBits(1) == 1);
						if (ret)
							this.display_vertical_size = bs.GetUShort(14);
					}
					if (ret)
					{
						// Here the length and the final position come from the computed end, not
						// from where the reader stopped. Padding bits up to the byte boundary are
						// therefore passed over.
						this.packetLength = (ushort)(packetEndPos -  packetStartPos);

						//return of the stream 
						bs.Position = packetEndPos;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading sequence_display_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// Values of the 2-bit scalable_mode field; every 2-bit value has a name.
		/// </summary>
		public enum MpegScalabilityMode : byte
		{
			DataPartitioning	= 0,
			Spatial				= 1,
			SNR					= 2,
			Temporal			= 3
		}

		/// <summary>
		/// MPEG2, section 6.3.13
		/// </summary>
		internal class SequenceScalableExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// SequenceScalableExtension holds the scalable mode, the layer id and the
			/// mode-specific fields. Only the spatial and temporal modes carry extra fields.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			/// <summary>
			/// scalable_mode defaults to DataPartitioning (0), which Clear also restores.
			/// </summary>
			internal MpegScalabilityMode scalable_mode = MpegScalabilityMode.DataPartitioning;
			internal byte layer_id = 0;
			internal ushort lower_layer_prediction_horizontal_size = 0;
			internal ushort lower_layer_prediction_vertical_size = 0;
			internal byte horizontal_subsampling_factor_m = 0;
			internal byte horizontal_subsampling_factor_n = 0;
			internal byte vertical_subsampling_factor_m = 0;
			internal byte vertical_subsampling_factor_n = 0;
			internal bool picture_mux_enable = false;
			internal bool mux_to_progressive_sequence = false;
			internal byte picture_mux_order = 0;
			internal byte picture_mux_factor = 0;
			#endregion

			internal SequenceScalableExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.scalable_mode = MpegScalabilityMode.DataPartitioning;
				this.layer_id = 0;
				this.lower_layer_prediction_horizontal_size = this.lower_layer_prediction_vertical_size = 0;
				this.horizontal_subsampling_factor_m = this.horizontal_subsampling_factor_n = 
					this.vertical_subsampling_factor_m = this.vertical_subsampling_factor_n = 0;
				this.picture_mux_enable = this.mux_to_progressive_sequence = false;
				this.picture_mux_order = this.picture_mux_factor = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);

					stream.WriteByte(ClassVersion);

					byte[] b = new byte[2];

					// After the base record come version, mode, layer id, two 2-byte prediction
					// sizes, two horizontal factors and four temporal bytes, 13 bytes in all,
					// matching ReadFromDump's check.
					stream.WriteByte((byte)this.scalable_mode);

					stream.WriteByte(this.layer_id);

					MiscFunc.UShortToBytes(this.lower_layer_prediction_horizontal_size, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.lower_layer_prediction_vertical_size, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte(this.horizontal_subsampling_factor_m);

					stream.WriteByte(this.horizontal_subsampling_factor_n);

					stream.WriteByte(this.picture_mux_enable ? (byte)1 : (byte)0);

					stream.WriteByte(this.mux_to_progressive_sequence ? (byte)1 : (byte)0);

					stream.WriteByte(this.picture_mux_order);

					stream.WriteByte(this.picture_mux_factor);

				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= 13);
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						this.scalable_mode = (MpegScalabilityMode)stream.ReadByte();

						this.layer_id = (byte)stream.ReadByte();

						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.lower_layer_prediction_horizontal_size = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.lower_layer_prediction_vertical_size = MiscFunc.MakeUShort(b, 0);

							this.horizontal_subsampling_factor_m = (byte)stream.ReadByte();

							this.horizontal_subsampling_factor_n = (byte)stream.ReadByte();

							this.picture_mux_enable = stream.ReadByte() == 1;

							this.mux_to_progressive_sequence = stream.ReadByte() == 1;

							this.picture_mux_order = (byte)stream.ReadByte();

							this.picture_mux_factor = (byte)stream.ReadByte();
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;
				// packetEndPos starts two bytes in, which holds the identifier, mode and layer id
				// (4+2+4 = 10 bits). Each mode branch below adds what its own fields need.
				long packetEndPos = bs.Position + 2;

				bool ret = base.ReadFromStream(bs);
				ret = bs.HasMoreBits(72);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Sequence_Scalable);
					if (ret)
					{
						this.scalable_mode = (MpegScalabilityMode)bs.GetByte(2);//“scalable mode” is a 2-bit field which defines the type of scalable extension. 

						this.layer_id = bs.GetByte(4);//“layer id” is a 4-bit field which identifies the layer being coded.

						// Data partitioning and SNR modes have no branch here, so those headers
						// end after the two starting bytes.
						switch (this.scalable_mode)
						{
							case MpegScalabilityMode.Spatial:
							{
								this.lower_layer_prediction_horizontal_size = bs.GetUShort(14);//“lower layer prediction horizontal size” is a 14-bit field which defines the horizontal size of the picture used for lower layer prediction.

								ret = bs.GetNextBits(1) == 1;
								if (ret)
								{
									this.lower_layer_prediction_vertical_size = bs.GetUShort(14);//“lower layer prediction vertical size” is a 14-bit field which defines the vertical size of the picture used for lower layer prediction. 

									this.horizontal_subsampling_factor_m = bs.GetByte(5);//“horizontal subsampling factor m” is a 5-bit field whose definition depends on scalable mode.

									this.horizontal_subsampling_factor_n = bs.GetByte(5);//“horizontal subsampling factor n” is a 5-bit field whose definition depends on scalable mode.

									this.vertical_subsampling_factor_m = bs.GetByte(5);//“vertical subsampling factor m” is a 5-bit field whose definition depends on scalable mode.

									this.vertical_subsampling_factor_n = bs.GetByte(5);//“vertical subsampling factor n” is a 5-bit field whose definition depends on scalable mode.

									// The spatial fields add 14+1+14+5+5+5+5 = 49 bits. With the
									// 10 starting bits that makes 59, which fits in 8 bytes, hence
									// the extra 6.
									packetEndPos += 6;
								}
							}
								break;
							case MpegScalabilityMode.Temporal:
							{
								// mux_to_progressive_sequence is present only when
								// picture_mux_enable is set. With the two 3-bit fields that adds 7
								// or 8 bits, giving 17 or 18 in total, three bytes, hence one
								// more.
								this.picture_mux_enable = bs.GetNextBits(1) == 1;
								if (this.picture_mux_enable)
									this.mux_to_progressive_sequence = bs.GetNextBits(1) == 1;

								this.picture_mux_order = bs.GetByte(3);//“picture mux order” is a 3-bit field which defines the spatial dependencies. 
								this.picture_mux_factor = bs.GetByte(3);//“picture mux factor” is a 3-bit field.
								if (ret)
									packetEndPos++;
							}
								break;
						}
					}
					if (ret)
					{
						// As in the display extension, the end comes from the computed size, so
						// the reader lands on the byte boundary after the last field.
						this.packetLength = (ushort)(packetEndPos -  packetStartPos);

						//return of the stream 
						bs.Position = packetEndPos;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading sequence_scalable_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// Values of the 2-bit picture_structure field: 1 and 2 mark a single field, 3 a full
		/// frame.
		/// </summary>
		public enum PictureStructure : byte
		{
			Reserved	= 0,
			TopField	= 1,
			BottomField	= 2,
			FramePicture= 3
		}

		/// <summary>
		/// Values of the 3-bit picture_coding_type field that PicHeader reads. Zero and 5 to 7 are
		/// not valid picture types.
		/// </summary>
		public enum MpegPictureType : byte
		{
			Forbidden	= 0,
			IFrame		= 1,
			PFrame		= 2,
			BFrame		= 3,
			DFrame		= 4,
			Reserved1	= 5,
			Reserved2	= 6,
			Reserved3	= 7
		}

		/// <summary>
		/// MPEG2, section 6.3.14.1
		/// </summary>
		internal class PictureCodingExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// PictureCodingExtension holds four motion vector range codes, the DC precision, the
			/// picture structure, a block of 1-bit coding flags and the optional composite display
			/// fields.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			/// <summary>
			/// The four codes are read in the order 0_0, 0_1, 1_0, 1_1, four bits each.
			/// </summary>
			internal byte f_code_0_0 = 0;
			internal byte f_code_0_1 = 0;
			internal byte f_code_1_0 = 0;
			internal byte f_code_1_1 = 0;
			internal byte intra_dc_precision = 0;
			internal PictureStructure picture_structure = PictureStructure.Reserved;
			internal bool top_field_first = false;
			internal bool frame_pred_frame_dct = false;
			internal bool concealment_motion_vectors = false;
			internal bool q_scale_type = false;
			internal bool intra_vlc_format = false;
			internal bool alternate_scan = false;
			internal bool repeat_first_field = false;
			internal bool chroma_420_type = false;
			internal bool progressive_frame = false;
			/// <summary>
			/// composite_display_flag decides whether v_axis, field_sequence, sub_carrier,
			/// burst_amplitude and sub_carrier_phase are present. When it is clear, those fields
			/// keep their cleared zeros.
			/// </summary>
			internal bool composite_display_flag = false;
			internal bool v_axis = false;
			internal byte field_sequence = 0;
			internal bool sub_carrier = false;
			internal byte burst_amplitude = 0;
			internal byte sub_carrier_phase = 0;
			#endregion

			internal PictureCodingExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.f_code_0_0 = this.f_code_0_1 = this.f_code_1_0 = this.f_code_1_1 = 0;
				this.intra_dc_precision = 0;
				this.picture_structure = PictureStructure.Reserved;
				this.top_field_first = this.frame_pred_frame_dct = this.concealment_motion_vectors =
					this.q_scale_type = this.intra_vlc_format = this.alternate_scan = this.repeat_first_field =
					this.chroma_420_type = this.progressive_frame = this.composite_display_flag =
					this.v_axis = false;
				this.field_sequence = 0;
				this.sub_carrier = false;
				this.burst_amplitude = this.sub_carrier_phase = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);

					stream.WriteByte(ClassVersion);

					// After the base record come the version byte and one byte per field in
					// declaration order: four codes, precision, structure, eleven flags,
					// field_sequence, sub_carrier, amplitude and phase.
					stream.WriteByte(this.f_code_0_0);
					stream.WriteByte(this.f_code_0_1);
					stream.WriteByte(this.f_code_1_0);
					stream.WriteByte(this.f_code_1_1);
					stream.WriteByte(this.intra_dc_precision);
					stream.WriteByte((byte)this.picture_structure);

					stream.WriteByte(this.top_field_first ? (byte)1 : (byte)0);
					stream.WriteByte(this.frame_pred_frame_dct ? (byte)1 : (byte)0);
					stream.WriteByte(this.concealment_motion_vectors ? (byte)1 : (byte)0);
					stream.WriteByte(this.q_scale_type ? (byte)1 : (byte)0);
					stream.WriteByte(this.intra_vlc_format ? (byte)1 : (byte)0);
					stream.WriteByte(this.alternate_scan ? (byte)1 : (byte)0);
					stream.WriteByte(this.repeat_first_field ? (byte)1 : (byte)0);
					stream.WriteByte(this.chroma_420_type ? (byte)1 : (byte)0);
					stream.WriteByte(this.progressive_frame ? (byte)1 : (byte)0);
					stream.WriteByte(this.composite_display_flag ? (byte)1 : (byte)0);
					stream.WriteByte(this.v_axis ? (byte)1 : (byte)0);

					stream.WriteByte(this.field_sequence);

					stream.WriteByte(this.sub_carrier ? (byte)1 : (byte)0);

					stream.WriteByte(this.burst_amplitude);
					stream.WriteByte(this.sub_carrier_phase);

				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= 13);
					if (ret)
					{
						//version
						stream.ReadByte();

						this.f_code_0_0 = (byte)stream.ReadByte();
						this.f_code_0_1 = (byte)stream.ReadByte();
						this.f_code_1_0 = (byte)stream.ReadByte();
						this.f_code_1_1 = (byte)stream.ReadByte();
						this.intra_dc_precision = (byte)stream.ReadByte();
						this.picture_structure = (PictureStructure)stream.ReadByte();

						this.top_field_first = stream.ReadByte() == 1;
						this.frame_pred_frame_dct = stream.ReadByte() == 1;
						this.concealment_motion_vectors = stream.ReadByte() == 1;
						this.q_scale_type = stream.ReadByte() == 1;
						this.intra_vlc_format = stream.ReadByte() == 1;
						this.alternate_scan = stream.ReadByte() == 1;
						this.repeat_first_field = stream.ReadByte() == 1;
						this.chroma_420_type = stream.ReadByte() == 1;
						this.progressive_frame = stream.ReadByte() == 1;
						this.composite_display_flag = stream.ReadByte() == 1;
						this.v_axis = stream.ReadByte() == 1;

						this.field_sequence = (byte)stream.ReadByte();

						this.sub_carrier = stream.ReadByte() == 1;

						this.burst_amplitude = (byte)stream.ReadByte();
						this.sub_carrier_phase = (byte)stream.ReadByte();
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;
				// packetEndPos assumes the composite fields are present: 34 fixed bits plus 20
				// composite bits make 54, seven bytes.
				long packetEndPos = bs.Position + 7;

				bool ret = base.ReadFromStream(bs);
				ret = bs.HasMoreBits(56);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Picture_Coding);
					if (ret)
					{
						this.f_code_0_0 = bs.GetByte(4);
						this.f_code_0_1 = bs.GetByte(4);
						this.f_code_1_0 = bs.GetByte(4);
						this.f_code_1_1 = bs.GetByte(4);
						this.intra_dc_precision = bs.GetByte(2);
						this.picture_structure = (PictureStructure)bs.GetByte(2);

						this.top_field_first = bs.GetNextBits(1) == 1;
						this.frame_pred_frame_dct = bs.GetNextBits(1) == 1;
						this.concealment_motion_vectors = bs.GetNextBits(1) == 1;
						this.q_scale_type = bs.GetNextBits(1) == 1;
						this.intra_vlc_format = bs.GetNextBits(1) == 1;
						this.alternate_scan = bs.GetNextBits(1) == 1;
						this.repeat_first_field = bs.GetNextBits(1) == 1;
						this.chroma_420_type = bs.GetNextBits(1) == 1;
						this.progressive_frame = bs.GetNextBits(1) == 1;
						this.composite_display_flag = bs.GetNextBits(1) == 1;
						if (this.composite_display_flag)
						{
							this.v_axis = bs.GetNextBits(1) == 1;
							this.field_sequence = bs.GetByte(3);
							this.sub_carrier = bs.GetNextBits(1) == 1;
							this.burst_amplitude = bs.GetByte(7);
							this.sub_carrier_phase = bs.GetByte();
						}
						else
						{
							// Without the composite fields only 4+16+2+2+10 = 34 bits remain,
							// which fit in 5 bytes, so the end moves back by 2.
							packetEndPos -= 2;
						}
					}
					if (ret)
					{
						this.packetLength = (ushort)(packetEndPos -  packetStartPos);

						//return of the stream 
						bs.Position = packetEndPos;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading picture_coding_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// MPEG2, section 6.3.15
		/// </summary>
		internal class QuantMatrixExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// QuantMatrixExtension records which of the four quantiser matrices the extension
			/// loads and, when readTheMatrixes is set, their contents.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			internal bool load_intra_quantiser_matrix = false;
			internal bool load_non_intra_quantiser_matrix = false;
			internal bool load_chroma_intra_quantiser_matrix = false;
			internal bool load_chroma_non_intra_quantiser_matrix = false;
			/// <summary>
			/// The matrix arrays stay null unless readTheMatrixes is true and the matching load
			/// flag was set. In that case GetBytes(64) supplies a new array.
			/// </summary>
			internal byte[] intra_quantiser_matrix = null;
			internal byte[] non_intra_quantiser_matrix = null;
			internal byte[] chroma_intra_quantiser_matrix = null;
			internal byte[] chroma_non_intra_quantiser_matrix = null;
			/// <summary>
			/// readTheMatrixes starts false and this class never sets it, so by default the 512
			/// bits of each matrix present are skipped.
			/// </summary>
			internal bool readTheMatrixes = false;
			#endregion

			internal QuantMatrixExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.load_intra_quantiser_matrix = this.load_non_intra_quantiser_matrix =
					this.load_chroma_intra_quantiser_matrix = this.load_chroma_non_intra_quantiser_matrix = false;
				this.intra_quantiser_matrix = this.non_intra_quantiser_matrix =
					this.chroma_intra_quantiser_matrix = this.chroma_non_intra_quantiser_matrix = null;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);
					//version
					stream.WriteByte(ClassVersion);

					// Only the four load flags are dumped, one byte each after the version byte.
					// Matrix contents are not part of the record.
					stream.WriteByte(this.load_intra_quantiser_matrix ? (byte)1 : (byte)0);

					stream.WriteByte(this.load_non_intra_quantiser_matrix ? (byte)1 : (byte)0);

					stream.WriteByte(this.load_chroma_intra_quantiser_matrix ? (byte)1 : (byte)0);

					stream.WriteByte(this.load_chroma_non_intra_quantiser_matrix ? (byte)1 : (byte)0);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= (1 + 4));
					if (ret)
					{
						//version
						stream.ReadByte();

						this.load_intra_quantiser_matrix = stream.ReadByte() == 1;

						this.load_non_intra_quantiser_matrix = stream.ReadByte() == 1;

						this.load_chroma_intra_quantiser_matrix = stream.ReadByte() == 1;

						this.load_chroma_non_intra_quantiser_matrix = stream.ReadByte() == 1;
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;

				bool ret = base.ReadFromStream(bs);
				// Each load flag is followed by 512 matrix bits only when it is set, so the
				// extension is between 8 bits and 4+4+4*512 = 2056 bits long. Each optional matrix
				// gets its own availability check before it is read or skipped.
				ret = bs.HasMoreBits(64);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Quant_Matrix);
					if (ret)
					{
						this.load_intra_quantiser_matrix = bs.GetNextBits(1) == 1;
						if (this.load_intra_quantiser_matrix)
						{
							ret = bs.HasMoreBits(8*64);
							if (ret)
							{
								if (this.readTheMatrixes)
									this.intra_quantiser_matrix = bs.GetBytes(64);
								else
									bs.SkipBits(8*64);
							}
						}
						if (ret)
						{
							this.load_non_intra_quantiser_matrix = bs.GetNextBits(1) == 1;
							if (this.load_non_intra_quantiser_matrix)
							{
								ret = bs.HasMoreBits(8*64);
								if (ret)
								{
									if (this.readTheMatrixes)
										this.non_intra_quantiser_matrix = bs.GetBytes(64);
									else
										bs.SkipBits(8*64);
								}
							}
						}
						if (ret)
						{
							this.load_chroma_intra_quantiser_matrix = bs.GetNextBits(1) == 1;
							if (this.load_chroma_intra_quantiser_matrix)
							{
								ret = bs.HasMoreBits(8*64);
								if (ret)
								{
									if (this.readTheMatrixes)
										this.chroma_intra_quantiser_matrix = bs.GetBytes(64);
									else
										bs.SkipBits(8*64);
								}
							}
						}
						if (ret)
						{
							this.load_chroma_non_intra_quantiser_matrix = bs.GetNextBits(1) == 1;
							if (this.load_chroma_non_intra_quantiser_matrix)
							{
								ret = bs.HasMoreBits(8*64);
								if (ret)
								{
									if (this.readTheMatrixes)
										this.chroma_non_intra_quantiser_matrix = bs.GetBytes(64);
									else
										bs.SkipBits(8*64);
								}
							}
						}
					}
					if (ret)
					{
						// The length is whatever the reader consumed, skipped matrices included.
						// With all four matrices loaded that is 2056 bits, or 257 bytes.
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading quant_matrix_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// MPEG2, section 6.3.12.2
		/// </summary>
		internal class PictureDisplayExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// PictureDisplayExtension holds the frame centre offsets. Their count depends on the
			/// sequence and picture coding extensions read before it, so it is fixed when the
			/// object is built.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			internal byte number_of_frame_centre_offsets = 0;
			internal ushort[] frame_centre_horizontal_offset = null;
			internal ushort[] frame_centre_vertical_offset = null;
			#endregion

			internal PictureDisplayExtension(int extIndex, SequenceExtension seqExt, PictureCodingExtension picExt) :
				base(extIndex)
			{
				// The count follows these rules. In a progressive sequence: 3 if the first field
				// repeats with top field first, 2 if it repeats otherwise, else 1. In an
				// interlaced sequence: 1 for a field picture, 3 for a frame with
				// repeat_first_field, else 2. If either extension is null, the count stays 0 and
				// no offsets are read.
				this.number_of_frame_centre_offsets = 0;
				if (seqExt != null && picExt != null)
				{
					if (seqExt.progressive_sequence)
					{
						if (picExt.repeat_first_field)
						{
							if (picExt.top_field_first)
								this.number_of_frame_centre_offsets = 3;
							else
								this.number_of_frame_centre_offsets = 2;
						}
						else
						{
							this.number_of_frame_centre_offsets = 1;
						}
					}
					else
					{
						if (picExt.picture_structure == PictureStructure.TopField ||
							picExt.picture_structure == PictureStructure.BottomField)
							this.number_of_frame_centre_offsets = 1;
						else
						{
							if (picExt.repeat_first_field)
								this.number_of_frame_centre_offsets = 3;
							else
								this.number_of_frame_centre_offsets = 2;
						}
					}
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				// Clear leaves number_of_frame_centre_offsets alone, so the count set by the
				// constructor survives the Clear that ReadFromStream runs through the base call.
				this.frame_centre_horizontal_offset = this.frame_centre_vertical_offset = null;
			}


			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					// Only the base record and a version byte are dumped, not the offsets. When
					// VideoPESPacket restores this extension, it passes the previously restored
					// extensions to the constructor, which recomputes the count.
					base.Dump(stream);

					//version
					stream.WriteByte(ClassVersion);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= 1);
					if (ret)
					{
						//version
						stream.ReadByte();
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;

				bool ret = base.ReadFromStream(bs);
				ret = bs.HasMoreBits(120);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Picture_Display);
					if (ret)
					{
						// Each offset is 16 bits, a marker, 16 bits and another marker, 34 bits in
						// all. The loop stops at the first marker that is not 1, and that failure
						// fails the whole extension.
						if (this.number_of_frame_centre_offsets > 0)
						{
							this.frame_centre_horizontal_offset = new ushort[this.number_of_frame_centre_offsets];
							this.frame_centre_vertical_offset = new ushort[this.number_of_frame_centre_offsets];
							for (int i=0; ret != false && (i < this.number_of_frame_centre_offsets); i++)
							{
								this.frame_centre_horizontal_offset[i] = bs.GetUShort(16);
								ret = (bs.GetNextBits(1) == 1);
								if (ret)
								{
									this.frame_centre_vertical_offset[i] = bs.GetUShort(16);
									ret = (bs.GetNextBits(1) == 1);
								}
							}
						}
					}
					if (ret)
					{
						// The length is the byte distance the reader moved, which grows with the
						// number of offsets read.
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading picture_display_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// MPEG2 section 6.3.16
		/// </summary>
		internal class PictureTemporalScalableExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// PictureTemporalScalableExtension holds the reference select code and the forward and
			/// backward temporal references of a temporal scalable picture.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			internal byte reference_select_code = 0;
			internal ushort forward_temporal_reference = 0;
			internal ushort backward_temporal_reference = 0;
			#endregion

			internal PictureTemporalScalableExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();
				
				this.reference_select_code = 0;
				this.forward_temporal_reference = this.backward_temporal_reference = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);

					//version
					stream.WriteByte(ClassVersion);

					// After the base record come the version byte, the select code and two 2-byte
					// references, six bytes in all, the amount ReadFromDump requires.
					stream.WriteByte(this.reference_select_code);

					byte[] b = new byte[2];
					MiscFunc.UShortToBytes(this.forward_temporal_reference, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.backward_temporal_reference, b, 0);
					stream.Write(b, 0, 2);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= (1 + 5));
					if (ret)
					{
						//version
						stream.ReadByte();

						this.reference_select_code = (byte)stream.ReadByte();

						byte[] b = new byte[2];

						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.forward_temporal_reference = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 2) == 2);
						}
						if (ret)
						{
							this.backward_temporal_reference = MiscFunc.MakeUShort(b, 0);
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;

				bool ret = base.ReadFromStream(bs);
				// 4+2+10+1+10 = 27 bits are read, within the 32 checked. The marker between the
				// two references must be 1.
				ret = bs.HasMoreBits(32);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Picture_Temporal_Scalable);
					if (ret)
					{
						this.reference_select_code = bs.GetByte(2);
						this.forward_temporal_reference = bs.GetUShort(10);
						ret = (bs.GetNextBits(1) == 1);
						if (ret)
							this.backward_temporal_reference = bs.GetUShort(10);
					}
					if (ret)
					{
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading picture_temporal_scalable_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// MPEG2 section 6.3.17
		/// </summary>
		internal class PictureSpatialScalableExtension : ExtHeader
		{
			#region Version
			/// <summary>
			/// PictureSpatialScalableExtension holds the lower layer's temporal reference and
			/// offsets, the weight table index and two lower-layer flags.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			internal ushort lower_layer_temporal_reference = 0;
			internal ushort lower_layer_horizontal_offset = 0;
			internal ushort lower_layer_vertical_offset = 0;
			internal byte spatial_temporal_weight_code_table_index = 0;
			internal bool lower_layer_progressive_frame = false;
			internal bool lower_layer_deinterlaced_field_select = false;
			#endregion

			internal PictureSpatialScalableExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.lower_layer_temporal_reference = this.lower_layer_horizontal_offset = this.lower_layer_vertical_offset = 0;
				this.spatial_temporal_weight_code_table_index = 0;
				this.lower_layer_progressive_frame = this.lower_layer_deinterlaced_field_select = false;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);

					//version
					stream.WriteByte(ClassVersion);

					// After the base record come the version byte, three 2-byte fields and three
					// single bytes, ten bytes in all, matching ReadFromDump's check.
					byte[] b = new byte[2];
					MiscFunc.UShortToBytes(this.lower_layer_temporal_reference, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.lower_layer_horizontal_offset, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.UShortToBytes(this.lower_layer_vertical_offset, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte(this.spatial_temporal_weight_code_table_index);
					stream.WriteByte(this.lower_layer_progressive_frame ? (byte)1 : (byte)0);
					stream.WriteByte(this.lower_layer_deinterlaced_field_select ? (byte)1 : (byte)0);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= (1 + 3*2 + 3));
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						ret = (stream.Read(b, 0, 2) == 2);
						this.lower_layer_temporal_reference = MiscFunc.MakeUShort(b, 0);

						ret = (stream.Read(b, 0, 2) == 2);
						this.lower_layer_horizontal_offset = MiscFunc.MakeUShort(b, 0);

						ret = (stream.Read(b, 0, 2) == 2);
						this.lower_layer_vertical_offset = MiscFunc.MakeUShort(b, 0);

						this.spatial_temporal_weight_code_table_index = (byte)stream.ReadByte();
						this.lower_layer_progressive_frame = stream.ReadByte() == 1;
						this.lower_layer_deinterlaced_field_select = stream.ReadByte() == 1;
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;

				bool ret = base.ReadFromStream(bs);
				// The fields total 4+10+1+15+1+15+2+1+1 = 50 bits, within the 56 checked.
				ret = bs.HasMoreBits(56);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Picture_Spatial_Scalable);
					if (ret)
					{
						this.lower_layer_temporal_reference = bs.GetUShort(10);
						ret = (bs.GetNextBits(1) == 1);
						if (ret)
						{
							this.lower_layer_horizontal_offset = bs.GetUShort(15);
						}
						ret = (bs.GetNextBits(1) == 1);
						if (ret)
						{
							this.lower_layer_vertical_offset = bs.GetUShort(15);
							this.spatial_temporal_weight_code_table_index = bs.GetByte(2);
							this.lower_layer_progressive_frame = (bs.GetNextBits(1) == 1);
							this.lower_layer_deinterlaced_field_select = (bs.GetNextBits(1) == 1);
						}
					}
					if (ret)
					{
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading picture_spatial_scalable_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// MPEG2 section 6.3.18
		/// </summary>
		internal class CopyrightExtension : ExtHeader
		{
			#region Version
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			internal bool copyright_flag = false;
			internal byte copyright_identifier = 0;
			internal bool original_or_copy = false;
			internal uint copyright_number_1 = 0;
			internal uint copyright_number_2 = 0;
			internal uint copyright_number_3 = 0;
			#endregion

			internal CopyrightExtension(int extIndex) :
				base(extIndex)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal override void Clear()
			{
				base.Clear();

				this.copyright_flag = false;
				this.copyright_identifier = 0;
				this.original_or_copy = false;
				this.copyright_number_1 = this.copyright_number_2 = this.copyright_number_3 = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);

					//version
					stream.WriteByte(ClassVersion);

					// After the base record come the version byte, three single bytes and three
					// 4-byte numbers, 16 bytes in all, matching the check in ReadFromDump.
					stream.WriteByte(this.copyright_flag ? (byte)1 : (byte)0);

					stream.WriteByte(this.copyright_identifier);

					stream.WriteByte(this.original_or_copy ? (byte)1 : (byte)0);

					byte[] b = new byte[4];

					MiscFunc.UIntToBytes(this.copyright_number_1, b, 0);
					stream.Write(b, 0, 4);

					MiscFunc.UIntToBytes(this.copyright_number_2, b, 0);
					stream.Write(b, 0, 4);

					MiscFunc.UIntToBytes(this.copyright_number_3, b, 0);
					stream.Write(b, 0, 4);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= (1 + 1+1+1+4*3));
					if (ret)
					{
						//version
						stream.ReadByte();

						this.copyright_flag = stream.ReadByte() == 1;

						this.copyright_identifier = (byte)stream.ReadByte();

						this.original_or_copy = stream.ReadByte() == 1;

						byte[] b = new byte[4];

						// The three numbers are read in a nested chain, each only if the one
						// before it arrived whole.
						ret = (stream.Read(b, 0, 4) == 4);
						if (ret)
						{
							this.copyright_number_1 = MiscFunc.MakeUInt(b, 0);

							ret = (stream.Read(b, 0, 4) == 4);
							if (ret)
							{
								this.copyright_number_2 = MiscFunc.MakeUInt(b, 0);

								ret = (stream.Read(b, 0, 4) == 4);
								if (ret)
									this.copyright_number_3 = MiscFunc.MakeUInt(b, 0);
							}
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromStream(BitStream bs)
			{
				long packetStartPos = bs.Position;

				bool ret = base.ReadFromStream(bs);
				// 88 bits is the whole extension: 4 identifier, 1 flag, 8 identifier, 1 original
				// flag, 7 reserved, then three marker bits, each before a 20- or 22-bit part of
				// the number. That is eleven bytes.
				ret = bs.HasMoreBits(88);
				if (ret)
				{
					this.extType = (ExtensionType)bs.GetNextBits(4);
					ret = (this.extType == ExtensionType.Copyright);
					if (ret)
					{
						this.copyright_flag = bs.GetNextBits(1) == 1;
						this.copyright_identifier = bs.GetByte();
						this.original_or_copy = (bs.GetNextBits(1) == 1);
						// The seven reserved bits are read and discarded to stay aligned with the
						// fields that follow.
						bs.GetNextBits(7);

						ret = bs.GetNextBits(1) == 1;
						if (ret)
							this.copyright_number_1 = bs.GetUInt(20);

						ret = bs.GetNextBits(1) == 1;
						if (ret)
							this.copyright_number_2 = bs.GetUInt(22);

						ret = bs.GetNextBits(1) == 1;
						if (ret)
							this.copyright_number_3 = bs.GetUInt(22);
					}
					if (ret)
					{
						this.packetLength = (ushort)(bs.Position -  packetStartPos);

						//return of the stream 
						bs.Position = packetStartPos + this.packetLength;
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading copyright_extension.";

					this.Clear();
				}

				return ret;
			}
		}

		/// <summary>
		/// MPEG2, section 6.3.4
		/// </summary>
		internal class SequenceHeader4 : ILoadable
		{
			#region Version
			/// <summary>
			/// SequenceHeader4 is read after start code 0xB0 and holds a single byte,
			/// profileLevelIndicator.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			protected string lastError = string.Empty;
			internal ushort packetLength = 0;
			internal byte profileLevelIndicator = 0;
			#endregion

			/// <summary>
			/// last error
			/// </summary>
			public string LastError
			{
				get
				{
					return this.lastError;
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal virtual void Clear()
			{
				this.packetLength = 0;
				this.profileLevelIndicator = 0;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public virtual void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					//version
					stream.WriteByte(1);

					// The record is version 1, length 2 and the indicator byte, four bytes in all.
					byte[] b = new byte[2];

					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);

					stream.WriteByte(this.profileLevelIndicator);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();

					// Four bytes is the whole record: version, length and indicator.
					ret = (stream.Length - stream.Position) >= (1 + 2 + 1);
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						ret = (stream.Read(b, 0, 2) == 2);
						this.packetLength = MiscFunc.MakeUShort(b, 0);

						this.profileLevelIndicator = (byte)stream.ReadByte();
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromStream(BitStream bs)
			{
				this.Clear();
				long packetStartPos = bs.Position;

				bool ret = bs.HasMoreBits(8);
				if (ret)
				{
					// One whole byte is read, so packetLength comes out as 1.
					this.profileLevelIndicator = bs.GetByte();

					// The length is the number of bytes consumed since the header start.
					this.packetLength = (ushort)(bs.Position -  packetStartPos);

					//return of the stream 
					bs.Position = packetStartPos + this.packetLength;
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading sequence_header_4.";

					this.Clear();
				}

				return ret;
			}

			/// <summary>
			/// the length of the packet
			/// </summary>
			public ushort PacketLength
			{
				get
				{
					return this.packetLength;
				}
			}

		}

		/// <summary>
		/// MPEG2, section 6.3.5
		/// </summary>
		internal class UserHeader : ILoadable
		{
			#region Version
			/// <summary>
			/// UserHeader measures a user data block, which runs from the byte after its start code
			/// up to the next start code.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			protected string lastError = string.Empty;
			internal ushort packetLength = 0;
			internal byte[] data = null;
			/// <summary>
			/// ignoreData starts true and this class never assigns it, so by default only the
			/// length is kept and data stays null.
			/// </summary>
			bool ignoreData = true;
			#endregion

			/// <summary>
			/// last error
			/// </summary>
			public string LastError
			{
				get
				{
					return this.lastError;
				}
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			internal virtual void Clear()
			{
				this.packetLength = 0;
				this.data = null;
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public virtual void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					//version
					stream.WriteByte(1);

					// Only the version byte and the length are dumped, never the data bytes.
					byte[] b = new byte[2];

					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();

					ret = (stream.Length - stream.Position) >= 4;
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[2];

						ret = (stream.Read(b, 0, 2) == 2);
						this.packetLength = MiscFunc.MakeUShort(b, 0);
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			public virtual bool ReadFromStream(BitStream bs)
			{
				this.Clear();
				long packetStartPos = bs.Position;

				// next_start_code(0) scans forward to the next start code. The end of the user
				// data is taken as four bytes before the position where the scan stops.
				bool ret = bs.next_start_code(0);
				if (ret)
				{
					long packetEndPos = bs.Position - 4;
					this.packetLength = (ushort)(packetEndPos -  packetStartPos);
					if (this.ignoreData)
						bs.Position = packetEndPos;
					else
					{
						// To keep the data, the reader goes back to the start and reads
						// packetLength bytes, which leaves it at the same end position.
						bs.Position = packetStartPos;
						this.data = bs.GetBytes(this.packetLength);
					}
				}

				if (!ret)
				{
					if (this.lastError.Length == 0)
						this.lastError = "Error reading user_header.";

					this.Clear();
				}


				return ret;
			}

			/// <summary>
			/// the length of the packet
			/// </summary>
			public ushort PacketLength
			{
				get
				{
					return this.packetLength;
				}
			}

		}

		public enum MpegObjectType : byte
		{
			Video			= 0x01,
			StillTexture	= 0x02,
			Mesh			= 0x03,
			Face			= 0x04
		}

		/// <summary>
		/// MPEG2, section 6.2.2 Table 6-1 From table 2-3
		/// </summary>
		public enum VideoStartCodes : byte
		{
			/// <summary>
			/// Each value is the byte that follows the 00 00 01 prefix, and ReadPacketHeader
			/// switches on it. Every value from SLICE_START_CODE_START to SLICE_START_CODE_END
			/// (0x01 to 0xAF) marks a slice.
			/// </summary>
			PICTURE_START_CODE		= 0x00,
			SLICE_START_CODE_START	= 0x01,
			SLICE_START_CODE_END	= 0xAF,
			SEQ_START_CODE_4		= 0xB0,
			RESERVED1				= 0xB1,
			USER_DATA_START_CODE	= 0xB2,
			SEQUENCE_HEADER_CODE	= 0xB3,
			SEQUENCE_ERROR_CODE		= 0xB4,
			EXTENSION_START_CODE	= 0xB5,
			RESERVED2				= 0xB6,
			SEQUENCE_END_CODE		= 0xB7,
			GROUP_START_CODE		= 0xB8
			// 00000001 through 000001AF
			//		Video: Picture and slice start codes (picture_start_code and slice_start_code_value)
			//		Audio: Audio stream start codes (audio_stream_start_code_value)
		}

		/// <summary>
		/// MPEG2, section 6.3.11.1
		/// </summary>
		public enum ExtensionType : byte
		{
			/// <summary>
			/// Values of the 4-bit extension identifier. Each typed extension compares the
			/// identifier it reads against its own value.
			/// </summary>
			Reserved					= 0,
			Sequence					= 1,
			Sequence_Display			= 2,
			Quant_Matrix				= 3,
			Copyright					= 4,
			Sequence_Scalable			= 5,
			Reserved_1					= 6,
			Picture_Display				= 7,
			Picture_Coding				= 8,
			Picture_Spatial_Scalable	= 9,
			Picture_Temporal_Scalable	= 10,
			Reserved_3					= 11,
			Reserved_4					= 12,
			Reserved_5					= 13,
			Reserved_6					= 14,
			Reserved_7					= 15
		}

		/// <summary>
		/// MPEG2, section 6.3.7
		/// </summary>
		public enum VideoRange : byte
		{
			LongFormulae	= 0,
			ShortFormulae	= 1
		}

		/// <summary>
		/// MPEG2, section 6.4.3
		/// </summary>
		internal class VideoPESPacket : MpegSystemStreams.PESPacket
		{
			#region Version
			/// <summary>
			/// VideoPESPacket parses the payload of a video PES packet. It keeps the last header of
			/// each kind found there and counts the bytes of picture data it skips.
			/// </summary>
			private const byte ClassVersion = 1;
			#endregion

			#region Fields
			/// <summary>
			/// packetLength, packetStartPos and packetEndPos describe the payload within the
			/// BitStream. A packetLength of 0xFFFF makes GotoPacketEnd find the end by scanning
			/// instead of using packetEndPos.
			/// </summary>
			internal ushort packetLength = 0;
			long packetStartPos = 0;
			long packetEndPos = 0;
			/// <summary>
			/// Each header field holds the last header of its kind parsed, so a later header of the
			/// same type replaces an earlier one.
			/// </summary>
			internal SequenceHeader seqHeader = null;
			internal SequenceHeader4 seqHeader4 = null;
			internal GOPHeader gopHeader = null;
			internal PicHeader picHeader = null;
			/// <summary>
			/// extHeaders collects, in order, every typed extension read successfully. userHeaders
			/// collects user data blocks when processUserHeaders is set. Both lists are created on
			/// first use and are emptied rather than dropped by Clear.
			/// </summary>
			internal ArrayList extHeaders = null;
			internal ArrayList userHeaders = null;
			internal SequenceExtension sequenceExtension = null;
			internal SequenceDisplayExtension sequenceDisplayExtension = null;
			internal PictureCodingExtension pictureCodingExtension = null;
			internal QuantMatrixExtension quantMatrixExtension = null;
			internal PictureDisplayExtension pictureDisplayExtension = null;
			internal PictureTemporalScalableExtension pictureTemporalScalableExtension = null;
			internal PictureSpatialScalableExtension pictureSpatialScalableExtension = null;
			internal CopyrightExtension copyrightExtension = null;
			internal bool processUserHeaders = false;
			#endregion

			#region Fields for info
			/// <summary>
			/// picturesLength sums the bytes skipped as picture data. They are counted from a slice
			/// code, or from the start of a payload that does not begin with a start code, up to
			/// the payload end.
			/// </summary>
			internal long picturesLength = 0;
			#endregion

			internal VideoPESPacket(byte streamId) :
				base(streamId)
			{
			}

			/// <summary>
			/// Clears the object's variables.
			/// </summary>
			protected override void Clear()
			{
				// The base class clears its own fields first. Then the parsed headers and the
				// skipped-data count are dropped and the two lists are emptied in place.
				base.Clear();

				this.packetLength = 0;
				this.seqHeader = null;
				this.seqHeader4 = null;
				this.gopHeader = null;
				this.picHeader = null;
				if (this.extHeaders != null)
					this.extHeaders.Clear();
				if (this.userHeaders != null)
					this.userHeaders.Clear();
				this.sequenceDisplayExtension = null;
				this.quantMatrixExtension = null;
				this.pictureDisplayExtension = null;
				this.pictureTemporalScalableExtension = null;
				this.pictureSpatialScalableExtension = null;
				this.copyrightExtension = null;

				this.picturesLength = 0;
			}

			/// <summary>
			/// used where only one packet has to be decoded
			/// </summary>
			internal void ExternalClear()
			{
				// Exposes the protected Clear to callers outside the class hierarchy, for decoding
				// a single packet on its own.
				this.Clear();
			}

			/// <summary>
			/// Dumps the object's data into the specified stream.
			/// </summary>
			/// <param name="stream">the target stream</param>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump(stream);
					//version
					stream.WriteByte(1);

					// An eight-byte buffer is needed for picturesLength. The other multi-byte
					// fields use only its first two or four bytes.
					byte[] b = new byte[8];

					MiscFunc.UShortToBytes(this.packetLength, b, 0);
					stream.Write(b, 0, 2);

					MiscFunc.ULongToBytes((ulong)this.picturesLength, b, 0);
					stream.Write(b, 0, 8);

					// Each optional header is preceded by a presence byte, 1 if present and 0 if
					// null. Extensions also get their extIndex as four bytes before their own
					// record, so ReadFromDump can pass it to the constructor.
					stream.WriteByte(this.seqHeader != null ? (byte)1 : (byte)0);
					if (this.seqHeader != null)
						this.seqHeader.Dump(stream);

					stream.WriteByte(this.seqHeader4 != null ? (byte)1 : (byte)0);
					if (this.seqHeader4 != null)
						this.seqHeader4.Dump(stream);

					stream.WriteByte(this.gopHeader != null ? (byte)1 : (byte)0);
					if (this.gopHeader != null)
						this.gopHeader.Dump(stream);

					stream.WriteByte(this.picHeader != null ? (byte)1 : (byte)0);
					if (this.picHeader != null)
						this.picHeader.Dump(stream);

					// The extensions follow in a fixed order, and ReadFromDump reads them back in
					// this same order.
					stream.WriteByte(this.sequenceExtension != null ? (byte)1 : (byte)0);
					if (this.sequenceExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.sequenceExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.sequenceExtension.Dump(stream);
					}

					stream.WriteByte(this.sequenceDisplayExtension != null ? (byte)1 : (byte)0);
					if (this.sequenceDisplayExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.sequenceDisplayExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.sequenceDisplayExtension.Dump(stream);
					}

					stream.WriteByte(this.pictureCodingExtension != null ? (byte)1 : (byte)0);
					if (this.pictureCodingExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.pictureCodingExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.pictureCodingExtension.Dump(stream);
					}

					stream.WriteByte(this.quantMatrixExtension != null ? (byte)1 : (byte)0);
					if (this.quantMatrixExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.quantMatrixExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.quantMatrixExtension.Dump(stream);
					}

					stream.WriteByte(this.pictureDisplayExtension != null ? (byte)1 : (byte)0);
					if (this.pictureDisplayExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.pictureDisplayExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.pictureDisplayExtension.Dump(stream);
					}

					stream.WriteByte(this.pictureTemporalScalableExtension != null ? (byte)1 : (byte)0);
					if (this.pictureTemporalScalableExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.pictureTemporalScalableExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.pictureTemporalScalableExtension.Dump(stream);
					}

					stream.WriteByte(this.pictureSpatialScalableExtension != null ? (byte)1 : (byte)0);
					if (this.pictureSpatialScalableExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.pictureSpatialScalableExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.pictureSpatialScalableExtension.Dump(stream);
					}

					stream.WriteByte(this.copyrightExtension != null ? (byte)1 : (byte)0);
					if (this.copyrightExtension != null)
					{
						MiscFunc.UIntToBytes((uint)this.copyrightExtension.extIndex, b, 0);
						stream.Write(b, 0, 4);
						this.copyrightExtension.Dump(stream);
					}
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Reads the object's data from the specified stream which was previously written there by the Dump method.
			/// </summary>
			/// <param name="stream">the source stream</param>
			/// <returns>true on success</returns>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();

					// Only four bytes are required up front. Each later step checks its own byte
					// count or relies on the check inside the ReadFromDump it calls.
					ret = base.ReadFromDump(stream) && ((stream.Length - stream.Position) >= 4);
					if (ret)
					{
						//version
						stream.ReadByte();

						byte[] b = new byte[8];

						ret = (stream.Read(b, 0, 2) == 2);
						if (ret)
						{
							this.packetLength = MiscFunc.MakeUShort(b, 0);

							ret = (stream.Read(b, 0, 8) == 8);
						}
						if (ret)
						{
							this.picturesLength = (long)MiscFunc.MakeULong(b, 0);
						}
						// A presence byte other than 1 skips that header. Once a read fails, the
						// && stops further presence bytes from being consumed.
						if (ret && (stream.ReadByte() == 1))
						{
							// Each present header is created fresh and fills itself through its
							// own ReadFromDump.
							seqHeader = new SequenceHeader();
							ret = seqHeader.ReadFromDump(stream);
						}
						if (ret && (stream.ReadByte() == 1))
						{
							seqHeader4 = new SequenceHeader4();
							ret = seqHeader4.ReadFromDump(stream);
						}
						if (ret && (stream.ReadByte() == 1))
						{
							gopHeader = new GOPHeader();
							ret = gopHeader.ReadFromDump(stream);
						}
						if (ret && (stream.ReadByte() == 1))
						{
							picHeader = new PicHeader();
							ret = picHeader.ReadFromDump(stream);
						}

						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								// The extIndex that Dump wrote before this record is read back and
								// handed to the constructor.
								this.sequenceExtension = new SequenceExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.sequenceExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								this.sequenceDisplayExtension = new SequenceDisplayExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.sequenceDisplayExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								this.pictureCodingExtension = new PictureCodingExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.pictureCodingExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								this.quantMatrixExtension = new QuantMatrixExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.quantMatrixExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								// The picture display extension is rebuilt after the sequence and
								// picture coding extensions, so its constructor can derive the
								// offset count from the restored ones.
								this.pictureDisplayExtension = new PictureDisplayExtension((int)MiscFunc.MakeUInt(b, 0), this.sequenceExtension, this.pictureCodingExtension);

								ret = this.pictureDisplayExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								this.pictureTemporalScalableExtension = new PictureTemporalScalableExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.pictureTemporalScalableExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								this.pictureSpatialScalableExtension = new PictureSpatialScalableExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.pictureSpatialScalableExtension.ReadFromDump(stream);
							}
						}
						if (ret && (stream.ReadByte() == 1))
						{
							ret = stream.Read(b, 0, 4) == 4;
							if (ret)
							{
								this.copyrightExtension = new CopyrightExtension((int)MiscFunc.MakeUInt(b, 0));

								ret = this.copyrightExtension.ReadFromDump(stream);
							}
						}
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}

				return ret;

			}

			private bool GotoPacketEnd(BitStream bs)
			{
				bool ret = true;

				// A known length lets the reader jump straight to packetEndPos. With 0xFFFF the
				// end is found by scanning to the next start code and stepping back three bytes
				// over its 00 00 01 prefix; the end and length are then updated to match, and the
				// scan result becomes the return value.
				if (this.packetLength < 0xFFFF)
					bs.Position = this.packetEndPos;
				else
				{
					ret = bs.next_start_code(0xFFFF);
					if (ret)
					{
						bs.Position -= 3;
						this.packetEndPos = bs.Position;

						this.packetLength = (ushort)(this.packetEndPos -  this.packetStartPos);
					}
				}

				return ret;
			}
			
			internal override bool ReadPacketData(BitStream bs, ushort dataLength)
			{
				// Records the payload bounds before parsing: the start at the current position and
				// the end at start plus dataLength.
				this.packetStartPos = bs.Position;
				this.packetLength = dataLength;
				this.packetEndPos = this.packetStartPos + this.packetLength;
				// ReadPacketHeader walks the start codes and stops at the first failure, a
				// sequence end, a slice or an unknown code.
				bool ret = this.ReadPacketHeader(bs);
				// After a successful parse the reader is moved to the payload end, wherever the
				// header loop stopped.
				if (ret)
				{	GotoPacketEnd(bs);
					// A PES_packet_length of 0 is filled in from what was parsed: payload bytes
					// plus PES_header_data_length, plus 3 for MPEG-2 and later. A 1000-byte
					// payload with 5 header data bytes in an MPEG-2 stream gives 1008.
					if (this.PES_packet_length == 0)
						this.PES_packet_length = (ushort)(this.packetEndPos -  this.packetStartPos + this.PES_header_data_length + (this.conformance < MpegVersion.MPEG2 ? 0 : 3));
				}

				return ret;
			}

			/// <summary>
			/// Reads the object's data from the specified BitStream object.
			/// The objects position in the stream is set to the end of the packet.
			/// </summary>
			/// <param name="bs">the source stream</param>
			/// <returns>true on success</returns>
			protected virtual bool ReadPacketHeader(BitStream bs)
			{
				// The first three bytes decide the path. A 00 00 01 prefix leads into the
				// start-code loop; anything else is taken as picture data and skipped to the
				// payload end.
				bool ret = ((bs.Position + 3) <= bs.Length);
				bool forceReadToPacketEnd = false;
				if (ret)
				{
					byte[] temp = bs.GetBytes(3);
					if (temp[0] == 0 && temp[1] == 0 && temp[2] == 1)
					{
						// On a prefix match the reader steps back four bytes, so that
						// next_start_code in the loop begins its scan before the prefix just
						// checked.
						bs.Position -= 4;
					}
					else
					{
						if (FilterConfig.paranoidalLogging)
							FilterConfig.Log.trace("VIDEO packet body does not start with a group_start_code or a sequence_header_code. The start was: 0x{0} 0x{1} 0x{2}",
								temp[0].ToString("X2"), temp[1].ToString("X2"), temp[2].ToString("X2"));
						// The bytes from here to the end count toward picturesLength, and
						// forceReadToPacketEnd keeps the loop below from running.
						long posX = bs.Position;
						ret = this.GotoPacketEnd(bs);
						if (ret)
							this.picturesLength += this.packetEndPos -  posX;
						forceReadToPacketEnd = true;
					}
				}

				// lastWasExtensionStart notes whether the previous start code was an extension
				// start. possibleMpeg2 says whether seqHeader was still null when the latest
				// sequence header arrived. extIndex starts at -1 and counts extensions and GOP
				// headers since the last sequence extension.
				bool lastWasExtensionStart = false;
				bool possibleMpeg2 = true;
				int extIndex = -1;
				// The loop runs while parsing succeeds, nothing has forced the jump to the end,
				// and another start code is found. Each pass reads the code byte after the prefix
				// and hands the rest to the matching header class.
				while (ret && !forceReadToPacketEnd && bs.next_start_code(0xFFFF))
				{
					byte streamId = 0;

					long pos1 = bs.Position;

					// The byte after the 00 00 01 prefix identifies the header, and the handler
					// called next starts right after it.
					streamId = bs.GetByte();

					switch ((VideoStartCodes)streamId)
					{
						case VideoStartCodes.SEQUENCE_HEADER_CODE:
						{
							// possibleMpeg2 is true only if no sequence header had been stored
							// before this one.
							possibleMpeg2 = this.seqHeader == null;

							this.seqHeader = new SequenceHeader();
							ret = this.seqHeader.ReadFromStream(bs);
							if (!ret)
								this.lastError = this.seqHeader.LastError;
						}
						break;
						case VideoStartCodes.EXTENSION_START_CODE:
						{
							// Two extension start codes in a row raise conformance to MPEG2 while
							// possibleMpeg2 holds. This code only ever raises conformance, never
							// lowers it.
							if (lastWasExtensionStart)
							{
								//If a system can't provide a sequence_header() result (because
								//that initial header was lost, for example), it can substitute a modified copy of the
								//sequence_display_extension() immediately after the sequence_extension().
								if (possibleMpeg2 && this.conformance < MpegVersion.MPEG2)
									this.conformance = MpegVersion.MPEG2;
							}
							// A plain ExtHeader first peeks the identifier. extHeader2 then
							// becomes a new typed extension, stored in its own field, which reads
							// the same bytes in full. Reserved types leave extHeader2 null, and
							// their bytes are passed over by the next start code scan.
							ExtHeader extHeader = new ExtHeader(extIndex);
							ExtHeader extHeader2 = null;

							ret = extHeader.ReadExtensionType(bs);
							if (ret)
							{
								if (FilterConfig.paranoidalLogging)
									FilterConfig.Log.trace("VideoPESPacket: Extension encountered, type: {0}", extHeader.extType);
								switch (extHeader.extType)
								{
									case ExtensionType.Sequence:
									{
										this.sequenceExtension = new SequenceExtension(extIndex);
										extHeader2 = this.sequenceExtension;
									}
										break;
									case ExtensionType.Sequence_Display:
									{
										this.sequenceDisplayExtension = new SequenceDisplayExtension(extIndex);
										extHeader2 = this.sequenceDisplayExtension;
									}
										break;
									case ExtensionType.Picture_Coding:
									{
										this.pictureCodingExtension = new PictureCodingExtension(extIndex);
										extHeader2 = this.pictureCodingExtension;
									}
										break;
									case ExtensionType.Quant_Matrix:
									{
										this.quantMatrixExtension = new QuantMatrixExtension(extIndex);
										extHeader2 = this.quantMatrixExtension;
									}
										break;
									case ExtensionType.Picture_Display:
									{
										this.pictureDisplayExtension = new PictureDisplayExtension(extIndex, this.sequenceExtension, this.pictureCodingExtension);
										extHeader2 = this.pictureDisplayExtension;
									}
										break;
									case ExtensionType.Picture_Temporal_Scalable:
									{
										this.pictureTemporalScalableExtension = new PictureTemporalScalableExtension(extIndex);
										extHeader2 = this.pictureTemporalScalableExtension;
									}
										break;
									case ExtensionType.Picture_Spatial_Scalable:
									{
										this.pictureSpatialScalableExtension = new PictureSpatialScalableExtension(extIndex);
										extHeader2 = this.pictureSpatialScalableExtension;
									}
										break;
									case ExtensionType.Copyright:
									{
										this.copyrightExtension = new CopyrightExtension(extIndex);
										extHeader2 = this.copyrightExtension;
									}
										break;
								}
								if (extHeader2 != null)
								{
									// When a typed read fails, its message is copied into the
									// packet's lastError.
									ret = extHeader2.ReadFromStream(bs);
									if (!ret)
										this.lastError = extHeader2.LastError;
								}

								if (ret)
								{
									// On success a sequence extension resets extIndex to 0, and
									// any other extension, including an unrecognised one, adds 1.
									// This is what lets ReadExtensionType recognise the extension
									// that directly follows the sequence extension.
									if (extHeader.extType == ExtensionType.Sequence)
										extIndex = 0;
									else
										extIndex++;

									if (extHeader2 != null)
									{
										if (this.extHeaders == null)
											this.extHeaders = new ArrayList();
										this.extHeaders.Add(extHeader2);
									}
								}
							}
						}
							break;
						case VideoStartCodes.GROUP_START_CODE:
						{
							this.gopHeader = new GOPHeader();
							ret = this.gopHeader.ReadFromStream(bs);
							// A GOP header also advances extIndex, whether or not it was read
							// successfully.
							extIndex++;
							if (!ret)
								this.lastError = this.gopHeader.LastError;
						}
							break;
						case VideoStartCodes.SEQUENCE_END_CODE:
						{
							ret = true;
							// A sequence end code stops the loop without moving the reader;
							// ReadPacketData then jumps to the payload end.
							forceReadToPacketEnd = true;
						}
							break;
						case VideoStartCodes.SEQ_START_CODE_4:
						{
							this.seqHeader4 = new SequenceHeader4();
							ret = this.seqHeader4.ReadFromStream(bs);

							if (!ret)
								this.lastError = this.seqHeader4.LastError;
						}
							break;
						case VideoStartCodes.USER_DATA_START_CODE:
						{
							// User data is parsed only when processUserHeaders is set. Otherwise
							// the block is passed over by the next start code scan.
							if (this.processUserHeaders)
							{
								UserHeader userHeader = new UserHeader();
								ret = userHeader.ReadFromStream(bs);
								if (ret)
								{
									if (this.userHeaders == null)
										this.userHeaders = new System.Collections.ArrayList();
									this.userHeaders.Add(userHeader);
								}
								else
									this.lastError = userHeader.LastError;
							}
						}
							break;
						case VideoStartCodes.PICTURE_START_CODE:
						{
							this.picHeader = new PicHeader();
							ret = this.picHeader.ReadFromStream(bs);
							if (!ret)
								this.lastError = this.picHeader.LastError;
						}
							break;
						default:
						{
							// A slice start code means picture data runs to the end of the
							// payload. The bytes from after the code to the end are added to
							// picturesLength and the loop ends: with the reader at 101 after the
							// code and the end at 900, 799 bytes are added.
							if (streamId >= (byte)VideoStartCodes.SLICE_START_CODE_START &&
								streamId <= (byte)VideoStartCodes.SLICE_START_CODE_END)
							{	//slices
								long posX = bs.Position;
								ret = GotoPacketEnd(bs);
								if (ret)
								{
									this.picturesLength += this.packetEndPos -  posX;
									forceReadToPacketEnd = true;
								}
							}
							else
							{
								// Any other code ends parsing: the reader jumps to the payload end
								// and a warning names the code in hex and decimal.
								ret = this.GotoPacketEnd(bs);
								if (ret)
									forceReadToPacketEnd = true;

								FilterConfig.Log.warn("Unknown video stream header: 0x{0} ({1})", streamId.ToString("X2"), streamId);
							}
						}
							break;
					}

					// Trace output gives the code's position, its value and how far the reader
					// advanced, or ERROR when the handler failed, and tags slice codes.
					if (FilterConfig.paranoidalLogging)
					{
						string s = string.Format("VIDEO: Pos: 0x{0}, streamId: 0x{1}", pos1.ToString("X8"), streamId.ToString("X2"));
						if (ret)
						{
							s += string.Format(", len: 0x{0}, end: 0x{1}", (bs.Position - pos1).ToString("X4"), bs.Position.ToString("X8"));
						}
						else
						{
							s += ", ERROR";
						}
						FilterConfig.Log.trace("{0}, ({1}){2}",
							s, (VideoStartCodes)streamId, streamId >= (byte)VideoStartCodes.SLICE_START_CODE_START && streamId <= (byte)VideoStartCodes.SLICE_START_CODE_END ? " - SLICE" : string.Empty);
					}

					// Recorded after every code, so that the next extension start can tell whether
					// two came back to back.
					lastWasExtensionStart = (streamId == (byte)VideoStartCodes.EXTENSION_START_CODE);
				}

				// A generic message is set only when no handler left a more specific one.
				if (!ret && this.LastError.Length == 0)
					this.lastError = "Error reading a video PES packet.";

				return ret;
			}
		}

		/// <summary>
		/// Indexed by the 4-bit aspect ratio code, with -1 at codes 0 and 15. For example, code 8
		/// gives 0.9375 and code 12 gives 1.125.
		/// </summary>
		public static readonly double[] AspectRatioValues = 
		{
			-1,
			1.0,
			6.7350e-01,
			7.0310e-01,
			7.6150e-01,
			8.0550e-01,
			8.4370e-01,
			8.9350e-01,
			9.3750e-01,
			9.8150e-01,
			1.0255,
			1.0695,
			1.1250,
			1.1575,
			1.2015,
			-1
		};

		/// <summary>
		/// Indexed by the 4-bit picture rate code through SequenceHeader.PictureRate. Codes 1 to 8
		/// give 23.976, 24, 25, 29.97, 30, 50, 59.94 and 60 frames per second; the rest hold -1.
		/// </summary>
		public static readonly double[] PictureRateValues = 
		{
			-1,
			2.3976e+01,
			2.4000e+01,
			2.5000e+01,
			2.9970e+01,
			3.0000e+01,
			5.0000e+01,
			5.9940e+01,
			6.0000e+01,
			-1,
			-1,
			-1,
			-1,
			-1,
			-1,
			-1
		};

		/// <summary>
		/// Display names for the 4-bit aspect ratio codes, repeating the decimal values of
		/// AspectRatioValues except where a common name is given: code 8 is 54:59 PAL and code 12
		/// is 11:10 NTSC.
		/// </summary>
		public static readonly string[] AspectRatioNames1 = 
		{
			"Reserved (0)",
			"1:1",
			"0.6735",
			"0.7031",
			"0.7615",
			"0.8055",
			"0.8437",
			"0.8935",
			"54:59 PAL",
			"0.9815",
			"1.0255",
			"1.0695",
			"11:10 NTSC",
			"1.1575",
			"1.2015",
			"Reserved (15)"
		};

		/// <summary>
		/// Same codes and names as AspectRatioNames1, except that codes 2, 3 and 4 read 4:3, 16:9
		/// and 11:5 here.
		/// </summary>
		public static readonly string[] AspectRatioNames2 = 
		{
			"Reserved (0)",
			"1:1",
			"4:3",
			"16:9",
			"11:5",
			"0.8055",
			"0.8437",
			"0.8935",
			"54:59 PAL",
			"0.9815",
			"1.0255",
			"1.0695",
			"11:10 NTSC",
			"1.1575",
			"1.2015",
			"Reserved (15)"
		};

	}
}
