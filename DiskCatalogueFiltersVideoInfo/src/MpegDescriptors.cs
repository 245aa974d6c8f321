/*
 * Parses the descriptor loop of an MPEG stream into one object per descriptor tag, and saves or
 * restores those objects in a private byte layout. LoadFromStream reads a tag byte and asks
 * GetDescriptorInstance for a matching subclass. It then decodes the body through that subclass's
 * ReadFromStream, or skips the body by its length, and stores decoded objects in the descriptors
 * table keyed by tag. Every subclass extends MpegDescriptor, whose ReadFromStream reads the length
 * byte that each override builds on. Dump and ReadFromDump write and read the same table as a
 * version byte, a count and, for each entry, a tag byte followed by the descriptor's own dump.
 * Every Dump and ReadFromDump is wrapped in FilterConfig enter and leave calls.
 */
using System;
using System.Collections;
using System.IO;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	#region MpegDescriptors

	/// <summary>
	/// Holds the descriptors found in one descriptor loop, at most one per tag, together with the
	/// stream parser and the dump format used to save and restore them.
	/// </summary>
	internal class MpegDescriptors
	{
		#region const

		/// <summary>
		/// Written as the first byte of the table dump. ReadFromDump reads this byte back but never
		/// compares it, so the value does not steer how the rest is parsed.
		/// </summary>
		private const byte ClassVersion = 1;

		#endregion

		#region Descriptor tags

		/// <summary>
		/// The values follow the descriptor tag byte as it appears in the stream, and are not in
		/// numeric order. Subtitle (89) sits between the reserved start and end markers, and AC_3
		/// and AC3AudioStream lie above UserPrivateStart. Only the tags handled in
		/// GetDescriptorInstance are decoded; all others are skipped.
		/// </summary>
		public enum DescriptorTags : byte
		{
			Reserved1					= 0,
			Reserved2					= 1,
			VideoStream					= 2,
			AudioStream					= 3,
			Hierarchy					= 4,
			Registration				= 5,
			DataStreamAlignment			= 6,
			TargetBackgroundGrid		= 7,
			VideoWindow					= 8,
			CA							= 9,
			ISO639Language				= 10,
			SystemClock					= 11,
			MultiplexBufferUtilization	= 12,
			Copyright					= 13,
			MaximumBitrate				= 14,
			PrivateDataIndicator		= 15,
			SmoothingBuffer				= 16,
			STD							= 17,
			IBP							= 18,
			//19-63
			ITU_T_H_222_0_ISO_IEC_13818_1_ReservedStart			= 19,
			Subtitle											= 89,
			ITU_T_H_222_0_ISO_IEC_13818_1_ReservedEnd			= 63,
			UserPrivateStart			= 64,
			AC_3						= 106,	// yes it's decimal
			AC3AudioStream				= 129,
			UserPrivateEnd				= 255
		}

		#endregion

		#region Audio types

		/// <summary>
		/// Values 0 to 3 each carry their own meaning. Values 4 to 255 form one reserved range,
		/// whose two ends are given names so that a range test can use them.
		/// </summary>
		public enum AudioTypes : byte
		{
			Undefined					= 0,
			CleanEffects				= 1,
			HearingImpaired				= 2,
			VisualImpairedCommentary	= 3,
			ReservedStart				= 4,
			ReservedEnd					= 255
		}

		#endregion

		#region NestedClass: MpegDescriptor

		/// <summary>
		/// Base of every decoded descriptor, and also the class used to skip or restore tags that
		/// have no subclass. It owns the tag and the body length. Subclasses extend Clear, Dump and
		/// both read methods by calling the base first. As a result, the length byte is read before
		/// any body field, and the three-byte dump header is written before a subclass's own data.
		/// </summary>
		internal class MpegDescriptor : ILoadable
		{
			#region const

			/// <summary>
			/// Each nested class has its own ClassVersion, which it writes just before its own
			/// fields. Reads skip this byte without comparing it, so a layout change needs matching
			/// edits in Dump and ReadFromDump rather than a version branch.
			/// </summary>
			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			/// <summary>
			/// The tag is fixed at construction. ReadFromStream never reads a tag, because
			/// LoadFromStream has already consumed the tag byte before it chose which class to
			/// build.
			/// </summary>
			public MpegDescriptor(DescriptorTags descriptor_tag)
			{
				this.descriptor_tag = descriptor_tag;
			}

			#endregion

			#region Member variables

			protected		string lastError = String.Empty;
			/// <summary>
			/// Set by the constructor, and overwritten by ReadFromDump with the tag stored in the
			/// dumped header.
			/// </summary>
			internal		DescriptorTags	descriptor_tag = DescriptorTags.Reserved1;
			/// <summary>
			/// Body length in bytes, as read from the stream, in the range 0 to 255. Every
			/// subclass's ReadFromStream checks that PacketLength &lt;&lt; 3 bits remain before it
			/// decodes anything.
			/// </summary>
			internal		byte			descriptor_length = 0;

			#endregion

			#region ILoadable Members

			public string LastError
			{
				get{return lastError;}
			}

			/// <summary>
			/// Resets the instance before a dump is read and after a failed stream read. Overrides
			/// call base.Clear and then reset their own fields. ReadFromDump calls this virtually,
			/// so reading the base header resets the whole derived object, not only the length.
			/// </summary>
			protected virtual void Clear()
			{
				descriptor_length = 0;
			}

			/// <summary>
			/// Writes the three-byte header shared by all descriptors: class version, tag and
			/// length. Derived Dump methods call this first and then append their own version byte
			/// and fields, so the base header always leads.
			/// </summary>
			public virtual void Dump(System.IO.Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					stream.WriteByte(ClassVersion);
					stream.WriteByte((byte)descriptor_tag);
					stream.WriteByte(descriptor_length);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Clears the object, then reads the three header bytes if at least three remain. The
			/// tag read here replaces the tag given to the constructor. When fewer than three bytes
			/// remain, nothing is read and the method returns false. The leave call sits in
			/// finally, so it runs and receives the result even if a read throws.
			/// </summary>
			public virtual bool ReadFromDump(System.IO.Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					Clear();
					ret = (stream.Length - stream.Position >= 3);
					if(ret)
					{
						stream.ReadByte();		//class version
						this.descriptor_tag = (DescriptorTags)(byte)stream.ReadByte();
						descriptor_length = (byte)stream.ReadByte();
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}
				return ret;
			}

			/// <summary>
			/// Reads only the length byte that follows the tag. Every override calls this first and
			/// treats false as running out of data before the body.
			/// </summary>
			public virtual bool ReadFromStream(BitStream bs)
			{
				bool ret = bs.HasMoreBits(8);
				if(ret)
				{
					descriptor_length = bs.GetByte();
				}

				return ret;
			}

			/// <summary>
			/// Used by LoadFromStream for tags that have no subclass. It reads the length and then
			/// moves past the body; for example, a length of 6 skips 48 bits. The result comes from
			/// the length read alone, and the skip happens only when the whole body is available.
			/// </summary>
			public bool Skip(BitStream bs)
			{
				bool ret = ReadFromStream(bs);
				if(ret && bs.HasMoreBits(PacketLength << 3))
					bs.SkipBits(PacketLength << 3);
				return ret;
			}

			/// <summary>
			/// Returns descriptor_length widened to ushort. Shifting it left by 3 turns bytes into
			/// bits, so the largest body is 255 * 8 = 2040 bits.
			/// </summary>
			public ushort PacketLength
			{
				get{return descriptor_length;}
			}

			#endregion
		}

		#endregion

		#region NestedClass: VideoStreamDescriptor

		/// <summary>
		/// Decodes the video stream descriptor. Its first byte packs a frame rate code and four
		/// flags. The next two bytes are read only when the stream is not flagged as MPEG-1 only.
		/// </summary>
		internal class VideoStreamDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public VideoStreamDescriptor() : base(DescriptorTags.VideoStream)
			{
			}

			#endregion

			#region Member variables

			internal		bool	multiple_frame_rate_flag= false;
			internal		byte	frame_rate_code			= 0;
			internal		bool	MPEG_1_only_flag		= false;
			internal		bool	constrained_parameter_flag = false;
			internal		bool	still_picture_flag		= false;
			internal		byte	profile_and_level_indication = 0;
			internal		byte	chroma_format			= 0;
			internal		bool	frame_rate_extension_flag = false;

			#endregion

			#region Overriden functions

			/// <summary>
			/// Restores every field to its initializer value. A failed stream read or dump read
			/// therefore never leaves half of the fields from an earlier decode.
			/// </summary>
			protected override void Clear()
			{
				base.Clear();
				multiple_frame_rate_flag = false;
				frame_rate_code	= 0;
				MPEG_1_only_flag = constrained_parameter_flag = still_picture_flag = false;
				profile_and_level_indication = chroma_format = 0;
				frame_rate_extension_flag = false;
			}

			/// <summary>
			/// After the base header, writes its own version byte and eight one-byte fields, with
			/// booleans stored as 1 or 0. ReadFromDump reads them back in the same order, so the
			/// two lists must be changed together.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(multiple_frame_rate_flag? (byte)1:(byte)0);
					stream.WriteByte(frame_rate_code);
					stream.WriteByte(MPEG_1_only_flag? (byte)1:(byte)0);
					stream.WriteByte(constrained_parameter_flag? (byte)1:(byte)0);
					stream.WriteByte(still_picture_flag? (byte)1:(byte)0);
					stream.WriteByte(profile_and_level_indication);
					stream.WriteByte(chroma_format);
					stream.WriteByte(frame_rate_extension_flag? (byte)1:(byte)0);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Needs nine bytes after the header: the version byte plus eight fields. A flag comes
			/// back true only when its byte equals 1, so any other non-zero byte reads as false.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 9);
					if(ret)
					{
						stream.ReadByte();		//class version
						multiple_frame_rate_flag = stream.ReadByte() == 1;
						frame_rate_code = (byte)stream.ReadByte();
						MPEG_1_only_flag = stream.ReadByte() == 1;
						constrained_parameter_flag = stream.ReadByte() == 1;
						still_picture_flag = stream.ReadByte() == 1;
						profile_and_level_indication = (byte)stream.ReadByte();
						chroma_format = (byte)stream.ReadByte();
						frame_rate_extension_flag = stream.ReadByte() == 1;
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}
				return ret;
			}

			/// <summary>
			/// Decodes only when the whole declared body is available. The first byte splits into
			/// 1+4+1+1+1 bits. When MPEG_1_only_flag is clear, 8+2+1+5 more bits follow, three
			/// bytes in all. Any failure reaches Clear, so a partly read object is never returned.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						multiple_frame_rate_flag = bs.GetNextBits(1) == 1ul;
						frame_rate_code = bs.GetByte(4);
						MPEG_1_only_flag = bs.GetNextBits(1) == 1ul;
						constrained_parameter_flag = bs.GetNextBits(1) == 1ul;
						still_picture_flag = bs.GetNextBits(1) == 1ul;
						// profile_and_level_indication, chroma_format and the extension flag are
						// read only when MPEG_1_only_flag is clear. Otherwise they keep their
						// cleared values.
						if(!MPEG_1_only_flag)
						{
							profile_and_level_indication = bs.GetByte();
							chroma_format = bs.GetByte(2);
							frame_rate_extension_flag = bs.GetNextBits(1) == 1ul;
							bs.GetNextBits(5); //reserved
						}
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion
		
		#region NestedClass: AudioStreamDescriptor

		/// <summary>
		/// Decodes the one-byte audio stream descriptor body: 1+1+2+1 bits of fields followed by 3
		/// reserved bits.
		/// </summary>
		internal class AudioStreamDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public AudioStreamDescriptor() : base(DescriptorTags.AudioStream)
			{
			}

			#endregion

			#region Member variables

			internal		bool	free_format_flag = false;
			internal		bool	ID = false;
			internal		byte	layer = 0;
			internal		bool	variable_rate_audio_indicator = false;

			#endregion

			#region Overriden functions

			/// <summary>
			/// Resets all four fields as well as the base length.
			/// </summary>
			protected override void Clear()
			{
				base.Clear();
				free_format_flag = ID = false;
				layer = 0;
				variable_rate_audio_indicator = false;
			}

			/// <summary>
			/// Appends its version byte and four one-byte fields after the base header, with
			/// booleans stored as 1 or 0.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(free_format_flag? (byte)1:(byte)0);
					stream.WriteByte(ID? (byte)1:(byte)0);
					stream.WriteByte(layer);
					stream.WriteByte(variable_rate_audio_indicator? (byte)1:(byte)0);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Needs five bytes after the header: the version byte plus four fields, read back in
			/// the order Dump wrote them.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 5);
					if(ret)
					{
						stream.ReadByte();		//class version
						free_format_flag = stream.ReadByte() == 1;
						ID = stream.ReadByte() == 1;
						layer = (byte)stream.ReadByte();
						variable_rate_audio_indicator = stream.ReadByte() == 1;
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}
				return ret;
			}

			/// <summary>
			/// The four fields and the 3 reserved bits fill exactly eight bits, so a length of 1 is
			/// enough to decode them.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						free_format_flag = bs.GetNextBits(1) == 1ul;
						ID = bs.GetNextBits(1) == 1ul;
						layer = bs.GetByte(2);
						variable_rate_audio_indicator = bs.GetNextBits(1) == 1ul;
						bs.GetNextBits(3); //reserved
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: AC_3_Descriptor

		/// <summary>
		/// Decodes the AC-3 descriptor. Its first byte holds four presence flags and 4 reserved
		/// bits. The flags decide which of four optional one-byte fields follow, always in the
		/// order type, bsid, mainid, asvc.
		/// </summary>
		internal class AC_3_Descriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public AC_3_Descriptor() : base(DescriptorTags.AC_3)
			{
			}

			#endregion

			#region Member variables

			internal		bool	AC_3_type_flag			= false;
			internal		bool	bsid_flag				= false;
			internal		bool	mainid_flag				= false;
			internal		bool	asvc_flag				= false;
			internal		byte	AC_3_type				= 0;
			internal		byte	bsid					= 0;
			internal		byte	mainid					= 0;
			internal		byte	asvc					= 0;

			#endregion

			#region Overriden functions

			protected override void Clear()
			{
				base.Clear();
				AC_3_type_flag = bsid_flag = mainid_flag = asvc_flag = false;
				AC_3_type = bsid = mainid = 0;
			}

			/// <summary>
			/// After the base header and version byte, writes the four flags and then the four
			/// values, each as one byte, so flags and values can be paired up by position.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(AC_3_type_flag? (byte)1:(byte)0);
					stream.WriteByte(bsid_flag? (byte)1:(byte)0);
					stream.WriteByte(mainid_flag? (byte)1:(byte)0);
					stream.WriteByte(asvc_flag? (byte)1:(byte)0);
					stream.WriteByte(AC_3_type);
					stream.WriteByte(bsid);
					stream.WriteByte(mainid);
					stream.WriteByte(asvc);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Reads the flags and values back in exactly the order Dump wrote them, treating a
			/// flag as set only when its byte equals 1.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 5);
					if(ret)
					{
						stream.ReadByte();		//class version
						AC_3_type_flag = stream.ReadByte() == 1;
						bsid_flag = stream.ReadByte() == 1;
						mainid_flag = stream.ReadByte() == 1;
						asvc_flag = stream.ReadByte() == 1;
						AC_3_type = (byte)stream.ReadByte();
						bsid = (byte)stream.ReadByte();
						mainid = (byte)stream.ReadByte();
						asvc = (byte)stream.ReadByte();
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}
				return ret;
			}

			/// <summary>
			/// Each optional byte is read only when its flag is set and eight more bits exist. A
			/// set flag with no data left keeps the field's earlier value, and the method still
			/// succeeds. Example: with AC_3_type_flag and mainid_flag set and the other two flags
			/// clear, two bytes follow, read first into AC_3_type and then into mainid.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						AC_3_type_flag = bs.GetNextBits(1) == 1ul;
						bsid_flag = bs.GetNextBits(1) == 1ul;
						mainid_flag = bs.GetNextBits(1) == 1ul;
						asvc_flag = bs.GetNextBits(1) == 1ul;
						bs.GetNextBits(4); //reserved
						if(AC_3_type_flag && bs.HasMoreBits(8))
							AC_3_type = bs.GetByte();
						if(bsid_flag && bs.HasMoreBits(8))
							bsid = bs.GetByte();
						if(mainid_flag && bs.HasMoreBits(8))
							mainid = bs.GetByte();
						if(asvc_flag && bs.HasMoreBits(8))
							asvc = bs.GetByte();
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: AC3AudioStreamDescriptor

		/// <summary>
		/// Decodes the AC-3 audio stream descriptor. The body starts with three fixed bytes of
		/// packed codes, followed by optional language, service and text bytes, each read only
		/// while the declared length leaves room. BitRate and TypeOfService turn the raw codes into
		/// MpegAudio values.
		/// </summary>
		internal class AC3AudioStreamDescriptor : MpegDescriptor
		{
			#region const
		
			private const byte ClassVersion = 1;
			
			#endregion

			#region enums
		
			#region AC3SampleRates

			/// <summary>
			/// Values 0 to 2 name a single rate, 3 is reserved, and 4 to 7 name a set of possible
			/// rates. ReadFromStream casts the 3-bit sample_rate_code straight to this type, so
			/// every 3-bit value has a member.
			/// </summary>
			public enum SampleRates : byte
			{
				_48 = 0,
				_441 = 1,
				_32 = 2,
				Reserved = 3,
				_48_or_44_1 = 4,
				_48_or_32 = 5,
				_44_1_or_32 = 6,
				_48_or_44_1_or_32 = 7
			}

			#endregion

			#region NumberOfChannels

			//num_channels describes the amount of audio coding channels
			//(not including the LFE channel) and includes a factor for bandwidth reduction (b3)
			public enum NumberOfChannelsType : byte
			{
				_1_1 = 0,
				_1_0 = 1,
				_2_0 = 2,
				_3_0 = 3,
				_2_1 = 4,
				_3_1 = 5,
				_2_2 = 6,
				_3_2 = 7,
				_1 = 8,
				LessThan2 = 9,
				LessThan3 = 10,
				LessThan4 = 11,
				LessThan5 = 12,
				LessThan6 = 13,
				Reserved1 = 14,
				Reserved2 = 15
			}

			#endregion

			#endregion

			#region Constructor

			public AC3AudioStreamDescriptor() : base(DescriptorTags.AC3AudioStream)
			{
			}

			#endregion

			#region Member variables

			/// <summary>
			/// The default is value 0, the same value Clear restores, so a cleared object cannot be
			/// told apart from a decoded code of 0.
			/// </summary>
			internal	AC3AudioStreamDescriptor.SampleRates	sample_rate_code		= SampleRates._48;
			internal	byte									bsid					= 0;
			internal	byte									bit_rate_code			= 0;
			/// <summary>
			/// Cast straight from two stream bits, so it always lies in the range 0 to 3.
			/// </summary>
			internal	MpegAudio.AC3MixingRoomType				surround_mode			= MpegAudio.AC3MixingRoomType.NotIndicated;
			internal	byte									bsmod					= 0;
			/// <summary>
			/// Four stream bits cast to the enum, which names all sixteen values. Value 0 (_1_1) is
			/// the only case in which ReadFromStream reads a second language byte into langcod2.
			/// </summary>
			internal	NumberOfChannelsType					num_channels			= NumberOfChannelsType._1_1;
			internal	bool									full_svc				= false;
			internal	byte									langcod					= 0;
			internal	byte									langcod2				= 0;
			//audio service
			internal	byte					mainid					= 0;
			//associated service
			internal	byte					asvcflags				= 0;

			/// <summary>
			/// Byte count of text, taken from seven stream bits, so 0 to 127. Dump writes it as
			/// zero when text is null, which keeps the dump's text length in step with the bytes
			/// that follow.
			/// </summary>
			internal	byte					textlen					= 0;
			/// <summary>
			/// One stream bit. IsTextUnicode tests it for zero.
			/// </summary>
			internal	byte					text_code				= 0;
			//text is encoded using the USC-2 character set for two-byte character codes
			internal	byte[]					text					= null;
			#endregion

			#region Overriden functions

			/// <summary>
			/// Also drops the text array, so a failed read cannot keep text from an earlier decode.
			/// </summary>
			protected override void Clear()
			{

				base.Clear();
				sample_rate_code		= SampleRates._48;
				bsid					= 0;
				bit_rate_code			= 0;
				surround_mode			= MpegAudio.AC3MixingRoomType.NotIndicated;
				bsmod					= 0;
				num_channels			= NumberOfChannelsType._1_1;
				full_svc				= false;
				langcod					= 0;
				langcod2				= 0;
				mainid					= 0;
				asvcflags				= 0;
				textlen					= 0;
				text_code				= 0;
				text					= null;
			}

			/// <summary>
			/// Writes thirteen one-byte fields after the version byte and then the text bytes.
			/// Since textlen is written as zero whenever text is null, ReadFromDump, which reads
			/// textlen bytes whenever that value is non-zero, stays aligned with what was written.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte((byte)sample_rate_code);
					stream.WriteByte(bsid);
					stream.WriteByte(bit_rate_code);
					stream.WriteByte((byte)surround_mode);
					stream.WriteByte(bsmod);
					stream.WriteByte((byte)num_channels);
					stream.WriteByte(full_svc? (byte)1:(byte)0);
					stream.WriteByte(langcod);
					stream.WriteByte(langcod2);
					stream.WriteByte(mainid);
					stream.WriteByte(asvcflags);
					stream.WriteByte(text != null? textlen : (byte)0);
					stream.WriteByte(text_code);
					if(textlen > 0 && text != null)
					{
						stream.Write(text, 0, textlen);
					}
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Needs 14 bytes after the header: the version byte and thirteen fixed fields. Any
			/// text bytes come after these, counted by the textlen byte that has just been read.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 14);
					if(ret)
					{
						stream.ReadByte();		//class version
						sample_rate_code		= (SampleRates)(byte)stream.ReadByte();
						bsid					= (byte)stream.ReadByte();
						bit_rate_code			= (byte)stream.ReadByte();
						surround_mode			= (MpegAudio.AC3MixingRoomType)(byte)stream.ReadByte();
						bsmod					= (byte)stream.ReadByte();
						num_channels			= (NumberOfChannelsType)(byte)stream.ReadByte();
						full_svc				= stream.ReadByte() == 1;
						langcod					= (byte)stream.ReadByte();
						langcod2				= (byte)stream.ReadByte();
						mainid					= (byte)stream.ReadByte();
						asvcflags				= (byte)stream.ReadByte();
						textlen					= (byte)stream.ReadByte();
						text_code				= (byte)stream.ReadByte();
						if(textlen > 0)
						{
							text				= new byte[textlen];
							stream.Read(text, 0, text.Length);
						}
						else text				= null;
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}
				return ret;
			}

			/// <summary>
			/// Example: PacketLength 10 with num_channels 2. left starts at 7. langcod leaves 6,
			/// langcod2 is skipped, the service byte leaves 5 and the text header leaves 4. A
			/// textlen of 4 then fits, and 3+1+1+1+4 = 10 bytes are consumed. With PacketLength 3,
			/// all optional bytes stay at their cleared values.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						// The fixed part packs these fields into 3+5+6+2+3+4+1 = 24 bits, that is
						// three bytes. Every field after it is optional and read only while the
						// descriptor length still covers it.
						int left = PacketLength - 3;	// bytes after the fixed part
						sample_rate_code = (SampleRates)bs.GetByte(3);
						bsid = bs.GetByte(5);
						bit_rate_code = bs.GetByte(6);
						surround_mode = (MpegAudio.AC3MixingRoomType)bs.GetByte(2);
						bsmod = bs.GetByte(3);
						num_channels = (NumberOfChannelsType)bs.GetByte(4);
						full_svc = bs.GetNextBits(1) == 1;
						// The postfix decrement tests left before lowering it, so each optional
						// byte is read only while at least one declared byte remains.
						if(left-- > 0)
							langcod = bs.GetByte();
						// The && stops before left-- when num_channels is not 0, so left is
						// charged for langcod2 only when that byte is actually read.
						if((byte)num_channels == 0 && left-- > 0)
							langcod2 = bs.GetByte();
						if(left-- > 0)
						{
							// For bsmod 0 and 1 the byte holds a 3-bit mainid and 5 skipped bits.
							// Every higher bsmod uses the whole byte as asvcflags.
							if(bsmod < 2)
							{
								mainid = bs.GetByte(3);
								bs.SkipBits(5);
							}
							else
							{
								asvcflags = bs.GetByte();
							}
						}
						if(left-- > 0)
						{
							// The text header byte splits into a 7-bit length and a 1-bit code.
							// Here left counts the bytes after the header, so text is read only
							// when it fits inside the declared length. A longer textlen keeps its
							// value but leaves text null.
							textlen = bs.GetByte(7);
							text_code = bs.GetByte(1);
							if(textlen > 0 && textlen <= left)
							{
								text = bs.GetBytes(textlen);
							}
						}
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion

			#region Properties

			/// <summary>
			/// Clears bit 5 (0x20) of the code and doubles what is left to index
			/// MpegAudio.AC3BitRates. Example: code 37 (0x25) masks to 5 and reads entry 10. Code 5
			/// reads the same entry; the two codes differ only in IsBitRateExact.
			/// </summary>
			public ushort BitRate
			{
				get{return MpegAudio.AC3BitRates[((bit_rate_code & 0xdf) << 1)];}
			}

			/// <summary>
			/// True when bit 5 of the code is clear, which is the same bit that BitRate masks off.
			/// </summary>
			public bool IsBitRateExact
			{
				get{return bit_rate_code < 32;}
			}

			/// <summary>
			/// A bsmod of 7 is split using the low three bits of num_channels. Example: LessThan2
			/// (9) gives 9 &amp; 7 = 1 and so VoiceOver, while _2_0 (2) gives Karaoke. Every other
			/// bsmod is cast straight to AC3TypeOfService.
			/// </summary>
			public MpegAudio.AC3TypeOfService TypeOfService
			{
				get
				{
					if(bsmod == 7)
					{
						byte voiceOver = (byte)num_channels;
						voiceOver &= 0x7;
						return (voiceOver != 1)? MpegAudio.AC3TypeOfService.Karaoke : MpegAudio.AC3TypeOfService.VoiceOver;
					}
					return (MpegAudio.AC3TypeOfService)bsmod;
				}
			}

			internal bool IsTextUnicode
			{
				get{return text_code == 0;}
			}

			#endregion
		}

		#endregion

		#region NestedClass: SubtitlingDescriptor

		/// <summary>
		/// Decodes the subtitling descriptor's loop of language entries. Only one set of fields
		/// exists, and each pass overwrites it, so after several entries the fields describe the
		/// last entry read.
		/// </summary>
		internal class SubtitlingDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public SubtitlingDescriptor() : base(DescriptorTags.Subtitle)
			{
			}

			#endregion

			#region Member variables

			internal		ushort	default_composition_page_id	= 0;
			internal		ushort	default_ancillary_page_id	= 0;
			internal		uint	ISO_639_language_code		= 0;
			internal		bool	subtitling_extension_flag	= false;
			internal		byte	subtitling_type				= 0;
			internal		byte	ISO_2375_code				= 0;
			internal		ushort	composition_page_id			= 0;
			internal		ushort	ancillary_page_id			= 0;

			#endregion

			#region Overriden functions

			/// <summary>
			/// Resets all eight subtitle fields, including the two default page ids.
			/// </summary>
			protected override void Clear()
			{
				base.Clear();
				default_composition_page_id	= 0;
				default_ancillary_page_id	= 0;
				ISO_639_language_code		= 0;
				subtitling_extension_flag	= false;
				subtitling_type				= 0;
				ISO_2375_code				= 0;
				composition_page_id			= 0;
				ancillary_page_id			= 0;
			}

			/// <summary>
			/// After the version byte, writes two 2-byte page ids, the 4-byte language code, three
			/// one-byte fields and two more 2-byte page ids. A shared 4-byte scratch array holds
			/// each multi-byte value. ReadFromDump expects this exact order.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UShortToBytes(default_composition_page_id, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UShortToBytes(default_ancillary_page_id, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UIntToBytes(ISO_639_language_code, ar, 0);
					stream.Write(ar, 0, 4);
					stream.WriteByte(subtitling_extension_flag? (byte)1:(byte)0);
					stream.WriteByte(subtitling_type);
					stream.WriteByte(ISO_2375_code);
					MiscFunc.UShortToBytes(composition_page_id, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UShortToBytes(ancillary_page_id, ar, 0);
					stream.Write(ar, 0, 2);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Each multi-byte read is checked for its full count. A short read stops the chain of
			/// ifs with false, and the later fields keep the values Clear gave them.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 14);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						ret = stream.Read(ar, 0, 2) == 2;
						if(ret)
						{
							default_composition_page_id = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 2) == 2;
						}
						if(ret)
						{
							default_ancillary_page_id = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 4) == 4;
						}
						if(ret)
						{
							ISO_639_language_code = MiscFunc.MakeUInt(ar, 0);
							subtitling_extension_flag = stream.ReadByte() == 1;
							subtitling_type = (byte)stream.ReadByte();
							ISO_2375_code = (byte)stream.ReadByte();
							ret = stream.Read(ar, 0, 2) == 2;
						}
						if(ret)
						{
							composition_page_id = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 2) == 2;
						}
						if(ret)
						{
							ancillary_page_id = MiscFunc.MakeUShort(ar, 0);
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						// EN 300 468 6.2.41: the body is only a loop of 8-byte entries. The loop
						// also stops once fewer than eight bytes are left.
						long nLangs = (long)PacketLength / 8;
						// Example: a length of 16 gives two passes. An entry with a clear
						// extension flag takes 24+1+7+16+16 = 64 bits. A set flag adds 16 more
						// bits: 8 are skipped and 8 go into ISO_2375_code.
						for(long i = 0; i < nLangs && bs.Position <= bs.Length - 8; ++i)
						{
							ISO_639_language_code = bs.GetUInt(24);
							subtitling_extension_flag = bs.GetNextBits(1) == 1ul;
							subtitling_type = bs.GetByte(7);
							if(subtitling_extension_flag)
							{
								bs.SkipBits(8);
								ISO_2375_code = bs.GetByte();
							}
							composition_page_id = bs.GetUShort(16);
							ancillary_page_id = bs.GetUShort(16);
						}
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: HierarchyDescriptor

		/// <summary>
		/// Decodes the four-byte hierarchy descriptor. Each byte is a 4- or 2-bit reserved field
		/// followed by a 4- or 6-bit value.
		/// </summary>
		internal class HierarchyDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public HierarchyDescriptor() : base(DescriptorTags.Hierarchy)
			{
			}

			#endregion

			#region Member variables

			internal		byte	hierarchy_type				= 0;
			internal		byte	hierarchy_layer_index		= 0;
			internal		byte	hierarchy_embedded_layer_index= 0;
			internal		byte	hierarchy_channel			= 0;

			#endregion

			#region Overriden functions

			protected override void Clear()
			{
				base.Clear();
				hierarchy_type = hierarchy_layer_index = hierarchy_embedded_layer_index = hierarchy_channel = 0;
			}

			/// <summary>
			/// Writes four one-byte values after the version byte, in the same order ReadFromDump
			/// reads them.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(hierarchy_type);
					stream.WriteByte(hierarchy_layer_index);
					stream.WriteByte(hierarchy_embedded_layer_index);
					stream.WriteByte(hierarchy_channel);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 4);
					if(ret)
					{
						stream.ReadByte();		//class version
						hierarchy_type = (byte)stream.ReadByte();
						hierarchy_layer_index = (byte)stream.ReadByte();
						hierarchy_embedded_layer_index = (byte)stream.ReadByte();
						hierarchy_channel = (byte)stream.ReadByte();
					}
				}
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, ret);
				}
				return ret;
			}

			/// <summary>
			/// Each reserved field is read and discarded before its value: 4+4+2+6+2+6+2+6 = 32
			/// bits in total.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						bs.GetNextBits(4);	//reserved
						hierarchy_type = bs.GetByte(4);
						bs.GetNextBits(2);	//reserved
						hierarchy_layer_index = bs.GetByte(6);
						bs.GetNextBits(2);	//reserved
						hierarchy_embedded_layer_index = bs.GetByte(6);
						bs.GetNextBits(2);	//reserved
						hierarchy_channel = bs.GetByte(6);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: RegistrationDescriptor

		/// <summary>
		/// Decodes the registration descriptor: a 32-bit format identifier and, when the length
		/// exceeds 4, the remaining length-4 bytes, which are kept as a raw array.
		/// </summary>
		internal class RegistrationDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public RegistrationDescriptor() : base(DescriptorTags.Registration)
			{
			}

			#endregion

			#region Member variables

			internal		uint	format_identifier			= 0;
			internal		byte[]	additional_identification_info= null;
			
			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				format_identifier = 0;
				additional_identification_info = null;
			}

			/// <summary>
			/// The 4-byte length prefix and the extra bytes are written only when
			/// additional_identification_info is set. Without them, the dump ends right after the
			/// identifier.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UIntToBytes(format_identifier, ar, 0);
					stream.Write(ar, 0, 4);
					if(additional_identification_info != null)
					{
						MiscFunc.UIntToBytes((uint)additional_identification_info.Length, ar, 0);
						stream.Write(ar, 0, 4);
						stream.Write(additional_identification_info, 0, additional_identification_info.Length);
					}
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// The extra length prefix is read only when descriptor_length is above 4, which is the
			/// same condition under which ReadFromStream fills the array. A stored length larger
			/// than the bytes left fails the read before any allocation is made.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 8);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						stream.Read(ar, 0, 4);
						format_identifier = MiscFunc.MakeUInt(ar, 0);
						if(descriptor_length > 4)
						{
							stream.Read(ar, 0, 4);
							uint len = MiscFunc.MakeUInt(ar, 0);
							if(len > stream.Length - stream.Position)
								ret = false;
							else if(len > 0)
							{
								additional_identification_info = new byte[len];
								stream.Read(additional_identification_info, 0, additional_identification_info.Length);
							}
							else additional_identification_info = null;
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
			/// Example: a length of 7 gives the identifier and a 3-byte array. A length of exactly
			/// 4 leaves the array null.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						format_identifier = bs.GetUInt(32);
						if(PacketLength > 4)
							additional_identification_info = bs.GetBytes(PacketLength - 4);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion

			#region properties

			/// <summary>
			/// True when the identifier equals the four characters packed with the first one in the
			/// top byte, which is how GetUInt(32) returns the four stream bytes in this comparison.
			/// </summary>
			public bool IsAC3AudioDescriptor
			{
				get{return format_identifier == ((uint)'A' << 24 | (uint)'C' << 16 | (uint)'-' << 8 | (uint)'3');}
			}

			#endregion
		}

		#endregion

		#region NestedClass: DataStreamAlignmentDescriptor

		/// <summary>
		/// Decodes the one-byte data stream alignment descriptor body.
		/// </summary>
		internal class DataStreamAlignmentDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;

			#endregion

			#region Constructor

			public DataStreamAlignmentDescriptor() : base(DescriptorTags.DataStreamAlignment)
			{
			}

			#endregion

			#region Member variables

			internal		byte	alignment_type				= 0;

			#endregion

			#region Overriden functions

			protected override void Clear()
			{
				base.Clear();
				alignment_type = 0;
			}

			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(alignment_type);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}
	
			/// <summary>
			/// Needs two bytes after the header: the version byte and alignment_type.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 2);
					if(ret)
					{
						stream.ReadByte();		//class version
						alignment_type = (byte)stream.ReadByte();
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						alignment_type = bs.GetByte();
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: TargetBackgroundGridDescriptor

		/// <summary>
		/// Decodes the target background grid: 14-bit width, 14-bit height and 4-bit aspect code,
		/// 32 bits in all.
		/// </summary>
		internal class TargetBackgroundGridDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public TargetBackgroundGridDescriptor() : base(DescriptorTags.TargetBackgroundGrid)
			{
			}

			#endregion

			#region Member variables

			internal		ushort	horizontal_size				= 0;
			internal		ushort	vertical_size				= 0;
			internal		byte	aspect_ratio_information	= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				horizontal_size = vertical_size = 0;
				aspect_ratio_information = 0;
			}

			/// <summary>
			/// Writes two 2-byte sizes and one aspect byte after the version byte, using a 2-byte
			/// scratch array.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[2];
					MiscFunc.UShortToBytes(horizontal_size, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UShortToBytes(vertical_size, ar, 0);
					stream.Write(ar, 0, 2);
					stream.WriteByte(aspect_ratio_information);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Six bytes must remain: version, two 2-byte sizes and one aspect byte. A short read
			/// of either size stops the read with false.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 6);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[2];
						ret = stream.Read(ar, 0, 2) == 2;
						if(ret)
						{
							horizontal_size = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 2) == 2;
						}
						if(ret)
						{
							vertical_size = MiscFunc.MakeUShort(ar, 0);
							aspect_ratio_information = (byte)stream.ReadByte();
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						horizontal_size = bs.GetUShort(14);
						vertical_size = bs.GetUShort(14);
						aspect_ratio_information = bs.GetByte(4);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: VideoWindowDescriptor

		/// <summary>
		/// Decodes the video window descriptor, which has the same 14+14+4 bit layout as the
		/// background grid, holding offsets and a priority.
		/// </summary>
		internal class VideoWindowDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public VideoWindowDescriptor() : base(DescriptorTags.VideoWindow)
			{
			}

			#endregion

			#region Member variables

			internal		ushort	horizontal_offset			= 0;
			internal		ushort	vertical_offset				= 0;
			internal		byte	window_priority				= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				horizontal_offset = vertical_offset = 0;
				window_priority = 0;
			}

			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[2];
					MiscFunc.UShortToBytes(horizontal_offset, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UShortToBytes(vertical_offset, ar, 0);
					stream.Write(ar, 0, 2);
					stream.WriteByte(window_priority);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Six bytes must remain: version, two 2-byte offsets and one priority byte. A short
			/// read of either offset stops the read with false.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 6);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[2];
						ret = stream.Read(ar, 0, 2) == 2;
						if(ret)
						{
							horizontal_offset = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 2) == 2;
						}
						if(ret)
						{
							vertical_offset = MiscFunc.MakeUShort(ar, 0);
							window_priority = (byte)stream.ReadByte();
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						horizontal_offset = bs.GetUShort(14);
						vertical_offset = bs.GetUShort(14);
						window_priority = bs.GetByte(4);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: CADescriptor

		/// <summary>
		/// Decodes the CA descriptor: a 16-bit system id, 3 reserved bits, a 13-bit PID, and then
		/// length-4 bytes of private data.
		/// </summary>
		internal class CADescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public CADescriptor() : base(DescriptorTags.CA)
			{
			}

			#endregion

			#region Member variables

			internal		ushort	CA_system_ID				= 0;
			internal		ushort	CA_PID						= 0;
			internal		byte[]	private_data_byte			= null;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				CA_system_ID = CA_PID = 0;
				private_data_byte = null;
			}

			/// <summary>
			/// Always writes a 4-byte private data length, zero when there is no array, so the dump
			/// layout does not depend on whether private data exists.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UShortToBytes(CA_system_ID, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UShortToBytes(CA_PID, ar, 0);
					stream.Write(ar, 0, 2);
					int len = private_data_byte == null? 0 : private_data_byte.Length;
					MiscFunc.UIntToBytes((uint)len, ar, 0);
					stream.Write(ar, 0, 4);
					if(len > 0)
					{
						stream.Write(private_data_byte, 0, private_data_byte.Length);
					}
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// The private data length is checked against the bytes left before the array is
			/// allocated. A zero length leaves private_data_byte null.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 6);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						ret = stream.Read(ar, 0, 2) == 2;
						if(ret)
						{
							CA_system_ID = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 2) == 2;
						}
						if(ret)
						{
							CA_PID = MiscFunc.MakeUShort(ar, 0);
							ret = stream.Read(ar, 0, 4) == 4;
						}
						if(ret)
						{
							uint len = MiscFunc.MakeUInt(ar, 0);
							if(len > stream.Length - stream.Position)
								ret = false;
							else if(len > 0)
							{
								private_data_byte = new byte[len];
								ret = stream.Read(private_data_byte, 0, private_data_byte.Length) == private_data_byte.Length;
							}
							else private_data_byte = null;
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
			/// The fixed part is 16+3+13 = 32 bits. Example: a length of 10 leaves 6 bytes of
			/// private data.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						CA_system_ID = bs.GetUShort(16);
						bs.GetNextBits(3); //reserved
						CA_PID = bs.GetUShort(13);
						if(PacketLength > 4)
							private_data_byte = bs.GetBytes(PacketLength - 4);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: ISO639LanguageDescriptor

		/// <summary>
		/// Decodes the ISO 639 language descriptor, a loop of 4-byte entries, each made of a 24-bit
		/// language code and an audio type byte. The two arrays are filled in parallel, one slot
		/// per entry.
		/// </summary>
		internal class ISO639LanguageDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public ISO639LanguageDescriptor() : base(DescriptorTags.ISO639Language)
			{
			}

			#endregion

			#region Member variables

			internal		uint[]	ISO_639_language_code		= null;
			internal		byte[]	audio_type					= null;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				ISO_639_language_code = null;
				audio_type = null;
			}

			/// <summary>
			/// Writes two count-prefixed lists: the language codes as 4-byte values and the audio
			/// types as single bytes. A null array is written as a count of zero.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					int len = ISO_639_language_code == null? 0 : ISO_639_language_code.Length;
					MiscFunc.UIntToBytes((uint)len, ar, 0);
					stream.Write(ar, 0, 4);
					if(len > 0)
					{
						for(int i = 0; i < len; ++i)
						{
							MiscFunc.UIntToBytes(ISO_639_language_code[i], ar, 0);
							stream.Write(ar, 0, 4);
						}
					}
					len = audio_type == null? 0 : audio_type.Length;
					MiscFunc.UIntToBytes((uint)len, ar, 0);
					stream.Write(ar, 0, 4);
					if(len > 0)
						stream.Write(audio_type, 0, len);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// The first count is limited to a quarter of the bytes left, since each code takes
			/// four bytes. Example: with 10 bytes left, at most 2 codes are accepted. The audio
			/// type count is then checked against the bytes left before its array is allocated.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 6);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						uint len = 0;
						ret = stream.Read(ar, 0, 4) == 4;
						if(ret)
						{
							len = MiscFunc.MakeUInt(ar, 0);
							if(len > (stream.Length - stream.Position) / 4)
								ret = false;
							else if(len > 0)
							{
								ISO_639_language_code = new uint[len];
								for(int i = 0; i < len && ret; ++i)
								{
									ret = stream.Read(ar, 0, 4) == 4;
									ISO_639_language_code[i] = MiscFunc.MakeUInt(ar, 0);
								}
							}
							else ISO_639_language_code = null;
							if(ret)
								ret = stream.Read(ar, 0, 4) == 4;
						}
						if(ret)
						{
							len = MiscFunc.MakeUInt(ar, 0);
							if(len > stream.Length - stream.Position)
								ret = false;
							else if(len > 0)
							{
								audio_type = new byte[len];
								ret = stream.Read(audio_type, 0, audio_type.Length) == audio_type.Length;
							}
							else audio_type = null;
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						// Entry count is the length divided by 4, rounded down. Example: a length
						// of 8 gives two entries; a length of 6 gives one entry and leaves 2 bytes
						// unread.
						int len = descriptor_length >> 2;
						if(len > 0)
						{
							ISO_639_language_code = new uint[len];
							audio_type = new byte[len];
							for(int i = 0; i < len; ++i)
							{
								ISO_639_language_code[i] = bs.GetUInt(24);
								audio_type[i] = bs.GetByte();
							}
						}
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: SystemClockDescriptor

		/// <summary>
		/// Decodes the two-byte system clock descriptor: 1 flag bit, 1 fixed bit, a 6-bit accuracy
		/// integer, a 3-bit exponent and 5 reserved bits.
		/// </summary>
		internal class SystemClockDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public SystemClockDescriptor() : base(DescriptorTags.SystemClock)
			{
			}

			#endregion

			#region Member variables

			internal		bool	external_clock_reference_indicator		= false;
			internal		byte	clock_accuracy_integer		= 0;
			internal		byte	clock_accuracy_exponent		= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				external_clock_reference_indicator = false;
				clock_accuracy_integer = clock_accuracy_exponent = 0;
			}

			/// <summary>
			/// Writes three one-byte fields after the version byte, with the flag stored as 1 or 0.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(external_clock_reference_indicator? (byte)1:(byte)0);
					stream.WriteByte(clock_accuracy_integer);
					stream.WriteByte(clock_accuracy_exponent);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Four bytes must remain: the version byte and three fields.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 4);
					if(ret)
					{
						stream.ReadByte();		//class version
						external_clock_reference_indicator = stream.ReadByte() == 1;
						clock_accuracy_integer = (byte)stream.ReadByte();
						clock_accuracy_exponent = (byte)stream.ReadByte();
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						external_clock_reference_indicator = bs.GetNextBits(1) == 1ul;
						bs.GetNextBits(1); //one
						clock_accuracy_integer = bs.GetByte(6);
						clock_accuracy_exponent = bs.GetByte(3);
						bs.GetNextBits(5); //reserved
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: MultiplexBufferUtilizationDescriptor

		/// <summary>
		/// Decodes the multiplex buffer utilization descriptor: a validity flag and two 15-bit
		/// bounds.
		/// </summary>
		internal class MultiplexBufferUtilizationDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public MultiplexBufferUtilizationDescriptor() : base(DescriptorTags.MultiplexBufferUtilization)
			{
			}

			#endregion

			#region Member variables

			internal		bool	bound_valid_flag			= false;
			internal		ushort	LTW_offset_lower_bound		= 0;
			internal		ushort	LTW_offset_upper_bound		= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				bound_valid_flag = false;
				LTW_offset_lower_bound = LTW_offset_upper_bound = 0;
			}

			/// <summary>
			/// Writes the flag as one byte and each bound as two bytes after the version byte.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(bound_valid_flag? (byte)1:(byte)0);
					byte[] ar = new byte[2];
					MiscFunc.UShortToBytes(LTW_offset_lower_bound, ar, 0);
					stream.Write(ar, 0, 2);
					MiscFunc.UShortToBytes(LTW_offset_upper_bound, ar, 0);
					stream.Write(ar, 0, 2);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 4);
					if(ret)
					{
						stream.ReadByte();		//class version
						bound_valid_flag = stream.ReadByte() == 1;
						byte[] ar = new byte[2];
						stream.Read(ar, 0, 2);
						LTW_offset_lower_bound = MiscFunc.MakeUShort(ar, 0);
						stream.Read(ar, 0, 2);
						LTW_offset_upper_bound = MiscFunc.MakeUShort(ar, 0);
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						bound_valid_flag = bs.GetNextBits(1) == 1ul;
						// Bit widths 1+15+1+15 add up to 32, so the read ends at four bytes.
						LTW_offset_lower_bound = bs.GetUShort(15);
						bs.GetNextBits(1); //one
						LTW_offset_upper_bound = bs.GetUShort(15);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: CopyrightDescriptor

		internal class CopyrightDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public CopyrightDescriptor() : base(DescriptorTags.Copyright)
			{
			}

			#endregion

			#region Member variables

			internal		uint	copyright_identifier		= 0;
			internal		byte[]	additional_copyright_info	= null;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				copyright_identifier = 0;
				additional_copyright_info = null;
			}

			/// <summary>
			/// Always writes a 4-byte info length, zero when there is no array.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UIntToBytes(copyright_identifier, ar, 0);
					stream.Write(ar, 0, 4);
					int len = additional_copyright_info == null? 0 : additional_copyright_info.Length;
					MiscFunc.UIntToBytes((uint)len, ar, 0);
					stream.Write(ar, 0, 4);
					if(len > 0)
						stream.Write(additional_copyright_info, 0, len);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Nine bytes must remain: version, identifier and info length. The length is cast to
			/// int, so a stored value of 0x80000000 or above turns negative and is rejected by the
			/// len &lt; 0 test. A zero length leaves the array untouched.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 9);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						ret = stream.Read(ar, 0, 4) == 4;
						if(ret)
						{
							copyright_identifier = MiscFunc.MakeUInt(ar, 0);
							ret = stream.Read(ar, 0, 4) == 4;
						}
						if(ret)
						{
							int len = (int)MiscFunc.MakeUInt(ar, 0);
							if(len < 0 || len > stream.Length - stream.Position)
								ret = false;
							else if(len > 0)
							{
								additional_copyright_info = new byte[len];
								ret = stream.Read(additional_copyright_info, 0, len) == len;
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
			/// Example: a length of 4 reads only the identifier. A length of 12 also reads 8 info
			/// bytes.
			/// </summary>
			public override bool ReadFromStream(BitStream bs)
			{
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						copyright_identifier = bs.GetUInt(32);
						if(PacketLength > 4)
							additional_copyright_info = bs.GetBytes(PacketLength - 4);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: MaximumBitrateDescriptor

		/// <summary>
		/// Decodes the maximum bitrate descriptor: 2 reserved bits and a 22-bit value, so at most
		/// 4194303.
		/// </summary>
		internal class MaximumBitrateDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public MaximumBitrateDescriptor() : base(DescriptorTags.MaximumBitrate)
			{
			}

			#endregion

			#region Member variables

			internal		uint	maximum_bitrate				= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				maximum_bitrate = 0;
			}

			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UIntToBytes(maximum_bitrate, ar, 0);
					stream.Write(ar, 0, 4);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Five bytes must remain: the version byte and the 4-byte bitrate. A short read
			/// returns false and keeps the cleared value.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 5);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						ret = stream.Read(ar, 0, 4) == 4;
						if(ret)
							maximum_bitrate = MiscFunc.MakeUInt(ar, 0);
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						bs.GetNextBits(2); //reserved
						maximum_bitrate = bs.GetUInt(22);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: PrivateDataIndicatorDescriptor

		/// <summary>
		/// Decodes the private data indicator descriptor, a single 32-bit value.
		/// </summary>
		internal class PrivateDataIndicatorDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public PrivateDataIndicatorDescriptor() : base(DescriptorTags.PrivateDataIndicator)
			{
			}

			#endregion

			#region Member variables

			internal		uint	private_data_indicator		= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				private_data_indicator = 0;
			}

			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UIntToBytes(private_data_indicator, ar, 0);
					stream.Write(ar, 0, 4);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Five bytes must remain: the version byte and the 4-byte indicator.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 5);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						ret = stream.Read(ar, 0, 4) == 4;
						if(ret)
							private_data_indicator = MiscFunc.MakeUInt(ar, 0);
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
						private_data_indicator = bs.GetUInt(32);
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: SmoothingBufferDescriptor

		/// <summary>
		/// Decodes the smoothing buffer descriptor: two 22-bit values, each after 2 reserved bits,
		/// 48 bits in all.
		/// </summary>
		internal class SmoothingBufferDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public SmoothingBufferDescriptor() : base(DescriptorTags.SmoothingBuffer)
			{
			}

			#endregion

			#region Member variables

			internal		uint	sb_leak_rate				= 0;
			internal		uint	sb_size						= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				sb_leak_rate = sb_size = 0;
			}

			/// <summary>
			/// Writes each 22-bit value as a full 4-byte field, so the dump is nine bytes with its
			/// version byte.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					byte[] ar = new byte[4];
					MiscFunc.UIntToBytes(sb_leak_rate, ar, 0);
					stream.Write(ar, 0, 4);
					MiscFunc.UIntToBytes(sb_size, ar, 0);
					stream.Write(ar, 0, 4);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Nine bytes must remain. The second value is read only when the first read returned
			/// all four bytes.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 9);
					if(ret)
					{
						stream.ReadByte();		//class version
						byte[] ar = new byte[4];
						ret = stream.Read(ar, 0, 4) == 4;
						if(ret)
						{
							sb_leak_rate = MiscFunc.MakeUInt(ar, 0);
							ret = stream.Read(ar, 0, 4) == 4;
						}
						if(ret)
						{
							sb_size = MiscFunc.MakeUInt(ar, 0);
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						bs.GetNextBits(2); //reserved
						sb_leak_rate = bs.GetUInt(22);
						bs.GetNextBits(2); //reserved
						sb_size = bs.GetUInt(22);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: STDDescriptor

		/// <summary>
		/// Decodes the one-byte STD descriptor body: 7 reserved bits and the leak flag.
		/// </summary>
		internal class STDDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public STDDescriptor() : base(DescriptorTags.STD)
			{
			}

			#endregion

			#region Member variables

			internal		bool	leak_valid_flag				= false;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				leak_valid_flag = false;
			}

			/// <summary>
			/// Writes the version byte and the flag stored as 1 or 0.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(leak_valid_flag? (byte)1:(byte)0);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 9);
					if(ret)
					{
						stream.ReadByte();		//class version
						leak_valid_flag = stream.ReadByte() == 1;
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						bs.GetNextBits(7); //reserved
						leak_valid_flag = bs.GetByte(1) == 1;
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region NestedClass: IBPDescriptor

		/// <summary>
		/// Decodes the IBP descriptor: two flag bits and a 14-bit maximum GOP length, so at most
		/// 16383.
		/// </summary>
		internal class IBPDescriptor : MpegDescriptor
		{
			#region const

			private const byte ClassVersion = 1;
			
			#endregion

			#region Constructor

			public IBPDescriptor() : base(DescriptorTags.IBP)
			{
			}

			#endregion

			#region Member variables

			internal		bool	closed_gop_flag				= false;
			internal		bool	identical_gop_flag			= false;
			internal		ushort	max_gop_length				= 0;

			#endregion

			#region overriden functions

			protected override void Clear()
			{
				base.Clear();
				closed_gop_flag = identical_gop_flag = false;
				max_gop_length = 0;
			}

			/// <summary>
			/// Writes both flags as one byte each and the GOP length as two bytes, five bytes with
			/// the version byte.
			/// </summary>
			public override void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					base.Dump (stream);
					stream.WriteByte(ClassVersion);
					stream.WriteByte(closed_gop_flag? (byte)1:(byte)0);
					stream.WriteByte(identical_gop_flag? (byte)1:(byte)0);
					byte[] ar = new byte[2];
					MiscFunc.UShortToBytes(max_gop_length, ar, 0);
					stream.Write(ar, 0, 2);
				}
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				}
			}

			/// <summary>
			/// Five bytes must remain. A short read of the 2-byte length returns false and keeps
			/// the cleared value.
			/// </summary>
			public override bool ReadFromDump(Stream stream)
			{
				bool ret = false;
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					ret = base.ReadFromDump (stream);
					ret &= (stream.Length - stream.Position >= 5);
					if(ret)
					{
						stream.ReadByte();		//class version
						closed_gop_flag = stream.ReadByte() == 1;
						identical_gop_flag = stream.ReadByte() == 1;
						byte[] ar = new byte[2];
						ret = stream.Read(ar, 0, 2) == 2;
						if(ret)
						{
							max_gop_length = MiscFunc.MakeUShort(ar, 0);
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
				bool ret = base.ReadFromStream(bs);
				if(ret)
				{
					ret = bs.HasMoreBits(PacketLength << 3);
					if(ret)
					{
						closed_gop_flag = bs.GetNextBits(1) == 1ul;
						identical_gop_flag = bs.GetNextBits(1) == 1ul;
						max_gop_length = bs.GetUShort(14);
					}
				}
				if(!ret)
					Clear();
				return ret;
			}

			#endregion
		}

		#endregion

		#region Member variables

		internal	string lastError = String.Empty;
		/// <summary>
		/// Keyed by DescriptorTags, so a tag seen twice keeps only the later descriptor. Values are
		/// objects of the class that GetDescriptorInstance picked, or the base class for tags
		/// restored from a dump without a subclass.
		/// </summary>
		internal	Hashtable descriptors = new Hashtable();

		#endregion

		#region Constructor

		public MpegDescriptors()
		{
		}

		#endregion

		#region Load methods

		//public functions for loading/saving this object
		public virtual void Dump(Stream stream)
		{
			// Layout: version byte, 4-byte count, then for each descriptor its tag byte followed
			// by its own Dump, which repeats the tag inside its header. Entries come out in
			// Hashtable enumeration order, which is not sorted by tag.
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				//save current version number:
				stream.WriteByte(ClassVersion);
				//save number of descriptors
				byte[] ar = new byte[4];
				MiscFunc.UIntToBytes((uint)descriptors.Count, ar, 0);
				stream.Write(ar, 0, 4);
				//save descriptors
				foreach(MpegDescriptor descriptor in descriptors.Values)
				{
					stream.WriteByte((byte)descriptor.descriptor_tag);
					descriptor.Dump(stream);
				}
			}
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			}
		}
	
		/// <summary>
		/// Empties the table first, so a failed read leaves only the descriptors restored before
		/// the failure. The tag byte before each entry picks the class. Tags without a subclass are
		/// read into a plain MpegDescriptor so their header is still consumed. An entry whose own
		/// read fails is left out, but the loop keeps going up to the stored count.
		/// </summary>
		public virtual bool ReadFromDump(Stream stream)
		{
			bool ret = false;
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				descriptors.Clear();
				ret = stream.Length - stream.Position >= 5;
				if(ret)
				{
					stream.ReadByte(); //class version
					byte[] ar = new byte[4];
					ret = stream.Read(ar, 0, 4) == 4;
					if(ret)
					{
						uint length = MiscFunc.MakeUInt(ar, 0);
						for(int i = 0; i < length; ++i)
						{
							byte descriptor_tag = (byte)stream.ReadByte();
							MpegDescriptor descriptor = GetDescriptorInstance((DescriptorTags)descriptor_tag);
							if(descriptor == null)
								descriptor = new MpegDescriptor((DescriptorTags)descriptor_tag);
							if(descriptor.ReadFromDump(stream))
								descriptors[(DescriptorTags)descriptor_tag] = descriptor;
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
		/// Returns a new, empty object for each tag that has a decoding subclass, and null for
		/// every other tag, including the reserved and user-private values. Callers must handle the
		/// null.
		/// </summary>
		internal static MpegDescriptor GetDescriptorInstance(DescriptorTags descriptor_tag)
		{
			DescriptorTags tag = (DescriptorTags)descriptor_tag;
			switch(tag)
			{
				case DescriptorTags.VideoStream:
					return new VideoStreamDescriptor();
				case DescriptorTags.AudioStream:
					return new AudioStreamDescriptor();
				case DescriptorTags.Hierarchy:
					return new HierarchyDescriptor();
				case DescriptorTags.Registration:
					return new RegistrationDescriptor();
				case DescriptorTags.DataStreamAlignment:
					return new DataStreamAlignmentDescriptor();
				case DescriptorTags.TargetBackgroundGrid:
					return new TargetBackgroundGridDescriptor();
				case DescriptorTags.VideoWindow:
					return new VideoWindowDescriptor();
				case DescriptorTags.CA:
					return new CADescriptor();
				case DescriptorTags.ISO639Language:
					return new ISO639LanguageDescriptor();
				case DescriptorTags.SystemClock:
					return new SystemClockDescriptor();
				case DescriptorTags.MultiplexBufferUtilization:
					return new MultiplexBufferUtilizationDescriptor();
				case DescriptorTags.Copyright:
					return new CopyrightDescriptor();
				case DescriptorTags.MaximumBitrate:
					return new MaximumBitrateDescriptor();
				case DescriptorTags.PrivateDataIndicator:
					return new PrivateDataIndicatorDescriptor();
				case DescriptorTags.SmoothingBuffer:
					return new SmoothingBufferDescriptor();
				case DescriptorTags.STD:
					return new STDDescriptor();
				case DescriptorTags.IBP:
					return new IBPDescriptor();
				case DescriptorTags.AC_3:
					return new AC_3_Descriptor();
				case DescriptorTags.AC3AudioStream:
					return new AC3AudioStreamDescriptor();
				case DescriptorTags.Subtitle:
					return new SubtitlingDescriptor();
				default:
					return null;
			}
		}

		/// <summary>
		/// Reads tag, length and body entries until bs.Position reaches endPos or a read fails.
		/// Unknown tags are skipped by length through a throwaway MpegDescriptor. Known tags are
		/// decoded and stored, replacing any earlier entry with the same tag. Each ReadFromStream
		/// consumes only the bits its fields need, and the next tag is read from wherever that call
		/// stopped.
		/// </summary>
		public bool LoadFromStream(BitStream bs, long endPos)
		{
			bool ret = bs.HasMoreBits(8);
			// The first tag is read before the loop. Each pass then reads the next tag at its end,
			// but only when eight bits remain.
			byte descriptor_tag = bs.GetByte();
			while(ret && bs.Position < endPos)
			{
				MpegDescriptor descriptor = GetDescriptorInstance((DescriptorTags)descriptor_tag);
				if(descriptor == null)
					ret = new MpegDescriptor((DescriptorTags)descriptor_tag).Skip(bs);
				if(ret && descriptor != null)
				{
					ret = descriptor.ReadFromStream(bs);
					if(ret)
						descriptors[(DescriptorTags)descriptor_tag] = descriptor;
				}
				if(ret && bs.HasMoreBits(8))
					descriptor_tag = bs.GetByte();
			}

			// False means some length or body read failed. Entries decoded before that point stay
			// in the table.
			return ret;
		}

		#endregion
	}

	#endregion

}
