/*
 * Decodes fixed-layout binary attribute blocks for video, audio streams, subpicture streams, a
 * multichannel extension and a title table, and saves and restores them in a dump format. Each
 * class follows the same pattern. ReadFromStream copies raw bytes from the source stream, and on
 * short data it clears itself and returns false. The properties decode bit fields from those
 * stored bytes each time they are read. Dump writes a version byte and the raw bytes, and
 * collection classes also write counts and then each child's own dump; ReadFromDump reads them
 * back in that order. Calls to FilterConfig enter and leave methods bracket every dump and
 * restore.
 */
using System;
using System.IO;

using DiskCatalogue.Common;


/*
    Helper classes:
    The attributes contain binary data.
    Here the actual interpretation and management is done.
*/


namespace DiskCatalogue.Filters.VideoInfo
{
	// === VideoAttributes ===
	
	public class VideoAttributes
	{
		/// <summary>
		/// Written as the first byte by Dump; ReadFromDump reads and discards that byte without
		/// comparing it, so nothing here acts on its value.
		/// </summary>
		internal const byte ClassVersion = 1;
		

		/// <summary>
		/// The whole video attribute block is this one 16-bit value. Every property below extracts
		/// its bit field on demand, so no other field needs to change when this one does.
		/// </summary>
		private ushort attributes = 0;


		private void Clear()
		{
			this.attributes = 0;
		} // Clear


		internal bool ReadFromStream(Stream stream)
		{
			// Needs at least two bytes left from the current position; otherwise nothing is read
			// and the value stays zero.
			bool success = (stream.Position <= stream.Length-2);
			
			this.Clear();
			
			if (success)
			{
				byte[] buffer = new byte[2];
				success = (stream.Read(buffer, 0, 2) == 2);
				if (success)
				{
					// Raw stream bytes are combined with MakeUShortLo, while the dump path pairs
					// UShortToBytes with MakeUShort; keep each path's helpers matched when
					// changing either.
					this.attributes = MiscFunc.MakeUShortLo(buffer, 0);
				} // if
			} // if
			
			// The value is assigned only after a full two-byte read, so after any failure it is
			// zero.
			if (!success)
			{
				this.Clear();
			} // if
			
			return success;
		} // ReadFromStream


		public byte CodingModeRaw
		{
			// Bits 15-14 of the value.
			get { return (byte)((this.attributes >> 14) & 3); }
		} // CodingModeRaw


		public MpegVersion CodingMode
		{
			get 
			{ 
				// Only raw value 1 maps to MPEG2; 0, 2 and 3 all fall through to MPEG1.
				if (this.CodingModeRaw == 1)
				{
					return MpegVersion.MPEG2; 
				}
				else
				{
					return MpegVersion.MPEG1;
				} // if
			} // get
		} // CodingMode

        
		public byte SignalFormatRaw
		{
			// Bits 13-12 of the value.
			get { return (byte)((this.attributes >> 12) & 3); }
		} // SignalFormatRaw


		internal MpegVideo.SignalFormat SignalFormat
		{
			get 
			{ 
				// Only raw 1 means PAL; every other value, including 2 and 3, is treated as NTSC,
				// and this choice also drives Height.
				if (this.SignalFormatRaw == 1)
				{
					return MpegVideo.SignalFormat.PAL;
				}
				else
				{
					return MpegVideo.SignalFormat.NTSC;
				} // if
			} // get
		} // SignalFormat


		public byte AspectRatioRaw
		{
			// Bits 11-10 of the value.
			get { return (byte)((this.attributes >> 10) & 3); }
		} // AspectRatioRaw


		public string AspectRatio
		{
			get 
			{ 
				// Raw 3 gives 16:9 and raw 0 gives 4:3; raw 1 and 2 yield an empty string, so
				// callers must handle an empty result.
				if (this.AspectRatioRaw == 3)
				{
					return "16:9";
				}
				else if (this.AspectRatioRaw == 0)
				{
					return "4:3";
				}
				else
				{
					return string.Empty;
				} // if
			} // get
		} // AspectRatio


		public bool IsAutomaticPanScanEnabled
		{
			// Bit 9 of the value; bit 8 below is the letterbox flag.
			get { return (((this.attributes >> 9) & 1) == 1); }
		} // IsAutomaticPanScanEnabled


		public bool IsAutomaticLetterboxEnabled
		{
			get { return (((this.attributes >> 8) & 1) == 1); }
		} // IsAutomaticLetterboxEnabled


		public int Width
		{
			get 
			{ 
				// Bits 5-4 select the width: 0 gives 720, 1 gives 704, and both 2 and 3 give 352.
				switch ((this.attributes >> 4) & 3)
				{
					case 0:
						return 720;

					case 1:
						return 704;

					default:
						return 352;
				} // switch
			} // get
		} // Width


		public int Height
		{
			get 
			{ 
				// Reads the same bits 5-4 as Width, and only value 3 halves the height. On PAL,
				// value 2 yields 352x576 and value 3 yields 352x288; on NTSC these become 352x480
				// and 352x240.
				switch ((this.attributes >> 4) & 3)
				{
					case 0:
					case 1:
					case 2:
						return (this.SignalFormat == MpegVideo.SignalFormat.PAL) ? 576 : 480;
					default:
						return (this.SignalFormat == MpegVideo.SignalFormat.PAL) ? 288 : 240;
				} // switch
			} // get
		} // Height


		public bool IsLetterboxed
		{
			// Bit 2 of the value.
			get { return (((this.attributes >> 2) & 1) == 1); }
		} // IsLetterboxed


		public bool IsCamera
		{
			// Inverted test: a clear bit 0 means camera, a set bit 0 means not.
			get { return ((this.attributes & 1) == 0); }
		} // IsCamera


		internal void Dump(Stream stream)
		{
			// The leave call sits in finally, so it runs even when a write throws.
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				// Layout is one version byte followed by the two value bytes, which ReadFromDump
				// consumes in the same order.
				stream.WriteByte(ClassVersion);
				
				byte[] buffer = new byte[2];

				MiscFunc.UShortToBytes(this.attributes, buffer, 0);
				stream.Write(buffer, 0, 2);
			} // try
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			} // finally
		} // Dump
		
		
		internal bool ReadFromDump(Stream stream)
		{
			bool success = false;
			
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				// Cleared before any check, so a failed restore leaves the value zero.
				this.Clear();
			
				success = ((stream.Length - stream.Position) >= 2);
				if (success)
				{
					// The version byte is skipped, not validated.
					stream.ReadByte(); // ClassVersion
				
					byte[] buffer = new byte[2];
				
					success = (stream.Read(buffer, 0, 2) == 2);
					if (success)
					{
						// MakeUShort pairs with UShortToBytes in Dump, not with the MakeUShortLo
						// used for raw stream data.
						this.attributes = MiscFunc.MakeUShort(buffer, 0);
					} // if
				} // if
			} // try
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, success);
			} // finally
			
			return success;
		} // ReadFromDump
	} // VideoAttributes
	
	
	// === AudioAttributes ===


	public class AudioAttributes
	{
		/// <summary>
		/// Version byte for the collection's own dump; each entry also writes its own version byte.
		/// </summary>
		internal const byte ClassVersion = 1;


		/// <summary>
		/// One audio stream's attributes, held as eight raw bytes and decoded on demand.
		/// </summary>
		public class AudioAttribute
		{
			internal const byte ClassVersion = 1;
			

			/// <summary>
			/// Byte 0 holds coding mode, multichannel flag, language type and application mode.
			/// Byte 1 holds quantization or DRC, sample rate and channel count. Bytes 2-3 hold the
			/// language code, byte 5 the code extension and byte 7 the karaoke fields. No property
			/// here reads bytes 4 or 6.
			/// </summary>
			private byte[] attributes = new byte[8];
			
			
			internal bool ReadFromStream(Stream stream)
			{
				// Needs all eight bytes to remain; otherwise the array is zeroed and false is
				// returned.
				bool success = (stream.Position <= stream.Length-this.attributes.Length);
				
				if (success)
				{
					this.Clear();
	
					success = (stream.Read(this.attributes, 0, this.attributes.Length) == this.attributes.Length);
				} // if
				
				if (!success)
				{
					this.Clear();
				} // if
			
				return success;
			} // ReadFromStream
			
			
			private void Clear()
			{
				Array.Clear(this.attributes, 0, this.attributes.Length);
			} // Clear


			internal IfoFileInfo.AudioCodingMode CodingMode
			{
				// Top three bits of byte 0; shifting the byte right by five leaves only those
				// bits, so the value is 0-7 without a mask.
				get { return (IfoFileInfo.AudioCodingMode)(this.attributes[0] >> 5); }
			} // CodingMode
			
			
			internal bool HasMultichannelExtension
			{
				get { return (((this.attributes[0] >> 4) & 1) == 1); }
			} // HasMultichannelExtension
			
			
			internal bool IsLanguageTypeSpecified
			{
				// Bits 3-2 of byte 0; any non-zero value counts as specified and enables
				// LanguageCode.
				get { return (((this.attributes[0] >> 2) & 3) != 0); }
			} // IsLanguageTypeSpecified
			
			
			internal IfoFileInfo.AudioApplicationMode ApplicationMode
			{
				get { return (IfoFileInfo.AudioApplicationMode)(this.attributes[0] & 3); }
			} // ApplicationMode
			
			
			private byte SampleQuantizationOrDRC
			{
				// Top two bits of byte 1. The field is shared: LPCMSampleQuantization reads it for
				// LPCM, and IsDRCOn reads it for MPEG1 or MPEG2.
				get { return ((byte)(this.attributes[1] >> 6)); }
			} // SampleQuantizationOrDRC
			
			
			internal int LPCMSampleQuantization
			{
				get 
				{ 
					// Non-LPCM streams report 0. For LPCM, raw 0 gives 16, raw 1 gives 20, and raw
					// 2 or 3 both give 24 bits.
					if (this.CodingMode == IfoFileInfo.AudioCodingMode.LPCM)
					{
						switch (this.SampleQuantizationOrDRC)
						{
							case 0: 
							{
								return 16;
							} // case
				
							case 1:
							{
								return 20;
							} // case
						} // switch

						return 24;
					} // if

					return 0;
				} // get
			} // LPCMSampleQuantization
			
			
			internal bool IsDRCOn
			{
				get 
				{ 
					// True only when the coding mode is MPEG1 or MPEG2 and the shared field equals
					// 1; any other coding mode gives false whatever the bits hold.
					return (((this.CodingMode == IfoFileInfo.AudioCodingMode.MPEG1) || 
						(this.CodingMode == IfoFileInfo.AudioCodingMode.MPEG2)) && 
						(this.SampleQuantizationOrDRC == 1));
				} // get
			} // IsDRCOn
			
			
			internal byte SampleRateRaw
			{
				// Bits 5-4 of byte 1, returned raw and not mapped to a rate.
				get { return ((byte)((this.attributes[1] >> 4) & 3)); }
			} // SampleRateRaw
			
			
			internal byte NumberOfChannels
			{
				// The low three bits store the channel count minus one, so the result ranges from
				// 1 to 8; raw 5, for example, gives 6 channels.
				get { return ((byte)((this.attributes[1] & 7) + 1)); }
			} // NumberOfChannels
			
			
			internal string LanguageCode
			{
				get 
				{ 
					if (this.IsLanguageTypeSpecified)
					{
						// Bytes 2 and 3 become two characters, and TrimEnd with a one-element char
						// array strips trailing '\0'. A zero in byte 3 leaves a one-character
						// code, and two zeros give an empty string.
						return string.Format("{0}{1}", (char)this.attributes[2], (char)this.attributes[3]).TrimEnd(new char[1]);
					}
					else
					{
						return string.Empty;
					} // if
				} // get
			} // LanguageCode


			internal IfoFileInfo.AudioCodeExtension CodeExtension
			{
				// Byte 5 is cast directly, so a value outside the enum's named members still comes
				// back as that number.
				get { return (IfoFileInfo.AudioCodeExtension)this.attributes[5]; }
			} // CodeExtension
			
			
			internal IfoFileInfo.KaraokeChannelAssignments KaraokeChannelAssignments
			{
				// Bits 6-4 of byte 7.
				get { return (IfoFileInfo.KaraokeChannelAssignments)((this.attributes[7] >> 4) & 7); }
			} // KaraokeChannelAssignments


			internal byte KaraokeVersion
			{
				// Bits 3-2 of byte 7.
				get { return ((byte)((this.attributes[7] >> 2) & 3)); }
			} // KaraokeVersion


            internal bool KaraokeMCIntroPresent
			{
				// Bit 1 of byte 7.
				get { return (((this.attributes[7] >> 1) & 1) == 1); }
			} // KaraokeMCIntroPresent


            internal IfoFileInfo.KaraokeMode KaraokeMode
			{
				// Bit 0 of byte 7.
				get { return (IfoFileInfo.KaraokeMode)(this.attributes[7] & 1); }
			} // KaraokeMode
			
			
			internal bool IsDolbySurround
			{
				// This reads bit 3 of byte 7, which KaraokeVersion also covers. The meaning
				// depends on the application mode.
				get { return (((this.attributes[7] >> 3) & 1) == 1); }
			} // IsDolbySurround
			
			
			internal void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					// One version byte, then the eight raw bytes.
					stream.WriteByte(ClassVersion);
				
					stream.Write(this.attributes, 0, this.attributes.Length);
				} // try
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				} // finally
			} // Dump
			
			
			internal bool ReadFromDump(Stream stream)
			{
				bool success = false;
			
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();
		
					// Checks for nine bytes: the version byte plus the eight data bytes.
					success = ((stream.Length - stream.Position) >= (this.attributes.Length + 1));
					if (success)
					{
						stream.ReadByte(); // ClassVersion
				
						success = (stream.Read(this.attributes, 0, this.attributes.Length) == 
							this.attributes.Length);
					} // if
				} // try
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, success);
				} // finally
				
				return success;
			} // ReadFromDump
		} // AudioAttribute
		
		
		/// <summary>
		/// Keeps the count exactly as read, even when more than eight were announced, so it can
		/// differ from the number of entries held.
		/// </summary>
		private ushort streamCount = 0;
		/// <summary>
		/// AudioAttribute objects in stream order; the indexer casts them back.
		/// </summary>
		private System.Collections.ArrayList attributes = new System.Collections.ArrayList();
		

		private void Clear()
		{
			this.streamCount = 0;
			this.attributes.Clear();
		} // Clear


		internal bool ReadFromStream(Stream stream)
		{
			// Needs at least the two count bytes.
			bool success = (stream.Position <= (stream.Length-2));
			
			this.Clear();

			if (success)
			{
				byte[] buffer = new byte[2];
				success = (stream.Read(buffer, 0, 2) == 2);
				if (success)
				{
					this.streamCount = MiscFunc.MakeUShortLo(buffer, 0);
					// At most eight entries are read. A count of 10 reads 8 entries and
					// StreamCount still reports 10; a count of 0 reads none and succeeds.
					for (int i = 0; (i < Math.Min((int)this.streamCount, 8) && (success != false)); i++)
					{
						AudioAttribute attr = new AudioAttribute();
						// Entries follow the count directly in the stream, eight bytes each.
						success = attr.ReadFromStream(stream);
						if (success)
						{
							this.attributes.Add(attr);
						} // if
					} // for
				} // if
			} // if
			
			if (!success)
			{
				// Any failed entry discards the count and every entry already read.
				this.Clear();
			} // if
			
			return success;
		} // ReadFromStream


		public ushort StreamCount
		{
			get { return this.streamCount; }
		} // StreamCount


		public AudioAttribute this[int index]
		{
			get 
			{ 
				// An index outside the held entries returns null instead of throwing.
				return ((index >= 0) && (index < this.attributes.Count)) ? (AudioAttribute)this.attributes[index] : 
					null; 
			} // get
		} // this
		
		
		internal void Dump(Stream stream)
		{
			FilterConfig.MpegEnterDump(this, stream);			
			try
			{
				// Layout: version byte, two-byte stream count, four-byte entry count, then each
				// entry's own dump. Storing both counts lets ReadFromDump restore StreamCount and
				// the held entries separately.
				stream.WriteByte(ClassVersion);
				
				// One four-byte buffer serves both the two-byte and the four-byte field.
				byte[] buffer = new byte[4];
	
				MiscFunc.UShortToBytes(this.streamCount, buffer, 0);
				stream.Write(buffer, 0, 2);

				MiscFunc.UIntToBytes((uint)this.attributes.Count, buffer, 0);
				stream.Write(buffer, 0, 4);

				for (int i = 0; i < this.attributes.Count; i++)
				{
					this[i].Dump(stream);
				} // for
			} // try
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			} // finally
		} // Dump
		
		
		internal bool ReadFromDump(Stream stream)
		{
			bool success = false;

			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				this.Clear();
			
				// Seven bytes: the version byte, the ushort count and the uint entry count.
				success = ((stream.Length - stream.Position) >= (sizeof(ushort) + sizeof(uint) + 1));
				if (success)
				{
					stream.ReadByte(); // ClassVersion
				
					byte[] buffer = new byte[4];
				
					success = (stream.Read(buffer, 0, 2) == 2);
					if (success)
					{
						this.streamCount = MiscFunc.MakeUShort(buffer, 0);
					} // if

					if (success)
					{
						success = (stream.Read(buffer, 0, 4) == 4);
					} // if
	
					if (success)
					{
						// The dumped entry count drives the loop, not StreamCount, and the loop
						// stops at the first entry that fails. Clear runs only at the start, so
						// entries read before a failure stay in the list.
						for (uint i = MiscFunc.MakeUInt(buffer, 0), j = 0; ((j < i) && (success != false)); j++)
						{
							AudioAttribute attr = new AudioAttribute();
							success = attr.ReadFromDump(stream);
							if (success)
							{
								this.attributes.Add(attr);
							} // if
						} // for
					} // if
				} // if
			} // try
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, success);
			} // finally
			
			return success;
		} // ReadFromDump
	} // AudioAttributes


	// === SubpictureAttributes ===


	public class SubpictureAttributes
	{
		internal const byte ClassVersion = 1;


		/// <summary>
		/// One subpicture stream's attributes, held as six raw bytes.
		/// </summary>
		public class SubpictureAttribute
		{
			internal const byte ClassVersion = 1;


			/// <summary>
			/// Byte 0 holds coding mode and language type, bytes 2-3 the language code and byte 5
			/// the code extension; no property decodes the other bytes.
			/// </summary>
			private byte[] attributes = new byte[6];

			
			internal bool ReadFromStream(Stream stream)
			{
				bool success = (stream.Position <= (stream.Length-attributes.Length));
				
				if (success)
				{
					this.Clear();

					success = (stream.Read(this.attributes, 0, this.attributes.Length) == this.attributes.Length);
				} // if
				
				if (!success)
				{
					this.Clear();
				} // if
			
				return success;
			} // ReadFromStream
			
			
			private void Clear()
			{
				Array.Clear(this.attributes, 0, this.attributes.Length);
			} // Clear
			
			
			internal IfoFileInfo.SubpictureCodingMode CodingMode
			{
				// Bits 7-5 of byte 0, giving a value from 0 to 7.
				get { return (IfoFileInfo.SubpictureCodingMode)((this.attributes[0] >> 5) & 7); }
			} // CodingMode
			

			public bool IsLanguageTypeSpecified
			{
				// Unlike audio, the language type sits in the low two bits of byte 0.
				get { return (this.attributes[0] & 3) != 0; }
			} // IsLanguageTypeSpecified
			
			
			
			public string LanguageCode
			{
				get 
				{ 
					if (this.IsLanguageTypeSpecified)
					{
						// Same decoding as the audio code: two characters from bytes 2-3 with
						// trailing '\0' trimmed.
						return string.Format("{0}{1}", (char)this.attributes[2], (char)this.attributes[3]).TrimEnd(new char[1]);
					}
					else
					{
						return string.Empty;
					} // if
				} // get
			} // LanguageCode


			internal IfoFileInfo.SubpictureCodeExtension CodeExtension
			{
				get { return (IfoFileInfo.SubpictureCodeExtension)this.attributes[5]; }
			} // CodeExtension

			
			internal void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					stream.WriteByte(ClassVersion);
				
					stream.Write(this.attributes, 0, this.attributes.Length);
				} // try
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				} // finally
			} // Dump
			
			
			internal bool ReadFromDump(Stream stream)
			{
				bool success = false;
				
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();
			
					success = ((stream.Length - stream.Position) >= (this.attributes.Length + 1));
					if (success)
					{
						stream.ReadByte(); // ClassVersion
				
						success = (stream.Read(this.attributes, 0, this.attributes.Length) == 
							this.attributes.Length);
					} // if
				} // try
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, success);
				} // finally
				
				return success;
			} // ReadFromDump
		} // SubpictureAttribute


		/// <summary>
		/// Count as read, which may exceed the 32 entries actually held.
		/// </summary>
		private ushort streamCount = 0;
		private System.Collections.ArrayList attributes = new System.Collections.ArrayList();


		private void Clear()
		{
			this.streamCount = 0;
			this.attributes.Clear();
		} // Clear


		internal bool ReadFromStream(Stream stream)
		{
			bool success = (stream.Position <= (stream.Length-2));
			
			this.Clear();

			if (success)
			{
				byte[] buffer = new byte[2];
				success = (stream.Read(buffer, 0, 2) == 2);
				if (success)
				{
					this.streamCount = MiscFunc.MakeUShortLo(buffer, 0);
					// Up to 32 entries are read; a count of 40 reads 32 and StreamCount reports
					// 40.
					for (int i = 0; (i < Math.Min((int)this.streamCount, 32) && (success != false)); i++)
					{
						SubpictureAttribute attr = new SubpictureAttribute();
						success = attr.ReadFromStream(stream);
						if (success)
						{
							this.attributes.Add(attr);
						} // if
					} // for
				} // if
			} // if
			
			if (!success)
			{
				this.Clear();
			} // if
			
			return success;
		} // ReadFromStream


		public ushort StreamCount
		{
			get { return this.streamCount; }
		} // StreamCount


		public SubpictureAttribute this[int index]
		{
			get 
			{ 
				return ((index >= 0) && (index < this.attributes.Count)) ? 
					(SubpictureAttribute)this.attributes[index] : null; 
			} // get
		} // this
		
		
		internal void Dump(Stream stream)
		{
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				// Same layout as the audio collection: version, stream count, entry count, then
				// each entry's dump.
				stream.WriteByte(ClassVersion);
				
				byte[] buffer = new byte[4];
	
				MiscFunc.UShortToBytes(this.streamCount, buffer, 0);
				stream.Write(buffer, 0, 2);

				MiscFunc.UIntToBytes((uint)this.attributes.Count, buffer, 0);
				stream.Write(buffer, 0, 4);

				for (int i = 0; i < this.attributes.Count; i++)
				{
					this[i].Dump(stream);
				} // for
			} // try
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			} // finally
		} // Dump
		
		
		internal bool ReadFromDump(Stream stream)
		{
			bool success = false;

			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				this.Clear();
			
				success = ((stream.Length - stream.Position) >= (sizeof(ushort) + sizeof(uint) + 1));
				if (success)
				{
					stream.ReadByte(); // ClassVersion

					byte[] buffer = new byte[4];
				
					success = (stream.Read(buffer, 0, 2) == 2);
					if (success)
					{
						this.streamCount = MiscFunc.MakeUShort(buffer, 0);
					} // if
				
					if (success)
					{
						success = (stream.Read(buffer, 0, 4) == 4);
					} // if
	
					if (success)
					{
						// Loops over the dumped entry count and keeps entries read before a
						// failure, as in the audio collection.
						for (uint i = MiscFunc.MakeUInt(buffer, 0), j = 0; ((j < i) && (success != false)); j++)
						{
							SubpictureAttribute attr = new SubpictureAttribute();
							success = attr.ReadFromDump(stream);
							if (success)
							{
								this.attributes.Add(attr);
							} // if
						} // for
					} // if
				} // if
			} // try
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, success);
			} // finally
			
			return success;
		} // ReadFromDump
	} // SubpictureAttributes
	
	
	// === MultiChannelExtension ===
	
	
	public class MultiChannelExtension
	{
		internal const byte ClassVersion = 1;


		/// <summary>
		/// 17 raw bytes; properties decode only bytes 0-4, and the rest are kept only so Dump can
		/// write them.
		/// </summary>
		private byte[] attributes = new byte[17];


		private void Clear()
		{
			Array.Clear(this.attributes, 0, this.attributes.Length);
		} // Clear
		
		
		internal bool ReadFromStream(Stream stream)
		{
			// Needs all 17 bytes to remain.
			bool success = (stream.Position <= (stream.Length-this.attributes.Length));
			
			if (success)
			{
				this.Clear();

				success = (stream.Read(this.attributes, 0, this.attributes.Length) == this.attributes.Length);
			} // if
			
			if (!success)
			{
				this.Clear();
			} // if
			
			return success;
		} // ReadFromStream
		

		public bool ACH0GuideMelodyExists
		{
			// Bytes 0 and 1 each use only bit 0.
			get { return ((this.attributes[0x00] & 1) == 1); }
		} // ACH0GuideMelodyExists


		public bool ACH1GuideMelodyExists
		{
			get { return ((this.attributes[0x01] & 1) == 1); }
		} // ACH1GuideMelodyExists


		public bool ACH2GuideVocal1Exists
		{
			// In bytes 2-4, bit 3 is the vocal 1 flag and bit 2 the vocal 2 flag; bits 1 and 0
			// hold the per-channel melody or sound-effect flags that the property names for each
			// byte give.
			get { return (((this.attributes[0x02] >> 3) & 1) == 1); }
		} // ACH2GuideVocal1Exists


		public bool ACH3GuideVocal1Exists
		{
			get { return (((this.attributes[0x03] >> 3) & 1) == 1); }
		} // ACH3GuideVocal1Exists


		public bool ACH4GuideVocal1Exists
		{
			get { return (((this.attributes[0x04] >> 3) & 1) == 1); }
		} // ACH4GuideVocal1Exists


		public bool ACH2GuideVocal2Exists
		{
			get { return (((this.attributes[0x02] >> 2) & 1) == 1); }
		} // ACH2GuideVocal2Exists


		public bool ACH3GuideVocal2Exists
		{
			get { return (((this.attributes[0x03] >> 2) & 1) == 1); }
		} // ACH3GuideVocal2Exists


		public bool ACH4GuideVocal2Exists
		{
			get { return (((this.attributes[0x04] >> 2) & 1) == 1); }
		} // ACH4GuideVocal2Exists


		public bool ACH2GuideMelody1Exists
		{
			get { return (((this.attributes[0x02] >> 1) & 1) == 1); }
		} // ACH2GuideMelody1Exists


		public bool ACH3GuideMelodyAExists
		{
			get { return (((this.attributes[0x03] >> 1) & 1) == 1); }
		} // ACH3GuideMelodyAExists


		public bool ACH4GuideMelodyBExists
		{
			get { return (((this.attributes[0x04] >> 1) & 1) == 1); }
		} // ACH4GuideMelodyBExists


		public bool ACH2GuideMelody2Exists
		{
			get { return ((this.attributes[0x02] & 1) == 1); }
		} // ACH2GuideMelody2Exists


		public bool ACH3GuideSoundEffectAExists
		{
			get { return ((this.attributes[0x03] & 1) == 1); }
		} // ACH3GuideSoundEffectAExists


		public bool ACH4GuideSoundEffectBExists
		{
			get { return ((this.attributes[0x04] & 1) == 1); }
		} // ACH4GuideSoundEffectBExists
		
		
		internal void Dump(Stream stream)
		{
			FilterConfig.MpegEnterDump(this, stream);
			try
			{
				stream.WriteByte(ClassVersion);

				stream.Write(this.attributes, 0, this.attributes.Length);
			} // try
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			} // finally
		} // Dump
		
		
		internal bool ReadFromDump(Stream stream)
		{
			bool success = false;
			
			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
				this.Clear();

				// Checks for 18 bytes: the version byte plus the 17 data bytes.
				success = ((stream.Length - stream.Position) >= (this.attributes.Length + 1));
				if (success)
				{
					stream.ReadByte(); // ClassVersion
				
					success = (stream.Read(this.attributes, 0, this.attributes.Length) == this.attributes.Length);
				} // if
			} // try
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, success);
			} // finally
			
			return success;
		} // ReadFromDump
	} // MultiChannelExtension
	
	
	// === TableOfTitles ===
	
	
	public class TableOfTitles
	{
		internal const byte ClassVersion = 1;


		public class TitleEntry
		{
			internal const byte ClassVersion = 1;


			/// <summary>
			/// Byte 0 type, 1 angles, 2-3 chapters, 4-5 parental mask, 6 set number, 7 title
			/// number, 8-11 start sector.
			/// </summary>
			private byte[] body = new byte[12];


			private void Clear()
			{
				Array.Clear(this.body, 0, this.body.Length);
			} // Clear

			
			internal bool ReadFromStream(Stream stream)
			{
				bool success = (stream.Position <= (stream.Length-this.body.Length));
				
				if (success)
				{
					this.Clear();

					success = (stream.Read(this.body, 0, this.body.Length) == this.body.Length);
				} // if
				
				if (!success)
				{
					this.Clear();
				} // if
			
				return success;
			} // ReadFromStream

			
			public byte TitleType
			{
				get { return this.body[0]; }
			} // TitleType

			
			public byte NumberOfAngles
			{
				get { return this.body[1]; }
			} // NumberOfAngles


			public ushort NumberOfChapters
			{
				// Multi-byte fields use the same Lo helpers as the raw stream reads elsewhere in
				// this file.
				get { return MiscFunc.MakeUShortLo(body, 2); }
			} // NumberOfChapters


			public ushort ParentalManagementMask
			{
				get { return MiscFunc.MakeUShortLo(body, 4); }
			} // ParentalManagementMask
			
			
			public byte VideoTitleSetNumber
			{
				get { return this.body[6]; }
			} // VideoTitleSetNumber


			public byte TitleNumber
			{
				get { return this.body[7]; }
			} // TitleNumber
			

			public uint VTSStartSector
			{
				get { return MiscFunc.MakeUIntLo(this.body, 8); }
			} // VTSStartSector
			
			
			internal void Dump(Stream stream)
			{
				FilterConfig.MpegEnterDump(this, stream);
				try
				{
					stream.WriteByte(ClassVersion);

					stream.Write(this.body, 0, this.body.Length);
				} // try
				finally
				{
					FilterConfig.MpegLeaveDump(this, stream);
				} // finally
			} // Dump
			
			
			internal bool ReadFromDump(Stream stream)
			{
				bool success = false;
			
				FilterConfig.MpegEnterReadFromDump(this, stream);
				try
				{
					this.Clear();
				
					success = ((stream.Length - stream.Position) >= (this.body.Length + 1));
					if (success)
					{
						stream.ReadByte(); // ClassVersion
					
						success = (stream.Read(this.body, 0, this.body.Length) == this.body.Length);
					} // if
				} // try
				finally
				{
					FilterConfig.MpegLeaveReadFromDump(this, stream, success);
				} // finally
				
				return success;
			} // ReadFromDump
		} // TitleEntry
		
		
		/// <summary>
		/// The stream position where the header began; EndAddress counts from here, and it is
		/// dumped so the end can be recomputed after a restore.
		/// </summary>
		private long startPos = 0;
		
		/// <summary>
		/// Bytes 0-1 hold the title count and bytes 4-7 the end offset from startPos; no property
		/// here decodes bytes 2-3.
		/// </summary>
		private byte[] header = new byte[8];
		
		private System.Collections.ArrayList titlePlayMaps = new System.Collections.ArrayList();
		
		
		private void Clear()
		{
			this.startPos = 0;
			
			Array.Clear(this.header, 0, this.header.Length);
			
			this.titlePlayMaps.Clear();
		} // Clear
		
		
		internal bool ReadFromStream(Stream stream)
		{
			bool success = (stream.Position <= (stream.Length-this.header.Length));
			if (success)
			{
				this.Clear();

				// Recorded before the header is read because the end offset counts from the start
				// of the table, not from the end of the header.
				this.startPos = stream.Position;
				
				success = (stream.Read(this.header, 0, this.header.Length) == this.header.Length);
				if (success)
				{
					// Two limits are checked before each entry: the declared title count and the
					// end address. For a table at 2048 with end offset 100, the end is 2148.
					// Entries start at 2056, 2068 and so on, and the last start that passes is
					// 2140, so at most 8 entries are read even if NumberOfTitles is larger. The
					// entry at 2140 is still read whole, ending at 2152.
					for (int i = 0; ((i < this.NumberOfTitles) && (stream.Position < this.EndAddress) && 
						(success != false)); i++)
					{
						TitleEntry entry = new TitleEntry();
						success = entry.ReadFromStream(stream);
						if (success)
						{
							this.titlePlayMaps.Add(entry);
						} // if
					} // for
				} // if
			} // if
			
			if (!success)
			{
				this.Clear();
			} // if
			
			return success;
		} // ReadFromStream
		

		public ushort NumberOfTitles
		{
			get { return MiscFunc.MakeUShortLo(this.header, 0); }
		} // NumberOfTitles


		private long EndAddress
		{
			// Adds the uint offset to the recorded start to give an absolute stream position.
			get { return this.startPos + MiscFunc.MakeUIntLo(this.header, 4); }
		} // EndAddress

		
		public TitleEntry this[int index]
		{
			get 
			{ 
				return ((index >= 0) && (index < this.titlePlayMaps.Count)) ? 
					(TitleEntry)this.titlePlayMaps[index] : null; 
			} // get
		} // this
		
		
		internal void Dump(Stream stream)
		{
		    FilterConfig.MpegEnterDump(this, stream);
		    try
		    {
				stream.WriteByte(ClassVersion);

				byte[] buffer = new byte[8];

				// Layout: version, eight-byte startPos, eight-byte header, four-byte entry count,
				// then each entry's dump. Restoring both startPos and header lets EndAddress and
				// NumberOfTitles work again after ReadFromDump.
				MiscFunc.ULongToBytes((ulong)this.startPos, buffer, 0);
				stream.Write(buffer, 0, 8);
				
				stream.Write(this.header, 0, this.header.Length);
				
				MiscFunc.UIntToBytes((uint)this.titlePlayMaps.Count, buffer, 0);
				stream.Write(buffer, 0, 4);

				for (int i = 0; i < this.titlePlayMaps.Count; i++)
				{
					this[i].Dump(stream);
				} // for
			} // try
			finally
			{
				FilterConfig.MpegLeaveDump(this, stream);
			} // finally
		} // Dump
		
		
		internal bool ReadFromDump(Stream stream)
		{
			bool success = false;

			FilterConfig.MpegEnterReadFromDump(this, stream);
			try
			{
			    this.Clear();
			
				success = ((stream.Length - stream.Position) >= 18);
				if (success)
				{
					stream.ReadByte(); // ClassVersion

					byte[] buffer = new byte[8];
				
					success = (stream.Read(buffer, 0, 8) == 8);
					if (success)
					{
						this.startPos = (long)MiscFunc.MakeULong(buffer, 0);
					} // if

					if (success)
					{
						success = (stream.Read(this.header, 0, this.header.Length) == this.header.Length);
					} // if
					
					if (success)
					{
						success = (stream.Read(buffer, 0, 4) == 4);
					} // if

					if (success)
					{
						// The dumped entry count drives the loop; NumberOfTitles and EndAddress
						// play no part here.
						for (uint i = MiscFunc.MakeUInt(buffer, 0), j = 0; ((j < i) && (success != false)); j++)
						{
							TitleEntry entry = new TitleEntry();
							success = entry.ReadFromDump(stream);
							if (success)
							{
								this.titlePlayMaps.Add(entry);
							} // if	
						} // for
					} // if
				} // if
			} // try
			finally
			{
				FilterConfig.MpegLeaveReadFromDump(this, stream, success);
			} // finally
			
			return success;
		} // ReadFromDump
	} // TableOfTitles
} // DiskCatalogue.Filters.VideoInfo
