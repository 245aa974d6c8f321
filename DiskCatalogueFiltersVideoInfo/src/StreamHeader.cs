/*
 * Reads and writes the 56-byte AVI stream header, classifies the stream by its type and handler
 * codes, and picks the matching format object. FromByteArray and ToByteArray use the same fixed
 * offsets, so a header that is read and written back keeps every field. The type tests compare
 * FourCC values by content through its == operator. GetStreamFormatObject turns that
 * classification into an empty StreamFormat subclass for the caller to fill.
 */
using System;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// RECT structure
	/// </summary>
	class RECT
	{
		/// <summary>
		/// The frame rectangle is four 16-bit values, stored at offsets 48 to 55 of the header.
		/// </summary>
		internal ushort left=0;     
		internal ushort top=0; 
		internal ushort right=0; 
		internal ushort bottom=0;

		public void Clear()
		{
			left = top = right = bottom = 0;
		}
	}

	/// <summary>
	/// AVI stream header structure
	/// </summary>
	public class StreamHeader
	{
		public static readonly FourCC streamtypeVIDEO = new FourCC("vids");
		public static readonly FourCC streamtypeAUDIO = new FourCC("auds");
		public static readonly FourCC streamtypeMIDI = new FourCC("mids");
		public static readonly FourCC streamtypeTEXT = new FourCC("txts");
		public static readonly FourCC streamtypeDV = new FourCC("iavs");

		/// <summary>
		/// Layout: two codes (8 bytes), flags (4), two 16-bit words (4), eight 32-bit counts (32)
		/// and the rectangle (8), giving 56.
		/// </summary>
		public const uint STREAM_HEADER_SIZE = 56;
		internal FourCC fccType = new FourCC();
		internal FourCC fccHandler = new FourCC();
		internal uint dwFlags=0;
		internal ushort wPriority=0;
		internal ushort wLanguage=0;
		internal uint dwInitialFrames=0;
		internal uint dwScale=0;	
		internal uint dwRate=0;
		internal uint dwStart=0;
		internal uint dwLength=0; 
		internal uint dwSuggestedBufferSize=0;
		internal uint dwQuality=0;
		internal uint dwSampleSize=0;
		internal RECT rcFrame = new RECT();

		public void Clear()
		{
			fccType.Clear();
			fccHandler.Clear();
			dwFlags= dwInitialFrames= dwScale= dwRate=
				dwStart= dwLength= dwSuggestedBufferSize=
				dwQuality= dwSampleSize=0;
			wPriority = wLanguage = 0;
			rcFrame.Clear();
		}
		
		/// <summary>
		/// Expects the header bytes from offset 0, in the same layout that ToByteArray writes.
		/// </summary>
		public void FromByteArray(byte[] b)
		{
			fccType.FromByteArray(b, 0);
			fccHandler.FromByteArray(b, 4);
			dwFlags = MiscFunc.MakeUInt(b, 8);
			wPriority = MiscFunc.MakeUShort(b, 12);
			wLanguage = MiscFunc.MakeUShort(b, 14);
			dwInitialFrames = MiscFunc.MakeUInt(b, 16);
			dwScale = MiscFunc.MakeUInt(b, 20);
			dwRate = MiscFunc.MakeUInt(b, 24);
			dwStart = MiscFunc.MakeUInt(b, 28);
			dwLength = MiscFunc.MakeUInt(b, 32);
			dwSuggestedBufferSize = MiscFunc.MakeUInt(b, 36);
			dwQuality = MiscFunc.MakeUInt(b, 40);
			dwSampleSize = MiscFunc.MakeUInt(b, 44);
			rcFrame.left = MiscFunc.MakeUShort(b, 48);
			rcFrame.top = MiscFunc.MakeUShort(b, 50);
			rcFrame.right = MiscFunc.MakeUShort(b, 52);
			rcFrame.bottom = MiscFunc.MakeUShort(b, 54);
		}

		public byte[] ToByteArray
		{
			get
			{
				byte[] b = new byte[STREAM_HEADER_SIZE];
				Array.Copy(fccType.Body, 0, b, 0, 4);
				Array.Copy(fccHandler.Body, 0, b, 4, 4);
				MiscFunc.UIntToBytes(dwFlags, b, 8);
				MiscFunc.UShortToBytes(wPriority, b, 12);
				MiscFunc.UShortToBytes(wLanguage, b, 14);
				MiscFunc.UIntToBytes(dwInitialFrames, b, 16);
				MiscFunc.UIntToBytes(dwScale, b, 20);
				MiscFunc.UIntToBytes(dwRate, b, 24);
				MiscFunc.UIntToBytes(dwStart, b, 28);
				MiscFunc.UIntToBytes(dwLength, b, 32);
				MiscFunc.UIntToBytes(dwSuggestedBufferSize, b, 36);
				MiscFunc.UIntToBytes(dwQuality, b, 40);
				MiscFunc.UIntToBytes(dwSampleSize, b, 44);
				MiscFunc.UShortToBytes(rcFrame.left, b, 48);
				MiscFunc.UShortToBytes(rcFrame.top, b, 50);
				MiscFunc.UShortToBytes(rcFrame.right, b, 52);
				MiscFunc.UShortToBytes(rcFrame.bottom, b, 54);

				return b;
			}
		}

		/// <summary>
		/// Divides rate by scale; for example, rate 30000 and scale 1001 give about 29.97. The 1.0
		/// factor makes the division floating point, since integer division would yield 29. A zero
		/// scale returns 0 instead of dividing.
		/// </summary>
		public double SamplesPerSecond
		{
			get
			{
				if(dwScale>0)
					return 1.0 * dwRate / dwScale;
				return 0;
			}
		}
	
		public bool IsVideoStream
		{
			get
			{
				return (fccType == streamtypeVIDEO) || (fccType == streamtypeDV);
			}
		}

		public bool IsDVStream
		{
			get
			{
				// Also true for a vids stream whose handler is one of the DV codes, while
				// GetStreamFormatObject below uses the DV format only for the iavs type.
				return (fccType == streamtypeDV) ||
					(fccHandler == new FourCC("dvsd")) ||
					(fccHandler == new FourCC("dvhd")) ||
					(fccHandler == new FourCC("dvsl"));
			}
		}

		public bool IsAudioStream
		{
			get
			{
				return fccType == streamtypeAUDIO;
			}
		}
	
		public bool IsMidiStream
		{
			get
			{
				return fccType == streamtypeMIDI;
			}
		}
	
		public bool IsTextStream
		{
			get
			{
				return fccType == streamtypeTEXT;
			}
		}

		/// <summary>
		/// Returns null for any type not matched below, so callers must check the result. The video
		/// test runs first because it also covers the DV type.
		/// </summary>
		internal StreamFormat GetStreamFormatObject()
		{
			StreamFormat sf = null;
			if(this.IsVideoStream)
			{
				// if (dv) then use DV format instead o VIDEO
				if(fccType == streamtypeDV)
					sf = new StreamFormatDV();
				else
					sf = new StreamFormatVideo();
			}
			else if(this.IsAudioStream)
			{
				sf = new StreamFormatAudio();
			}
			else if(this.IsMidiStream)
			{
				sf = new StreamFormatMidi();
			}
			else if(this.IsTextStream)
			{
				sf = new StreamFormatText();
			}

			return sf;
		}
	}
}
