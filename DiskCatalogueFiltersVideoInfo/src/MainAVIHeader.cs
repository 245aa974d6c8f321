using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// MainAVIHeader stucture
	/// </summary>
	public class MainAVIHeader
	{
		/// <summary>
		/// Size of the structure in the file. Only the first 40 bytes are mapped to fields; the 16
		/// reserved bytes are neither read nor written.
		/// </summary>
		public const uint HEADER_SIZE = 56;
		internal 
			uint dwMicroSecPerFrame;	// frame display rate (or 0L)
		internal 
			uint dwMaxBytesPerSec;	// max. transfer rate
		internal 
			uint dwPaddingGranularity;	// pad to multiples of this
			// size; normally 2K.
		internal uint dwFlags;	// the ever-present flags
		internal uint dwTotalFrames;	// # frames in file
		internal uint dwInitialFrames;	// initial frame for interleaved
			// files. Noninterleaved
			// files should specify 0
		internal uint dwStreams;
		internal 
			uint dwSuggestedBufferSize;
		internal uint dwWidth;
		internal uint dwHeight;
		internal 
			uint[] dwReserved = new uint[4];

		public void Clear()
		{
			dwMicroSecPerFrame=0;
			dwMaxBytesPerSec=0;	// max. transfer rate
			dwPaddingGranularity=0;	// pad to multiples of this
			dwFlags=0;	// the ever-present flags
			dwTotalFrames=0;	// # frames in file
			dwInitialFrames=0;
			dwStreams=0;
			dwSuggestedBufferSize=0;
			dwWidth=0;
			dwHeight=0;
		}
		
		/// <summary>
		/// Reads little fields at fixed offsets 0 to 36, so b must hold at least 40 bytes.
		/// dwReserved is left untouched.
		/// </summary>
		public void FromByteArray(byte[] b)
		{
			dwMicroSecPerFrame = MiscFunc.MakeUInt(b, 0);
			dwMaxBytesPerSec = MiscFunc.MakeUInt(b, 4);
			dwPaddingGranularity = MiscFunc.MakeUInt(b, 8);
			dwFlags = MiscFunc.MakeUInt(b, 12);
			dwTotalFrames = MiscFunc.MakeUInt(b, 16);
			dwInitialFrames = MiscFunc.MakeUInt(b, 20);
			dwStreams = MiscFunc.MakeUInt(b, 24);
			dwSuggestedBufferSize = MiscFunc.MakeUInt(b, 28);
			dwWidth = MiscFunc.MakeUInt(b, 32);
			dwHeight = MiscFunc.MakeUInt(b, 36);
		}

		/// <summary>
		/// Returns a new 56-byte array on each get. Bytes 40 to 55 stay zero whatever dwReserved
		/// holds.
		/// </summary>
		public byte[] ToByteArray
		{
			get
			{
				byte[] b = new byte[HEADER_SIZE];

				MiscFunc.UIntToBytes(dwMicroSecPerFrame, b, 0);
				MiscFunc.UIntToBytes(dwMaxBytesPerSec, b, 4);
				MiscFunc.UIntToBytes(dwPaddingGranularity, b, 8);
				MiscFunc.UIntToBytes(dwFlags, b, 12);
				MiscFunc.UIntToBytes(dwTotalFrames, b, 16);
				MiscFunc.UIntToBytes(dwInitialFrames, b, 20);
				MiscFunc.UIntToBytes(dwStreams, b, 24);
				MiscFunc.UIntToBytes(dwSuggestedBufferSize, b, 28);
				MiscFunc.UIntToBytes(dwWidth, b, 32);
				MiscFunc.UIntToBytes(dwHeight, b, 36);

				return b;
			}
		}
	}
}
