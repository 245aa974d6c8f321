using System;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Result codes of the data accessors and of the program's jobs.
	/// </summary>
	public enum ErrorCodes
	{
		Success = 0,
		/// <summary>The query returned no rows.</summary>
		NotFound,
		/// <summary>More rows than the given maximum were found.</summary>
		TooManyMatches,
		/// <summary>The user cancelled a dialog or stopped a running job.</summary>
		UserCanceled,
		NotLoggedIn,
		UserNotFound,
		WrongPassword,
		UserDisabled,
		/// <summary>The job failed for an unknown reason.</summary>
		GENERAL_ERROR,
		/// <summary>An exception was caught; LastError holds its message.</summary>
		UnhandledException,
		/// <summary>The database connection was not configured.</summary>
		DBNotConfigured,
		RemoteNotSupported,
		LoginInitialized,
		LoginWithEmptyPassword,
		/// <summary>The duplicate file search is still indexing.</summary>
		ecIndexing
	}

	/// <summary>
	/// What a data accessor can do.
	/// </summary>
	[Flags]
	public enum DataAccessorCaps
	{
		caNone = 0,
		caCanSearch = 1
	}

	/// <summary>
	/// Where to search; the order is the order of the search source combo box.
	/// </summary>
	public enum SearchSource
	{
		FilesAndFolders = 0,
		FilesOnly,
		FoldersOnly,
		Comments
	}

	/// <summary>
	/// How the pattern is matched; the order is the order of the search type combo box.
	/// </summary>
	public enum SearchType
	{
		ExactMatch = 0,
		Contains,
		StartsWith,
		EndsWith,
		Wildcard,
		DiskName
	}

	/// <summary>
	/// Bits of the Disks.SharingFlags column.
	/// </summary>
	[Flags]
	public enum DiskSharingFlags
	{
		Public = 1
	}
}
