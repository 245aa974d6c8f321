/* Structures and classes for stream format
 */

using System;
using System.IO;
using System.Text;
using System.Collections;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
/* The following definition is passed with 'strf' as stream format.
 * For video, this contains BITMAPINFO structure, for audio, this is WAVEFORMATEX, midi and text streams contains no data
 */
	#region ODML & other data
	/*
	 * BITMAPINFOHEADER structure.
	 */
	public class BITMAPINFOHEADER
	{
		public const uint BITMAPINFOHEADER_SIZE = 40;	// Original from the AVI specification

		internal uint	biSize;	
		internal int	biWidth;
		internal int	biHeight;
		internal ushort	biPlanes;			// Original from the AVI specification
		internal ushort	biBitCount;
		internal uint	biCompression;
		internal uint	biSizeImage;
		internal int	biXPelsPerMeter;
		internal int	biYPelsPerMeter;
		internal uint	biClrUsed;
		internal uint	biClrImportant;
	
		#region Ctor
		public BITMAPINFOHEADER() {}
		#endregion Ctor
		#region Methods
		public void Clear()
		{
			biSize = biCompression = biSizeImage = biClrUsed = biClrImportant = 0;
			biWidth = biHeight = biXPelsPerMeter = biYPelsPerMeter = 0;
			biPlanes = biBitCount = 0;
		}

		/// <summary>
		/// Fields are filled at their fixed offsets 0..36. b must hold at least the 40-byte header.
		/// </summary>
		public void FromByteArray(byte[] b)
		{
			this.Clear();
			biSize = MiscFunc.MakeUInt(b, 0);
			biWidth = (int)MiscFunc.MakeUInt(b, 4);
			biHeight = (int)MiscFunc.MakeUInt(b, 8);
			biPlanes = MiscFunc.MakeUShort(b, 12);
			biBitCount = MiscFunc.MakeUShort(b, 14);
			biCompression = MiscFunc.MakeUInt(b, 16);
			biSizeImage = MiscFunc.MakeUInt(b, 20);
			biXPelsPerMeter = (int)MiscFunc.MakeUInt(b, 24);
			biYPelsPerMeter = (int)MiscFunc.MakeUInt(b, 28);
			biClrUsed = MiscFunc.MakeUInt(b, 32);
			biClrImportant = MiscFunc.MakeUInt(b, 36);
		}

		public byte[] ToByteArray 
		{
			get
			{
				// Always writes exactly the 40-byte header. Palette entries in rgbQuads are not
				// included.
				byte[]	b = new byte[BITMAPINFOHEADER_SIZE];
				MiscFunc.UIntToBytes(biSize, b, 0);
				MiscFunc.UIntToBytes((uint)biWidth, b, 4);
				MiscFunc.UIntToBytes((uint)biHeight, b, 8);
				MiscFunc.UShortToBytes(biPlanes, b, 12);
				MiscFunc.UShortToBytes(biBitCount, b, 14);
				MiscFunc.UIntToBytes(biCompression, b, 16);
				MiscFunc.UIntToBytes(biSizeImage, b, 20);
				MiscFunc.UIntToBytes((uint)biXPelsPerMeter, b, 24);
				MiscFunc.UIntToBytes((uint)biYPelsPerMeter, b, 28);
				MiscFunc.UIntToBytes(biClrUsed, b, 32);
				MiscFunc.UIntToBytes(biClrImportant, b, 36);
				return b;
			}
		}

		#endregion
	}

	/*
	 * RGBQUAD
	 */
	public class RGBQUAD
	{
		public const uint STRUCT_SIZE = 4;
		
		internal byte	rgbBlue;		
		internal byte	rgbGreen;		
		internal byte	rgbRed;
		internal byte	rgbReserved;	
	
		#region Ctor
		public RGBQUAD() {}
		#endregion Ctor
		#region Methods
		public void FromByteArray(byte[] b, uint startIndex)
		{
			rgbBlue = b[startIndex];
			rgbGreen = b[startIndex+1];
			rgbRed = b[startIndex+2];
			rgbReserved = b[startIndex+3];
		}
		#endregion
	}

	#endregion ODML & other data

	#region Stream formats for audio/video/data streams
	/*
	 * StreamFormatVideo structure. 
	 * To read bmiColors matrix, when biSize is bigger than BITMAPINFOHEADER_SIZE.
	 */
	public class StreamFormatVideo:StreamFormat
	{
		#region Fields
		internal BITMAPINFOHEADER header = new BITMAPINFOHEADER();
		internal ArrayList		rgbQuads = new ArrayList();	
		#endregion Fields
		#region Ctor
		public StreamFormatVideo() {}
		#endregion
		#region Methods
		public override void Clear()
		{
			header.Clear();
			rgbQuads.Clear();
		}

		/// <summary>
		/// Header first, because biClrUsed decides how many palette entries follow it.
		/// </summary>
		public override void FromByteArray(byte[] b)
		{
			header.FromByteArray(b);
			RGBQUAD		q;
			uint		u, pos;
			// With biClrUsed at 0, no palette entries are read.
			for(u = 0; u < header.biClrUsed; u++)
			{
				q = new RGBQUAD();
				// Palette entries follow the fixed 40-byte header. For example, entry 2 starts at
				// 40 + 2*4 = 48.
				pos = BITMAPINFOHEADER.BITMAPINFOHEADER_SIZE + u * RGBQUAD.STRUCT_SIZE;
				// A palette shorter than biClrUsed entries ends the loop quietly, keeping only the
				// complete RGBQUADs read so far.
				if(pos + RGBQUAD.STRUCT_SIZE > b.Length)
					return;
				q.FromByteArray(b, pos);
				rgbQuads.Add(q);
			}
		}
		
		/*
		 * copy data members in the base class to byte array.
		 */
		public override byte[] ToByteArray
		{
			// Only the header is serialised, so the result is 40 bytes whatever the palette holds.
			get{ return header.ToByteArray; }
		}
	
		#endregion
	}

	/*
	 * ODMLDVINFO structure.
	 */
	public class StreamFormatDV:StreamFormat
	{
		#region Fields
		public const uint STRUCT_SIZE = 32;
		
		internal uint	dwDVAAuxSrc	= 0;	// Describes the audio source pack.
		internal uint	dwDVAAuxCtl	= 0;	// Describes the audio control pack
		internal uint	dwDVAAuxSrc1 = 0;	// Describes the audio source pack.
		internal uint	dwDVAAuxCtl1 = 0;	// Describes the audio control pack
		internal uint	dwDVVAuxSrc	= 0;
		internal uint	dwDVVAuxCtl	= 0;	// Describes the video control pack
		internal uint[]	dwDVReserved	= new uint[2];	// Must be 0.
		#endregion Fields
		#region Ctor
		public StreamFormatDV() {}
		#endregion Ctor
		#region Methods
		public override void Clear()
		{
			this.dwDVAAuxSrc = 0;	// Describes the audio source pack.
			this.dwDVAAuxCtl = 0;	// Describes the audio control pack
			this.dwDVAAuxSrc1 = 0;	// Describes the audio source pack.
			this.dwDVAAuxCtl1 = 0;	// Describes the audio control pack
			this.dwDVVAuxSrc = 0;
			this.dwDVVAuxCtl = 0;	// Describes the video control pack
			Array.Clear(this.dwDVReserved, 0, this.dwDVReserved.Length);	// Must be 0.
		}

		/// <summary>
		/// Reads eight consecutive 32-bit values at offsets 0..28, so b must hold at least 32
		/// bytes.
		/// </summary>
		public override void FromByteArray(byte[] b)
		{
				dwDVAAuxSrc = MiscFunc.MakeUInt(b, 0);	// Describes the audio source pack.
				dwDVAAuxCtl = MiscFunc.MakeUInt(b, 4);	// Describes the audio control pack
				dwDVAAuxSrc1 = MiscFunc.MakeUInt(b, 8);	// Describes the audio source pack.
				dwDVAAuxCtl1 = MiscFunc.MakeUInt(b, 12);	// Describes the audio control pack
				dwDVVAuxSrc = MiscFunc.MakeUInt(b, 16);
				dwDVVAuxCtl = MiscFunc.MakeUInt(b, 20);	// Describes the video control pack
				dwDVReserved[0] = MiscFunc.MakeUInt(b, 24);	// Must be 0.
				dwDVReserved[1] = MiscFunc.MakeUInt(b, 28);	// Must be 0.
		}
		
		/*
		 * copy data members in the base class to byte array.
		 */
		public override byte[] ToByteArray 
		{
			get
			{
				// Always 32 bytes, written in the same order as FromByteArray reads them.
				byte[] b = new byte[STRUCT_SIZE];
				MiscFunc.UIntToBytes(dwDVAAuxSrc, b, 0);
				MiscFunc.UIntToBytes(dwDVAAuxCtl, b, 4);
				MiscFunc.UIntToBytes(dwDVAAuxSrc1, b, 8);
				MiscFunc.UIntToBytes(dwDVAAuxCtl1, b, 12);
				MiscFunc.UIntToBytes(dwDVVAuxSrc, b, 16);
				MiscFunc.UIntToBytes(dwDVVAuxCtl, b, 20);
				MiscFunc.UIntToBytes(dwDVReserved[0], b, 24);
				MiscFunc.UIntToBytes(dwDVReserved[1], b, 28);
				return b;
			}
		}
	
		#endregion
	}

	/*
	 * StreamFormatAudio structure.
	 */
	public class StreamFormatAudio:StreamFormat
	{
		#region Fields
		public const uint WAVEFORMAT_STRUCT_SIZE = 14;
		public const uint PCMWAVEFORMAT_STRUCT_SIZE = 16;
		public const uint WAVEFORMATEX_STRUCT_SIZE = 18;
		
		internal ushort		wFormatTag = 0;				// Original from the AVI specification
		internal ushort		nChannels = 0;				// Original from the AVI specification
		internal uint		nSamplesPerSec = 0;			// Original from the AVI specification
		internal uint		nAvgBytesPerSec = 0;		// Original from the AVI specification
		internal ushort		nBlockAlign = 0;			// Original from the AVI specification
		internal ushort		wBitsPerSample = 0;			// Restricted to PCMWAVEFORMAT and WAVEFORMATEX
		internal ushort		cbSize = 0;					// WAVE_FORMAT_GSM610 and other formats greater than PCM
		internal byte[]		extraInfo = null;			// extra format information
		#endregion Fields
		#region Ctor
		public StreamFormatAudio() {}
		#endregion Ctor
		#region Methods
		public override void Clear()
		{
			wFormatTag = nChannels = nBlockAlign = wBitsPerSample = cbSize = 0;
			nSamplesPerSec = nAvgBytesPerSec = 0;
			extraInfo = null;
		}

		public override void FromByteArray(byte[] b)
		{
			// Clearing first leaves wBitsPerSample, cbSize and extraInfo at their defaults when
			// the buffer is short.
			this.Clear();
			wFormatTag = MiscFunc.MakeUShort(b, 0);
			nChannels = MiscFunc.MakeUShort(b, 2);
			nSamplesPerSec = MiscFunc.MakeUInt(b, 4);
			nAvgBytesPerSec = MiscFunc.MakeUInt(b, 8);
			nBlockAlign = MiscFunc.MakeUShort(b, 12);
			// The WAVEFORMAT form is 14 bytes, so wBitsPerSample is read only when the 16-byte PCM
			// form is present. cbSize needs the 18-byte EX form.
			if(b.Length >= PCMWAVEFORMAT_STRUCT_SIZE)
				wBitsPerSample = MiscFunc.MakeUShort(b, 14);
			if(b.Length >= WAVEFORMATEX_STRUCT_SIZE)
			{
				cbSize = MiscFunc.MakeUShort(b, 16);
				if(cbSize > 0)
				{
					extraInfo = new byte[cbSize];
					// If the buffer holds fewer extra bytes than cbSize, only those are copied and
					// the rest of extraInfo stays zero.
					int available = b.Length - (int)WAVEFORMATEX_STRUCT_SIZE;
					Array.Copy(b, WAVEFORMATEX_STRUCT_SIZE, extraInfo, 0, Math.Min(extraInfo.Length, available));
				}
			}
		}
		
		/*
		 * copy data members in the base class to byte array.
		 */
		public override byte[] ToByteArray 
		{
			get
			{
				// The length follows the fields, not the length that was read. cbSize 2 gives
				// 18+2=20 bytes. cbSize 0 with wBitsPerSample 16 gives 16 bytes. Both 0 gives 14
				// bytes.
				byte[]		waveFormat = new byte[cbSize > 0 ? WAVEFORMATEX_STRUCT_SIZE + cbSize : wBitsPerSample > 0 ? PCMWAVEFORMAT_STRUCT_SIZE : WAVEFORMAT_STRUCT_SIZE];
				MiscFunc.UShortToBytes(wFormatTag, waveFormat, 0);
				MiscFunc.UShortToBytes(nChannels, waveFormat, 2);
				MiscFunc.UIntToBytes((uint)nSamplesPerSec, waveFormat, 4);
				MiscFunc.UIntToBytes((uint)nAvgBytesPerSec, waveFormat, 8);
				MiscFunc.UShortToBytes(nBlockAlign, waveFormat, 12);
				if(waveFormat.Length >= PCMWAVEFORMAT_STRUCT_SIZE)
					MiscFunc.UShortToBytes(wBitsPerSample, waveFormat, 14);
				if(waveFormat.Length >= WAVEFORMATEX_STRUCT_SIZE)
				{
					MiscFunc.UShortToBytes(cbSize, waveFormat, 16);
					if(cbSize > 0)
						Array.Copy(extraInfo, 0, waveFormat, WAVEFORMATEX_STRUCT_SIZE, extraInfo.Length);
				}
				return waveFormat;
			}

		}

		#endregion
	}

	/*
	 * StreamFormatMidi
	 */
	public class StreamFormatMidi:StreamFormat
	{
    #region Ctor
    public StreamFormatMidi() {}
	#endregion Ctor
		#region Methods
		public override void Clear()
		{
		}

		public override void FromByteArray(byte[] b)
		{
		}

		/*
		 * copy data members in the base class to byte array.
		 */
		public override byte[] ToByteArray
		{
			get
			{
				// MIDI formats carry no data, so the result is null rather than an empty array.
				byte[] b = null;
				return b;
			}
		}

		#endregion
	}

	/*
	 * StreamFormatText
	 */
	public class StreamFormatText:StreamFormat
	{
    #region Ctor
    public StreamFormatText() {}
	#endregion Ctor
		#region Methods
		public override void Clear()
		{
		}

		public override void FromByteArray(byte[] b)
		{
		}

		public override byte[] ToByteArray
		{
			get
			{
				// Text formats carry no data. The result is an empty array, unlike the MIDI
				// format.
				byte[] b = new byte[0];
				return b;
			}
		}

		#endregion
	}
	#endregion Stream formats for audio/video/data streams

	#region Stream codec data
	/*
	 * STREAM_CODEC_DATA structure.
	 */
	public class StreamCodecData
	{
    #region Ctor
    public StreamCodecData() {}
		#endregion Ctor
		#region Methods
		public void Clear()
		{
			data = null;
		}
		
		public void FromByteArray(byte[] b)
		{
		}
		
		/*
		 * copy data members in the base class to byte array.
		 */
		public byte[] ToByteArray
		{
			get
			{
				byte[]	b = new byte[0];
				return b;
			}
		}
		#endregion
		#region Fields
		internal byte[]	data = null;
		#endregion Fields
	}
	#endregion Stream codec data

	#region Extented AVI Header item
	/*
	 * OVMLAVIHEADER structure.
	 */
	public class ODMLExtendedAVIHeader
	{
		public const uint STRUCT_SIZE = 4;
		
		internal uint dwTotalFrames = 0;
    #region Ctor
    public ODMLExtendedAVIHeader() {}
 		#endregion Ctor
		#region Methods
		public void Clear()
		{
			dwTotalFrames = 0;
		}
		
		public void FromByteArray(byte[] b)
		{
			// Only the first four bytes, the total frame count, are read.
			dwTotalFrames = MiscFunc.MakeUInt(b, 0);
		}
		
		/*
		 * copy data members in the base class to byte array.
		 */
		public byte[] ToByteArray
		{
			get
			{
				byte[]	b = new byte[STRUCT_SIZE];
				MiscFunc.UIntToBytes(dwTotalFrames, b, 0);
				return b;
			}
		}
		#endregion
	}
  #endregion Extented AVI Header

  #region INFO List item
  /*
	 * INFOListItem
	 */
	public class INFOListItem
	{
		internal FourCC tagID = new FourCC();
		internal String tagValue = String.Empty;

		#region Ctor
		/// <summary>
		/// The item keeps the given FourCC instance itself, so Clear also clears the caller's
		/// object.
		/// </summary>
		public INFOListItem(FourCC tagID)
    {
			this.tagID = tagID;
		}
		#endregion Ctor
		#region Methods
		public void Clear() 
		{
			this.tagID.Clear();
			this.tagValue = String.Empty;
		}
		
		public void FromByteArray(byte[] b)
		{
			// Drops one trailing NUL, if present, before decoding. Only the last byte is checked,
			// so b needs at least one byte.
			tagValue = Encoding.Default.GetString(b, 0, b.Length - (b[b.Length - 1] == (byte)0 ? 1 : 0));
		}
		
		/*
		 * copy data members in the base class to byte array.
		 */
		public byte[] ToByteArray 
		{
			get
			{
				//compressed to ascii(0) terminated
				byte[]	b = new byte[Encoding.Default.GetByteCount(tagValue) + 1];
				// A single zero byte is appended as the terminator after the encoded text.
				Encoding.Default.GetBytes(tagValue, 0, tagValue.Length, b, 0);
				b[b.Length-1] = (byte)0;
				return b;			
			}
		}
		#endregion Methods
	}
	#endregion INFO List item

  #region BitStream
  /*
	 * Bit-stream parser for AVI or other header of VIDEO files
	 */
	public class BitStream
	{
		#region Fields
		Stream	stream = null;
		bool	needData = true;
		/// <summary>
		/// Holds the byte being consumed bit by bit. positionBit counts bits already taken from it,
		/// from 0 to 8.
		/// </summary>
		byte	currentByte = (byte)0;
		byte	positionBit = 0;
	
		byte[] nextCodeBuffer = new byte[3];
		byte[] nextAC3CodeBuffer = new byte[2];
		byte[] nextDTSCodeBuffer = new byte[4];
		byte[] nextMPACodeBuffer = new byte[4];
		#endregion Fields

		#region Ctor
		public BitStream(Stream stream)
		{
			this.stream = stream;
		}
		#endregion Ctor

		public void ByteAlign()
		{
			// Setting Position discards the partly read byte and clears the bit offset. Any bits
			// left in it are skipped.
			if((positionBit & 7) != 0)
				Position = stream.Position;
		}

		#region Methods
		/*
		 * return true if byte alignment
		 */
		public bool IsByteAligned
		{
			get { return (positionBit & 7) == 0; }
		}

		public bool next_start_code(long maxBytesToScan)
		{
			ByteAlign();
			// A limit of 2 or less means no limit, and the scan runs to the end of the stream.
			long bytesToScan = maxBytesToScan <= 2 ? Length - Position : maxBytesToScan;
			
			// Fails if fewer than three bytes remain, before any scanning.
			if(stream.Read(nextCodeBuffer, 0, nextCodeBuffer.Length) != nextCodeBuffer.Length)
				return false;

			// Each pass slides the three-byte window forward by one byte. On a match the stream
			// sits just after 00 00 01, and the next bit read starts a fresh byte.
			for(; bytesToScan > 0; bytesToScan--)
			{
				if((nextCodeBuffer[0] == 0) && (nextCodeBuffer[1] == 0) && (nextCodeBuffer[2] == 1))
				{
					positionBit = 0;
					needData = true;
					return true;
				}
				
				nextCodeBuffer[0] = nextCodeBuffer[1];
				nextCodeBuffer[1] = nextCodeBuffer[2];
				// The return value is not checked. At end of stream the window keeps its last
				// byte, and the loop stops when the count runs out.
				stream.Read(nextCodeBuffer, 2, 1);
			}
			return false;
		}

		public bool next_AC3_start_code(long maxPos)
		{
			ByteAlign();			

			// Here the argument is an absolute stream position, not a byte count. If the stream is
			// already at or past maxPos, the loop never runs.
			long bytesToScan = maxPos - Position;
			if(stream.Read(nextAC3CodeBuffer, 0, nextAC3CodeBuffer.Length) != nextAC3CodeBuffer.Length)
				return false;
			
			for(; bytesToScan > 0; bytesToScan--)
			{
				if((nextAC3CodeBuffer[0] == 0x0B) && (nextAC3CodeBuffer[1] == 0x77))
				{
					positionBit = 0;
					needData = true;
					return true;
				}

				nextAC3CodeBuffer[0] = nextAC3CodeBuffer[1];
				stream.Read(nextAC3CodeBuffer, 1, 1);
			}
			return false;
		}
		
		public bool next_DTS_start_code(long maxBytesToScan)
		{
			ByteAlign();
			// A limit of 4 or less means scan to the end of the stream, as in next_start_code.
			long bytesToScan = maxBytesToScan <= 4 ? Length - Position : maxBytesToScan;
			
			if(stream.Read(nextDTSCodeBuffer, 0, nextDTSCodeBuffer.Length) != nextDTSCodeBuffer.Length)
				return false;
			
			for(; bytesToScan > 0; bytesToScan--)
			{
				if((nextDTSCodeBuffer[0] == 0x7F) 
					&& (nextDTSCodeBuffer[1] == 0xFE) 
					&& (nextDTSCodeBuffer[2] == 0x80) 
					&& (nextDTSCodeBuffer[3] == 0x01))
				{
					positionBit = 0;
					needData = true;
					return true;
				}
				
				nextDTSCodeBuffer[0] = nextDTSCodeBuffer[1];
				nextDTSCodeBuffer[1] = nextDTSCodeBuffer[2];
				nextDTSCodeBuffer[2] = nextDTSCodeBuffer[3];
				stream.Read(nextDTSCodeBuffer, 3, 1);
			}
			return false;
		}

		private bool IsValidSync(byte[] b)
		{
			/* Header format byte 1:
			 * AAAAAAAA
			 * A = sync frame
			 */
			/* Header format byte 2:
			 * AAABBCDD
			 * A = sync frame
			 * B = version ID, 11 = v1, 10 = v2, 00 = v2.5
			 * C = layer
			 * D = protection
			 */
			return (b[0]== 0xFF) && ((b[1] >> 5 & 0x07) == 0x07)	// frame header must be FFF
				&& (b[1] != 0xFF) && (b[2] >> 4 != 0x0F)			// bit-rate index must be non-reserved (bbbb != 1111)
				&& ((b[2] >> 2 & 0x03) != 0x03);					// sampling frequency must be non-reserved (cc != 11)
		}
		
		public bool next_MPA_syncword(long maxPos)
		{
			ByteAlign();
			
			// maxPos is an absolute position. The window is read before the loop, so the first
			// test covers four bytes taken from Position.
			long bytesToScan = maxPos - Position;
			if(stream.Read(nextMPACodeBuffer, 0, nextMPACodeBuffer.Length) != nextMPACodeBuffer.Length)
				return false;
			
			for(; bytesToScan > 0; bytesToScan--)
			{
				if(IsValidSync(nextMPACodeBuffer))
				{
					positionBit = 0;
					// Rewinds by the four window bytes so the caller reads the header from its
					// first FF. The other scanners instead leave the stream just past their sync
					// code.
					Position -= nextMPACodeBuffer.Length;	// start at the first FF
					return true;
				}
				
				nextMPACodeBuffer[0] = nextMPACodeBuffer[1];
				nextMPACodeBuffer[1] = nextMPACodeBuffer[2];
				nextMPACodeBuffer[2] = nextMPACodeBuffer[3];
				stream.Read(nextMPACodeBuffer, 3, 1);
			}
			return false;			
		}
		
		public long Position
		{
			// A positionBit of 8 means the current byte is fully consumed, so one byte is added to
			// the stream position.
			get{ return stream.Position + (positionBit == 8 ? 1 : 0); }
			set{ stream.Position = value; needData = true; positionBit = 0;}
		}

		/// <summary>
		/// count sets how many bits are packed, right-aligned, into the returned value.
		/// </summary>
		public ulong GetNextBits(int count)
		{
			ulong nextBits = 0;
			for(int i = 0; i < count; i++)
			{
				if(positionBit == 8)
				{
					positionBit = 0;
					needData = true;
				}
				if(needData)
				{
					// ReadByte only takes 1 byte
					currentByte = (byte)stream.ReadByte();
					needData = false;
				}
				// Bits are taken most significant first. Each bit is ORed into bit 0 and then
				// shifted left, so the result carries one extra shift.
				if((currentByte << positionBit & 0x80) != 0)
					nextBits |= 1;
				positionBit ++;
				nextBits <<=1;
			}
			// Undoes the extra shift from the last pass. For example, bits 1,0,1 build 0b1010, and
			// shifting right once gives 0b101 (5).
			nextBits >>= 1;
			return nextBits;
		}

		public void SkipBits(int count)
		{
			GetNextBits(count);
		}
		
		public long Length
		{
			get { return stream.Length; }
		}
		
		public long BitLength
		{
			// Length in bits, so a 100-byte stream gives 800.
			get { return Length << 3; }
		}
		
		/// <summary>
		/// Retrieve positions in bits
		/// </summary>
		public long BitPosition
		{
			// Whole bytes times 8 plus the bit offset. For example, byte 10 at bit 3 gives 83.
			get { return (Position << 3) + positionBit; }
		}
		
		/// <summary>
		/// True only when count more bits fit strictly before the end of the stream.
		/// </summary>
		public bool HasMoreBits(int count)
		{
			return (BitPosition + count) < BitLength;
		}
		
		/// <summary>
		/// get byte with specified count of bits
		/// </summary>
		public byte GetByte(int bitCount)
		{
			return (byte)GetNextBits(bitCount);
		}

		/// <summary>
		/// get byte
		/// </summary>
		public byte GetByte()
		{
			// In the aligned case a whole byte is read and needData is set, so the next read
			// always fetches a new byte.
			if(IsByteAligned)
			{
				if(positionBit == 8)
				{
					positionBit = 0;
					needData = true;
				}
				if(needData)
				{
					// ReadByte only takes 1 byte
					currentByte = (byte)stream.ReadByte();
				}
				needData = true;
				return currentByte;
			}
			// Unaligned reads assemble the byte from the next 8 bits across the byte boundary.
			return GetByte(8);
		}
		
		public ushort GetUShort(int bitCount)
		{
			// Byte alignment..
			if(IsByteAligned)
			{
			}
			return (ushort)GetNextBits(bitCount);
		}

		public uint GetUInt(int bitCount)
		{
			return (uint)GetNextBits(bitCount);
		}

		public ulong GetULong(int bitCount)
		{
			return GetNextBits(bitCount);
		}

		/// <summary>
		/// get bytes
		/// </summary>
		public byte[] GetBytes(int byteCount)
		{
			byte[]	bytes = new byte[byteCount];
			// Each byte goes through GetByte(8), so unaligned positions are honoured.
			for(int i = 0; i < byteCount; i++)
				bytes[i] = GetByte(8);
			return bytes;
		}

		/// <summary>
		/// get bytes
		/// </summary>
		public void GetBytes(byte[] bytes)
		{
			// Uses the aligned fast path when possible. It falls back to bit assembly otherwise.
			for(int i = 0; i < bytes.Length; i++)
				bytes[i] = GetByte();
		}
		#endregion  Methods
	}
	#endregion BitStream
}
