/*
 * Builds Oracle command parameter lists for the package's stored procedures and caches them by
 * command text. BuildCmdParams first tries to copy a cached list onto the command. On a miss it
 * builds parameters from a hard-coded set chosen by command text, or from the columns of a
 * DataTable, and then stores a copy in the cache. The cache is one Hashtable shared by every
 * caller and locked through its SyncRoot. Cached and restored parameters are always new objects,
 * so commands never share parameter instances.
 */
using System;
using System.Collections;
using System.Data;
using Oracle.DataAccess.Client;

namespace DiskCatalogue.OraDataAccessor
{
	public class ODPParamsCache
	{
		/// <summary>
		/// Equals 131072 and is assigned to InitialLONGFetchSize whenever a ref cursor parameter is
		/// added or restored from the cache.
		/// </summary>
		public const int LongFetchSize = 64*2048;

		/// <summary>
		/// Maps command text to an ArrayList of template OracleParameters. The first stored list
		/// for a key wins, and nothing here removes or replaces an entry.
		/// </summary>
		private Hashtable procs = new Hashtable();

		public ODPParamsCache()
		{
		}

		internal OracleParameter CreateRefCursorParam(string paramName)
		{		
			// Output ref cursor with no size set; the caller reads the result set from this
			// parameter after execution.
			OracleParameter data = new OracleParameter(paramName, OracleDbType.RefCursor, ParameterDirection.Output);
			return data;
		}

		internal OracleParameter CreateRefCursorParam()
		{		
			return CreateRefCursorParam("data");
		}


		/// <summary>
		/// Adds the cursor parameter only if the name is absent, so repeated calls don't create
		/// duplicates. The fetch size is set even when the parameter already existed.
		/// </summary>
		internal void AddRefCursorParam(OracleCommand cmd, string paramName)
		{            
			if (!cmd.Parameters.Contains(paramName)) cmd.Parameters.Add(CreateRefCursorParam(paramName));
			cmd.InitialLONGFetchSize = LongFetchSize;
		}

		internal void AddRefCursorParam(OracleCommand cmd)
		{
			AddRefCursorParam(cmd, "data");
		}

		/// <summary>
		/// Returns true on a cache hit, after replacing all of the command's parameters with fresh
		/// copies of the cached templates. On a miss the command is left untouched.
		/// </summary>
		bool AddParamsFromCache(OracleCommand cmd)
		{
			bool found = false;
			ArrayList oldParams = null;

			// The lock covers only the lookup. The list is read after the lock is released, which
			// relies on AddParamsToCache never altering an entry once it has been added.
			lock(procs.SyncRoot)
			{
				found = procs.Contains(cmd.CommandText);
				if (found) 
				{
					oldParams = (ArrayList)procs[cmd.CommandText];
				}
			}

			if (found) 
			{
				// Any parameters the caller added before the call are discarded on a hit.
				cmd.Parameters.Clear();
				foreach(OracleParameter oldParam in oldParams)
				{
					// Only name, type, size, source column and direction are copied. Values and
					// any other settings on the template do not carry over.
					OracleParameter param = new OracleParameter(oldParam.ParameterName, oldParam.OracleDbType, oldParam.Size, oldParam.SourceColumn);
					param.Direction = oldParam.Direction;
					cmd.Parameters.Add(param);
					// InitialLONGFetchSize is a command setting that the cache does not store, so
					// it is applied again whenever a cursor parameter is restored.
					if (param.OracleDbType == OracleDbType.RefCursor) cmd.InitialLONGFetchSize = LongFetchSize;
				}
			}

			return found;
		}

		/// <summary>
		/// Snapshots the command's parameters outside the lock. If another thread stored the same
		/// key first, this copy is dropped.
		/// </summary>
		void AddParamsToCache(OracleCommand cmd)
		{
			ArrayList newParams = new ArrayList(cmd.Parameters.Count);
			foreach (OracleParameter param in cmd.Parameters)
			{
				OracleParameter newParam = new OracleParameter(param.ParameterName, param.OracleDbType, param.Size, param.SourceColumn);
				newParam.Direction = param.Direction;
				newParams.Add(newParam);
			}
			lock(procs.SyncRoot)
			{
				if (!procs.Contains(cmd.CommandText))
				{
					procs.Add(cmd.CommandText, newParams);
				}
			}
		}

		/// <summary>
		/// Maps a column type to a parameter type. Int32 is the default, so int and any unlisted
		/// type such as bool or decimal become Int32. For example, a string column with
		/// defNvarcharSize 256 yields an NVarchar2 parameter of size 256. A byte[] column yields
		/// Blob or LongRaw, depending on useLOB, with size 1048576.
		/// </summary>
		OracleParameter CreateParameterFromCol(DataColumn column, bool useLOB, int defNvarcharSize)
		{
			OracleDbType paramType = OracleDbType.Int32;

			if (column.DataType == typeof(string)) paramType = OracleDbType.NVarchar2;
			else if (column.DataType == typeof(DateTime)) paramType = OracleDbType.Date;
			else if (column.DataType == typeof(long)) paramType = OracleDbType.Int64;
			else if (column.DataType == typeof(byte[])) paramType = useLOB ? OracleDbType.Blob : OracleDbType.LongRaw;

			OracleParameter param = new OracleParameter(column.ColumnName, paramType);
			param.SourceColumn = column.ColumnName;
			
			// Auto-increment int and long columns become InputOutput, so a key the procedure
			// writes back can flow into the row's source column.
			if ((column.DataType == typeof(int) || column.DataType == typeof(long)) && column.AutoIncrement)
				param.Direction = ParameterDirection.InputOutput;

			if (column.DataType == typeof(string))
				param.Size = defNvarcharSize;
			else if (column.DataType == typeof(byte[]))
				param.Size = 1024*1024;

			return param;
		}

		/// <summary>
		/// Adds one parameter per column in column order. Unless the command binds by name, that
		/// order must match the procedure's argument order.
		/// </summary>
		void AddParamsFromDatatable(OracleCommand cmd, DataTable table, bool useLOB, int defNvarcharSize)
		{
			foreach (DataColumn column in table.Columns)
			{
				cmd.Parameters.Add(CreateParameterFromCol(column, useLOB, defNvarcharSize));
			}
		}

		/// <summary>
		/// Entry point. On a cache miss the switch picks parameters by exact command text. Text
		/// that matches no case adds nothing, yet the command's current parameter list, possibly
		/// empty, is still cached and reused on later calls.
		/// </summary>
		public void BuildCmdParams(OracleCommand cmd, DataTable sourceTable, bool useLOB)
		{
			if (!AddParamsFromCache(cmd))
			{
				// When sourceTable is null, each Update case falls back to a table from a newly
				// created typed dataset, so only its column schema is used.
				DataTable table = sourceTable;
				switch(cmd.CommandText)
				{
					case @"""RageDiskCataloguePackage"".DeleteCategory":
						// Delete parameters carry a source column, so a data adapter fills them
						// from the matching column of each row.
						cmd.Parameters.Add("CategoryID", OracleDbType.Int32, 0, "CategoryID");
						break;

					case @"""RageDiskCataloguePackage"".DeleteContact":
						cmd.Parameters.Add("ContactID", OracleDbType.Int32, 0, "ContactID");
						break;

					case @"""RageDiskCataloguePackage"".DeleteDisk":
						cmd.Parameters.Add("DiskID", OracleDbType.Int32, 0, "DiskID");
						break;

					case @"""RageDiskCataloguePackage"".DeleteDiskAttribute":
						cmd.Parameters.Add("DiskAttributeID", OracleDbType.Int32, 0, "DiskAttributeID");
						break;

					case @"""RageDiskCataloguePackage"".DeleteDiskCategory":
					case @"""RageDiskCataloguePackage"".UpdateDiskCategory":
						cmd.Parameters.Add("DiskID", OracleDbType.Int32, 0, "DiskID");
						cmd.Parameters.Add("CategoryID", OracleDbType.Int32, 0, "CategoryID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteDiskShareAssignment":
						cmd.Parameters.Add("UserID", OracleDbType.Int32, 0, "UserID");
						cmd.Parameters.Add("DiskID", OracleDbType.Int32, 0, "DiskID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteFile":
						cmd.Parameters.Add("FileID", OracleDbType.Int32, 0, "FileID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteFileAttribute":
						cmd.Parameters.Add("FileAttributeID", OracleDbType.Int32, 0, "FileAttributeID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteFilter":
						cmd.Parameters.Add("FilterID", OracleDbType.Int32, 0, "FilterID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteFolder":
						cmd.Parameters.Add("FolderID", OracleDbType.Int32, 0, "FolderID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteFolderAttribute":
						cmd.Parameters.Add("FolderAttributeID", OracleDbType.Int32, 0, "FolderAttributeID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteLendDiskAssignment":
						cmd.Parameters.Add("ContactID", OracleDbType.Int32, 0, "ContactID");
						cmd.Parameters.Add("DiskID", OracleDbType.Int32, 0, "DiskID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteRole":
						cmd.Parameters.Add("RoleID", OracleDbType.Int32, 0, "RoleID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteUser":
						cmd.Parameters.Add("UserID", OracleDbType.Int32, 0, "UserID");
						break;
			
					case @"""RageDiskCataloguePackage"".DeleteUserRoleAssignment":
						cmd.Parameters.Add("UserID", OracleDbType.Int32, 0, "UserID");
						cmd.Parameters.Add("RoleID", OracleDbType.Int32, 0, "RoleID");
						break;
			
					case @"""RageDiskCataloguePackage"".GetCategories":
					case @"""RageDiskCataloguePackage"".GetFilters":
					case @"""RageDiskCataloguePackage"".GetRoles":
					case @"""RageDiskCataloguePackage"".GetDiskCategories":
						// These procedures take no input and return a single cursor named "data".
						AddRefCursorParam(cmd);
						break;
			
					case @"""RageDiskCataloguePackage"".GetDiskAttributes":
					case @"""RageDiskCataloguePackage"".GetDiskFolders":
					case @"""RageDiskCataloguePackage"".GetDiskShareAssignments":
						// Inputs added without a source column must have their Value set by the
						// caller after this build.
						cmd.Parameters.Add("DiskID", OracleDbType.Int32);
						AddRefCursorParam(cmd);
						break;
			
					case @"""RageDiskCataloguePackage"".GetDisks":
						cmd.Parameters.Add("UserID", OracleDbType.Int32);
						AddRefCursorParam(cmd);
						break;
			
					case @"""RageDiskCataloguePackage"".GetFileAttributes":
						cmd.Parameters.Add("FileID", OracleDbType.Int32);
						AddRefCursorParam(cmd);
						break;
			
					case @"""RageDiskCataloguePackage"".GetFolderFiles":
					case @"""RageDiskCataloguePackage"".GetFolderAttributes":
						cmd.Parameters.Add("FolderID", OracleDbType.Int32);
						AddRefCursorParam(cmd);
						break;
			
					case @"""RageDiskCataloguePackage"".GetLogin":
						cmd.Parameters.Add("Login", OracleDbType.NVarchar2);
						AddRefCursorParam(cmd);
						break;
			
					case @"""RageDiskCataloguePackage"".GetUser":
					case @"""RageDiskCataloguePackage"".GetUserContacts":
						cmd.Parameters.Add("UserID", OracleDbType.NVarchar2);
						AddRefCursorParam(cmd);
						// This case returns two cursors, "data" and "data1", in that order.
						AddRefCursorParam(cmd, "data1");
						break;
			            
					case @"""RageDiskCataloguePackage"".GetUserShareAssignments":
					case @"""RageDiskCataloguePackage"".GetUsers":
						AddRefCursorParam(cmd);
						AddRefCursorParam(cmd, "data1");
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateCategory":
						// The last argument is the NVarchar2 size applied to every string column
						// of the table.
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.CategoriesData().Categories, useLOB, 256);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateContact":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.ContactsData().Contacts, useLOB, 64);
						// These overrides run after the column-derived sizes, so they take
						// precedence. Each applies only if the table has that column.
						if (cmd.Parameters.Contains("Email")) cmd.Parameters["Email"].Size = 510;
						if (cmd.Parameters.Contains("Notes")) cmd.Parameters["Notes"].Size = 510;
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateDisk":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DisksData().Disks, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateDiskAttribute":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DisksData().DiskAttributes, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateDiskShareAssignment":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DiskSharingData().DiskShares, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateFile":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DisksData().Files, useLOB, 510);
						// FileType is given size 256, narrower than the 510 used for the table's
						// other string columns.
						if (cmd.Parameters.Contains("FileType")) cmd.Parameters["FileType"].Size = 256;
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateFileAttribute":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DisksData().FileAttributes, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateFilter":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.FiltersData().Filters, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateFolder":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DisksData().Folders, useLOB, 510);
						// FullName is given size 4000, wider than the 510 used for the table's
						// other string columns.
						if (cmd.Parameters.Contains("FullName")) cmd.Parameters["FullName"].Size = 4000;
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateFolderAttribute":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.DisksData().FolderAttributes, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateLendDiskAssignment":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.ContactsData().LendDiskAssignments, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateRole":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.RolesData().UserRoles, useLOB, 200);
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateUser":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.UsersData().Users, useLOB, 64);
						if (cmd.Parameters.Contains("Email")) cmd.Parameters["Email"].Size = 510;
						if (cmd.Parameters.Contains("Notes")) cmd.Parameters["Notes"].Size = 510;
						break;
			
					case @"""RageDiskCataloguePackage"".UpdateUserRoleAssignment":
						AddParamsFromDatatable(cmd, table != null ? table : new DiskCatalogue.Common.UsersData().UserRoleAssignments, useLOB, 510);
						break;
			
					case @"""RageDiskCataloguePackage"".FindDuplicates":
						// Parameters are added in this order, with the cursor last, since unnamed
						// binding would match arguments by position.
						cmd.Parameters.Add("UserID", OracleDbType.Int32);
						cmd.Parameters.Add("SearchPattern", OracleDbType.NVarchar2);
						cmd.Parameters.Add("IgnoreSizes", OracleDbType.Int32);
						AddRefCursorParam(cmd);
						break;
				}

				// Caches whatever the command now holds, whether those parameters came from a
				// matching case, from the caller, or from neither.
				AddParamsToCache(cmd);			
			}

		}
	}
}
