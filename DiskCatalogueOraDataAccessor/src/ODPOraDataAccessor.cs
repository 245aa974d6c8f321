/*
 * Gives the base Oracle accessor ODP.NET connections, stored-procedure commands, typed parameters
 * and ref-cursor parameters, so the base class's data operations can run against Oracle. Most
 * public members just pair a base-class operation with the OracleParameter objects it needs,
 * mostly created through paramCache. Creating and opening a database are interactive: a dialog is
 * shown again and again until the schema is built or a connection opens, or the user cancels. When
 * a connection is created, the type of one table column decides useLOB, and CreateSPCommand passes
 * that flag on when it builds parameters from a DataTable. Errors are reported through the shared
 * lastError and lastErrorCode fields, which the returned ErrorCodes value mirrors.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using Oracle.DataAccess.Client;

using DiskCatalogue.Controls;
using DiskCatalogue.Common;

namespace DiskCatalogue.OraDataAccessor
{
	/// <summary>
	/// Oracle Database data access component for the Disk Catalogue application using ODP.NET.
	/// </summary>
	public class ODPOraDataAccessor : BaseOraDataAccessor, IDataAccessor
	{
        /// <summary>
        /// Creates ref-cursor parameters for the Get* calls, and builds a command's parameters from
        /// a DataTable when CreateSPCommand is given no explicit parameters.
        /// </summary>
        private ODPParamsCache paramCache = new ODPParamsCache();
        /// <summary>
        /// Set by OnConnectionCreated from the probed column type and passed to
        /// paramCache.BuildCmdParams; it stays false if the probe throws or returns no open reader.
        /// </summary>
        private bool useLOB = false;

        /// <summary>
        /// The base class receives the ODP.NET data adapter type, which ties its generic update
        /// code to this provider.
        /// </summary>
        public ODPOraDataAccessor()
            : base(false, typeof(Oracle.DataAccess.Client.OracleDataAdapter))
        {
        }

        #region Public interface implementation

        public string ProviderName
        {
            // A fixed display string that does not depend on the installed client.
            get { return "Oracle® Database (ODP.NET 10.1.0.2.0 Client by Oracle®)"; }
        }

        public string LocalizedProviderName
        {
            // Looked up by resource key, so the text follows the current UI language.
            get { return Localizer.GetString("OBPProviderName"); }
        }

        #region Database-related functions

        /// <summary>
        /// When no one is logged in, CheckLoggedIn throws NotLoggedInException, which is swallowed
        /// without setting an error, so the call returns whatever code ClearError left.
        /// </summary>
        public ErrorCodes DisplayDatabaseProperties()
        {
            Log.enter("DisplayDatabaseProperties()");
            ClearError();

            try
            {
                CheckLoggedIn();

                // The using block disposes the properties form once the modal dialog closes.
                using (frmOraDatabaseProps dbProps = new frmOraDatabaseProps(this))
                {
                    dbProps.ShowDialog(this.parentForm as Form);
                }
            }
            catch (NotLoggedInException)
            {
                // do nothing
            }
            catch (Exception e)
            {
                Log.error(e);
                lastError = e.Message;
                lastErrorCode = ErrorCodes.UnhandledException;
            }

            Log.leave("DisplayDatabaseProperties() = {0}", lastErrorCode);
            return lastErrorCode;
        }
        #endregion

        #region DataAccessor state management

        /// <summary>
        /// Built on first use and kept in the static sLog, so every instance writes to the same
        /// ODPOraDataAccessor.log in the application's base directory.
        /// </summary>
        internal override Logger Log
        {
            get
            {
                if (sLog == null)
                    sLog = new Logger(AppDomain.CurrentDomain.BaseDirectory + "ODPOraDataAccessor.log", "ODPOraDataAccessor");

                return sLog;
            }
        }

        /// <summary>
        /// Probes the attribute table once per new connection. The filter DiskAttributeID = 0 is
        /// only there to get column metadata from the reader. Any failure, such as a missing table,
        /// is swallowed and useLOB keeps its earlier value. The finally block makes sure the base
        /// class's handling runs either way.
        /// </summary>
        protected override void OnConnectionCreated(IDbConnection connection)
        {
            try
            {
                OracleCommand cmd = new OracleCommand("select \"DiskAttributeID\", \"AttributeValue\" from \"dctDiskAttributes\" where \"DiskAttributeID\" = 0",
                    connection as OracleConnection);

                OracleDataReader reader = cmd.ExecuteReader();
                if ((reader != null) &&
                    (!reader.IsClosed))
                {
                    // FieldCount-1 is the last selected column, AttributeValue. A type name such
                    // as "BLOB" or "NCLOB" contains "lob" once lower-cased and sets useLOB to
                    // true, while "NVARCHAR2" sets it to false.
                    string dataTypeName = reader.GetDataTypeName(reader.FieldCount-1);
                    useLOB = dataTypeName.ToLower().IndexOf("lob") > -1;
                    Log.trace("BLOB fields are {0}used", (useLOB ? String.Empty : "NOT "));
                }
            }
            catch (Exception)
            {
                // swallow exception
            }
            finally 
            {
                base.OnConnectionCreated(connection);
            }
        }
        #endregion

        /// <summary>
        /// The base class's GetConnection is given the OracleConnection type to use.
        /// </summary>
        internal override IDbConnection DbConnection
        {
            get { return GetConnection(typeof(OracleConnection)); }
        }

        internal OracleConnection Connection
        {
            // A hard cast, so it throws InvalidCastException if the base ever returns a connection
            // of another type.
            get { return (OracleConnection)DbConnection; }
        }

        /// <summary>
        /// Opens a temporary connection, after AddConnectionTimeout has adjusted the connection
        /// string, and hands it with its server version to the base overload that creates the
        /// schema. It does not call ClearError, so callers reset the error state first. A
        /// DllNotFoundException reaches the outer catch only when it is thrown while the
        /// OracleConnection is being constructed. Once inside the inner try, a failure to open or
        /// to create the schema falls into the generic catch and becomes UnhandledException with
        /// the raw message.
        /// </summary>
        private ErrorCodes CreateDBSchema(string connStr, string tablespaceName, string tablespaceFile)
        {
            Log.enter("CreateDBSchema(connStr: '{0}')", connStr);
            try
            {
                OracleConnection conn = new OracleConnection(AddConnectionTimeout(connStr));
                try
                {
                    conn.Open();
                    try
                    {
                        lastErrorCode = CreateDBSchema(conn, tablespaceName, tablespaceFile, conn.ServerVersion);
                    }
                    finally
                    {
                        // The temporary connection is closed only if it is still open, so a failed
                        // Open does not lead to a second exception here.
                        if (conn.State == ConnectionState.Open)
                            conn.Close();
                    }
                }
                catch (Exception e)
                {
                    Log.error(e);
                    lastError = e.Message;
                    lastErrorCode = ErrorCodes.UnhandledException;
                }
            }
            catch (DllNotFoundException e)  // ORA/ODP/XCAT
            {
                Log.error(e);
                lastError = String.Format(Localizer.GetString("ODPAccessor.errDLLNotFound"), e.Message);
                lastErrorCode = ErrorCodes.UnhandledException;
            }

            Log.leave("CreateDBSchema() = {0}", lastErrorCode);
            return lastErrorCode;
        }

        /// <summary>
        /// Clears ConnectionString first, so a connection string is stored only after a schema is
        /// created. With breakOnError false, a failure shows its message and the dialog is shown
        /// again. With breakOnError true, the loop ends and lastErrorCode keeps the failure code.
        /// </summary>
        public ErrorCodes CreateDatabase(bool breakOnError)
		{
			Log.enter("CreateDatabase()");
            ClearError();

            ConnectionString = String.Empty;
			try 
			{
                string connStr = String.Empty;
                string tablespace = String.Empty;
                string tablespaceFile = String.Empty;
				
                using (frmNewDatabaseMS dbMS = new frmNewDatabaseMS(true))
                {
                    DialogResult dRes = DialogResult.Cancel;
                    while ((dRes = dbMS.GetNewDBParams(parentForm as Form)) == DialogResult.OK)
                    {
                        ClearError();
                        connStr = dbMS.ConnectionString;
                        // When the dialog does not ask for a tablespace, the name and file are
                        // cleared so none from an earlier pass of this loop is used.
                        if (dbMS.CreateTablespace)
                        {
                            tablespace = dbMS.Tablespace;
                            tablespaceFile = dbMS.TablespaceFile;
                        }
                        else
                        {
                            tablespace = String.Empty;
                            tablespaceFile = String.Empty;
                        }

                        // String.Replace changes every occurrence of the character, and the length
                        // never changes, so the index loop stays in bounds. For example,
                        // "data|1.dbf" becomes "data_1.dbf".
                        for (int i = 0; i < tablespaceFile.Length; i++)
                            if (Array.IndexOf(Path.InvalidPathChars, tablespaceFile[i]) > -1)
                                tablespaceFile = tablespaceFile.Replace(tablespaceFile[i], '_');

                        // CreateDBSchema leaves its result in lastErrorCode as well, and the
                        // branches below test that value.
                        lastErrorCode = CreateDBSchema(connStr, tablespace, tablespaceFile);

                        if (lastErrorCode == ErrorCodes.Success)
                        {
                            // Only the successful connection string is kept; the connection used
                            // to build the schema was already closed inside CreateDBSchema.
                            this.connectionString = connStr;
                            break;
                        }
                        else if (breakOnError)
                            break;
                        else
                            MiscFunc.ShowError(this.parentForm, LastError, false);
                    }
                    // Cancelling the dialog reports UserCanceled in place of any error left by an
                    // earlier failed attempt.
                    if (dRes != DialogResult.OK)
                        lastErrorCode = ErrorCodes.UserCanceled;
                }
			}
            catch (DllNotFoundException e)  // ORA/ODP/XCAT
            {
                Log.error(e);
                lastError = String.Format(Localizer.GetString("ODPAccessor.errDLLNotFound"), e.Message);
                lastErrorCode = ErrorCodes.UnhandledException;
            }
            catch (Exception e)
			{
                Log.error(e);
                lastError = e.Message;
                lastErrorCode = ErrorCodes.UnhandledException;
            }

            Log.leave("CreateDatabase()");
            return lastErrorCode;
        }

        /// <summary>
        /// Prompts for an existing database's parameters and tries to open a connection. An opened
        /// connection and its connection string are stored only on success.
        /// </summary>
        public ErrorCodes OpenDatabase(bool breakOnError)
		{
            Log.enter("OpenDatabase()");
            ClearError();

            try 
            {
                string connStr = String.Empty;

                using (frmNewDatabaseMS dbex = new frmNewDatabaseMS(true))
                {
                    DialogResult dRes = DialogResult.Cancel;
                    // Repeats until a connection opens or the user cancels. With breakOnError set,
                    // a failed open leaves the loop without storing the connection or its
                    // connection string, and lastErrorCode still holds the error.
                    while ((dRes = dbex.GetExistingDBParams(this.parentForm as Form)) == DialogResult.OK)
                    {
                        ClearError();
                        connStr = dbex.ConnectionString;
                        // Each pass builds a new connection from the string entered in the dialog,
                        // with AddConnectionTimeout applied, so a failed attempt does not affect
                        // the next one.
                        OracleConnection cnn = new OracleConnection(AddConnectionTimeout(connStr));
                        try
                        {
                            cnn.Open();
                        }
                        catch (Exception e)
                        {
                            Log.error(e);
                            this.lastError = e.Message;
                            this.lastErrorCode = ErrorCodes.UnhandledException;
                            // The connection that failed to open is disposed before the loop
                            // either asks again or stops.
                            MiscFunc.DoDispose(cnn);

                            if (!breakOnError)
                            {
                                MiscFunc.ShowError(this.parentForm, e.Message, false);
                                continue;
                            }
                            break;
                        }

                        // Reached only after Open succeeds; the new connection replaces the stored
                        // this.connection.
                        this.ConnectionString = connStr;
                        this.connection = cnn;
                        break;
                    }
                    // As in CreateDatabase, a cancelled dialog reports UserCanceled, replacing any
                    // error from an earlier failed attempt.
                    if (dRes != DialogResult.OK)
                        lastErrorCode = ErrorCodes.UserCanceled;
                }
            }
            catch (DllNotFoundException e)  // ORA/ODP/XCAT
            {
                Log.error(e);
                lastError = String.Format(Localizer.GetString("ODPAccessor.errDLLNotFound"), e.Message);
                lastErrorCode = ErrorCodes.UnhandledException;
            }
            catch (Exception e)
			{
                Log.error(e);
				lastError = e.Message;
                lastErrorCode = ErrorCodes.UnhandledException;
			}

            Log.leave("OpenDatabase() = {0}", lastErrorCode);
            return lastErrorCode;
        }
		#endregion

		#region IDataAccessor implementation

		public ErrorCodes CheckLogin(string userName, string password, out UsersData userData)
		{
			// Supplies the login name as an NVarchar2 parameter and a ref cursor that receives the
			// user data.
			return CheckLogin(userName, password, out userData, new OracleParameter(parmLogin, OracleDbType.NVarchar2), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes Login(string userName, string password)
		{
			// The first array pairs the login parameter with a result cursor. The second pairs a
			// user ID parameter with two cursors, the second of them named parmData1.
			return Login(userName, password, 
				new OracleParameter[]{new OracleParameter(parmLogin, OracleDbType.NVarchar2), paramCache.CreateRefCursorParam()}, 
				new OracleParameter[]{new OracleParameter(parmUserID, OracleDbType.Int32), paramCache.CreateRefCursorParam(), paramCache.CreateRefCursorParam(parmData1)});
		}

        #region Command and parameters generation

        /// <summary>
        /// Explicit parameters take priority over any built from a DataTable. Only a null array
        /// makes paramCache build parameters from sourceData, using the useLOB flag, so an empty
        /// array gives a command with no parameters. A parameter whose name is already on the
        /// command is skipped, so of two with the same name only the first is added.
        /// </summary>
        protected override IDbCommand CreateSPCommand(string spName, IDbConnection connection, DataTable sourceData, bool prepare, 
            params IDbDataParameter[] parameters)
        {
            OracleCommand cmd = new OracleCommand(spName, connection as OracleConnection);
            cmd.CommandTimeout = BaseOraDataAccessor.commandTimeout;
            cmd.CommandType = CommandType.StoredProcedure;
		
            if (parameters != null)
            {
                // use predefined parameters
                foreach (IDbDataParameter param in parameters)
                    if (!cmd.Parameters.Contains(param.ParameterName))
                        cmd.Parameters.Add(param);
            }
            else
                paramCache.BuildCmdParams(cmd, sourceData, useLOB);
		
            if (prepare)
                cmd.Prepare();

            return cmd;
        }

        private OracleCommand CreateSPCommand(string spName, IDbConnection connection, DataTable sourceData, bool prepare)
        {
            // Passing null as the params argument gives a null array rather than an array holding
            // one null, so the parameters are always built from sourceData.
            return (OracleCommand)CreateSPCommand(spName, connection, sourceData, prepare, null);
        }

        #endregion

        #region Roles interface functions

        public ErrorCodes GetRoles(out RolesData data)
		{
            // The single ref cursor receives the roles rows.
            return GetRoles(out data, paramCache.CreateRefCursorParam());
		}

		public ErrorCodes UpdateRoles(ref RolesData data)
		{
            return DoUpdateRoles(ref data);
		}
		#endregion

		#region Categories interface functions

		/// <summary>
		/// Retrieves the list of disk categories. See <see cref="DiskCatalogue.Common.CategoriesData"/> for the 
		/// details of the retrieved data.
		/// </summary>
		/// <param name="data">Returned categories data</param>
		/// <returns><b>ErrorCodes.Success</b> if the call has succeeded, or one of the other <see cref="DiskCatalogue.Common.ErrorCodes"/>
		/// error codes otherwise.</returns>
		public ErrorCodes GetCategories(out CategoriesData data)
		{
			return GetCategories(out data, paramCache.CreateRefCursorParam());
		}

		/// <summary>
		/// Updates the list of disk categories. See <see cref="DiskCatalogue.Common.CategoriesData"/> for the 
		/// details of the updated data.
		/// </summary>
		/// <param name="data">Categories data to be updated in the database.</param>
		/// <returns><b>ErrorCodes.Success</b> if the call has succeeded, or one of the other <see cref="DiskCatalogue.Common.ErrorCodes"/>
		/// error codes otherwise.</returns>
		public ErrorCodes UpdateCategories(ref CategoriesData data)
		{
			return DoUpdateCategories(ref data);
		}
		#endregion

		#region User Shares Management functions

		public ErrorCodes GetUserShareAssignments(int userID, out DiskSharingData data)
		{
			// An Int32 parameter holds the user ID, and a ref cursor returns that user's share
			// assignments.
			return GetUserShareAssignments(
				userID, 
				out data, 
				new OracleParameter(parmUserID, OracleDbType.Int32), 
				paramCache.CreateRefCursorParam());
		}

		public ErrorCodes GetDiskShareAssignments(int diskID, out DiskSharingData data)
		{
			// Same pattern as GetUserShareAssignments, but keyed by disk ID.
			return GetDiskShareAssignments(
				diskID, 
				out data, 
				new OracleParameter(parmDiskID, OracleDbType.Int32), 
				paramCache.CreateRefCursorParam());
		}

		public ErrorCodes UpdateShareAssignments(ref DiskSharingData data)
		{
			return DoUpdateShareAssignments(ref data);
		}
		#endregion

		#region Disk Categories Management functions

		public ErrorCodes GetDiskCategories(out DiskCategoriesData data)
		{
            return GetDiskCategories(out data, paramCache.CreateRefCursorParam());
		}

		public ErrorCodes UpdateDiskCategories(ref DiskCategoriesData data)
		{
			return DoUpdateDiskCategories(ref data);
		}
		#endregion

		#region Users Management functions

		public ErrorCodes GetUsers(out UsersData data)
		{
			// Two cursors are passed, the second named parmData1, so the base class can fill two
			// result sets.
			return GetUsers(out data, paramCache.CreateRefCursorParam(), paramCache.CreateRefCursorParam(parmData1));
		}

		public ErrorCodes GetUser(int userID, out UsersData data)
		{
			return GetUser(userID, out data, new OracleParameter(parmUserID, OracleDbType.Int32), paramCache.CreateRefCursorParam(), paramCache.CreateRefCursorParam(parmData1));
		}

		/// <summary>
		/// The logged-in user's row state is read before the update runs. If that row was changed
		/// in data, the cached loggedInUser is reloaded once the update succeeds. For example, if
		/// user 5 is logged in and their row is Modified, GetUser(5) runs after a successful save.
		/// If the row is absent or Unchanged, no reload happens.
		/// </summary>
		public ErrorCodes UpdateUsers(ref UsersData data)
		{
			// check if logged in user's data has changed
			bool loggedInHasChanged = false;
			int userID = 0;
			if ((LoggedInUser != null) && (LoggedInUser.Users.Count > 0))
			{
				userID = LoggedInUser.Users[0].UserID;
				UsersData.User user = data.Users.FindByUserID(userID);
				if (user != null)
				{
					loggedInHasChanged = user.RowState != DataRowState.Unchanged;
				}
				Log.trace("Logged in user is {0}modified.", loggedInHasChanged ? String.Empty : "NOT ");
			}

			ErrorCodes result = UpdateUsers(ref data, new OracleRowUpdatedEventHandler(UsersData_Users_RowUpdated));
			// The check uses lastErrorCode, which the base update leaves set, not the local
			// result.
			if (lastErrorCode == ErrorCodes.Success)
			{
				if (loggedInHasChanged)
				{
					// handle LoggedInUser property...
					Log.trace("Refreshing logged in user info...");
					GetUser(userID, out loggedInUser);
				}
			}
			return result;
		}

		/// <summary>
		/// Adapts the base class's row-updated handling to the OracleRowUpdatedEventHandler
		/// delegate type that the ODP.NET adapter raises.
		/// </summary>
		private void UsersData_Users_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
		{
            OnUsersData_Users_RowUpdated(sender, e);
		}
		#endregion

		#region Disks Management functions

		public ErrorCodes GetDisks(int userID, out DisksData data)
		{
			// The user ID is bound as Int32, and a ref cursor returns that user's disks.
			return GetDisks(userID, out data, new OracleParameter(parmUserID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes GetDiskFolders(ref DisksData data, int parentDiskID)
		{
            // The child loaders below all bind a single Int32 parent ID and one result cursor.
            return GetDiskFolders(ref data, parentDiskID, new OracleParameter(parmDiskID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes GetFolderFiles(ref DisksData data, int parentFolderID)
		{
            return GetFolderFiles(ref data, parentFolderID, new OracleParameter(parmFolderID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes GetDiskAttributes(ref DisksData data, int parentDiskID)
		{
            return GetDiskAttributes(ref data, parentDiskID, new OracleParameter(parmDiskID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes GetFolderAttributes(ref DisksData data, int parentFolderID)
		{
            return GetFolderAttributes(ref data, parentFolderID, new OracleParameter(parmFolderID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes GetFileAttributes(ref DisksData data, int parentFileID)
		{
            return GetFileAttributes(ref data, parentFileID, new OracleParameter(parmFileID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes UpdateDisks(ref DisksData data)
		{
            // Three separate handlers are supplied, one for each table's adapter: disks, folders
            // and files.
            return DoUpdateDisks(ref data, new OracleRowUpdatedEventHandler(DisksData_Disks_RowUpdated), new OracleRowUpdatedEventHandler(DisksData_Folders_RowUpdated), new OracleRowUpdatedEventHandler(DisksData_Files_RowUpdated));
		}

		private void DisksData_Disks_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
		{
            // Passes the folders handler along with the event to the base class.
            DisksData_Disks_RowUpdated(sender, e, new OracleRowUpdatedEventHandler(DisksData_Folders_RowUpdated));
		}

		private void DisksData_Folders_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
		{
            // Passes itself together with the files handler to the base class.
            DisksData_Folders_RowUpdated(sender, e, new OracleRowUpdatedEventHandler(DisksData_Folders_RowUpdated), new OracleRowUpdatedEventHandler(DisksData_Files_RowUpdated));
		}

		private void DisksData_Files_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
		{
            OnDisksData_Files_RowUpdated(sender, e);
		}
		#endregion

		#region Filters Management functions

		public ErrorCodes GetFilters(out FiltersData data)
		{
            // One ref cursor returns all filters.
            return GetFilters(out data, paramCache.CreateRefCursorParam());
		}

		public ErrorCodes UpdateFilters(ref FiltersData data)
		{
			return DoUpdateFilters(ref data);
		}
		#endregion

		#region Search functions

		public ErrorCodes Search(SearchSource src, SearchType type, string searchPattern, int userID, int maxRows, ref SearchResults data)
		{
            // Each of the three patterns (file, folder, disk) has its own NVarchar2 parameter, and
            // each has a matching Int32 user parameter.
            return Search(src, type, searchPattern, userID, maxRows, ref data, 
                new OracleParameter(parmFilePattern, OracleDbType.NVarchar2),
                new OracleParameter(parmFolderPattern, OracleDbType.NVarchar2),
                new OracleParameter(parmDiskPattern, OracleDbType.NVarchar2),
                new OracleParameter(parmUserParamFile, OracleDbType.Int32),
                new OracleParameter(parmUserParamFolder, OracleDbType.Int32),
                new OracleParameter(parmUserParamDisk, OracleDbType.Int32));
		}

		public ErrorCodes GetUserStatistics(int userID, out DisksStatsData data)
		{
            // The user ID is bound as Int32, and the cursor returns that user's disk statistics.
            return GetUserStatistics(userID, out data, new OracleParameter(parmUserID, OracleDbType.Int32), paramCache.CreateRefCursorParam());
		}

		public ErrorCodes FindDuplicateFiles(int userID, string searchPattern, bool ignoreFileSizes, ref DuplicateFilesData data)
		{
            // The ignoreFileSizes flag travels as an Int32 parameter, because the parameter list
            // has no boolean type.
            return FindDuplicateFiles(userID, searchPattern, ignoreFileSizes, ref data,
                new OracleParameter(parmUserID, OracleDbType.Int32),
                new OracleParameter(parmSearchPattern, OracleDbType.NVarchar2),
                new OracleParameter(parmIgnoreSizes, OracleDbType.Int32),
                paramCache.CreateRefCursorParam());
		}
		#endregion

        #region Work diary data functions

        public ErrorCodes GetUserContacts(int userID, out ContactsData data)
        {
            // Like GetUsers, this uses two cursors, the second named parmData1, for the user's
            // contacts.
            return GetUserContacts(userID, out data,
                new OracleParameter(parmUserID, OracleDbType.Int32),
                paramCache.CreateRefCursorParam(),
                paramCache.CreateRefCursorParam(parmData1));
        }

        public ErrorCodes UpdateContacts(ref ContactsData data)
        {
            // The handler is wrapped in the ODP.NET delegate type expected by the contacts
            // adapter.
            return UpdateContacts(ref data, new OracleRowUpdatedEventHandler(ContactsData_Contacts_RowUpdated));
        }

        private void ContactsData_Contacts_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
        {
            // Forwards each contacts row-updated event to the base class's shared handler.
            OnContactsData_Contacts_RowUpdated(sender, e);
        }
        #endregion
        #endregion

        #region Non-public class fields

        /// <summary>
        /// Static, so all instances share one logger, which the Log property creates lazily.
        /// </summary>
        protected static Logger sLog = null;

        #endregion
	}
}
