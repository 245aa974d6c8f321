using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	/// <summary>
	/// Provides the listing of an archive's content.
	/// </summary>
	public interface IArchiveListingProvider
	{
		/// <summary>
		/// Returns the archive listing information
		/// </summary>
		ArchiveFileListing GetArchiveListing();
		/// <summary>
		/// returns the total number of archived files
		/// </summary>
		uint TotalFiles	{ get; }
		/// <summary>
		/// returns the total size (in bytes) of uncompressed data
		/// </summary>
		ulong TotalUncompressedSize	{ get; }
		/// <summary>
		/// returns the total size (in bytes) of compressed data
		/// </summary>
		ulong TotalCompressedSize{ get; }
	}
}
