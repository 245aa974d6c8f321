/*
 * Builds a summary of an MPEG video stream out of two packet objects. Packet, the opening packet,
 * takes the first header and extension of each kind that shows up, keeps the highest conformance,
 * and collects the running pictures length. LastPacket takes the newest non-null header of each
 * kind from later packets. No extra fields are dumped, so ReadFromDump only sets the packet types
 * before the base record is loaded.
 */
using System;
using System.IO;
using DiskCatalogue.Controls;
using static DiskCatalogue.Filters.VideoInfo.MpegVideo;
using static DiskCatalogue.Filters.VideoInfo.MpegSystemStreams;

namespace DiskCatalogue.Filters.VideoInfo
{
	internal class MpegVideoStreamInfo : MpegStreamInfo
	{
		internal MpegVideoStreamInfo(MpegStreamList ownerList, PESPacket packet, bool isFailed): 
				base(ownerList, packet, isFailed)
		{
			// Stream id 0 is used when there is no opening packet.
			lastPacket=new VideoPESPacket(packet==null ? (byte)0 : packet.streamId);
			if(packet!=null && IsOfType(typeof(VideoPESPacket)))
				AddPacketStats(packet as VideoPESPacket);
		}

		internal new VideoPESPacket Packet
		{
			get
			{
				return (VideoPESPacket)base.Packet;
			}
		}

		internal new VideoPESPacket LastPacket
		{
			get
			{
				return (VideoPESPacket)base.LastPacket;
			}
		}

		public override bool ReadFromDump(Stream stream)
		{
			bool ok=false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				// The typed Packet and LastPacket casts need VideoPESPacket objects in place
				// before the base record is read.
				packet=new VideoPESPacket(0);
				lastPacket=new VideoPESPacket(0);
				ok=base.ReadFromDump (stream);
			}
			finally
			{
				FilterConfig.MpegLeaveReadFromDump (this, stream, ok);
			}
			return ok;
		}

		private void AddPacketStats(VideoPESPacket newVideoPacket)
		{
			// A null header from a later packet leaves the slot empty, and the next packet may
			// fill it.
			if(Packet.seqHeader==null && newVideoPacket.seqHeader!=null)
				Packet.seqHeader=newVideoPacket.seqHeader;
			if (Packet.gopHeader==null)
				Packet.gopHeader=newVideoPacket.gopHeader;
			// Conformance keeps the highest value seen across all packets, e.g. 1 then 3 then 2
			// leaves 3.
			if(Packet.conformance<newVideoPacket.conformance)
				Packet.conformance=newVideoPacket.conformance;
			if (Packet.sequenceExtension==null)
				Packet.sequenceExtension=newVideoPacket.sequenceExtension;
			if (Packet.sequenceDisplayExtension==null)
				Packet.sequenceDisplayExtension=newVideoPacket.sequenceDisplayExtension;
			if (Packet.pictureCodingExtension==null)
				Packet.pictureCodingExtension=newVideoPacket.pictureCodingExtension;
			// When called from the constructor, newVideoPacket is the opening packet itself, so
			// LastPacket is not given that packet's headers; it only takes headers from later
			// packets.
			if (!object.ReferenceEquals(packet, newVideoPacket))
			{
				if( newVideoPacket.seqHeader!=null)
					LastPacket.seqHeader=newVideoPacket.seqHeader;
				if (newVideoPacket.gopHeader!=null)
					LastPacket.gopHeader=newVideoPacket.gopHeader;
				if (newVideoPacket.sequenceExtension!=null)
					LastPacket.sequenceExtension=newVideoPacket.sequenceExtension;
				if (newVideoPacket.sequenceDisplayExtension!=null)
					LastPacket.sequenceDisplayExtension=newVideoPacket.sequenceDisplayExtension;
				if (newVideoPacket.pictureCodingExtension!=null)
					LastPacket.pictureCodingExtension=newVideoPacket.pictureCodingExtension;
			}
		}

		internal override void PacketAdded(PESPacket newPacket, bool isFailed)
		{
			base.PacketAdded (newPacket, isFailed);
			// Each added packet's pictures length goes into the opening packet's total; the
			// opening packet's own value is where the sum starts.
			Packet.picturesLength+=((VideoPESPacket)newPacket).picturesLength;
			AddPacketStats((VideoPESPacket)newPacket);
		}

		internal ulong PicturesLength
		{
			get
			{
				if(Packet!=null)
					return Convert.ToUInt64(Packet.picturesLength*OwnerList.UnparcedCorrection);
				return 0;
			}
		}
	}
}
