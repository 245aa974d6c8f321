/*
 * Keeps running audio statistics for one MPEG audio stream: a sample count, a total length, a
 * total duration, and the first audio sample found, which stands for the stream. The constructor
 * counts the packet that opened the stream, and PacketAdded counts each later one after the base
 * class has handled it. The three public totals are scaled by OwnerList.UnparcedCorrection when
 * read. Dump writes these fields after the base record, and ReadFromDump reads them back in the
 * same fixed order, so the two methods must change together.
 */
using System;
using System.IO;
using static DiskCatalogue.Filters.VideoInfo.MpegAudio;
using static DiskCatalogue.Filters.VideoInfo.MpegSystemStreams;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	internal class MpegAudioStreamInfo: MpegStreamInfo
	{
		private const byte ClassVersion=1;
		/// <summary>
		/// The first sample seen in any packet; it is dumped behind a one-byte presence flag.
		/// </summary>
		internal AudioSampleMPEG sample=null;
		private long samplesCount=0;
		private double samplesDuration=0.0;
		private long samlesLength=0;

		internal MpegAudioStreamInfo(MpegStreamList ownerList, PESPacket packet, bool isFailed): 
			base(ownerList, packet, isFailed)
		{
			// The packet id is used when there is a packet, and 0 when the packet is null.
			lastPacket=new AudioPESPacket(packet==null ? (byte)0 : packet.streamId);
			// Totals start at zero unless the opening packet exists and IsOfType accepts
			// AudioPESPacket.
			if(packet!=null && IsOfType(typeof(AudioPESPacket)))
				AddPacketStats(packet as AudioPESPacket);
		}

		internal new AudioPESPacket Packet
		{
			get
			{
				return (AudioPESPacket)base.Packet;
			}
		}
		internal new AudioPESPacket LastPacket
		{
			get
			{
				return (AudioPESPacket)base.LastPacket;
			}
		}

		internal long SamplesCount
		{
			get
			{
				// Convert.ToInt64 rounds the scaled value to the nearest whole number, e.g. 1000
				// samples with a correction of 1.25 read as 1250.
				return Convert.ToInt64(samplesCount*OwnerList.UnparcedCorrection);
			}
		}

		internal double SamplesDuration
		{
			get
			{
				return samplesDuration*OwnerList.UnparcedCorrection;
			}
		}

		internal long SamlesLength
		{
			get
			{
				return Convert.ToInt64(samlesLength*OwnerList.UnparcedCorrection);
			}
		}

		public override void Dump(Stream stream)
		{
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				base.Dump (stream);
				stream.WriteByte(ClassVersion);
				stream.WriteByte((byte)(sample!=null ? 1:0));
				if (sample!=null)
					sample.Dump(stream);
				byte[] b=new byte[8];
				// The counts are cast to ulong, so a negative total would be written as its
				// two's-complement bit pattern.
				MiscFunc.ULongToBytes((ulong)samplesCount, b, 0);
				stream.Write(b, 0, 8);
				MiscFunc.ULongToBytes((ulong)samlesLength, b, 0);
				stream.Write(b, 0, 8);
				// The duration uses BitConverter, so its byte order is the machine's own, not
				// MiscFunc's.
				b=BitConverter.GetBytes(samplesDuration);
				stream.Write(b, 0, 8);
			}
			finally
			{
				FilterConfig.MpegLeaveDump (this, stream);
			}
		}
		public override bool ReadFromDump(Stream stream)
		{
			bool ok=false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				// The typed Packet and LastPacket properties cast to AudioPESPacket, so both
				// fields are given that type before the base record is loaded.
				packet=new AudioPESPacket(0);
				lastPacket=new AudioPESPacket(0);
				// 26 is the minimum tail after the base record: version 1, presence flag 1, then 8
				// each for count, length and duration when no sample block is present.
				ok=base.ReadFromDump (stream) && stream.Length-stream.Position>=26;
				if (ok)
				{
					// The version byte is read but not checked.
					stream.ReadByte();
					// Any flag value other than 1 means no sample block follows.
					bool hasSample=stream.ReadByte()==1;
					if (hasSample)
					{
						sample=new AudioSampleMPEG();
						ok=sample.ReadFromDump(stream);
					}
					else
						sample=null;
					byte[] b=new byte[8];
					if (ok)
						ok=stream.Read(b, 0, 8)==8;
					if (ok)
					{
						samplesCount=(long)MiscFunc.MakeULong(b, 0);
						ok=stream.Read(b, 0, 8)==8;
					}
					if (ok)
					{
						samlesLength=(long)MiscFunc.MakeULong(b, 0);
						ok=stream.Read(b, 0, 8)==8;
					}
					if (ok)
						samplesDuration=BitConverter.ToDouble(b, 0);
				}
			}
			finally
			{
				FilterConfig.MpegLeaveReadFromDump (this, stream, ok);
			}
			return ok;
		}
		private void AddPacketStats(AudioPESPacket newPacket)
		{
			// A packet with a null samples list adds nothing to the count, but its duration and
			// length are still added.
			if (newPacket.samples!=null)
			{
				samplesCount+=newPacket.samples.Count;
				if(sample==null && newPacket.samples.Count>0)
					sample=(AudioSampleMPEG)newPacket.samples[0];
			}
			samplesDuration+=newPacket.samplesDuration;
			samlesLength+=newPacket.samplesLength;
		}

		internal override void PacketAdded(PESPacket newPacket, bool isFailed)
		{
			base.PacketAdded (newPacket, isFailed);
			// A packet that is not an AudioPESPacket throws InvalidCastException here, after the
			// base class has already taken it.
			AddPacketStats((AudioPESPacket)newPacket);
		}
	}
}
