/*
 * Declares the operations a database provider offers: connection and database setup, login and
 * logoff, reading and updating roles, categories, sharing, users, disks, filters and contacts, and
 * search, statistics and duplicate lookup. Most methods report their outcome as an ErrorCodes
 * value; Get methods with out assign a data set of their own, while Update methods with ref take
 * one in and hand one back.
 */
using System;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// The contract of a database provider (data accessor). Implementers derive from
	/// MarshalByRefObject so that they can be used over .NET Remoting; results travel
	/// back through the out and ref DataSet parameters.
	/// </summary>
	public interface IDataAccessor : IDisposable
	{
		string ProviderName { get; }
		string LocalizedProviderName { get; }
		DataAccessorCaps Capabilities { get; }
		void SetParentForm(object parentForm);
		string ConnectionString { get; set; }
		string LastError { get; }

		ErrorCodes DisplayDatabaseProperties();
		ErrorCodes CreateDatabase(bool breakOnError);
		ErrorCodes OpenDatabase(bool breakOnError);

		UsersData LoggedInUser { get; }
		bool IsLoggedIn { get; }
		ErrorCodes CheckLogin(string userName, string password, out UsersData userData);
		ErrorCodes Login(string userName, string password);
		void Logoff();

		ErrorCodes GetRoles(out RolesData data);
		ErrorCodes UpdateRoles(ref RolesData data);
		ErrorCodes GetCategories(out CategoriesData data);
		ErrorCodes UpdateCategories(ref CategoriesData data);
		ErrorCodes GetUserShareAssignments(int userID, out DiskSharingData data);
		ErrorCodes GetDiskShareAssignments(int diskID, out DiskSharingData data);
		ErrorCodes UpdateShareAssignments(ref DiskSharingData data);
		ErrorCodes GetDiskCategories(out DiskCategoriesData data);
		ErrorCodes UpdateDiskCategories(ref DiskCategoriesData data);
		ErrorCodes GetUsers(out UsersData data);
		ErrorCodes GetUser(int userID, out UsersData data);
		ErrorCodes UpdateUsers(ref UsersData data);

		ErrorCodes GetDisks(int userID, out DisksData data);
		/// <summary>
		/// These take the DisksData by ref plus a parent ID, so one set can be filled step by step:
		/// GetDisks creates it, then folders, files and attributes are loaded under IDs already in
		/// it. After each call the caller's variable may refer to a different object, so keep no
		/// other reference to the old set.
		/// </summary>
		ErrorCodes GetDiskFolders(ref DisksData data, int parentDiskID);
		ErrorCodes GetFolderFiles(ref DisksData data, int parentFolderID);
		ErrorCodes GetDiskAttributes(ref DisksData data, int parentDiskID);
		ErrorCodes GetFolderAttributes(ref DisksData data, int parentFolderID);
		ErrorCodes GetFileAttributes(ref DisksData data, int parentFileID);
		ErrorCodes UpdateDisks(ref DisksData data);

		ErrorCodes GetFilters(out FiltersData data);
		ErrorCodes UpdateFilters(ref FiltersData data);

		ErrorCodes Search(SearchSource src, SearchType type, string searchPattern, int userID, int maxRows, ref SearchResults data);
		ErrorCodes GetUserStatistics(int userID, out DisksStatsData data);
		ErrorCodes FindDuplicateFiles(int userID, string searchPattern, bool ignoreFileSizes, ref DuplicateFilesData data);

		ErrorCodes GetUserContacts(int userID, out ContactsData data);
		ErrorCodes UpdateContacts(ref ContactsData data);

		void SetConfigString(string configStr);
		string GetConfigString();
		IOptionsControl GetConfigurationControl();
	}
}
