using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Summary description for StreamFormat.
	/// </summary>
	abstract public class StreamFormat
	{
		/// <summary>
		/// Each stream kind supplies its own layout; StreamHeader.GetStreamFormatObject picks the
		/// subclass from the stream type.
		/// </summary>
		abstract public void Clear();
		abstract public void FromByteArray(byte[] b);
		abstract public byte[] ToByteArray{get;}
	}
}
