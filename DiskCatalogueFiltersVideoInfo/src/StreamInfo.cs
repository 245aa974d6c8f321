/*
 * Groups what is known about one stream: its header, format, codec data and name. Clear resets
 * each of these to its empty state so the object can be reused.
 */
namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Summary description for StreamInfo.
	/// </summary>
	public class StreamInfo
	{
		internal StreamHeader header = null;
		internal StreamFormat format = null;
		internal StreamCodecData codecData = null;
		internal string streamName = string.Empty;

		public void Clear()
		{
			header = null;
			format = null;
			codecData = null;
			streamName = string.Empty;
		}

		public StreamHeader StreamHeader
		{
			get{return header;}
		}

		public StreamFormat StreamFormat
		{
			get{return format;}
		}

		public StreamCodecData CodecData
		{
			get{return codecData;}
		}

		public string StreamName
		{
			get{return streamName;}
		}
	}
}
