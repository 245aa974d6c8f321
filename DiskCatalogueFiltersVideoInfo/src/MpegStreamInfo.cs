using System;
using System.IO;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Parses and contains MPEG stream data: packet, first and last PTS, duration, ...
	/// </summary>
	internal class MpegStreamInfo
	{
		#region Versioning
		private const byte ClassVersion = 0x1;
		#endregion

		/// <summary>
		/// Will store MPEG stream packet data.
		/// </summary>
		protected MpegSystemStreams.PESPacket packet = null;

		/// <summary>
		/// Will store last MPEG stream packet data (to obtain lastPTS = Presentation Time Stamp).
		/// </summary>
		protected MpegSystemStreams.PESPacket lastPacket = null;

		/// <summary>
		/// Number of the failed packets in given stream.
		/// </summary>
		/// <remarks>Sometimes MPEG files become slightly corrupted (some CRC's are broken);
		/// our lib will try to skip those faults and parse the rest of the file.
		/// Although, if too many packets are broken the parser will terminate.</remarks>
		private uint failedPacketCount = 0;
		/// <summary>
		/// Total number of redundant packets in stream - both corrupted and proper packets are calculated here.
		/// </summary>
		private ulong packetCount = 0;
		/// <summary>
		/// Total size of all redundant packets in given stream.
		/// </summary>
		private ulong packetsSize = 0;

		/// <summary>
		/// MaxValue marks that no PTS has been seen yet; the first PTS-bearing packet replaces it.
		/// </summary>
		private ulong firstPTS = ulong.MaxValue;
		/// <summary>
		/// Starts at zero so any real PTS exceeds it; the largest PTS seen is kept, not the latest.
		/// </summary>
		private ulong lastPTS = ulong.MinValue;

		private MpegStreamList ownerList = null;

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="ownerList"><see cref="OwnerList"/></param>
		/// <param name="packet">First MPEG packed in a stream.</param>
		/// <param name="isFailed">Was it able to read given packet?
		/// If the packet is failed, the library will try to reload it and skip to the next one.</param>
		internal MpegStreamInfo(MpegStreamList ownerList, MpegSystemStreams.PESPacket packet, bool isFailed)
		{
			this.ownerList = ownerList;
			this.packet = packet;
			if (packet != null)
				lastPacket = new MpegSystemStreams.PESPacket(packet.streamId);
			else
				lastPacket = new MpegSystemStreams.PESPacket(0x00); 
			
			if (packet != null)
			{
				// The first packet counts as one packet and, if failed, one failure.
				failedPacketCount = (uint)(isFailed ? 0x1 : 0x0);
				packetCount = 0x1;
				packetsSize = packet.PacketLength;
				if (packet.IsPTSPresent)
					firstPTS = lastPTS = packet.PTS;
			}
		}

		/// <summary>
		/// Will return a reference to the MpegStreamList object which contains this MpegStreamInfo.
		/// </summary>
		public MpegStreamList OwnerList { get { return ownerList; } }
		/// <summary>
		/// Will return value indicating whether the full scan were made (otherways we'll use rough calculations).
		/// </summary>
		public bool IsFullScan { get { return ownerList != null && ownerList.IsFullScan; } }

		#region Packets statistics
		/// <summary>
		/// Will return the number of failed packets in current stream (corrupted MPEG packets) - see also the <see cref="failedPacketCount"/> field.
		/// </summary>
		internal uint FailedPacketCount { get { return Convert.ToUInt32(failedPacketCount * OwnerList.UnparcedCorrection); } }
		/// <summary>
		/// Will return the number of packets in current stream - see the <see cref="packetCount"/> field.
		/// </summary>
		internal ulong PacketCount { get { return Convert.ToUInt64(packetCount * OwnerList.UnparcedCorrection); } }
		/// <summary>
		/// Will return the total size of all packets in current stream - see the <see cref="packetsSize"/> field.
		/// </summary>
		internal ulong PacketsSize { get { return Convert.ToUInt64(packetsSize * OwnerList.UnparcedCorrection); } }
		#endregion

		/// <summary>
		/// Will return the starting code of packets in current stream - see the <see cref="packet"/> field.
		/// </summary>
		public byte StreamID { get { return packet != null ? packet.streamId : (byte)0x0; } }
		/// <summary>
		/// Will return the starting code of packets in current stream - see the <see cref="StreamID"/> property.
		/// </summary>
		public MpegStartCodes MpegStartCode { get { return (MpegStartCodes)StreamID; } }
		/// <summary>
		/// Will return true if the stream is of mentioned type, otherways - false.
		/// </summary>
		/// <param name="type">Stream type.</param>
		public bool IsOfType(Type type) { return packet != null && packet.GetType()==type; }
		/// <summary>
		/// Will return true if the current stream is a Private Stream 1 stream.
		/// </summary>
		public bool IsPrivateStream1 { get { return packet != null && packet is MpegSystemStreams.PrivateStream1PESPacket; } }
		/// <summary>
		/// Will return true if the current stream is an audio stream - both MPEG and Private Stream 1 audio streams are checked.
		/// </summary>
		public bool IsAudioStream
		{
			get
			{
				return packet != null
					&& (MpegSystemStreams.IsAudioStream(StreamID)
					|| IsPrivateStream1 && (packet as MpegSystemStreams.PrivateStream1PESPacket).IsAudioStream);
			}
		}
		/// <summary>
		/// Will return true if the current stream is a video stream - only MPEG1 and MPEG2 video streams are checked.
		/// </summary>
		public bool IsVideoStream { get { return packet != null && MpegSystemStreams.IsVideoStream(StreamID); } }
		/// <summary>
		/// Will return the first packet of current stream.
		/// </summary>
		internal MpegSystemStreams.PESPacket Packet { get { return packet; } }
		/// <summary>
		/// Will return the last packet from current stream (to calculate duration).
		/// </summary>
		internal MpegSystemStreams.PESPacket LastPacket { get { return lastPacket; } }
		
		/// <summary>
		/// Will re-calculate stream data after adding a new packet.
		/// </summary>
		/// <param name="newPacket">Packet to add.</param>
		/// <param name="isFailed">Was a problem reading the packet?
		/// If it was, the library will try to reload it and proceed.</param>
		internal virtual void PacketAdded(MpegSystemStreams.PESPacket newPacket, bool isFailed)
		{
			packetCount++;
			if (isFailed)
				failedPacketCount++;
			packetsSize += newPacket.PacketLength;
			if (newPacket.IsPTSPresent)
			{
				// The first PTS is fixed by the earliest packet carrying one, even if later PTS
				// values are smaller.
				if (firstPTS == ulong.MaxValue)
					firstPTS = newPacket.PTS;
				if (newPacket.PTS > lastPTS)
					lastPTS = newPacket.PTS;
			}
			
			// PTS is copied even when not flagged present; the copied flags below tell readers
			// whether it is valid.
			lastPacket.PTS = newPacket.PTS;

			// some streams don't contain PTS / ESCR entries in the media packets
			// so we need to store those values somewhere for calculations
			lastPacket.ESCR_base = newPacket.ESCR_base;
			lastPacket.ESCR_extension = newPacket.ESCR_extension;
			// also store PTS/DTS flags
			lastPacket.packetFlags1 = newPacket.packetFlags1;
			lastPacket.packetFlags2 = newPacket.packetFlags2;
			// also store extension field flags (for AUDIOSTREAM_2)
			lastPacket.PES_extension_field_flag = newPacket.PES_extension_field_flag;
		}

		/// <summary>
		/// Will return the first timestamp in current stream.
		/// </summary>
		public ulong FirstPTS { get { return firstPTS; } }
		/// <summary>
		/// Will return the last timestamp in current stream.
		/// </summary>
		public ulong LastPTS { get { return lastPTS; } }

		/// <summary>
		/// Will dump data of the instance to a stream.
		/// </summary>
		/// <param name="stream">A stream to write data to.</param>
		public virtual void Dump(Stream stream)
		{
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				stream.WriteByte(ClassVersion);
				// A presence byte precedes each packet so ReadFromDump can rebuild nulls; the
				// layout must match it exactly.
				stream.WriteByte(packet != null ? (byte)0x1 : (byte)0x0);
				if (packet != null)
				{
					stream.WriteByte(packet.streamId);
					packet.Dump(stream);
				}
				stream.WriteByte(lastPacket != null ? (byte)0x1 : (byte)0x0);
				if (lastPacket != null)
				{
					stream.WriteByte(lastPacket.streamId);
					lastPacket.Dump(stream);
				}
				// Numbers follow in fixed order: 4 bytes of failures, then four 8-byte fields, 36
				// bytes in total.
				byte[] bytes = new byte[8];
				Common.MiscFunc.UIntToBytes(failedPacketCount, bytes, 0); stream.Write(bytes, 0, 4); // UInt32
				Common.MiscFunc.ULongToBytes(packetCount, bytes, 0); stream.Write(bytes, 0, 8); // UInt64
				Common.MiscFunc.ULongToBytes(packetsSize, bytes, 0); stream.Write(bytes, 0, 8); // UInt64
				Common.MiscFunc.ULongToBytes(firstPTS, bytes, 0); stream.Write(bytes, 0, 8); // UInt64
				Common.MiscFunc.ULongToBytes(lastPTS, bytes, 0); stream.Write(bytes, 0, 8); // UInt64
			}
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			}
		}
		/// <summary>
		/// Will read class data from a stream.
		/// </summary>
		/// <param name="stream">A stream to read data from.</param>
		/// <returns>true if successful, false if failed.</returns>
		public virtual bool ReadFromDump(Stream stream)
		{
			bool result = false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				// 43 is the minimum dump size, and packet dumps come on top of it; shorter input
				// fails before any read.
				result = stream.Length - stream.Position >= 43;
				if (result)
				{
					stream.ReadByte(); // version
					bool present = stream.ReadByte() == 0x1;
					if (present)
					{
						byte streamId = (byte)stream.ReadByte();
						if (packet == null)
							packet = new MpegSystemStreams.PESPacket(streamId);
						// An existing packet instance is reused and overwritten, keeping its
						// subclass type.
						result = packet.ReadFromDump(stream);
					}
					else
						packet = null;
					present = stream.ReadByte() == 0x1;
					if (present)
					{
						byte streamId = (byte)stream.ReadByte();
						if (lastPacket == null)
							lastPacket = new MpegSystemStreams.PESPacket(streamId);
						result = lastPacket.ReadFromDump(stream);
					}
					else
						lastPacket = null;
					if (result)
					{
						byte[] bytes = new byte[8];
						result = stream.Read(bytes, 0, 4) == 4;
						if (result)
						{
							failedPacketCount = Common.MiscFunc.MakeUInt(bytes, 0);
							result = stream.Read(bytes, 0, 8) == 8;
						}
						if (result)
						{
							packetCount = Common.MiscFunc.MakeULong(bytes, 0);
							result = stream.Read(bytes, 0, 8) == 8;
						}
						if (result)
						{
							packetsSize = Common.MiscFunc.MakeULong(bytes, 0);
							result = stream.Read(bytes, 0, 8) == 8;
						}
						if (result)
						{
							firstPTS = Common.MiscFunc.MakeULong(bytes, 0);
							result = stream.Read(bytes, 0, 8) == 8;
						}
						if (result)
							lastPTS = Common.MiscFunc.MakeULong(bytes, 0);
					}
				}
			}
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, result);
			}
			return result;
		}

		/// <summary>
		/// Will return true if all packets in current stream are failed,
		/// and the stream can't be used (to re-scan).
		/// </summary>
		internal bool AllPacketsFailed { get { return failedPacketCount == packetCount; } }
	}
}
