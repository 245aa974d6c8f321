/*
 * Implements the catalogue's data-access interface over the Microsoft System.Data.OracleClient
 * provider. Most public members forward to inherited methods of the same name, supplying
 * Oracle-typed parameter objects (mostly output ref-cursor parameters) and row-updated handlers
 * for that provider. Creating and opening a database loop over a dialog until success, cancel, or,
 * when breakOnError is set, the first failure. The outcome is recorded in the lastError and
 * lastErrorCode state that each public call resets and returns. Stored procedure commands get
 * their parameters either from the caller or from MSParamsCache. That process-wide table derives
 * each procedure's parameter list from the server once and hands out fresh copies afterwards.
 */
using System;
using System.Collections;
using System.Data;
using System.Data.OracleClient;
using System.Windows.Forms;
using System.IO;

using DBC = DiskCatalogue.Common;

namespace DiskCatalogue.OraDataAccessor
{
    public class MSOraDataAccessor : BaseOraDataAccessor, DBC.IDataAccessor, System.IDisposable
    {
        /// <summary>
        /// Static, so every instance of this accessor writes to the same logger, which the Log
        /// property creates on first access.
        /// </summary>
        protected static DBC.Logger sLog = null;

        #region Constructor...

        /// <summary>
        /// Hands the base class the OracleDataAdapter type to use for this provider.
        /// </summary>
        public MSOraDataAccessor()
            : base(true, typeof(OracleDataAdapter)) {}

        #endregion
        #region IDataAccessor members

        public string ProviderName
        {
            get
            {
                // Fixed, non-localized name; LocalizedProviderName reads the "MSProviderName"
                // resource instead.
                return "Oracle® Database (Microsoft® Provider)";
            }
        }

        public string LocalizedProviderName
        {
            get
            {
                return Localizer.GetString("MSProviderName");
            }
        }

        public DBC.ErrorCodes DisplayDatabaseProperties()
        {
            Log.enter("DisplayDatabaseProperties()");

            ClearError();
            // If the user is not logged in, CheckLoggedIn throws before the dialog is shown. That
            // exception is swallowed below, so it is not turned into UnhandledException.
            try
            {
                CheckLoggedIn();
                // The dialog is owned by parentForm only when that is a Form; otherwise the owner
                // passed is null.
                using(frmOraDatabaseProps props = new frmOraDatabaseProps(this))
                    props.ShowDialog(parentForm as Form);
            }
            catch(DBC.NotLoggedInException)
            {
                //ignore here
            }
            catch(Exception ex)
            {
                Log.error(ex);
                lastError = ex.Message;
                lastErrorCode = DBC.ErrorCodes.UnhandledException;
            };

            Log.leave("DisplayDatabaseProperties() = {0}", lastErrorCode);

            return lastErrorCode;
        }
        #endregion

        internal override DBC.Logger Log
        {
            get
            {
                if(sLog == null)
                {
                    // The log file sits in the application base directory. For example, a base of
                    // "C:\App\" gives "C:\App\MSOraDataAccessor.log".
                    sLog = new DBC.Logger(AppDomain.CurrentDomain.BaseDirectory + "MSOraDataAccessor.log",
                        "MSOraDataAccessor");
                };
                return sLog;
            }
        }

        #region MS Specific implementation...

        internal override IDbConnection DbConnection
        {
            get
            {
                // The connection object itself is obtained through the inherited GetConnection,
                // which is asked for an OracleConnection; Connection below only casts that result.
                return GetConnection(typeof(OracleConnection));
            }
        }

        internal OracleConnection Connection
        {
            get
            {
                return (OracleConnection)DbConnection;
            }
        }

        #region new database and login

        /// <summary>
        /// Opens a short-lived connection from the given string, with a connection timeout added,
        /// and runs the connection-based schema creation with the server version. The connection is
        /// not kept. Success or failure is returned through lastErrorCode, and a failure to open
        /// lands in the catch as UnhandledException.
        /// </summary>
        private DBC.ErrorCodes CreateDBSchema(string connStr, string tablespaceName, string tablespaceFile)
        {
            Log.enter("CreateDBSchema()");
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
                    // The connection is closed only if it is still open; disposal happens either
                    // way, so a failed schema step never leaks the connection.
                    if(conn.State == ConnectionState.Open)
                        conn.Close();
                    DBC.MiscFunc.DoDispose(conn);
                };
            }
            catch(Exception ex)
            {
                Log.error(ex);
                lastError = ex.Message;
                lastErrorCode = DBC.ErrorCodes.UnhandledException;
            };
            Log.leave("CreateDBSchema() = {0}", lastErrorCode);
            return lastErrorCode;
        }

        public DBC.ErrorCodes CreateDatabase(bool breakOnError)
        {
            Log.enter("CreateDatabase()");

            ClearError();
            // Cleared before prompting so that a cancelled or failed creation leaves no earlier
            // connection string in place.
            ConnectionString = String.Empty;
            try
            {
                string connStr = String.Empty;
                string tablespace = String.Empty;
                string tablespaceFile = String.Empty;

                using(frmNewDatabaseMS newDB = new frmNewDatabaseMS(false))
                {
                    DialogResult res;
                    // Each OK re-reads the dialog values and tries again. The loop ends on
                    // success, on cancel, or on the first failure when breakOnError is set;
                    // otherwise the error is shown and the dialog is offered again.
                    while((res = newDB.GetNewDBParams(parentForm as Form)) == DialogResult.OK)
                    {
                        // Reset on every attempt so an error from a previous try does not carry
                        // into this one.
                        ClearError();
                        connStr = newDB.ConnectionString;
                        if(newDB.CreateTablespace)
                        {
                            tablespace = newDB.Tablespace;
                            tablespaceFile = newDB.TablespaceFile;
                        }
                        else
                        {
                            // Without the tablespace option, empty name and file strings are
                            // passed on to schema creation.
                            tablespace = String.Empty;
                            tablespaceFile = String.Empty;
                        };

                        // Each character found in Path.InvalidPathChars is replaced everywhere in
                        // the file name with '_'. For example, "data<1.dbf" becomes "data_1.dbf".
                        // Replace keeps the length unchanged, so index i stays valid during the
                        // scan.
                        for(int i = 0; i < tablespaceFile.Length; i++)
                        {
                            if(Array.IndexOf(Path.InvalidPathChars, tablespaceFile[i]) > -1)
                                tablespaceFile = tablespaceFile.Replace(tablespaceFile[i], '_');
                        };

                        lastErrorCode = CreateDBSchema(connStr, tablespace, tablespaceFile);

                        if(lastErrorCode == DBC.ErrorCodes.Success)
                        {
                            // The connection string is recorded only after the schema was created
                            // successfully.
                            connectionString = connStr;
                            break;
                        }
                        else if(breakOnError)
                        {
                            break;
                        }
                        else
                        {
                            DBC.MiscFunc.ShowError(parentForm, LastError, false);
                        }
                    };
                    // A non-OK dialog result means the user cancelled. This overrides any error
                    // from earlier attempts in the loop; after a break, res is still OK, so the
                    // schema result is kept.
                    if(res != DialogResult.OK)
                        lastErrorCode = DBC.ErrorCodes.UserCanceled;
                };
            }
            catch(Exception ex)
            {
                Log.error(ex);
                lastError = ex.Message;
                lastErrorCode = DBC.ErrorCodes.UnhandledException;
            };

            Log.leave("CreateDatabase()");

            return lastErrorCode;
        }

        public DBC.ErrorCodes OpenDatabase(bool breakOnError)
        {
            Log.enter("OpenDatabase()");

            ClearError();
            try
            {
                string connStr = String.Empty;

                // Reuses the new-database dialog in its existing-database mode, so only connection
                // parameters are asked for.
                using(frmNewDatabaseMS newDB = new frmNewDatabaseMS(false))
                {
                    DialogResult res;
                    while((res = newDB.GetExistingDBParams(parentForm as Form)) == DialogResult.OK)
                    {
                        ClearError();
                        connStr = newDB.ConnectionString;
                        // This connection becomes the accessor's live connection on success; on
                        // failure it is disposed before retrying or giving up.
                        OracleConnection conn = new OracleConnection(AddConnectionTimeout(connStr));
                        try
                        {
                            conn.Open();
                        }
                        catch(Exception txEx)
                        {
                            Log.error(txEx);
                            lastError = txEx.Message;
                            lastErrorCode = DBC.ErrorCodes.UnhandledException;
                            DBC.MiscFunc.DoDispose(conn);
                            if(!breakOnError)
                            {
                                DBC.MiscFunc.ShowError(parentForm, txEx.Message, false);
                                // Without breakOnError the user sees the error and is prompted
                                // again; with it, the loop ends and UnhandledException is
                                // returned.
                                continue;
                            }
                            break;
                        };
                        // Unlike CreateDatabase, ConnectionString is not cleared beforehand, so
                        // cancelling leaves any previous value unchanged.
                        ConnectionString = connStr;
                        connection = conn;
                        break;
                    };
                    if(res != DialogResult.OK)
                        lastErrorCode = DBC.ErrorCodes.UserCanceled;
                };
            }
            catch(Exception ex)
            {
                Log.error(ex);
                lastError = ex.Message;
                lastErrorCode = DBC.ErrorCodes.UnhandledException;
            };

            Log.leave("OpenDatabase() = {0}", lastErrorCode);

            return lastErrorCode;
        }

        private OracleParameter CreateRefCursorParam(string paramName)
        {
            // Output parameter of cursor type, through which the stored procedures return their
            // result sets.
            OracleParameter param = new OracleParameter(paramName, OracleType.Cursor);
            param.Direction = ParameterDirection.Output;
            return param;
        }

        private OracleParameter CreateRefCursorParam()
        {
            // Uses the default cursor name parmData; calls needing a second result set add one
            // named parmData1.
            return CreateRefCursorParam(parmData);
        }

        void AddRefCursorParam(OracleCommand cmd, string paramName)
        {
            // Skips names already on the command, so repeated calls never add a duplicate
            // parameter.
            if(!cmd.Parameters.Contains(paramName))
            {
                cmd.Parameters.Add(CreateRefCursorParam(paramName));
            };
        }

        void AddRefCursorParam(OracleCommand cmd)
        {
            AddRefCursorParam(cmd, parmData);
        }

        public DBC.ErrorCodes CheckLogin(string userName, string password, out DBC.UsersData userData)
        {
            return CheckLogin(userName, password, out userData,
                    new OracleParameter(parmLogin, OracleType.NVarChar),
                    CreateRefCursorParam());
        }

        public DBC.ErrorCodes Login(string userName, string password)
        {
            // Gives the inherited Login two parameter sets. One is keyed by the login name with
            // one cursor; the other is keyed by the user ID with two cursors named parmData and
            // parmData1.
            return Login(userName, password,
                    new OracleParameter[]{
                    new OracleParameter(parmLogin, OracleType.NVarChar),
                    CreateRefCursorParam()},
                    new OracleParameter[]{
                    new OracleParameter(parmUserID, OracleType.Int32),
                    CreateRefCursorParam(),
                    CreateRefCursorParam(parmData1)});
        }

        /// <summary>
        /// With explicit parameters, each is added unless one with the same name is already on the
        /// command. With null parameters, they are derived through MSParamsCache and bound to
        /// sourceData's columns. A non-null empty array adds nothing and skips the cache entirely.
        /// </summary>
        protected override IDbCommand CreateSPCommand(string spName, IDbConnection connection,
            DataTable sourceData, bool prepare, params IDbDataParameter[] parameters)
        {
            OracleCommand cmd = new OracleCommand(spName, connection as OracleConnection);
            cmd.CommandType = CommandType.StoredProcedure;

            if(parameters != null)
            {
                foreach(IDbDataParameter param in parameters)
                {
                    if(!cmd.Parameters.Contains(((IDataParameter)param).ParameterName))
                        cmd.Parameters.Add(param);
                };
            }
            else
            {
                MSParamsCache.Cache.BuildCmdParams(cmd, sourceData);
            };

            // Prepare is optional, so callers that run a command only once can skip it.
            if(prepare)
                cmd.Prepare();
            return cmd;
        }

        private OracleCommand CreateSPCommand(string spName, IDbConnection connection,
            DataTable sourceData, bool prepare)
        {
            // Always passes null parameters, which forces the MSParamsCache derivation path.
            return CreateSPCommand(spName, connection, sourceData, prepare, null) as OracleCommand;
        }

        #endregion

        #region roles data

        public DBC.ErrorCodes GetRoles(out DBC.RolesData data)
        {
            return GetRoles(out data,
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes UpdateRoles(ref DBC.RolesData data)
        {
            return DoUpdateRoles(ref data);
        }

        #endregion

        #region categories


        public DBC.ErrorCodes GetCategories(out DBC.CategoriesData data)
        {
            return GetCategories(out data,
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes UpdateCategories(ref DBC.CategoriesData data)
        {
            return DoUpdateCategories(ref data);
        }

        #endregion

        #region share assignments

        public DBC.ErrorCodes GetUserShareAssignments(int userID, out DBC.DiskSharingData data)
        {
            return GetUserShareAssignments(userID, out data,
                new OracleParameter(parmUserID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes GetDiskShareAssignments(int diskID, out DBC.DiskSharingData data)
        {
            return GetDiskShareAssignments(diskID, out data,
                new OracleParameter(parmDiskID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes UpdateShareAssignments(ref DBC.DiskSharingData data)
        {
            return DoUpdateShareAssignments(ref data);
        }

        #endregion

        #region disk categories

        public DBC.ErrorCodes GetDiskCategories(out DBC.DiskCategoriesData data)
        {
            return GetDiskCategories(out data,
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes UpdateDiskCategories(ref DBC.DiskCategoriesData data)
        {
            return DoUpdateDiskCategories(ref data);
        }
        #endregion

        #region users

        public DBC.ErrorCodes GetUsers(out DBC.UsersData data)
        {
            return GetUsers(out data,
                CreateRefCursorParam(),
                CreateRefCursorParam(parmData1));
        }

        public DBC.ErrorCodes GetUser(int userID, out DBC.UsersData data)
        {
            return GetUser(userID, out data,
                new OracleParameter(parmUserID, OracleType.Int32),
                CreateRefCursorParam(),
                CreateRefCursorParam(parmData1));
        }

        /// <summary>
        /// Row states are read before the save because the update can leave saved rows Unchanged.
        /// After the save, a change to the logged-in user would no longer be visible.
        /// </summary>
        public DBC.ErrorCodes UpdateUsers(ref DBC.UsersData data)
        {
            //need to check if LoggedInUser is modified
            bool bLoggedInModified = false;
            int nUserID = 0;
            if(LoggedInUser != null && LoggedInUser.Users.Count > 0)
            {
                // The first row of LoggedInUser.Users is taken as the logged-in user.
                nUserID = LoggedInUser.Users[0].UserID;
                DBC.UsersData.User userRow = data.Users.FindByUserID(nUserID);
                if(userRow != null)
                    bLoggedInModified = (userRow.RowState != DataRowState.Unchanged);
                Log.trace("Logged in user is {0}modified.", bLoggedInModified ? String.Empty : "NOT ");
            };
            
            DBC.ErrorCodes res = UpdateUsers(ref data, new OracleRowUpdatedEventHandler(UsersData_Users_RowUpdated));

            // Refresh happens only when the save left lastErrorCode at Success and the logged-in
            // user's row had changed. loggedInUser is then reloaded from the database.
            if(lastErrorCode == DBC.ErrorCodes.Success)
            {
                if(bLoggedInModified)
                {
                    Log.trace("Refreshing logged in user info...");
                    // The refresh result is not checked; the caller receives res as captured from
                    // the save.
                    GetUser(nUserID, out loggedInUser);
                }
            };
            return res;
        }

        void UsersData_Users_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
        {
            // Adapts the Oracle-specific event signature to the inherited handler.
            OnUsersData_Users_RowUpdated(sender, e);
        }

        #endregion

        #region disks data...

        public DBC.ErrorCodes GetDisks(int userID, out DBC.DisksData data)
        {
            return GetDisks(userID, out data,
                new OracleParameter(parmUserID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes GetDiskFolders(ref DBC.DisksData data, int parentDiskID)
        {
            return GetDiskFolders(ref data, parentDiskID,
                new OracleParameter(parmDiskID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes GetFolderFiles(ref DBC.DisksData data, int parentFolderID)
        {
            return GetFolderFiles(ref data, parentFolderID,
                new OracleParameter(parmFolderID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes GetDiskAttributes(ref DBC.DisksData data, int parentDiskID)
        {
            return GetDiskAttributes(ref data, parentDiskID,
                new OracleParameter(parmDiskID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes GetFolderAttributes(ref DBC.DisksData data, int parentFolderID)
        {
            return GetFolderAttributes(ref data, parentFolderID,
                new OracleParameter(parmFolderID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes GetFileAttributes(ref DBC.DisksData data, int parentFileID)
        {
            return GetFileAttributes(ref data, parentFileID,
                new OracleParameter(parmFileID, OracleType.Int32),
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes UpdateDisks(ref DBC.DisksData data)
        {
            // One handler per table: disks, folders, files.
            return DoUpdateDisks(ref data,
                new OracleRowUpdatedEventHandler(DisksData_Disks_RowUpdated),
                new OracleRowUpdatedEventHandler(DisksData_Folders_RowUpdated),
                new OracleRowUpdatedEventHandler(DisksData_Files_RowUpdated));
        }

        void DisksData_Disks_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
        {
            // The disk handler is given the folder handler to pass on.
            DisksData_Disks_RowUpdated(sender, e,
                new OracleRowUpdatedEventHandler(DisksData_Folders_RowUpdated));
        }

        void DisksData_Folders_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
        {
            // The folder handler is given itself plus the file handler.
            DisksData_Folders_RowUpdated(sender, e,
                new OracleRowUpdatedEventHandler(DisksData_Folders_RowUpdated),
                new OracleRowUpdatedEventHandler(DisksData_Files_RowUpdated));
        }

        void DisksData_Files_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
        {
            OnDisksData_Files_RowUpdated(sender, e);
        }

        #endregion

        #region filters

        public DBC.ErrorCodes GetFilters(out DBC.FiltersData data)
        {
            return GetFilters(out data,
                CreateRefCursorParam());
        }

        public DBC.ErrorCodes UpdateFilters(ref DBC.FiltersData data)
        {
            return DoUpdateFilters(ref data);
        }

        #endregion

        #region search...

        public DBC.ErrorCodes Search(DBC.SearchSource src, DBC.SearchType type, string searchPattern, int userID,
            int maxRows, ref DBC.SearchResults data)
        {
            // Search sends three NVarChar patterns (file, folder, disk) and three Int32 user
            // parameters, one per source; no cursor parameter is supplied here.
            return Search(src, type, searchPattern, userID, maxRows, ref data,
                new OracleParameter(parmFilePattern, OracleType.NVarChar),
                new OracleParameter(parmFolderPattern, OracleType.NVarChar),
                new OracleParameter(parmDiskPattern, OracleType.NVarChar),
                new OracleParameter(parmUserParamFile, OracleType.Int32),
                new OracleParameter(parmUserParamFolder, OracleType.Int32),
                new OracleParameter(parmUserParamDisk, OracleType.Int32));
        }

        #endregion

        #region user's disks statistics

        public DBC.ErrorCodes GetUserStatistics(int userID, out DBC.DisksStatsData data)
        {
            return GetUserStatistics(userID, out data,
                new OracleParameter(parmUserID, OracleType.Int32),
                CreateRefCursorParam());
        }
        #endregion

        #region duplicate files

        public DBC.ErrorCodes FindDuplicateFiles(int userID, string searchPattern, bool ignoreFileSizes,
            ref DBC.DuplicateFilesData data)
        {
            // The ignoreFileSizes flag travels as an Int32 parameter alongside the user ID, the
            // NVarChar pattern and one result cursor.
            return FindDuplicateFiles(userID, searchPattern, ignoreFileSizes, ref data,
                new OracleParameter(parmUserID, OracleType.Int32),
                new OracleParameter(parmSearchPattern, OracleType.NVarChar),
                new OracleParameter(parmIgnoreSizes, OracleType.Int32),
                CreateRefCursorParam());
        }

        #endregion

        #region contacts

        public DBC.ErrorCodes GetUserContacts(int userID, out DBC.ContactsData data)
        {
            // Two cursors are supplied, so the procedure can return two result sets.
            return GetUserContacts(userID, out data,
                new OracleParameter(parmUserID, OracleType.Int32),
                CreateRefCursorParam(),
                CreateRefCursorParam(parmData1));
        }

        public DBC.ErrorCodes UpdateContacts(ref DBC.ContactsData data)
        {
            // The contacts handler is hooked in for row-updated events during the save.
            return UpdateContacts(ref data,
                new OracleRowUpdatedEventHandler(ContactsData_Contacts_RowUpdated));
        }

        void ContactsData_Contacts_RowUpdated(object sender, OracleRowUpdatedEventArgs e)
        {
            OnContactsData_Contacts_RowUpdated(sender, e);
        }

        #endregion

        //this class does not have its own AbortOperation() implementation, as actually there is no need for it.

        #endregion
    }

    /// <summary>
    /// Caches stored procedure parameter lists keyed by procedure name. The constructor is public,
    /// but the procs table is static, so all instances share one cache; Cache returns a single
    /// lazily created instance.
    /// </summary>
    public class MSParamsCache
    {
        #region constructor, singleton

        public MSParamsCache() { /* use singleton below to access its functionality */ }

        static MSParamsCache cache = null;
        public static MSParamsCache Cache
        {
            get
            {
                if(cache == null)
                    cache = new MSParamsCache();
                return cache;
            }
        }

        #endregion

        /// <summary>
        /// Key is the command text (the procedure name), value an ArrayList of template
        /// OracleParameter objects. Every access goes through lock(procs).
        /// </summary>
        static Hashtable procs = new Hashtable();

        /// <summary>
        /// On a hit, the command's parameters are replaced with new objects copied from the cached
        /// templates. The templates themselves are therefore never placed in any command's
        /// collection.
        /// </summary>
        private bool AddParamsFromCache(OracleCommand cmd)
        {
            bool bHasParams = false;
            ArrayList parms = null;
            lock(procs)
            {
                bHasParams = procs.Contains(cmd.CommandText);
                if(bHasParams)
                    parms = procs[cmd.CommandText] as ArrayList;
            };

            if(bHasParams)
            {
                // Cleared first, so parameters already on the command are discarded and the cached
                // list is the only set.
                cmd.Parameters.Clear();
                OracleParameter param;
                foreach(OracleParameter oldParam in parms)
                {
                    // Only name, type, size, source column and direction are copied; values and
                    // other settings are not.
                    param = new OracleParameter(oldParam.ParameterName, oldParam.OracleType, oldParam.Size, oldParam.SourceColumn);
                    param.Direction = oldParam.Direction;
                    cmd.Parameters.Add(param);
                };
            };
            return bHasParams;
        }

        /// <summary>
        /// The copies are built outside the lock. If another thread cached the same procedure
        /// first, its entry is kept and this one is dropped.
        /// </summary>
        private void AddParamsToCache(OracleCommand cmd)
        {
            ArrayList parms = new ArrayList(cmd.Parameters.Count);
            OracleParameter param;
            foreach(OracleParameter oldParam in cmd.Parameters)
            {
                param = new OracleParameter(oldParam.ParameterName, oldParam.OracleType, oldParam.Size,
                    oldParam.SourceColumn);
                param.Direction = oldParam.Direction;
                parms.Add(param);
            };
            lock(procs)
            {
                if(!procs.Contains(cmd.CommandText))
                    procs.Add(cmd.CommandText, parms);
            };
        }

        public void BuildCmdParams(OracleCommand cmd)
        {
            if(!AddParamsFromCache(cmd))
            {
                //new procedure, need to find and cache its parameters
                OracleCommandBuilder.DeriveParameters(cmd);
                AddParamsToCache(cmd);
            };
        }

        public void BuildCmdParams(OracleCommand cmd, DataTable sourceTable)
        {
            BuildCmdParams(cmd);
            //set source columns...
            if(sourceTable != null)
            {
                // Binds each parameter whose name matches a column of sourceTable to that column.
                // For example, a column "X" sets SourceColumn of parameter "X" to "X". Parameters
                // with no matching column keep their cached SourceColumn.
                foreach(DataColumn col in sourceTable.Columns)
                {
                    if(cmd.Parameters.Contains(col.ColumnName))
                        cmd.Parameters[col.ColumnName].SourceColumn = col.ColumnName;
                };
            };
        }


    }
}
