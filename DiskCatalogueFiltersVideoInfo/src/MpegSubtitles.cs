/*
 * Parses one DVB subtitle payload from a BitStream, segment by segment.
 * MpegSubtitles.ReadFromStream reads a stream id and then loops while each segment is introduced
 * by a 0x0F byte. In each pass it reads a type byte and hands the stream to a nested segment
 * class. That class's ReadFromStream first reads the shared page id and length header through the
 * base class, then reads its own fields up to the smaller of the packet end and the segment's
 * declared end. Types with no dedicated class are passed over with Skip. A closing 0xFF byte marks
 * success; any other ending records an error message and calls Clear.
 */
using System.Text;

namespace DiskCatalogue.Filters.VideoInfo
{
	class MpegSubtitles
	{
		/// <summary>
		/// Set by ReadFromStream when a read fails, from the failing segment's LastError or a
		/// generic message when that is empty. Later reads do not reset it.
		/// </summary>
		string lastError = string.Empty;
		/// <summary>
		/// Called by ReadFromStream on failure so a partly read stream id is not left behind.
		/// </summary>
		protected void Clear()
		{
			subtitle_stream_id = 0;
			segments.Clear();
		}
		internal byte subtitle_stream_id = 0;
		internal System.Collections.ArrayList segments = new System.Collections.ArrayList();
		internal MpegSubtitles() {}
		/// <summary>
		/// Base for the segment readers: it holds the common header (type, page id, payload
		/// length). It is also created directly for segment types that are not decoded, which only
		/// Skip their payload.
		/// </summary>
		internal class DVB_Subtitling_segment
		{
			protected string lastError = string.Empty;
			virtual protected void Clear()
			{
				page_id = 0;
				segment_length = 0;
			}
			internal DVBSegmentType segment_type = DVBSegmentType.Reserved1Start;
			internal ushort       page_id = 0;
			internal ushort       segment_length = 0;
			/// <summary>
			/// Reads the header, then jumps over the payload if Position plus segment_length still
			/// fits within bs.Length, otherwise jumps to packetEndPos. Both paths return true.
			/// Example: Position 50 after the header, segment_length 20, Length 60 gives 70 &gt;
			/// 60, so Position becomes packetEndPos.
			/// </summary>
			virtual public bool Skip(BitStream bs, long packetEndPos)
			{
				bool ret = ReadFromStream(bs, packetEndPos);
				if(ret)
					ret = bs.Position + segment_length <= bs.Length;
				if(ret)
					bs.Position += segment_length;
				else
				{
					bs.Position = packetEndPos;
					ret = true;
				}
				return ret;
			}
			/// <summary>
			/// The caller has already consumed the type byte, so this reads only the two 16-bit
			/// header fields. Derived readers call it first and then parse their payload from the
			/// resulting position.
			/// </summary>
			virtual public bool ReadFromStream(BitStream bs, long packetEndPos)
			{
				page_id        = bs.GetUShort(16);
				segment_length = bs.GetUShort(16);
				return true;
			}
			internal DVB_Subtitling_segment(DVBSegmentType segment_type)
			{
				this.segment_type = segment_type;
			}
			public string LastError
			{
				get
				{
					return lastError;
				}
			}
		}
		internal class PageCompositionSegment : DVB_Subtitling_segment
		{
			internal enum RegionLevelOfCompatibility : byte
			{
				two_bit_entry_CLUT_required    = 1,
				four_bit_entry_CLUT_required   = 2,
				eight_bit_entry_CLUT_required  = 3
			};
			internal struct RegionData
			{
				internal byte		region_id;
				internal byte		region_level_of_compatibility;
				internal ushort		region_horizontal_address;
				internal ushort		region_vertical_address;
			}
			protected override void Clear()
			{
				base.Clear();
				page_time_out = page_version_number = 0;
				page_erase_flag = lower_level_change_flag = false;
				regions.Clear();
			}
			internal byte		page_time_out = 0;
			internal byte		page_version_number = 0;
			internal bool		page_erase_flag = false;
			internal bool		lower_level_change_flag = false;
			internal System.Collections.ArrayList	regions = new System.Collections.ArrayList();
			internal PageCompositionSegment()
				:
			base(DVBSegmentType.PageComposition)
			{}
			public override bool ReadFromStream(BitStream bs, long packetEndPos)
			{
				base.ReadFromStream(bs, packetEndPos);
				// After the header, Position plus segment_length is where this segment ends, and
				// the minimum also keeps the loop inside the packet. Example: Position 100,
				// segment_length 14, packetEndPos 300 gives an end of 114.
				packetEndPos = System.Math.Min(packetEndPos, bs.Position + segment_length);
				// The fixed part is an 8-bit time-out plus 4+1+1+2 bits, two bytes in all, so a
				// segment_length of 14 leaves room for two 6-byte region entries.
				page_time_out = bs.GetByte();
				page_version_number      = bs.GetByte(4);
				page_erase_flag          = bs.GetNextBits(1) == 1;
				lower_level_change_flag  = bs.GetNextBits(1) == 1;
				bs.SkipBits(2);
				while(bs.Position < packetEndPos)
				{
					// Needs no new because every field is assigned below before the struct is
					// boxed into regions.
					RegionData data;
					data.region_id                       = bs.GetByte();
					// Kept as the raw 3-bit code; RegionLevelOfCompatibility names the codes 1 to
					// 3.
					data.region_level_of_compatibility   = bs.GetByte(3);
					bs.SkipBits(5);
					data.region_horizontal_address       = bs.GetUShort(16);
					data.region_vertical_address         = bs.GetUShort(16);
					regions.Add(data);
				}
				return true;
			}
		}
		internal class RegionCompositionSegment : DVB_Subtitling_segment
		{
			internal enum ObjectType : byte
			{
				Bitmap              = 0x00,
				Character           = 0x01,
				StringOfCharacters  = 0x02,
				Reserved            = 0x03
			}
			internal enum ObjectProviderFlag : byte
			{
				DVBSubtitlingStream = 0x00,
				IRD_ROM             = 0x01,
				Reserved            = 0x02,
				Reserved1           = 0x03
			}
			internal struct RegionData
			{
				internal ushort                    object_id;
				internal ObjectType                object_type;
				internal ObjectProviderFlag        object_provider_flag;
				internal ushort                    object_horizontal_position;
				internal ushort                    object_vertical_position;
				internal byte                      foreground_pixel_code;
				internal byte                      background_pixel_code;
			}
			protected override void Clear()
			{
				base.Clear();
				region_id = region_version_number = 0;
				region_erase_flag = lower_level_change_flag = false;
				region_width = region_height = 0;
				CLUT_id = region_8_bit_pixel_code = region_4_bit_pixel_code = region_2_bit_pixel_code = 0;
				regions.Clear();
			}

			internal byte		region_id = 0;
			internal byte		region_version_number = 0;
			internal bool		region_erase_flag = false;
			internal bool		lower_level_change_flag = false;
			internal ushort		region_width = 0;
			internal ushort		region_height = 0;
			internal byte		CLUT_id = 0;
			internal byte		region_8_bit_pixel_code = 0;
			internal byte		region_4_bit_pixel_code = 0;
			internal byte		region_2_bit_pixel_code = 0;
			internal System.Collections.ArrayList	regions = new System.Collections.ArrayList();

			internal RegionCompositionSegment()
				:
			base(DVBSegmentType.RegionComposition)
			{}
			public override bool ReadFromStream(BitStream bs, long packetEndPos)
			{
				base.ReadFromStream(bs, packetEndPos);
				// Limits the object loop to the end of this segment's payload, as in the page
				// composition reader.
				packetEndPos = System.Math.Min(packetEndPos, bs.Position + segment_length);
				// The fixed part before the object list takes 8+8+16+16+8+8+16 bits, ten bytes.
				region_id           = bs.GetByte();
				region_version_number   = bs.GetByte(4);
				region_erase_flag       = bs.GetNextBits(1) == 1;
				lower_level_change_flag = bs.GetNextBits(1) == 1;
				bs.SkipBits(2);
				region_width            = bs.GetUShort(16);
				region_height           = bs.GetUShort(16);
				CLUT_id                 = bs.GetByte();
				region_8_bit_pixel_code = bs.GetByte();
				region_4_bit_pixel_code = bs.GetByte(4);
				region_2_bit_pixel_code = bs.GetByte(2);
				// The 4-bit and 2-bit pixel codes plus these 10 reserved bits fill one 16-bit
				// field.
				bs.SkipBits(10);
				while(bs.Position < packetEndPos)
				{
					// Created with new because the pixel codes are assigned only for character
					// objects; for Bitmap objects they stay 0. Each entry takes 6 bytes, or 8 for
					// the two character types.
					RegionData data = new RegionData();
					data.object_id                   = bs.GetUShort(16);
					data.object_type                 = (ObjectType)bs.GetByte(2);
					data.object_provider_flag        = (ObjectProviderFlag)bs.GetByte(2);
					// Horizontal position, 4 reserved bits and vertical position together take 28
					// bits, completing the 48-bit base entry.
					data.object_horizontal_position  = bs.GetUShort(12);
					bs.SkipBits(4);
					data.object_vertical_position    = bs.GetUShort(12);
					if(data.object_type == ObjectType.Character || data.object_type == ObjectType.StringOfCharacters)
					{
						data.foreground_pixel_code  = bs.GetByte();
						data.background_pixel_code  = bs.GetByte();
					}
					regions.Add(data);
				}
				return true;
			}
		}
		internal class CLUTDefinitionSegment : DVB_Subtitling_segment
		{
			internal struct CLUTEntryData
			{
				internal byte     CLUT_entry_id;
				internal bool     two_bit_entry_CLUT_flag;
				internal bool     four_bit_entry_CLUT_flag;
				internal bool     eight_bit_entry_CLUT_flag;
				internal bool     full_range_flag;
				internal byte     Y_value;
				internal byte     Cr_value;
				internal byte     Cb_value;
				internal byte     T_value;
			}
			protected override void Clear()
			{
				base.Clear();
				CLUT_id = CLUT_version_number = 0;
				entries.Clear();
			}

			internal byte			CLUT_id = 0;
			internal byte			CLUT_version_number = 0;
			internal  System.Collections.ArrayList	entries = new System.Collections.ArrayList();

			internal CLUTDefinitionSegment()
				:
			base(DVBSegmentType.CLUT_Definition)
			{}
			public override bool ReadFromStream(BitStream bs, long packetEndPos)
			{
				base.ReadFromStream(bs, packetEndPos);
				// Bounds the entry loop by this segment's end, as in the other readers.
				packetEndPos = System.Math.Min(packetEndPos, bs.Position + segment_length);
				CLUT_id        = bs.GetByte();
				CLUT_version_number = bs.GetByte(4);
				bs.SkipBits(4);
				// Each entry is 4 bytes, or 6 when full_range_flag is set. A 14-byte segment after
				// its 2 fixed bytes could hold, for example, two 6-byte entries or three 4-byte
				// ones.
				while(bs.Position < packetEndPos)
				{
					// Needs no new because both branches below assign every field.
					CLUTEntryData data;
					data.CLUT_entry_id                    = bs.GetByte();
					data.two_bit_entry_CLUT_flag          = bs.GetNextBits(1) == 1;
					data.four_bit_entry_CLUT_flag         = bs.GetNextBits(1) == 1;
					data.eight_bit_entry_CLUT_flag        = bs.GetNextBits(1) == 1;
					bs.SkipBits(4);
					data.full_range_flag                  = bs.GetNextBits(1) == 1;
					if(data.full_range_flag)
					{
						data.Y_value                      = bs.GetByte();
						data.Cr_value                     = bs.GetByte();
						data.Cb_value                     = bs.GetByte();
						data.T_value                      = bs.GetByte();
					}
					else
					{
						// Reduced-range values are stored as read (6, 4, 4 and 2 bits) and are not
						// scaled to 8 bits.
						data.Y_value                      = bs.GetByte(6);
						data.Cr_value                     = bs.GetByte(4);
						data.Cb_value                     = bs.GetByte(4);
						data.T_value                      = bs.GetByte(2);
					}
					entries.Add(data);
				}
				return true;
			}
		}
		internal class ObjectDataSegment : DVB_Subtitling_segment
		{
			internal enum ObjectCodingMethod : byte
			{
				Pixels              = 0x00,
				StringOfCharacters  = 0x01,
				Reserved            = 0x02,
				Reserved1           = 0x03
			}
			internal enum PixelSubBlockDataType : byte
			{
				two_bit_pixel_code_string        = 0x10,
				four_bit_pixel_code_string       = 0x11,
				eight_bit_pixel_code_string      = 0x12,
				two_to_4_bit_map_table_data      = 0x20,
				two_to_8_bit_map_table_data      = 0x21,
				four_to_8_bit_map_table_data     = 0x22,
				End_of_object_line_code          = 0xF0
			}

			protected override void Clear()
			{
				base.Clear();
				object_id = 0;
				object_version_number = 0;
				object_coding_method  = ObjectCodingMethod.Pixels;
				top_field_data_block_length = bottom_field_data_block_length = 0;
				pixelSubBlocks = null;
				number_of_codes = 0;
				character_codes = null;
			}
			internal ushort object_id = 0;
			internal byte object_version_number = 0;
			internal ObjectCodingMethod object_coding_method = ObjectCodingMethod.Pixels;
			internal ushort top_field_data_block_length = 0;
			internal ushort bottom_field_data_block_length = 0;
			internal System.Collections.ArrayList pixelSubBlocks = null;
			internal byte number_of_codes = 0;
			internal byte[] character_codes = null;

			internal ObjectDataSegment()
				:
			base(DVBSegmentType.ObjectData)
			{}
			public override bool ReadFromStream(BitStream bs, long packetEndPos)
			{
				base.ReadFromStream(bs, packetEndPos);
				// Clamped end of this segment, used by the branches below that skip the rest of
				// the payload.
				packetEndPos = System.Math.Min(packetEndPos, bs.Position + segment_length);
				object_id             = bs.GetUShort(16);
				object_version_number = bs.GetByte(4);
				object_coding_method  = (ObjectCodingMethod)bs.GetByte(2);
				bs.SkipBits(2);
				switch(object_coding_method)
				{
				// Only the two field block lengths are read. The pixel data itself is not decoded:
				// the stream jumps to the segment end and pixelSubBlocks stays null.
				case ObjectCodingMethod.Pixels:
					top_field_data_block_length    = bs.GetUShort(16);
					bottom_field_data_block_length = bs.GetUShort(16);
					bs.Position = packetEndPos;
					break;
				case ObjectCodingMethod.StringOfCharacters:
					// Each code is two bytes, so 3 codes read 6 bytes. With 0 codes,
					// character_codes stays null and Text returns an empty string.
					number_of_codes = bs.GetByte();
					if(number_of_codes > 0)
						character_codes = bs.GetBytes(number_of_codes * 2);
					break;
				// Reserved coding methods have no known layout, so the rest of the segment is
				// skipped.
				default:
					bs.Position = packetEndPos;
					break;
				}
				return true;
			}
			public string Text
			{
				get
				{
					if(character_codes != null)
						return Encoding.Unicode.GetString(character_codes);
					return string.Empty;
				}
			}
		}
		/// <summary>
		/// Only 0x10 to 0x13 have dedicated readers. Any other type byte, including Stuffing and
		/// the range bounds, reaches the default branch of ReadFromStream and is skipped. Start/End
		/// members mark ranges; values inside a range have no member of their own.
		/// </summary>
		public enum DVBSegmentType : byte
		{
			Reserved1Start               = 0x00,
			Reserved1End                 = 0x0F,
			PageComposition              = 0x10,
			RegionComposition            = 0x11,
			CLUT_Definition              = 0x12,
			ObjectData                   = 0x13,
			Reserved2Start               = 0x04,
			Reserved2End                 = 0x3F,
			GraphicalManipulationsStart  = 0x40,
			GraphicalManipulationsEnd    = 0x7F,
			PrivateDataStart             = 0x80,
			PrivateDataEnd               = 0xEF,
			Reserved3Start               = 0xF0,
			Reserved3End                 = 0xFD,
			Stuffing                     = 0xFE,
			Reserved4                    = 0xFF
		}

		public string LastError
		{
			get
			{
				return lastError;
			}
		}
		public bool ReadFromStream(BitStream bs, long packetEndPos)
		{
			// A packet end beyond the stream length fails at once, with nothing read.
			bool ret = packetEndPos <= bs.Length;
			if(ret)
			{
				subtitle_stream_id = bs.GetByte();
				// This byte must be 0x0F for any segment to be read; otherwise the loop is never
				// entered and the end-marker test decides the result.
				byte bt = bs.GetByte();
				while(bt == 0x0F && bs.Position < packetEndPos)
				{
					DVB_Subtitling_segment segment = null;
					DVBSegmentType type = (DVBSegmentType)bs.GetByte();
					switch(type)
					{
					case DVBSegmentType.PageComposition:
						segment = new PageCompositionSegment();
						ret = segment.ReadFromStream(bs, packetEndPos);
						break;
					case DVBSegmentType.RegionComposition:
						segment = new RegionCompositionSegment();
						ret = segment.ReadFromStream(bs, packetEndPos);
						break;
					case DVBSegmentType.CLUT_Definition:
						segment = new CLUTDefinitionSegment();
						ret = segment.ReadFromStream(bs, packetEndPos);
						break;
					case DVBSegmentType.ObjectData:
						segment = new ObjectDataSegment();
						ret = segment.ReadFromStream(bs, packetEndPos);
						break;
					default:
						// Unknown types still carry the common header, so the base class can read
						// the length and step over the payload.
						segment = new DVB_Subtitling_segment(type);
						ret = segment.Skip(bs, packetEndPos);
						break;
					}

					// Copies the segment's message so the generic message below is not used.
					if(!ret && segment != null)
						lastError = segment.LastError;
					// The next byte is either 0x0F for another segment or the end marker. If the
					// last segment ended exactly at packetEndPos, no byte is read and bt keeps
					// 0x0F, so the loop stops and the test below returns false.
					if(bs.Position < packetEndPos)
						bt = bs.GetByte();
				}
				// The result depends only on the 0xFF marker, replacing the loop's value. On
				// success, the jump to packetEndPos discards any bytes after the marker.
				ret = bt == 0xFF;
				if(ret)
					bs.Position = packetEndPos;
			}
			if(!ret)
			{
				if(lastError.Length == 0)
					lastError = "Error reading MPEG subtitles.";
				// Resets the stream id and segment list after any failure, including one found
				// before reading began.
				Clear();
			}
			return ret;
		}
	}
}
