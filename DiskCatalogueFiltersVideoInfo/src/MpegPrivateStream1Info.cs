/*
 * Keeps statistics for a private stream 1 that may carry AC-3, LPCM or DTS audio. It stores the
 * first non-zero output data rate, one sample or frame per format to stand for the stream, and
 * totals for sample count, length and duration. The constructor counts the opening packet, and
 * PacketAdded counts each later packet after the base class. The scaled getters apply
 * OwnerList.UnparcedCorrection. Dump and ReadFromDump share one byte layout: the base record, a
 * version byte, the rate, three flagged optional blocks, then the three totals.
 */
using System;
using System.IO;
using DiskCatalogue.Common;
using static DiskCatalogue.Filters.VideoInfo.MpegAudio;
using static DiskCatalogue.Filters.VideoInfo.MpegSystemStreams;
namespace DiskCatalogue.Filters.VideoInfo
{
	internal class MpegPrivateStream1Info: MpegStreamInfo
	{
		private const byte ClassVersion=1;
		/// <summary>
		/// Zero means not yet known; the first packet that reports a non-zero rate sets it for
		/// good.
		/// </summary>
		private uint output_data_rate=0;
		internal AudioSampleAC3 ac3sample=null;
		internal AudioSampleLPCM pcmSample=null;
		internal DTSFrame dtsFrame=null;

		private long samplesCount=0;
		private double samplesDuration=0.0;
		private long samlesLength=0;
		
		internal MpegPrivateStream1Info(MpegStreamList ownerList, PESPacket packet, bool isFailed): 
				base(ownerList, packet, isFailed)
		{
			// Unlike the audio and video streams, this last packet is made without a stream id.
			lastPacket=new PrivateStream1PESPacket();
			if(packet!=null && IsOfType(typeof(PrivateStream1PESPacket)))
				AddPacketStats(packet as PrivateStream1PESPacket);
		}

		public PrivateStream1DataIDs DataID
		{
			get
			{
				if(Packet!=null)
					return (PrivateStream1DataIDs)Packet.data_identifier;
				// With no packet there is no identifier to read, so the stream reports Other.
				return PrivateStream1DataIDs.Other;
			}
		}

		internal new PrivateStream1PESPacket Packet
		{
			get
			{
				return (PrivateStream1PESPacket)base.Packet;
			}
		}

		internal new PrivateStream1PESPacket LastPacket
		{
			get
			{
				return (PrivateStream1PESPacket)base.LastPacket;
			}
		}

		internal long SamplesCount
		{
			get
			{
				// The total is scaled and then rounded, e.g. 480 samples with a correction of 2.0
				// read as 960.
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
				byte[] b=new byte[8];
				// Only the first 4 bytes of the 8-byte buffer carry the rate; the same buffer is
				// reused later for the 8-byte totals.
				MiscFunc.UIntToBytes(output_data_rate, b, 0);
				stream.Write(b, 0, 4);
				// Each of the three blocks is written behind its own flag in the order AC-3, LPCM,
				// DTS, which is the order ReadFromDump expects.
				stream.WriteByte((byte)(ac3sample!=null ? 1:0));
				if (ac3sample!=null)
					ac3sample.Dump(stream);
				stream.WriteByte((byte)(pcmSample!=null ? 1:0));
				if (pcmSample!=null)
					pcmSample.Dump(stream);
				stream.WriteByte((byte)(dtsFrame!=null ? 1:0));
				if (dtsFrame!=null)
					dtsFrame.Dump(stream);
				MiscFunc.ULongToBytes((ulong)samplesCount, b, 0);
				stream.Write(b, 0, 8);
				MiscFunc.ULongToBytes((ulong)samlesLength, b, 0);
				stream.Write(b, 0, 8);
				// b is replaced by an array BitConverter returns, in the machine's own byte order.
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
				// Packet and LastPacket cast to PrivateStream1PESPacket, so both fields get that
				// type before the base record is read.
				packet=new PrivateStream1PESPacket();
				lastPacket=new PrivateStream1PESPacket();
				// 32 is the minimum tail after the base record: version 1, rate 4, three presence
				// flags 3, then 8 each for count, length and duration, with all three optional
				// blocks absent.
				ok=base.ReadFromDump (stream) && stream.Length-stream.Position>=32;
				if (ok)
				{
					// The version byte is skipped without being checked.
					stream.ReadByte();
					byte[] b=new byte[8];
					ok=stream.Read(b, 0, 4)==4;
					if (ok)
					{
						output_data_rate=MiscFunc.MakeUInt(b, 0);
						// Any flag value other than 1 means no block follows; a failed block read
						// stops every later step.
						bool hasAC3Sample=stream.ReadByte()==1;
						if (hasAC3Sample)
						{
							ac3sample=new AudioSampleAC3();
							ok=ac3sample.ReadFromDump(stream);
						}
						else
							ac3sample=null;
					}
					if (ok)
					{
						bool hasPCMSample=stream.ReadByte()==1;
						if (hasPCMSample)
						{
							pcmSample=new AudioSampleLPCM();
							ok=pcmSample.ReadFromDump(stream);
						}
						else
							pcmSample=null;
					}
					if (ok)
					{
						bool hasDTSFrame=stream.ReadByte()==1;
						if (hasDTSFrame)
						{
							dtsFrame=new DTSFrame();
							ok=dtsFrame.ReadFromDump(stream);
						}
						else
							dtsFrame=null;
					}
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
		private void AddPacketStats(PrivateStream1PESPacket newPacket)
		{
			// A rate of 0 from the stream leaves the field open for the next packet to fill.
			if(output_data_rate==0)
				output_data_rate=newPacket.output_data_rate;
			if(newPacket.audioFrames!=null && newPacket.audioFrames.Count>0)
			{
				// DataType picks the format; any other type adds no samples, but the rate and the
				// PTS extension below are still recorded.
				if(newPacket.DataType==PrivateStream1StreamTypes.AC3)
				{
					// The AC-3 sample comes from the first frame of the first packet whose first
					// frame has at least one sample.
					if(ac3sample==null && ((AC3Frame)newPacket.audioFrames[0]).SampleCount>0)
						ac3sample=((AC3Frame)newPacket.audioFrames[0]).GetSample(0);
					for(int i=0; i<newPacket.audioFrames.Count; i++)
					{
						AC3Frame frame=(AC3Frame) newPacket.audioFrames[i];
						samplesCount+=frame.SampleCount;
						// Only the AC-3 branch adds to samplesDuration; LPCM frames add count and
						// length only, and DTS adds no totals.
						samplesDuration+=frame.samplesDuration;
						samlesLength+=frame.samplesLength;
					}
				}
				else if(newPacket.DataType==PrivateStream1StreamTypes.PCM)
				{
					// The first LPCM sample of the first frame is kept when it is not null.
					if(pcmSample==null && ((LPCMFrame)newPacket.audioFrames[0]).samples[0]!=null)
						pcmSample=(AudioSampleLPCM) (((LPCMFrame)newPacket.audioFrames[0]).samples[0]);
					for(int i=0; i<newPacket.audioFrames.Count; i++)
					{
						LPCMFrame frame=(LPCMFrame) newPacket.audioFrames[i];
						samplesCount+=frame.SampleCount;
						samlesLength+=frame.samplesLength;
					}
				}
				else if(newPacket.DataType==PrivateStream1StreamTypes.DTS)
				{
					// For DTS only the first frame seen is kept, as a whole frame rather than a
					// sample.
					if(dtsFrame==null && newPacket.audioFrames!=null && newPacket.audioFrames.Count>0)
						dtsFrame=(DTSFrame)newPacket.audioFrames[0];
				}
			}
			((PrivateStream1PESPacket)lastPacket).PTS_extension_flag=newPacket.PTS_extension_flag;
			((PrivateStream1PESPacket)lastPacket).PTS_extension=newPacket.PTS_extension;
		}

		internal override void PacketAdded(PESPacket newPacket, bool isFailed)
		{
			base.PacketAdded (newPacket, isFailed);
			// The cast throws InvalidCastException for a packet of any other type, after the base
			// class has already taken it.
			AddPacketStats((PrivateStream1PESPacket)newPacket);
		}

		internal uint OutputDataRate
		{
			get
			{
				return output_data_rate;
			}
		}
	}
}
