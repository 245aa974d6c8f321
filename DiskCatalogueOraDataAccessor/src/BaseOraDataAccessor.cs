/*
 * Provides the shared Oracle data access layer for the disk catalogue. Every public operation
 * resets the error state, runs one of the catalogue package's stored procedures or a generated
 * SELECT through a data adapter made from the configured adapter type, and reports the outcome
 * both as the returned ErrorCodes value and through lastError and lastErrorCode. Reads fill typed
 * DataSets by mapping the adapter's default result-set names (Table, Table1) onto the typed
 * tables, and the lazy loaders for folders, files and attributes merge into a DataSet the caller
 * already holds. Writes open one transaction on DbConnection and send the parent table through an
 * adapter whose RowUpdated event cascades into each changed row's children; they then sweep the
 * child tables that still have changes before committing, or roll back on failure. Logging in runs
 * CheckLogin and then GetUser, and most other operations first require that LoggedInUser is set.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Reflection;
using System.Data;
using System.Data.OracleClient;
using System.Globalization;
using DiskCatalogue.Common;

namespace DiskCatalogue.OraDataAccessor
{
	/// <summary>
	/// Base class of the Oracle data accessors
	/// </summary>
	public abstract class BaseOraDataAccessor : MarshalByRefObject
	{
		/// <summary>
		/// Resource keys of the script templates that CreateDBSchema reads from the embedded
		/// CreateDatabase resources: tablespace, schema tables, package specification and package
		/// body, which run in that order.
		/// </summary>
		protected const string strCreateTablespaceResVar	= "strCreateTablespace";
		protected const string strCreateDBSchemaResVar		= "strCreateSchema";
		protected const string strCreatePackageResVar		= "strCreatePackage";
		protected const string strCreatePackageBodyResVar	= "strCreatePackageBody";

		#region Names of Constants

		// constants
		public		const	string	IDS_TABLE		= "Table";
		/// <summary>
		/// Together with IDS_TABLE, these are the names a data adapter gives to the successive
		/// result sets of one command (Table, Table1, Table2, ...). The readers map them onto typed
		/// table names through TableMappings, so the order in which a procedure returns its result
		/// sets decides which typed table receives each one.
		/// </summary>
		public		const	string	IDS_TABLE1		= "Table1";
		public		const	string	IDS_TABLE2		= "Table2";
		public		const	string	IDS_TABLE3		= "Table3";

		// stored procedure names
		public		const	string	spDeleteCategory						= "\"RageDiskCataloguePackage\".DeleteCategory";
		/// <summary>
		/// Stored procedure names are qualified with the package name in double quotes, and Oracle
		/// treats a quoted identifier as case-sensitive, so the package must exist with exactly
		/// this mixed-case name. Each update procedure serves both inserts and updates, since the
		/// writers assign the same command to InsertCommand and UpdateCommand.
		/// </summary>
		public		const	string	spDeleteDisk							= "\"RageDiskCataloguePackage\".DeleteDisk";
		public		const	string	spDeleteDiskAttribute					= "\"RageDiskCataloguePackage\".DeleteDiskAttribute";
		public		const	string	spDeleteDiskCategory					= "\"RageDiskCataloguePackage\".DeleteDiskCategory";
		public		const	string	spDeleteDiskShareAssignment				= "\"RageDiskCataloguePackage\".DeleteDiskShareAssignment";
		public		const	string	spDeleteFile							= "\"RageDiskCataloguePackage\".DeleteFile";
		public		const	string	spDeleteFileAttribute					= "\"RageDiskCataloguePackage\".DeleteFileAttribute";
		public		const	string	spDeleteFilter							= "\"RageDiskCataloguePackage\".DeleteFilter";
		public		const	string	spDeleteFolder							= "\"RageDiskCataloguePackage\".DeleteFolder";
		public		const	string	spDeleteFolderAttribute					= "\"RageDiskCataloguePackage\".DeleteFolderAttribute";
		public		const	string	spDeleteRole							= "\"RageDiskCataloguePackage\".DeleteRole";
		public		const	string	spDeleteUser							= "\"RageDiskCataloguePackage\".DeleteUser";
		public		const	string	spDeleteUserRoleAssignment				= "\"RageDiskCataloguePackage\".DeleteUserRoleAssignment";
		public		const	string	spGetCategories							= "\"RageDiskCataloguePackage\".GetCategories";
		public		const	string	spGetDiskAttributes						= "\"RageDiskCataloguePackage\".GetDiskAttributes";
		public		const	string	spGetDiskCategories						= "\"RageDiskCataloguePackage\".GetDiskCategories";
		public		const	string	spGetDiskFolders						= "\"RageDiskCataloguePackage\".GetDiskFolders";
		public		const	string	spGetDiskShareAssignments				= "\"RageDiskCataloguePackage\".GetDiskShareAssignments";
		public		const	string	spGetDisks								= "\"RageDiskCataloguePackage\".GetDisks";
		public		const	string	spGetFileAttributes						= "\"RageDiskCataloguePackage\".GetFileAttributes";
		public		const	string	spGetFilters							= "\"RageDiskCataloguePackage\".GetFilters";
		public		const	string	spGetFolderAttributes					= "\"RageDiskCataloguePackage\".GetFolderAttributes";
		public		const	string	spGetFolderFiles						= "\"RageDiskCataloguePackage\".GetFolderFiles";
		public		const	string	spGetLogin								= "\"RageDiskCataloguePackage\".GetLogin";
		public		const	string	spGetRoles								= "\"RageDiskCataloguePackage\".GetRoles";
		public		const	string	spGetUser								= "\"RageDiskCataloguePackage\".GetUser";
		public		const	string	spGetUserShareAssignments				= "\"RageDiskCataloguePackage\".GetUserShareAssignments";
		public		const	string	spGetUsers								= "\"RageDiskCataloguePackage\".GetUsers";
		public		const	string	spUpdateCategory						= "\"RageDiskCataloguePackage\".UpdateCategory";
		public		const	string	spUpdateDisk							= "\"RageDiskCataloguePackage\".UpdateDisk";
		public		const	string	spUpdateDiskAttribute					= "\"RageDiskCataloguePackage\".UpdateDiskAttribute";
		public		const	string	spUpdateDiskCategory					= "\"RageDiskCataloguePackage\".UpdateDiskCategory";
		public		const	string	spUpdateDiskShareAssignment				= "\"RageDiskCataloguePackage\".UpdateDiskShareAssignment";
		public		const	string	spUpdateFile							= "\"RageDiskCataloguePackage\".UpdateFile";
		public		const	string	spUpdateFileAttribute					= "\"RageDiskCataloguePackage\".UpdateFileAttribute";
		public		const	string	spUpdateFilter							= "\"RageDiskCataloguePackage\".UpdateFilter";
		public		const	string	spUpdateFolder							= "\"RageDiskCataloguePackage\".UpdateFolder";
		public		const	string	spUpdateFolderAttribute					= "\"RageDiskCataloguePackage\".UpdateFolderAttribute";
		public		const	string	spUpdateRole							= "\"RageDiskCataloguePackage\".UpdateRole";
		public		const	string	spUpdateUser							= "\"RageDiskCataloguePackage\".UpdateUser";
		public		const	string	spUpdateUserRoleAssignment				= "\"RageDiskCataloguePackage\".UpdateUserRoleAssignment";
		public		const	string	spGetUserStats							= "\"RageDiskCataloguePackage\".GetUserStats";
		public		const	string	spFindDuplicates						= "\"RageDiskCataloguePackage\".FindDuplicates";
		public		const	string	spDeleteContact							= "\"RageDiskCataloguePackage\".DeleteContact";
		public		const	string	spDeleteLendDiskAssignment				= "\"RageDiskCataloguePackage\".DeleteLendDiskAssignment";
		public		const	string	spGetUserContacts						= "\"RageDiskCataloguePackage\".GetUserContacts";
		public		const	string	spUpdateContact							= "\"RageDiskCataloguePackage\".UpdateContact";
		public		const	string	spUpdateLendDiskAssignment				= "\"RageDiskCataloguePackage\".UpdateLendDiskAssignment";

		// parameter names
		public		const	string	parmData								= "data";
		/// <summary>
		/// These are the parameter names looked up in the commands' parameter collections. The
		/// parameters callers pass in must carry these exact names, because the readers index the
		/// collection by name to set the value.
		/// </summary>
		public		const	string	parmData1								= "data1";
		public		const	string	parmLogin								= "Login";
		public		const	string	parmUserID								= "UserID";
		public		const	string	parmDiskID								= "DiskID";
		public		const	string	parmFolderID							= "FolderID";
		public		const	string	parmFileID								= "FileID";
		public		const	string	parmFilePattern							= "FilePattern";
		public		const	string	parmFolderPattern						= "FolderPattern";
		public		const	string	parmDiskPattern							= "DiskPattern";
		public		const	string	parmUserParamFile						= "UserParamFile";
		public		const	string	parmUserParamFolder						= "UserParamFolder";
		public		const	string	parmUserParamDisk						= "UserParamDisk";
		public		const	string	parmSearchPattern						= "SearchPattern";
		public		const	string	parmIgnoreSizes							= "IgnoreSizes";
		public		const	string	parmCategoryID							= "CategoryID";
		public		const	string	parmFilterID							= "FilterID";
		public		const	string	parmRoleID								= "RoleID";
		public		const	string	parmDiskAttributeID						= "DiskAttributeID";
		public		const	string	parmFolderAttributeID					= "FolderAttributeID";
		public		const	string	parmFileAttributeID						= "FileAttributeID";
		public		const	string	parmContactID							= "ContactID";

		// misc
		public		const	string	evtRowUpdated							= "RowUpdated";
		/// <summary>
		/// typeLONGRAW and typeBLOB are substituted into the schema and package scripts as the
		/// binary column type. CreateDBSchema picks BLOB only for servers of version 9.2 or later.
		/// </summary>
		public		const	string	typeLONGRAW								= "LONG RAW";
		public		const	string	typeBLOB								= "BLOB";
		#endregion

		#region Private Fields
		/// <summary>
		/// Error state shared by all operations. Each public operation calls ClearError first,
		/// records failures here instead of throwing, and returns lastErrorCode, so LastError
		/// describes only the most recent call.
		/// </summary>
		protected	string			lastError				=	string.Empty;
		protected	ErrorCodes		lastErrorCode			=	ErrorCodes.Success;
		/// <summary>
		/// Holds the raw connection string exactly as assigned; the ConnectionString getter appends
		/// the connect timeout on every read.
		/// </summary>
		[NonSerialized]
		protected	string			connectionString		=	string.Empty;
		/// <summary>
		/// Created lazily by GetConnection and reused across calls. Logoff only closes it, while
		/// Dispose closes and disposes it.
		/// </summary>
		protected	IDbConnection	connection				=	null;
		/// <summary>
		/// The concrete adapter class that CreateDataAdapter instantiates for every read and write.
		/// The code casts its instances to DbDataAdapter and reflects on their RowUpdated event, so
		/// the class must derive from DbDataAdapter and declare that event.
		/// </summary>
		private		Type			dataAdapterType			=	null;
		/// <summary>
		/// A non-null value means logged in; CheckLoggedIn and IsLoggedIn test only this reference.
		/// Login fills it through GetUser and Logoff clears it.
		/// </summary>
		protected	UsersData		loggedInUser			=	null;
		protected	Object			parentForm				=	null;
		/// <summary>
		/// Timeouts in seconds. They are static and therefore shared by every accessor instance,
		/// and they are applied only when isMSProvider is false. SetConfigString raises them to
		/// minimums of 15 for the connection and 30 for commands.
		/// </summary>
		public		static		int			connectionTimeout		=	15;
		public		static		int			commandTimeout			=	30;
		/// <summary>
		/// When true, no Connect Timeout is appended to the connection string and no CommandTimeout
		/// is set on commands, so both stay at the provider's defaults.
		/// </summary>
		private		bool			isMSProvider			=	true;
		#endregion
		#region Protected Fields
		/// <summary>
		/// Supplied by the subclass: the logger used for enter/leave tracing, the connection every
		/// operation works on, and the factory for stored-procedure commands. Writers call
		/// CreateSPCommand with the DataTable whose rows the command will save and with prepare set
		/// to true; readers pass a null table, false, and the caller's parameters.
		/// </summary>
		internal	abstract	Logger			Log					{ get; }
		internal	abstract	IDbConnection	DbConnection		{ get; }
		protected	abstract	IDbCommand		CreateSPCommand(string spName, IDbConnection connection, DataTable sourceData, bool prepare, params IDbDataParameter[] parameters);
		#endregion
		#region Constructors
		/// <summary>
		/// isMSProvider decides whether the timeouts are applied. dataAdapterType is the class
		/// every adapter is created from and has to match the provider of the connection.
		/// </summary>
		public BaseOraDataAccessor(bool isMSProvider, Type dataAdapterType)
		{
			this.isMSProvider = isMSProvider;
			this.dataAdapterType = dataAdapterType;
		}
		#endregion

		#region Public implementation of IDataAccessor
		/// <summary>
		/// Closes an open connection and ignores any error from Close so that the Dispose call that
		/// follows still runs, then disposes it. The field keeps its reference afterwards.
		/// </summary>
		public	void	Dispose()
		{
			if (connection != null)
			{
				if (connection.State == System.Data.ConnectionState.Open)
				{
					try
					{
						connection.Close();
					}
					catch (Exception)
					{}

				}
				connection.Dispose();
			}
		}
		/// <summary>
		/// Reports search as the only capability of this accessor.
		/// </summary>
		public	DataAccessorCaps	Capabilities
		{
			get	{ return DataAccessorCaps.caCanSearch; }
		}

		public	void	SetParentForm(Object parentForm)
		{
			this.parentForm	=	parentForm;
		}

		#endregion
		#region Errors

		/// <summary>
		/// Resets the shared error state to an empty message and a zero code. Every public
		/// operation calls this before its own work, so a call that meets no failure returns the
		/// value left here.
		/// </summary>
		protected void ClearError()
		{
			lastError		=	string.Empty;
			lastErrorCode	=	0;
		}


		public	string	LastError
		{
			get	{ return lastError; }
		}
		/// <summary>
		/// Parse a version string to number
		/// </summary>
		/// <param name="s">version string (i.e. 8.1.6)</param>
		/// <returns></returns>
		protected	decimal	ParseOraVersion(string s)
		{
			decimal	result	=	0;
			if (s.Length > 0)
			{
				string[]	parts	=	s.Split('.');
				if (parts.Length > 0)
				{
					string	v	=	parts[0];
					if (parts.Length > 1)
					{
						// The current culture's decimal separator is used because decimal.Parse
						// below parses with the current culture; a literal '.' would not parse
						// where the separator is a comma.
						v = string.Format("{0}{1}{2}", parts[0],
							NumberFormatInfo.CurrentInfo.NumberDecimalSeparator,
							parts[1]);
					}
					result	=	decimal.Parse(v);
				}
			}
			return result;
		}
		#endregion

		#region Login
		public	UsersData	LoggedInUser
		{
			get	{ return loggedInUser; }
		}

		public	bool	IsLoggedIn
		{
			get	{ return LoggedInUser != null; }
		}

		/// <summary>
		/// Records NotLoggedIn and its message before throwing. The exception only leaves the try
		/// block early: callers catch NotLoggedInException with an empty handler and still return
		/// the code set here.
		/// </summary>
		protected	void	CheckLoggedIn()
		{
			if (!IsLoggedIn)
			{
				lastErrorCode = ErrorCodes.NotLoggedIn;
				lastError = Errors.GetMessage(lastErrorCode);
				throw new NotLoggedInException();
			}
		}

		#endregion
		#region Misc
		/// <summary>
		/// Appends the static connectionTimeout only for non-MS providers, and only when the string
		/// does not already name a timeout (compared case-insensitively). For example, "Data
		/// Source=cat;User Id=u" becomes "Data Source=cat;User Id=u;Connect Timeout=15". A string
		/// that already ends in ";" (ignoring trailing blanks) gets no second separator.
		/// </summary>
		protected	string	AddConnectionTimeout(string connStr)
		{
			string	result	= connStr;
			if (!isMSProvider && result.ToLower().IndexOf("connect timeout=") < 0)
			{
				if (!result.TrimEnd().EndsWith(";"))
					result	+= ";";
				result	+= string.Format("Connect Timeout={0}", connectionTimeout);
			}
			return result;
		}
		#endregion
		#region Database Schema creation

		/// <summary>
		/// Reading returns the stored string with the connect timeout added, so a value does not
		/// round-trip unchanged. GetConnection reads this getter.
		/// </summary>
		public	string	ConnectionString
		{
			get	{ return AddConnectionTimeout(connectionString); }
			set { connectionString = value; }
		}

		/// <summary>
		/// Hook for subclasses. GetConnection calls it each time it opens the connection, not only
		/// when the object is created, so setup placed here runs again after Logoff has closed the
		/// connection.
		/// </summary>
		protected	virtual	void	OnConnectionCreated(IDbConnection connection)
		{
		}

		/// <summary>
		/// Creates the connection object of connType on first use and opens it whenever it is found
		/// closed, so the same object is reused after Logoff. The connection string is read only at
		/// creation; later changes to ConnectionString do not reach an existing connection object.
		/// </summary>
		protected	IDbConnection	GetConnection(Type connType)
		{
			if (connection == null)
			{
				Log.trace("Creating connection object... ({0})", GetHashCode());
				connection = (IDbConnection) Activator.CreateInstance(connType);
				connection.ConnectionString = ConnectionString;
			}
			if (connection != null && connection.State == ConnectionState.Closed)
			{
				Log.trace("Opening connection... ({0})", GetHashCode());
				connection.Open();
				OnConnectionCreated(connection);
			}
			return	connection;
		}

		/// <summary>
		/// Rolls back if a transaction was begun and swallows any rollback error, so the original
		/// failure stays in lastError. tran is still null when the failure happened before
		/// BeginTransaction.
		/// </summary>
		protected void RollbackTran(IDbTransaction tran)
		{
			if (tran != null)
			{
				try
				{
					tran.Rollback();
				}
				catch (Exception)
				{
				}
			}
		}

		/// <summary>
		/// Instantiates the configured adapter type through its parameterless constructor. Update
		/// paths pass null and set InsertCommand, UpdateCommand and DeleteCommand themselves.
		/// </summary>
		private	IDbDataAdapter CreateDataAdapter(IDbCommand selectCmd)
		{
			
			IDbDataAdapter	result	=	(IDbDataAdapter) Activator.CreateInstance(dataAdapterType);
			if (result != null && selectCmd != null)
				result.SelectCommand = selectCmd;
			return result;
		}

		/// <summary>
		/// Runs raw SQL without throwing. With no DataSet, or no adapter type, it executes a
		/// non-query; otherwise it fills the DataSet through a fresh adapter. It never resets the
		/// error state, so on success it returns the lastErrorCode already current, and on failure
		/// it logs the SQL and the exception and returns UnhandledException.
		/// </summary>
		internal ErrorCodes Execute(string sql, IDbConnection conn, IDbTransaction tran, ref DataSet data)
		{
			Log.enter("Execute(sql: {0})", sql);
		  
			// A new command is made on the given connection for each call. The transaction may be
			// null, which is how the schema stages run.
			IDbCommand cmd = conn.CreateCommand();
			cmd.CommandText	=	sql;
			cmd.Transaction	=	tran;
			if (!isMSProvider)
				cmd.CommandTimeout = commandTimeout;
			
			try
			{
				// A null DataSet selects ExecuteNonQuery, which is how the two-argument overload
				// and the schema scripts run their DDL.
				if (data == null || dataAdapterType == null)
				{
					cmd.ExecuteNonQuery();
				}
				else
				{
					IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
					adapter.Fill(data);
					
				}
			}
			catch (Exception x)
			{
				Log.error(sql);
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("Execute() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		
		/// <summary>
		/// Passes a null DataSet, which forces ExecuteNonQuery.
		/// </summary>
		internal ErrorCodes Execute(string sql, IDbConnection conn, IDbTransaction tran)
		{
			DataSet	data	=	null;
			return Execute(sql, conn, tran, ref data);
		}
		
		/// <summary>
		/// Builds the catalogue schema from resource templates in four stages, each run only if the
		/// previous one left lastErrorCode at success: optional tablespace, schema statements,
		/// package specification, package body. The connection is opened if needed and always
		/// closed in the finally block. Exceptions from opening or from reading the resources
		/// become UnhandledException.
		/// </summary>
		protected ErrorCodes CreateDBSchema(IDbConnection conn, string tablespaceName, string tablespaceFile, string serverVersion)
		{
			Log.enter("CreateDBSchema()");
		  
			try
			{
				if (conn.State != ConnectionState.Open)
				{
					conn.Open();
				}
				try
				{
					string	s;
					// The templates come from the CreateDatabase resources embedded in this
					// assembly and are read with the invariant culture, so no localized variant is
					// picked.
					ResourceManager	rm	=	new ResourceManager("DiskCatalogue.OraDataAccessor.CreateDatabase", Assembly.GetExecutingAssembly());
					s	=	string.Empty;
					// 1st execute tablespace creation
					if (tablespaceName.Length > 0)
					{
						// Template placeholders are {0} for the tablespace name and {1} for its
						// data file. Carriage returns become spaces, so the statement reaches the
						// server with only line feeds as line breaks.
						s			=	string.Format(rm.GetString(strCreateTablespaceResVar, CultureInfo.InvariantCulture), tablespaceName, tablespaceFile).Replace('\r', ' ');
						lastErrorCode = Execute(s, conn, null);
					}
					// With an empty tablespace name nothing has run yet, so this test sees
					// lastErrorCode as it was when the method was entered.
					if (lastErrorCode == 0)
					{
						string	tablespaceClause	=	string.Empty;
						if (tablespaceName.Length > 0)
						{
							// The name is quoted, so Oracle keeps its case: "Cat" yields
							// tablespace "Cat". With no name the clause stays empty and the tables
							// go to the user's default tablespace.
							tablespaceClause	=	string.Format("tablespace \"{0}\"", tablespaceName);
						}
						string	blobtype	=	typeLONGRAW;
						// Servers at 9.2 or above get BLOB columns and earlier ones get LONG RAW.
						// For "8.1.7", ParseOraVersion gives 8.1, so LONG RAW is used.
						decimal	v	= ParseOraVersion(serverVersion);
						if (v >= 9.2M)
							blobtype	=	typeBLOB;
						s				=	string.Format(rm.GetString(strCreateDBSchemaResVar, CultureInfo.InvariantCulture), tablespaceClause, blobtype);
						// A command sent through the client carries a single statement, but the
						// schema template holds several. It is therefore split on ';', and each
						// non-empty piece runs on its own, stopping at the first failure. The
						// package texts below are sent whole because PL/SQL bodies contain
						// semicolons of their own.
						string[]	tableSql	=	s.Split(';');
						foreach (string t in tableSql)
						{
							string		cr		=	t.Trim().Replace('\r', ' ');
							if (cr.Length > 0)
							{
								lastErrorCode = Execute(cr, conn, null);
								if (lastErrorCode != ErrorCodes.Success)
									break;
							}
						}
						if (lastErrorCode == ErrorCodes.Success)
						{
							// The package specification and body also receive the binary type as
							// {0}, so their parameter types match the columns chosen above. The
							// body is compiled after the specification it implements.
							s   =	string.Format(rm.GetString(strCreatePackageResVar, CultureInfo.InvariantCulture).Replace('\r', ' '), blobtype);
							lastErrorCode = Execute(s, conn, null);
						}
						if (lastErrorCode == ErrorCodes.Success)
						{
							s   =	string.Format(rm.GetString(strCreatePackageBodyResVar, CultureInfo.InvariantCulture).Replace('\r', ' '), blobtype);
							lastErrorCode = Execute(s, conn, null);
						}


						
					}
				}
				finally
				{
					// Closes the connection whatever happened, so schema creation never leaves it
					// open for later calls.
					if (conn.State == ConnectionState.Open)
					{
						conn.Close();
					}
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("CreateDBSchema() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion

		/// <summary>
		/// Forgets the logged-in user and closes the connection but keeps it, so GetConnection can
		/// reopen it. Errors while closing are recorded, not thrown.
		/// </summary>
		public	void	Logoff()
		{
			Log.enter("Logoff()");
			ClearError();
			try
			{
				loggedInUser	=	null;
				if (connection != null && connection.State == ConnectionState.Open)
				{
					connection.Close();
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}

			Log.leave("Logoff()");
		}

		#region Users Managment
		/// <summary>
		/// Verifies credentials without setting LoggedInUser. It runs the login procedure with the
		/// caller's parameters, which must include one named Login, and maps the first result set
		/// to Users. It then checks, in turn, that a row came back, that the stored password
		/// matches, and that the user is not disabled. On any code other than Success, userData is
		/// returned as null.
		/// </summary>
		protected ErrorCodes CheckLogin(string userName, string password, out UsersData userData, params IDbDataParameter[] parameters)
		{
			// The password is never written to the log; a fixed placeholder is logged in its
			// place.
			Log.enter("CheckLogin(userName: `{0}`, `{1}')", userName, "xxx");
			ClearError();
			userData	=	new UsersData();
			try
			{
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetLogin;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmLogin] as IDbDataParameter).Value = userName;
				adapter.TableMappings.Add(IDS_TABLE, userData.Users.TableName);
				// Fill's row count is only logged; whether a user was found is decided from the
				// Users row count on the next line.
				Log.trace("{0} Users returned.", adapter.Fill(userData));
				// No row means the login is unknown; otherwise lastErrorCode keeps the value
				// ClearError set.
				lastErrorCode	=	userData.Users.Rows.Count == 0 ? ErrorCodes.UserNotFound : lastErrorCode;
				if (lastErrorCode == ErrorCodes.Success)
				{
					// A NULL stored password is compared as an empty string, so such an account
					// accepts an empty password. string.Compare with ignoreCase false makes the
					// comparison case-sensitive, and it is culture-sensitive as well.
					string	p	=	userData.Users[0].IsPwdNull() ? string.Empty : userData.Users[0].Pwd;
					if (string.Compare(p, password, false) != 0)
					{
						lastErrorCode	= ErrorCodes.WrongPassword;
					}
					// A NULL IsDisabled flag counts as enabled. Only an explicit true rejects the
					// login, and only after the password has passed.
					if (lastErrorCode == ErrorCodes.Success && !userData.Users[0].IsIsDisabledNull() && userData.Users[0].IsDisabled)
					{
						lastErrorCode	= ErrorCodes.UserDisabled;
					}
					
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			if (lastErrorCode != ErrorCodes.Success)
			{
				userData	=	null;
			}
			Log.leave("CheckLogin() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Loads one user with its role assignments: result set Table goes to Users and Table1 to
		/// UserRoleAssignments, and a fill that adds no rows reports NotFound. The out parameter is
		/// assigned before CheckLoggedIn runs, which Login depends on.
		/// </summary>
		protected ErrorCodes GetUser(int userID, out UsersData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetUser(userID: {0})", userID);
			data	=	new UsersData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetUser;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmUserID] as IDbDataParameter).Value = userID;
				adapter.TableMappings.Add(IDS_TABLE, data.Users.TableName);
				adapter.TableMappings.Add(IDS_TABLE1, data.UserRoleAssignments.TableName);
				int	numRows	=	adapter.Fill(data);
				Log.trace("{0} Users returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetUser() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Saves user and role-assignment changes in one transaction. A logged-in user is required
		/// unless the data holds exactly one user whose login MiscFunc.IsPredefinedUser accepts and
		/// whose password is null or empty. Users are written first through an adapter whose
		/// caller-supplied RowUpdated handler writes the role assignments of each updated or
		/// deleted user. A second pass then writes whatever assignments are still changed, and any
		/// exception rolls everything back.
		/// </summary>
		protected ErrorCodes UpdateUsers(ref UsersData data, Delegate userRowUpdatedHandler)
		{
			Log.enter("UpdateUsers()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				// check rights
				if (data.Users.Count != 1 || !MiscFunc.IsPredefinedUser(data.Users[0].Login)
					|| (!data.Users[0].IsPwdNull() && data.Users[0].Pwd.Length != 0))
					CheckLoggedIn();
				// update users
				IDbCommand	updUserCmd		=	CreateSPCommand(spUpdateUser, DbConnection, data.Users, true, null);
				// Each command is tied to the table whose rows it saves. All four are created
				// before BeginTransaction and joined to it right after.
				IDbCommand	delUserCmd		=	CreateSPCommand(spDeleteUser, DbConnection, data.Users, true, null);
				IDbCommand	updUserRoleCmd	=	CreateSPCommand(spUpdateUserRoleAssignment, DbConnection, data.UserRoleAssignments, true, null);
				IDbCommand	delUserRoleCmd	=	CreateSPCommand(spDeleteUserRoleAssignment, DbConnection, data.UserRoleAssignments, true, null);
				tran = DbConnection.BeginTransaction();
				// Every command must carry this transaction so that the commit or rollback below
				// covers every write, including those the handler makes through
				// e.Command.Transaction.
				updUserCmd.Transaction = delUserCmd.Transaction = updUserRoleCmd.Transaction = delUserRoleCmd.Transaction = tran;
				
				// This adapter has no SelectCommand; it is used only to write.
				IDbDataAdapter	usersAdapter	=	CreateDataAdapter(null);
				usersAdapter.InsertCommand	=	usersAdapter.UpdateCommand	=	updUserCmd;
				usersAdapter.DeleteCommand	=	delUserCmd;
				
				// register event handler to update all user's role assignments
				EventInfo	mi	=	usersAdapter.GetType().GetEvent(evtRowUpdated);
				// AddEventHandler needs a delegate of the event's exact type, which is why the
				// handler arrives as a Delegate built by the caller. A mismatched type throws, and
				// the whole update rolls back.
				mi.AddEventHandler(usersAdapter, userRowUpdatedHandler);
				
				// Update writes each changed Users row. Adapters accept changes on the rows they
				// save, so those rows, and the assignments the handler saved, no longer count in
				// data.HasChanges afterwards.
				int	numRows	=	(usersAdapter as System.Data.Common.DbDataAdapter).Update(data.Users);
				Log.trace("{0} Users updated.", numRows);
				// now handle the children's table
				if (data.HasChanges())
				{
					// Only assignments still left changed reach this point, such as those of newly
					// inserted users, which the handler skips.
					IDbDataAdapter	userRoleAssAdapter	=	CreateDataAdapter(null);
					userRoleAssAdapter.InsertCommand	=	userRoleAssAdapter.UpdateCommand	=	updUserRoleCmd;
					userRoleAssAdapter.DeleteCommand	=	delUserRoleCmd;
					numRows	=	(userRoleAssAdapter as System.Data.Common.DbDataAdapter).Update(data.UserRoleAssignments);
					Log.trace("{0} UserRoleAssignments updated.", numRows);
				}
				
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException )
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("UpdateUsers() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Here we update User Role assignments of an updated or deleted user
		/// (inserted users are skipped).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected	void	OnUsersData_Users_RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e)
		{
			// Continue means the user row's own statement succeeded; for any other status its
			// children are left untouched.
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Insert)
			{
				UsersData.UserRoleAssignment[]	userRoleAssigns	=	((UsersData.User) e.Row).GetUserRoleAssignments();

				if (userRoleAssigns != null && userRoleAssigns.Length > 0)
				{
					UsersData		parent	=	(((UsersData.User) e.Row).Table.DataSet as UsersData);
					// The child commands reuse the firing command's connection and transaction, so
					// these writes commit or roll back together with the user row.
					IDbCommand	updUserRoleCmd	=	CreateSPCommand(spUpdateUserRoleAssignment, e.Command.Connection, parent.UserRoleAssignments, true, null);
					IDbCommand	delUserRoleCmd	=	CreateSPCommand(spDeleteUserRoleAssignment, e.Command.Connection, parent.UserRoleAssignments, true, null);
					updUserRoleCmd.Transaction = delUserRoleCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	userRoleAssAdapter	=	CreateDataAdapter(null);
					userRoleAssAdapter.InsertCommand	=	userRoleAssAdapter.UpdateCommand	=	updUserRoleCmd;
					userRoleAssAdapter.DeleteCommand	=	delUserRoleCmd;
			
					// Update with a DataRow array saves only this user's assignments, not the
					// whole table.
					Log.trace("{0} UserRoleAssignments updated.", (userRoleAssAdapter as System.Data.Common.DbDataAdapter).Update(userRoleAssigns));
				}
			}
		}

		/// <summary>
		/// Reads the disk shares of one user into DiskShares through the procedure's UserID
		/// parameter. No rows is reported as NotFound rather than as an empty success.
		/// </summary>
		protected ErrorCodes GetUserShareAssignments(int userID, out DiskSharingData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetUserShareAssignments()");
			data	=	new DiskSharingData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetUserShareAssignments;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmUserID] as IDbDataParameter).Value = userID;
				adapter.TableMappings.Add(IDS_TABLE, data.DiskShares.TableName);
				int	numRows	=	adapter.Fill(data);
				Log.trace("{0} Disk Shares returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetUserShareAssignments() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		/// <summary>
		/// Lists users with their role assignments. The command comes from CreateSPCommand with the
		/// caller's parameters and no source table, and the two result sets map to Users and
		/// UserRoleAssignments in that order.
		/// </summary>
		protected	ErrorCodes	GetUsers(out UsersData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetUsers()");
			data	=	new UsersData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	CreateSPCommand(spGetUsers, DbConnection, null, false, parameters);
				
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				adapter.TableMappings.Add(IDS_TABLE,  data.Users.TableName);
				adapter.TableMappings.Add(IDS_TABLE1, data.UserRoleAssignments.TableName);
				int	numRows			=	adapter.Fill(data);
				Log.trace("{0} Users returned.", numRows);

				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetUsers() = {0}", lastErrorCode);
			return lastErrorCode;
		}


		/// <summary>
		/// Logs off first, so a failed attempt always ends logged out. It then checks the
		/// credentials and, only if they pass, loads the full user into loggedInUser.
		/// </summary>
		protected	ErrorCodes	Login(string userName, string password, IDbDataParameter[] checkLoginParams, IDbDataParameter[] getUserParams)
		{
			Log.enter("Login(userName: `{0}`, `{1}')", userName, "xxx");
			Logoff();
			ClearError();
			try
			{
				UsersData	userData	=	null;
				lastErrorCode = CheckLogin(userName, password, out userData, checkLoginParams);
				if (lastErrorCode == ErrorCodes.Success)
				{
					// loggedInUser is passed as GetUser's out argument, so GetUser's first
					// statement already sets the field to a new UsersData. That is what lets
					// GetUser's own CheckLoggedIn succeed before any user data is loaded. The ID
					// comes from the single row CheckLogin returned.
					lastErrorCode = GetUser(userData.Users[0].UserID, out loggedInUser, getUserParams);
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("Login() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		#endregion
		#region User Roles vanagment

		/// <summary>
		/// Reads all roles into UserRoles under the readers' usual contract: login required, zero
		/// rows gives NotFound, and exceptions give UnhandledException.
		/// </summary>
		protected ErrorCodes GetRoles(out RolesData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetRoles()");
			data	=	new RolesData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	CreateSPCommand(spGetRoles, DbConnection, null, false, parameters);
				
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				adapter.TableMappings.Add(IDS_TABLE, data.UserRoles.TableName);
				int	numRows			=	adapter.Fill(data);
				Log.trace("{0} Roles returned.", numRows);

				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetRoles() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		/// <summary>
		/// Saves inserted, changed and deleted roles in one transaction through a single adapter,
		/// using the update procedure for inserts too. Roles have no child tables here, so no
		/// RowUpdated handler is attached.
		/// </summary>
		protected ErrorCodes DoUpdateRoles(ref RolesData data)
		{
			Log.enter("UpdateRoles()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				IDbCommand	updRoleCmd	=	CreateSPCommand(spUpdateRole, DbConnection, data.UserRoles, true, null);
				IDbCommand	delRoleCmd	=	CreateSPCommand(spDeleteRole, DbConnection, data.UserRoles, true, null);
	
				IDbDataAdapter	roleAdapter	=	CreateDataAdapter(null);
				roleAdapter.InsertCommand	=	roleAdapter.UpdateCommand	=	updRoleCmd;
				roleAdapter.DeleteCommand	=	delRoleCmd;
				
				// start the transaction
				tran = DbConnection.BeginTransaction();
				// The commands were created before the transaction existed, so they are attached
				// to it before Update runs. That way every write belongs to the transaction
				// committed or rolled back below.
				updRoleCmd.Transaction = delRoleCmd.Transaction = tran;

				Log.trace("{0} Roles updated.", (roleAdapter as System.Data.Common.DbDataAdapter).Update(data.UserRoles));
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException )
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("UpdateRoles() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		#endregion
		#region Categories
		/// <summary>
		/// Reads the category list into Categories through a procedure command built from the
		/// caller's parameters.
		/// </summary>
		protected ErrorCodes GetCategories(out CategoriesData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetCategories()");
			data	=	new CategoriesData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	CreateSPCommand(spGetCategories, DbConnection, null, false, parameters);
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				adapter.TableMappings.Add(IDS_TABLE, data.Categories.TableName);
				int	numRows			=	adapter.Fill(data);
				Log.trace("{0} Categories returned.", numRows);

				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		/// <summary>
		/// Performs the same single-table transactional save as DoUpdateRoles, applied to
		/// Categories.
		/// </summary>
		protected ErrorCodes DoUpdateCategories(ref CategoriesData data)
		{
			Log.enter("UpdateCategories()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				IDbCommand	updateCmd	=	CreateSPCommand(spUpdateCategory, DbConnection, data.Categories, true, null);
				IDbCommand	deleteCmd	=	CreateSPCommand(spDeleteCategory, DbConnection, data.Categories, true, null);
	
				IDbDataAdapter	adapter	=	CreateDataAdapter(null);
				adapter.InsertCommand	=	adapter.UpdateCommand	=	updateCmd;
				adapter.DeleteCommand	=	deleteCmd;
				
				// start the transaction
				tran = DbConnection.BeginTransaction();
				updateCmd.Transaction = deleteCmd.Transaction = tran;

				Log.trace("{0} Categories updated.", (adapter as System.Data.Common.DbDataAdapter).Update(data.Categories));
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException )
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("UpdateCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region Filters

		/// <summary>
		/// Reads the filters into Filters. There is no login check here, so it can be called before
		/// login.
		/// </summary>
		protected ErrorCodes GetFilters(out FiltersData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetFilters()");
			data	=	new FiltersData();
			ClearError();

			try
			{
				IDbCommand	cmd	=	CreateSPCommand(spGetFilters, DbConnection, null, false, parameters);
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				adapter.TableMappings.Add(IDS_TABLE, data.Filters.TableName);
				int	numRows			=	adapter.Fill(data);
				Log.trace("{0} Filters returned.", numRows);

				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetFilters() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		/// <summary>
		/// Performs a single-table transactional save of Filters, following DoUpdateRoles.
		/// </summary>
		protected ErrorCodes DoUpdateFilters(ref FiltersData data)
		{
			Log.enter("UpdateFilters()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				IDbCommand	updateCmd	=	CreateSPCommand(spUpdateFilter, DbConnection, data.Filters, true, null);
				IDbCommand	deleteCmd	=	CreateSPCommand(spDeleteFilter, DbConnection, data.Filters, true, null);
	
				IDbDataAdapter	adapter	=	CreateDataAdapter(null);
				adapter.InsertCommand	=	adapter.UpdateCommand	=	updateCmd;
				adapter.DeleteCommand	=	deleteCmd;
				
				// start the transaction
				tran = DbConnection.BeginTransaction();
				updateCmd.Transaction = deleteCmd.Transaction = tran;

				Log.trace("{0} Filters updated.", (adapter as System.Data.Common.DbDataAdapter).Update(data.Filters));
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException )
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("UpdateFilters() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region Disk Sharing
		/// <summary>
		/// Reads the share assignments of one disk, passing diskID through the parameter named
		/// DiskID, which the caller's parameter set must include.
		/// </summary>
		protected ErrorCodes GetDiskShareAssignments(int diskID, out DiskSharingData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetDiskShareAssignments()");
			data	=	new DiskSharingData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetDiskShareAssignments;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmDiskID] as IDbDataParameter).Value = diskID;
				adapter.TableMappings.Add(IDS_TABLE, data.DiskShares.TableName);
				int	numRows	=	adapter.Fill(data);
				Log.trace("{0} Disk Shares returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetDiskShareAssignments() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		/// <summary>
		/// Saves DiskShares rows in one transaction, sending both inserts and updates to the update
		/// procedure.
		/// </summary>
		protected ErrorCodes DoUpdateShareAssignments(ref DiskSharingData data)
		{
			Log.enter("DoUpdateShareAssignments()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				IDbCommand	updCmd	=	CreateSPCommand(spUpdateDiskShareAssignment, DbConnection, data.DiskShares, true, null);
				IDbCommand	delCmd	=	CreateSPCommand(spDeleteDiskShareAssignment, DbConnection, data.DiskShares, true, null);
	
				IDbDataAdapter	adapter	=	CreateDataAdapter(null);
				adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
				adapter.DeleteCommand	=	delCmd;
				
				// start the transaction
				tran = DbConnection.BeginTransaction();
				updCmd.Transaction = delCmd.Transaction = tran;

				Log.trace("{0} Disk Shares updated.", (adapter as System.Data.Common.DbDataAdapter).Update(data.DiskShares));
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException )
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("DoUpdateShareAssignments() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region Disk Categories Assignment
		/// <summary>
		/// Unlike the other readers, it assigns no parameter value itself; whatever the caller's
		/// parameters carry is sent as is. Result set Table becomes DiskCategories.
		/// </summary>
		protected ErrorCodes GetDiskCategories(out DiskCategoriesData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetDiskCategories()");
			data	=	new DiskCategoriesData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetDiskCategories;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				adapter.TableMappings.Add(IDS_TABLE, data.DiskCategories.TableName);
				int	numRows	=	adapter.Fill(data);
				Log.trace("{0} Disk Shares returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetDiskCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Saves DiskCategories rows in one transaction through one adapter.
		/// </summary>
		protected ErrorCodes DoUpdateDiskCategories(ref DiskCategoriesData data)
		{
			Log.enter("DoUpdateDiskCategories()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				IDbCommand	updCmd	=	CreateSPCommand(spUpdateDiskCategory, DbConnection, data.DiskCategories, true, null);
				IDbCommand	delCmd	=	CreateSPCommand(spDeleteDiskCategory, DbConnection, data.DiskCategories, true, null);
	
				IDbDataAdapter	adapter	=	CreateDataAdapter(null);
				adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
				adapter.DeleteCommand	=	delCmd;
				
				// start the transaction
				tran = DbConnection.BeginTransaction();
				updCmd.Transaction = delCmd.Transaction = tran;

				Log.trace("{0} Disk Shares updated.", (adapter as System.Data.Common.DbDataAdapter).Update(data.DiskCategories));
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException )
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("DoUpdateDiskCategories() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region Disks, Folders, Files
		/// <summary>
		/// Lists the disks for userID into a new DisksData. The DataSet is created only after the
		/// command is set up, so if the login check or the setup throws, data comes back null,
		/// whereas the other readers always return an instance.
		/// </summary>
		protected	ErrorCodes	GetDisks(int userID, out DisksData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetDisks(userID: {0})", userID);
			data	=	null;
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetDisks;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmUserID] as IDbDataParameter).Value = userID;

				data = new DisksData();
				adapter.TableMappings.Add(IDS_TABLE, data.Disks.TableName);
				int	numRows		=	adapter.Fill(data);
				Log.trace("{0} Disks returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetDisks() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Saves a whole disk tree in one transaction. Disks go first, through an adapter whose
		/// handler cascades into each updated or deleted disk's folders and disk attributes, and
		/// from there into files, sub-folders and their attributes. Folders, Files, DiskAttributes,
		/// FolderAttributes and FileAttributes are then swept in that order, parents before
		/// children, to save rows the handlers never reached, such as those under inserted rows.
		/// Any exception rolls the whole tree back.
		/// </summary>
		protected	ErrorCodes	DoUpdateDisks(ref DisksData data, Delegate diskRowUpdatedHandler, Delegate folderRowUpdatedHandler, Delegate fileRowUpdatedHandler)
		{
			Log.enter("UpdateDisks()");
			ClearError();

			IDbTransaction	tran	=	null;
			try
			{
				CheckLoggedIn();

				// There are twelve commands, one update and one delete procedure per table, each
				// bound to the table whose rows it saves. All are created up front and joined to
				// the transaction below.
				IDbCommand	updDiskCmd		=	CreateSPCommand(spUpdateDisk, DbConnection, data.Disks, true, null);
				IDbCommand	delDiskCmd		=	CreateSPCommand(spDeleteDisk, DbConnection, data.Disks, true, null);
				IDbCommand	updDiskAttrCmd	=	CreateSPCommand(spUpdateDiskAttribute, DbConnection, data.DiskAttributes, true, null);
				IDbCommand	delDiskAttrCmd	=	CreateSPCommand(spDeleteDiskAttribute, DbConnection, data.DiskAttributes, true, null);
				IDbCommand	updFolderCmd	=	CreateSPCommand(spUpdateFolder, DbConnection, data.Folders, true, null);
				IDbCommand	delFolderCmd	=	CreateSPCommand(spDeleteFolder, DbConnection, data.Folders, true, null);
				IDbCommand	updFolderAttrCmd=	CreateSPCommand(spUpdateFolderAttribute, DbConnection, data.FolderAttributes, true, null);
				IDbCommand	delFolderAttrCmd=	CreateSPCommand(spDeleteFolderAttribute, DbConnection, data.FolderAttributes, true, null);
				IDbCommand	updFileCmd		=	CreateSPCommand(spUpdateFile, DbConnection, data.Files, true, null);
				IDbCommand	delFileCmd		=	CreateSPCommand(spDeleteFile, DbConnection, data.Files, true, null);
				IDbCommand	updFileAttrCmd	=	CreateSPCommand(spUpdateFileAttribute, DbConnection, data.FileAttributes, true, null);
				IDbCommand	delFileAttrCmd	=	CreateSPCommand(spDeleteFileAttribute, DbConnection, data.FileAttributes, true, null);

				tran = DbConnection.BeginTransaction();
				updDiskCmd.Transaction = delDiskCmd.Transaction = updFolderCmd.Transaction =
				delFolderCmd.Transaction = updFileCmd.Transaction = delFileCmd.Transaction = 
				updDiskAttrCmd.Transaction = delDiskAttrCmd.Transaction = updFolderAttrCmd.Transaction = 
				delFolderAttrCmd.Transaction = updFileAttrCmd.Transaction = delFileAttrCmd.Transaction = 
				tran;
				
				IDbDataAdapter	adapter	=	CreateDataAdapter(null);
				
				adapter.InsertCommand	=	adapter.UpdateCommand	=	updDiskCmd;
				adapter.DeleteCommand	=	delDiskCmd;
				
				// register event handler to update all subordinates
				EventInfo	mi	=	adapter.GetType().GetEvent(evtRowUpdated);
				// The handler runs after each disk row is written, while Update is still
				// iterating, so child writes happen between the parent rows.
				mi.AddEventHandler(adapter, diskRowUpdatedHandler);
				
				int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(data.Disks);
				Log.trace("{0} Disks affected.", numRows);
				
				// now handle the children's table
				IDbDataAdapter	foldersAdapter;
				// HasChanges looks at the whole DataSet, so each pass runs whenever any table
				// still has pending rows; updating a table with no pending rows writes nothing.
				// Rows already saved by the handlers were accepted and no longer count.
				if (data.HasChanges())
				{
					foldersAdapter						=	CreateDataAdapter(null);
					foldersAdapter.InsertCommand	=	foldersAdapter.UpdateCommand	=	updFolderCmd;
					foldersAdapter.DeleteCommand	=	delFolderCmd;
					mi	=	foldersAdapter.GetType().GetEvent(evtRowUpdated);
					// Registering folderRowUpdatedHandler here cascades each folder's files,
					// attributes and sub-folders, the same way as when folders are reached from
					// their disk.
					mi.AddEventHandler(foldersAdapter, folderRowUpdatedHandler);
					numRows	=	(foldersAdapter as System.Data.Common.DbDataAdapter).Update(data.Folders);
					Log.trace("{0} Folders affected.", numRows);
				}
				IDbDataAdapter	filesAdapter;
				if (data.HasChanges())
				{
					filesAdapter					=	CreateDataAdapter(null);
					filesAdapter.InsertCommand	=	filesAdapter.UpdateCommand	=	updFileCmd;
					filesAdapter.DeleteCommand	=	delFileCmd;
					mi	=	filesAdapter.GetType().GetEvent(evtRowUpdated);
					mi.AddEventHandler(filesAdapter, fileRowUpdatedHandler);
					numRows	=	(filesAdapter as System.Data.Common.DbDataAdapter).Update(data.Files);
					Log.trace("{0} Files affected.", numRows);
				}
				IDbDataAdapter	diskAttrAdapter;
				if (data.HasChanges())
				{
					diskAttrAdapter					=	CreateDataAdapter(null);
					diskAttrAdapter.InsertCommand	=	diskAttrAdapter.UpdateCommand	=	updDiskAttrCmd;
					diskAttrAdapter.DeleteCommand	=	delDiskAttrCmd;
					numRows	=	(diskAttrAdapter as System.Data.Common.DbDataAdapter).Update(data.DiskAttributes);
					Log.trace("{0} Disk Attributes affected.", numRows);
				}
				IDbDataAdapter	folderAttrAdapter;
				if (data.HasChanges())
				{
					folderAttrAdapter					=	CreateDataAdapter(null);
					folderAttrAdapter.InsertCommand	=	folderAttrAdapter.UpdateCommand	=	updFolderAttrCmd;
					folderAttrAdapter.DeleteCommand	=	delFolderAttrCmd;
					numRows	=	(folderAttrAdapter as System.Data.Common.DbDataAdapter).Update(data.FolderAttributes);
					Log.trace("{0} Folder Attributes affected.", numRows);
				}
				IDbDataAdapter	fileAttrAdapter;
				if (data.HasChanges())
				{
					fileAttrAdapter						=	CreateDataAdapter(null);
					fileAttrAdapter.InsertCommand	=	fileAttrAdapter.UpdateCommand	=	updFileAttrCmd;
					fileAttrAdapter.DeleteCommand	=	delFileAttrCmd;
					numRows	=	(fileAttrAdapter as System.Data.Common.DbDataAdapter).Update(data.FileAttributes);
					Log.trace("{0} File Attributes affected.", numRows);
				}
		
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("UpdateDisks() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Cascade step for one disk row, called after the disk's own statement. Its third
		/// parameter means it cannot be attached to the event directly; the caller wraps it in a
		/// delegate of the event's type that supplies folderRowUpdatedHandler. For an updated or
		/// deleted disk, it saves that disk's folders, with the folder handler attached so the
		/// cascade continues downward, and then that disk's attributes.
		/// </summary>
		protected	void	DisksData_Disks_RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e, Delegate folderRowUpdatedHandler)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Insert)
			{
				DisksData.Folder[]	folders	=	((DisksData.Disk) e.Row).GetFolders();
			
				
				if (folders != null && folders.Length > 0)
				{
					DisksData		parent	=	e.Row.Table.DataSet as DisksData;
					// The commands are created on DbConnection but take the firing command's
					// transaction, so they join the transaction DoUpdateDisks began.
					IDbCommand	updCmd	=	CreateSPCommand(spUpdateFolder, DbConnection, parent.Folders, true, null);
					IDbCommand	delCmd	=	CreateSPCommand(spDeleteFolder, DbConnection, parent.Folders, true, null);
					updCmd.Transaction = delCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
					adapter.DeleteCommand	=	delCmd;
					
					// register event handler to update all foler's children
					EventInfo	mi	=	(sender as System.Data.Common.DbDataAdapter).GetType().GetEvent(evtRowUpdated);
					mi.AddEventHandler(adapter, folderRowUpdatedHandler);

					// Only the rows GetFolders returns for this disk are saved here; anything else
					// is left to the table-wide sweeps in DoUpdateDisks.
					int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(folders);
					Log.trace("{0} Folders affected.", numRows);
				}
				
				// Disk attributes are saved after the folders in the same transaction, with no
				// handler, since attributes have no children of their own.
				DisksData.DiskAttribute[] attries	=	((DisksData.Disk) e.Row).GetDiskAttributes();

				if (attries != null && attries.Length > 0)
				{
					DisksData		parent	=	e.Row.Table.DataSet as DisksData;
					IDbCommand	updCmd	=	CreateSPCommand(spUpdateDiskAttribute, DbConnection, parent.DiskAttributes, true, null);
					IDbCommand	delCmd	=	CreateSPCommand(spDeleteDiskAttribute, DbConnection, parent.DiskAttributes, true, null);
					updCmd.Transaction = delCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
					adapter.DeleteCommand	=	delCmd;
					
					int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(attries);
					Log.trace("{0} Disk Attributes affected.", numRows);
				}
			}
		}
		/// <summary>
		/// Cascade step for one folder row, covering three groups: the folder's files with the file
		/// handler attached, its attributes, and its sub-folders with folderRowUpdatedHandler
		/// attached again. That last registration makes it recursive, so the delegate passed in
		/// must wrap this same method. For example, updating folder A, which holds folder B, which
		/// holds file x, saves A's files and attributes, then B, whose handler saves x.
		/// </summary>
		protected	void	DisksData_Folders_RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e, Delegate folderRowUpdatedHandler, Delegate fileRowUpdatedHandler)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Insert)
			{
				DisksData.File[]	files	=	((DisksData.Folder) e.Row).GetFiles();
			
				// parent is looked up once here because all three child groups below take their
				// tables from it.
				DisksData		parent	=	e.Row.Table.DataSet as DisksData;
				if (files != null && files.Length > 0)
				{
					IDbCommand	updCmd	=	CreateSPCommand(spUpdateFile, DbConnection, parent.Files, true, null);
					IDbCommand	delCmd	=	CreateSPCommand(spDeleteFile, DbConnection, parent.Files, true, null);
					updCmd.Transaction = delCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
					adapter.DeleteCommand	=	delCmd;
					
					// register event handler to update all foler's file children
					EventInfo	mi	=	adapter.GetType().GetEvent(evtRowUpdated);
					mi.AddEventHandler(adapter, fileRowUpdatedHandler);

					int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(files);
					Log.trace("{0} Files affected.", numRows);
				}
				
				DisksData.FolderAttribute[] attries	=	((DisksData.Folder) e.Row).GetFolderAttributes();

				if (attries != null && attries.Length > 0)
				{
					IDbCommand	updCmd	=	CreateSPCommand(spUpdateFolderAttribute, DbConnection, parent.FolderAttributes, true, null);
					IDbCommand	delCmd	=	CreateSPCommand(spDeleteFolderAttribute, DbConnection, parent.FolderAttributes, true, null);
					updCmd.Transaction = delCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
					adapter.DeleteCommand	=	delCmd;
					
					int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(attries);
					Log.trace("{0} Folder Attributes affected.", numRows);
				}
				// Sub-folders come last, so a folder's own files and attributes are written before
				// the cascade descends further.
				DisksData.Folder[]	folders	=	((DisksData.Folder) e.Row).GetFolders();
				
				if (folders != null && folders.Length > 0)
				{
					IDbCommand	updCmd	=	CreateSPCommand(spUpdateFolder, DbConnection, parent.Folders, true, null);
					IDbCommand	delCmd	=	CreateSPCommand(spDeleteFolder, DbConnection, parent.Folders, true, null);
					updCmd.Transaction = delCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
					adapter.DeleteCommand	=	delCmd;
					
					// register event handler to update all sub-folders
					EventInfo	mi	=	adapter.GetType().GetEvent(evtRowUpdated);
					mi.AddEventHandler(adapter, folderRowUpdatedHandler);

					int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(folders);
					Log.trace("{0} sub-Folders affected.", numRows);
				}

			}
		}
		/// <summary>
		/// Here we update the File attributes of an updated or deleted file
		/// (inserted files are skipped).
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		protected	void	OnDisksData_Files_RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e)
		{
			// Attributes are written with commands on DbConnection inside the firing command's
			// transaction, so they commit or roll back with the file row.
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Insert)
			{
				DisksData.FileAttribute[]	attries	=	((DisksData.File) e.Row).GetFileAttributes();

				if (attries != null && attries.Length > 0)
				{
					DisksData		parent	=	(e.Row.Table.DataSet as DisksData);
					IDbCommand	updCmd	=	CreateSPCommand(spUpdateFileAttribute, DbConnection, parent.FileAttributes, true, null);
					IDbCommand	delCmd	=	CreateSPCommand(spDeleteFileAttribute, DbConnection, parent.FileAttributes, true, null);
					updCmd.Transaction = delCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updCmd;
					adapter.DeleteCommand	=	delCmd;
					
					int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(attries);
					Log.trace("{0} File Attributes affected.", numRows);
				}
			}
		}
		/// <summary>
		/// Lazily loads the folders of one disk into the DataSet the caller already holds. It
		/// queries only when the disk is already in data.Disks; otherwise it returns NotFound
		/// without touching the database. Because the typed tables have primary keys, Fill
		/// refreshes rows already present instead of adding duplicates, so loading the same disk
		/// twice is harmless.
		/// </summary>
		protected ErrorCodes GetDiskFolders(ref DisksData data, int parentDiskID, params IDbDataParameter[] parameters)
		{
			Log.enter("GetDiskFolders(parentDiskID: {0})", parentDiskID);
			ClearError();

			try
			{
				CheckLoggedIn();
				if (data.Disks.FindByDiskID(parentDiskID) != null)
				{
					IDbCommand		cmd	=	DbConnection.CreateCommand();
					cmd.CommandText	=	spGetDiskFolders;
					if (!isMSProvider)
						cmd.CommandTimeout	=	commandTimeout;
					cmd.CommandType	=	CommandType.StoredProcedure;
					IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
					foreach (IDbDataParameter parm in parameters)
						adapter.SelectCommand.Parameters.Add(parm);
					(adapter.SelectCommand.Parameters[parmDiskID] as IDbDataParameter).Value = parentDiskID;
					adapter.TableMappings.Add(IDS_TABLE, data.Folders.TableName);

					int numRows = adapter.Fill(data);
					Log.trace("{0} Folders returned.", numRows);
					if (numRows == 0)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetDiskFolders() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		
		/// <summary>
		/// Loads the files of one folder into the caller's DataSet. The folder must already be in
		/// data.Folders; otherwise NotFound is returned without a query.
		/// </summary>
		protected ErrorCodes GetFolderFiles(ref DisksData data, int parentFolderID, params IDbDataParameter[] parameters)
		{
			Log.enter("GetFolderFiles(parentFolderID: {0})", parentFolderID);
			ClearError();

			try
			{
				CheckLoggedIn();
				if (data.Folders.FindByFolderID(parentFolderID) != null)
				{
					IDbCommand		cmd	=	DbConnection.CreateCommand();
					cmd.CommandText	=	spGetFolderFiles;
					if (!isMSProvider)
						cmd.CommandTimeout	=	commandTimeout;
					cmd.CommandType	=	CommandType.StoredProcedure;
					IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
					foreach (IDbDataParameter parm in parameters)
						adapter.SelectCommand.Parameters.Add(parm);
					(adapter.SelectCommand.Parameters[parmFolderID] as IDbDataParameter).Value = parentFolderID;
					adapter.TableMappings.Add(IDS_TABLE, data.Files.TableName);
				
					int numRows = adapter.Fill(data);
					Log.trace("{0} Files returned.", numRows);
					if (numRows == 0)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetFolderFiles() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		/// <summary>
		/// Loads one disk's attributes into DiskAttributes, but only if the disk is already present
		/// in data.Disks.
		/// </summary>
		protected ErrorCodes GetDiskAttributes(ref DisksData data, int parentDiskID, params IDbDataParameter[] parameters)
		{
			Log.enter("GetDiskAttributes(parentDiskID: {0})", parentDiskID);
			ClearError();

			try
			{
				CheckLoggedIn();
				if (data.Disks.FindByDiskID(parentDiskID) != null)
				{
					IDbCommand		cmd	=	DbConnection.CreateCommand();
					cmd.CommandText	=	spGetDiskAttributes;
					if (!isMSProvider)
						cmd.CommandTimeout	=	commandTimeout;
					cmd.CommandType	=	CommandType.StoredProcedure;
					IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
					foreach (IDbDataParameter parm in parameters)
						adapter.SelectCommand.Parameters.Add(parm);
					(adapter.SelectCommand.Parameters[parmDiskID] as IDbDataParameter).Value = parentDiskID;
					adapter.TableMappings.Add(IDS_TABLE, data.DiskAttributes.TableName);

					int numRows	=	adapter.Fill(data);
					Log.trace("{0} Disk Attributes returned.", numRows);
					if (numRows == 0)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetDiskAttributes() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		
		/// <summary>
		/// Loads one folder's attributes, and requires the folder to be present in data.Folders
		/// first.
		/// </summary>
		protected ErrorCodes GetFolderAttributes(ref DisksData data, int parentFolderID, params IDbDataParameter[] parameters)
		{
			Log.enter("GetFolderAttributes(parentFolderID: {0})", parentFolderID);
			ClearError();

			try
			{
				CheckLoggedIn();
				if (data.Folders.FindByFolderID(parentFolderID) != null)
				{
					IDbCommand		cmd	=	DbConnection.CreateCommand();
					cmd.CommandText	=	spGetFolderAttributes;
					if (!isMSProvider)
						cmd.CommandTimeout	=	commandTimeout;
					cmd.CommandType	=	CommandType.StoredProcedure;
					IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
					foreach (IDbDataParameter parm in parameters)
						adapter.SelectCommand.Parameters.Add(parm);
					(adapter.SelectCommand.Parameters[parmFolderID] as IDbDataParameter).Value = parentFolderID;
					adapter.TableMappings.Add(IDS_TABLE, data.FolderAttributes.TableName);
				
					int numRows	=	adapter.Fill(data);
					Log.trace("{0} Folder Attributes returned.", numRows);
					if (numRows == 0)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetFolderAttributes() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		
		/// <summary>
		/// Loads one file's attributes, and requires the file to be present in data.Files. Together
		/// these checks mean the loaders are called top-down: disks, then folders, then files, then
		/// attributes.
		/// </summary>
		protected ErrorCodes GetFileAttributes(ref DisksData data, int parentFileID, params IDbDataParameter[] parameters)
		{
			Log.enter("GetFileAttributes(parentFileID: {0})", parentFileID);
			ClearError();

			try
			{
				CheckLoggedIn();
				if (data.Files.FindByFileID(parentFileID) != null)
				{
					IDbCommand		cmd	=	DbConnection.CreateCommand();
					cmd.CommandText	=	spGetFileAttributes;
					if (!isMSProvider)
						cmd.CommandTimeout	=	commandTimeout;
					cmd.CommandType	=	CommandType.StoredProcedure;
					IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
					foreach (IDbDataParameter parm in parameters)
						adapter.SelectCommand.Parameters.Add(parm);
					(adapter.SelectCommand.Parameters[parmFileID] as IDbDataParameter).Value = parentFileID;
					adapter.TableMappings.Add(IDS_TABLE, data.FileAttributes.TableName);
				
					int numRows	=	adapter.Fill(data);
					Log.trace("{0} File Attributes returned.", numRows);
					if (numRows == 0)
					{
						lastErrorCode = ErrorCodes.NotFound;
					}
				}
				else
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetFileAttributes() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region Search
		/// <summary>
		/// Creates a copy of a System.Data.IDbDataParameter parameter
		/// We do this because from .NET a parameter can be added just
		/// to one parameters collection and we want to add the same to several
		/// different SELECT commands.
		/// </summary>
		/// <param name="proto">parameter to copy properties from</param>
		/// <returns></returns>
		private	IDbDataParameter CloneParameter(IDbDataParameter proto)
		{
			// we can't rely upon Clone() method since
			// it copies the IsNullable flag too
			ConstructorInfo ci = proto.GetType().GetConstructor(new Type[] { });
			// Only name, DbType and direction are copied; size, precision and value are not, and
			// Search assigns each clone's value itself. The prototype's type needs a public
			// parameterless constructor; otherwise ci is null and the call throws, which Search
			// reports as UnhandledException.
			IDbDataParameter	x	=	ci.Invoke(new object[] { }) as IDbDataParameter;

			x.ParameterName	= proto.ParameterName;
			x.DbType		= proto.DbType;
			x.Direction		= proto.Direction;

			return x;
		}

		/// <summary>
		/// Builds a SELECT over disks, folders and files from the source and match type, binds
		/// fresh copies of the caller's parameter prototypes, and fills data.Results, which it
		/// clears first. Every branch selects the same eleven columns, padding missing parts with 0
		/// and a blank NVARCHAR2 string, so UNIONed rows line up and a folder match shows FileID 0.
		/// A userID above zero restricts every part to that user's disks; zero or less searches all
		/// users.
		/// </summary>
		protected ErrorCodes	Search(SearchSource src, SearchType type, string searchPattern, int userID, int maxRows, ref SearchResults data,
			IDbDataParameter filePatternParamPrototype, IDbDataParameter folderPatternParamPrototype,
			IDbDataParameter diskPatternParamPrototype, IDbDataParameter fileUserParamPrototype,
			IDbDataParameter folderUserParamPrototype, IDbDataParameter diskUserParamPrototype)
		{
			Log.enter("Search(src: {0}, type: {1}, searchPattern: `{2}`, userID: {3}, maxRows: {4})", src, type, searchPattern, userID, maxRows);
			data.Clear();
			ClearError();

			try
			{
				CheckLoggedIn();
				string	sql			=	string.Empty;
				// Matching is case-insensitive: the pattern is upper-cased here, and each column
				// is wrapped in UPPER in the SQL. For every type except ExactMatch, each % the
				// user typed is doubled before the wildcards are added.
				string	pattern		=	type != SearchType.ExactMatch
					? searchPattern.Replace("%", "%%").ToUpper()
					: searchPattern.ToUpper();
				// ExactMatch compares with '=', so any % or _ in its pattern are literal
				// characters; all other types use LIKE.
				string	oper		=	type != SearchType.ExactMatch
					? "LIKE"
					: "=";
				
				IDbDataParameter	filePatternParam	=	null;
				IDbDataParameter	folderPatternParam	=	null;
				IDbDataParameter	diskPatternParam	=	null;
				IDbDataParameter	userParamFile		=	null;
				IDbDataParameter	userParamFolder		=	null;
				IDbDataParameter	userParamDisk		=	null;
				
				// Examples for input "abc": Contains gives "%ABC%", StartsWith gives "ABC%",
				// EndsWith gives "%ABC", and ExactMatch stays "ABC". Wildcard maps * to % and ? to
				// _, so "*.txt" becomes "%.TXT" and "a?c" becomes "A_C". "*.*" alone becomes "%"
				// and matches every name, including names without a dot.
				switch (type)
				{
					case SearchType.Contains:
						pattern = '%' + pattern + '%';
						break;
					case SearchType.StartsWith:
						pattern = pattern + '%';
						break;
					case SearchType.EndsWith:
						pattern = '%' + pattern;
						break;
					case SearchType.Wildcard:
						if (pattern == "*.*")
							pattern = "%";
						else
							pattern = pattern.Replace('*', '%').Replace('?', '_');
						break;
				}
				
				switch (src)
				{
					// Folders and files are joined with UNION, which also drops duplicate rows.
					// Each half binds its own named placeholder, :FolderPattern and :FilePattern,
					// and both receive the same pattern value below.
					case SearchSource.FilesAndFolders:
						filePatternParam	=	CloneParameter(filePatternParamPrototype);
						folderPatternParam	=	CloneParameter(folderPatternParamPrototype);
						sql	=	string.Format(
							// folders
							@"SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, ""dctFolders"".""FolderID"", ""dctFolders"".""Name"" AS FolderName, ""dctFolders"".""FullName"" AS FolderFullName, 0 AS FileID, CAST(' ' AS NVARCHAR2(255)) AS FileName, 0 AS FileSize, CAST(' ' AS NVARCHAR2(255)) AS FileType
  FROM (""dctDisks"" INNER JOIN ""dctFolders"" ON ""dctDisks"".""DiskID"" = ""dctFolders"".""DiskID"")
 WHERE UPPER(""dctFolders"".""Name"") {0} :FolderPattern", oper);
							
							// The user filter is appended to the folder half before the UNION text
							// is added, so it applies to that half only; the file half gets its
							// own filter below.
							if (userID > 0)
							{
								userParamFolder			=	CloneParameter(folderUserParamPrototype);
								
								sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamFolder";
							}
							
						sql	+= string.Format(
							// UNION
							@"
 UNION
SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, ""dctFolders"".""FolderID"", ""dctFolders"".""Name"" AS FolderName, ""dctFolders"".""FullName"" AS FolderFullName, ""dctFiles"".""FileID"" AS FileID, ""dctFiles"".""Name"" AS FileName, ""dctFiles"".""FileSize"" AS FileSize, ""dctFiles"".""FileType"" AS FileType
  FROM ((""dctDisks"" INNER JOIN ""dctFolders"" ON ""dctDisks"".""DiskID"" = ""dctFolders"".""DiskID"") INNER JOIN ""dctFiles"" ON ""dctFolders"".""FolderID"" = ""dctFiles"".""FolderID"")
 WHERE UPPER(""dctFiles"".""Name"") {0} :FilePattern", oper);
						if (userID > 0)
						{
							userParamFile		=	CloneParameter(fileUserParamPrototype);
							sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamFile";
						}

						break;
					// The files-only source uses the three-table join without the folder half.
					case SearchSource.FilesOnly:
						filePatternParam	=	CloneParameter(filePatternParamPrototype);
						sql	=	string.Format(
							// files
							@"SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, ""dctFolders"".""FolderID"", ""dctFolders"".""Name"" AS FolderName, ""dctFolders"".""FullName"" AS FolderFullName, ""dctFiles"".""FileID"" AS FileID, ""dctFiles"".""Name"" AS FileName, ""dctFiles"".""FileSize"" AS FileSize, ""dctFiles"".""FileType"" AS FileType
  FROM ((""dctDisks"" INNER JOIN ""dctFolders"" ON ""dctDisks"".""DiskID"" = ""dctFolders"".""DiskID"") INNER JOIN ""dctFiles"" ON ""dctFolders"".""FolderID"" = ""dctFiles"".""FolderID"")
 WHERE UPPER(""dctFiles"".""Name"") {0} :FilePattern", oper);
						if (userID > 0)
						{
							userParamFile		=	CloneParameter(fileUserParamPrototype);
							sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamFile";
						}

						break;
					// The folders-only source uses the folder half alone, with blank file columns.
					case SearchSource.FoldersOnly:
						folderPatternParam	=	CloneParameter(folderPatternParamPrototype);
						sql	=	string.Format(
							// folders
							@"SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, ""dctFolders"".""FolderID"", ""dctFolders"".""Name"" AS FolderName, ""dctFolders"".""FullName"" AS FolderFullName, 0 AS FileID, CAST(' ' AS NVARCHAR2(255)) AS FileName, 0 AS FileSize, CAST(' ' AS NVARCHAR2(255)) AS FileType
  FROM (""dctDisks"" INNER JOIN ""dctFolders"" ON ""dctDisks"".""DiskID"" = ""dctFolders"".""DiskID"")
 WHERE UPPER(""dctFolders"".""Name"") {0} :FolderPattern", oper);
						if (userID > 0)
						{
							userParamFolder		=	CloneParameter(folderUserParamPrototype);
							sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamFolder";
						}

						break;
					// Comments searches the Comment column of disks, folders and files in three
					// UNIONed parts. Disk rows carry 0 and blanks for all folder and file columns,
					// and the same pattern is bound to all three placeholders.
					case SearchSource.Comments:
						filePatternParam		=	CloneParameter(filePatternParamPrototype);
						folderPatternParam		=	CloneParameter(folderPatternParamPrototype);
						diskPatternParam		=	CloneParameter(diskPatternParamPrototype);
						
						sql	=	string.Format(
							// disks
							@"SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, 0 AS FolderID, CAST(' ' AS NVARCHAR2(255)) AS FolderName, CAST(' ' AS NVARCHAR2(255))  AS FolderFullName, 0 AS FileID, CAST(' ' AS NVARCHAR2(255)) AS FileName, 0 AS FileSize, CAST(' ' AS NVARCHAR2(255)) AS FileType
  FROM ""dctDisks""
 WHERE UPPER(""dctDisks"".""Comment"") {0} :DiskPattern", oper);
						if (userID > 0)
						{
							userParamDisk		=	CloneParameter(diskUserParamPrototype);
							sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamDisk";
						}

						sql	+= string.Format(
							// UNION
							@"
 UNION
SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, ""dctFolders"".""FolderID"", ""dctFolders"".""Name"" AS FolderName, ""dctFolders"".""FullName"" AS FolderFullName, 0 AS FileID, CAST(' ' AS NVARCHAR2(255)) AS FileName, 0 AS FileSize, CAST(' ' AS NVARCHAR2(255)) AS FileType
  FROM (""dctDisks"" INNER JOIN ""dctFolders"" ON ""dctDisks"".""DiskID"" = ""dctFolders"".""DiskID"")
 WHERE UPPER(""dctFolders"".""Comment"") {0} :FolderPattern", oper);
						if (userID > 0)
						{
							userParamFolder		=	CloneParameter(folderUserParamPrototype);
							sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamFolder";
						}

						sql	+= string.Format(
							// UNION
							@"
 UNION
SELECT ""dctDisks"".""DiskID"", ""dctDisks"".""UserID"", ""dctDisks"".""Label"" AS DiskLabel, ""dctDisks"".""SharingFlags"" as DiskSharingFlags, ""dctFolders"".""FolderID"", ""dctFolders"".""Name"" AS FolderName, ""dctFolders"".""FullName"" AS FolderFullName, ""dctFiles"".""FileID"" AS FileID, ""dctFiles"".""Name"" AS FileName, ""dctFiles"".""FileSize"" AS FileSize, ""dctFiles"".""FileType"" AS FileType
  FROM ((""dctDisks"" INNER JOIN ""dctFolders"" ON ""dctDisks"".""DiskID"" = ""dctFolders"".""DiskID"") INNER JOIN ""dctFiles"" ON ""dctFolders"".""FolderID"" = ""dctFiles"".""FolderID"")
 WHERE UPPER(""dctFiles"".""Comment"") {0} :FilePattern", oper);
						if (userID > 0)
						{
							userParamFile		=	CloneParameter(fileUserParamPrototype);
							sql	+= " AND \"dctDisks\".\"UserID\" = :UserParamFile";
						}

						break;
					// Any other source throws a localized message, which the catch below turns
					// into UnhandledException.
					default:
						throw new Exception(Localizer.GetString("acc.UnsupportedSearchSource"));
				}
				#region execute
				// create SELECT command
				IDbCommand	searchCmd	=	DbConnection.CreateCommand();
				searchCmd.CommandText	=	sql;
				// create data adapter
				IDbDataAdapter	searchAdapter	=	CreateDataAdapter(searchCmd);
		
				// add parameters
				if (diskPatternParam != null)
				{
					// Each parameter is added only if its branch created it, so the command holds
					// exactly the placeholders its SQL names. Values are set after Add, on the
					// same objects.
					searchAdapter.SelectCommand.Parameters.Add(diskPatternParam);
					// set its value
					diskPatternParam.Value	=	pattern;
				}
				if (userParamDisk != null)
				{
					searchAdapter.SelectCommand.Parameters.Add(userParamDisk);
					userParamDisk.Value	=	userID;
				}
				if (filePatternParam != null)
				{
					searchAdapter.SelectCommand.Parameters.Add(filePatternParam);				// set its value
					filePatternParam.Value	=	pattern;
				}
				if (userParamFile != null)
				{
					searchAdapter.SelectCommand.Parameters.Add(userParamFile);
					userParamFile.Value	=	userID;
				}
				if (folderPatternParam != null)
				{
					searchAdapter.SelectCommand.Parameters.Add(folderPatternParam);				// set its value
					folderPatternParam.Value	=	pattern;
				}
				if (userParamFolder != null)
				{
					searchAdapter.SelectCommand.Parameters.Add(userParamFolder);
					userParamFolder.Value	=	userID;
				}
				// fill it up
				Log.trace("Searching for `{0}`", pattern);
				Log.trace("sql: {0}", sql);
				// One row more than maxRows is requested, so overflow can be detected without
				// counting. With maxRows 100, up to 101 rows load, and 101 gives TooManyMatches
				// with all 101 rows left in data. A maxRows of zero or less means no limit.
				int	numRows	=	(searchAdapter as System.Data.Common.DbDataAdapter).Fill(data, 0,
					maxRows <= 0 ? int.MaxValue : maxRows + 1,
					data.Results.TableName);

				Log.trace("{0} Search matches returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
				else if (maxRows > 0 && numRows > maxRows)
				{
					lastErrorCode	=	ErrorCodes.TooManyMatches;
				}
				#endregion
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				Log.error(x);
			}
			Log.leave("Search() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion
		#region Configuration
		/// <summary>
		/// Parses lines of option=value, the format GetConfigString writes. Splitting on each
		/// newline character leaves empty pieces between \r and \n; these have no '=' and are
		/// skipped, and unknown options are ignored. Because the timeouts are static, the new
		/// values apply to every accessor.
		/// </summary>
		public void SetConfigString(string configStr)
		{
			if (configStr != null)
			{
				string[]	parts	=	configStr.Split(Environment.NewLine.ToCharArray());
				foreach (string p in parts)
				{
					string[]	pair		=	p.Split("=".ToCharArray());
					if (pair != null && pair.Length >= 2)
					{
						string	option	=	pair[0];
						// Everything after the first '=' is rejoined, so a value that itself
						// contains '=' survives intact. Option names match case-insensitively.
						string	value	=	string.Join("=", pair, 1, pair.Length - 1);
						if (string.Compare(option, "commandTimeout", true) == 0)
						{
							// Str2IntDef receives the current timeout as its default argument.
							// Values below the floor are raised: "commandTimeout=10" sets 30,
							// while "commandTimeout=120" sets 120.
							commandTimeout	= MiscFunc.Str2IntDef(value, commandTimeout);
							if (commandTimeout < 30)
								commandTimeout	= 30;
						}
						else if (string.Compare(option, "connectionTimeout", true) == 0)
						{
							// The connect timeout has a floor of 15 seconds, so
							// "connectionTimeout=5" sets 15.
							connectionTimeout	= MiscFunc.Str2IntDef(value, connectionTimeout);
							if (connectionTimeout < 15)
								connectionTimeout	= 15;
						}
					}
				}
			}
		}
		
		public string GetConfigString()
		{
			// Writes both timeouts on separate lines, "commandTimeout=30" and
			// "connectionTimeout=15" with the defaults, joined by Environment.NewLine, in the form
			// SetConfigString reads back.
			string result	=	string.Format("commandTimeout={0}{1}connectionTimeout={2}", commandTimeout, Environment.NewLine, connectionTimeout);
			return result;
		}
		
		/// <summary>
		/// Returns a new options control on each call.
		/// </summary>
		public IOptionsControl GetConfigurationControl()
		{
			return	new ctlProviderOptions();
		}

		#endregion
		#region Misc

		/// <summary>
		/// Reads per-disk statistics for userID into DisksStats. The caller's parameters must
		/// include one named UserID.
		/// </summary>
		protected ErrorCodes GetUserStatistics(int userID, out DisksStatsData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetUserStatistics(userID: {0})", userID);
			data	=	new DisksStatsData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	DbConnection.CreateCommand();
				cmd.CommandText	=	spGetUserStats;
				if (!isMSProvider)
					cmd.CommandTimeout	=	commandTimeout;
				cmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmUserID] as IDbDataParameter).Value = userID;
				adapter.TableMappings.Add(IDS_TABLE, data.DisksStats.TableName);
				int	numRows	=	adapter.Fill(data);
				Log.trace("{0} disk statistics rows returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetUserStatistics() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Runs the duplicate-finding procedure for one user over file names matching a wildcard
		/// pattern, clearing data first so results replace earlier ones. The caller's parameters
		/// must include UserID, SearchPattern and IgnoreSizes, and IgnoreSizes is sent as 1 or 0.
		/// </summary>
		protected ErrorCodes FindDuplicateFiles(int userID, string searchPattern, bool ignoreFileSizes, ref DuplicateFilesData data, params IDbDataParameter[] parameters)
		{
			Log.enter("FindDuplicateFiles(userID: {0}, searchPattern: {1}, ignoreFileSizes: {2})", userID, searchPattern, ignoreFileSizes);
			data.Clear();
			ClearError();

			try
			{
				CheckLoggedIn();
				// The pattern follows Search's Wildcard rules, except that an empty pattern also
				// means every file. Both "" and "*.*" become "%", and "*.mp?" becomes "%.MP_".
				string	pattern		=	searchPattern.Replace("%", "%%").ToUpper();
						
				if (pattern.Length == 0 || pattern == "*.*")
					pattern = "%";
				else
					pattern = pattern.Replace('*', '%').Replace('?', '_');
				#region execute
				// create SELECT command
				IDbCommand	spCmd	=	DbConnection.CreateCommand();
				spCmd.CommandText	=	spFindDuplicates;
				if (!isMSProvider)
					spCmd.CommandTimeout	=	commandTimeout;
				spCmd.CommandType	=	CommandType.StoredProcedure;
				IDbDataAdapter	adapter	=	CreateDataAdapter(spCmd);
				foreach (IDbDataParameter parm in parameters)
					adapter.SelectCommand.Parameters.Add(parm);
				(adapter.SelectCommand.Parameters[parmUserID] as IDbDataParameter).Value = userID;
				(adapter.SelectCommand.Parameters[parmSearchPattern] as IDbDataParameter).Value = pattern;
				(adapter.SelectCommand.Parameters[parmIgnoreSizes] as IDbDataParameter).Value = ignoreFileSizes ? 1 : 0;
				adapter.TableMappings.Add(IDS_TABLE, data.DuplicateFiles.TableName);
				// fill it up
				int	numRows	=	adapter.Fill(data);

				Log.trace("{0} duplicate files returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
				#endregion
			}
			catch (NotLoggedInException)
			{
				
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("FindDuplicateFiles() = {0}", lastErrorCode);
			return lastErrorCode;
		}
		#endregion

		#region Contacts

		/// <summary>
		/// Reads a user's contacts with their disk lendings: result set Table goes to Contacts and
		/// Table1 to LendDiskAssignments. The UserID value is set after CreateSPCommand has taken
		/// the caller's parameters, so a parameter with that name must be among them.
		/// </summary>
		protected ErrorCodes GetUserContacts(int userID, out ContactsData data, params IDbDataParameter[] parameters)
		{
			Log.enter("GetUserContacts(userID: {0})", userID);
			data	=	new ContactsData();
			ClearError();

			try
			{
				CheckLoggedIn();
				IDbCommand	cmd	=	CreateSPCommand(spGetUserContacts, DbConnection, null, false, parameters);
				IDbDataAdapter	adapter	=	CreateDataAdapter(cmd);
				(adapter.SelectCommand.Parameters[parmUserID] as IDbDataParameter).Value = userID;

				adapter.TableMappings.Add(IDS_TABLE, data.Contacts.TableName);
				adapter.TableMappings.Add(IDS_TABLE1, data.LendDiskAssignments.TableName);

				int	numRows	=	adapter.Fill(data);
				Log.trace("{0} Contacts returned.", numRows);
				if (numRows == 0)
				{
					lastErrorCode = ErrorCodes.NotFound;
				}
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
			}
			Log.leave("GetUserContacts() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Saves contacts and their lend assignments in one transaction, following UpdateUsers.
		/// Contacts go first, with the caller's RowUpdated handler cascading into each updated or
		/// deleted contact's lendings. A sweep of LendDiskAssignments then saves what remains, such
		/// as the lendings of new contacts.
		/// </summary>
		protected ErrorCodes UpdateContacts(ref ContactsData data, Delegate contactRowUpdatedHandler)
		{
			Log.enter("UpdateContacts()");
			ClearError();
			IDbTransaction	tran	=	null;
			try
			{
				CheckLoggedIn();

				IDbCommand	updContactCmd		=	CreateSPCommand(spUpdateContact, DbConnection, data.Contacts, true, null);
				IDbCommand	delContactCmd		=	CreateSPCommand(spDeleteContact, DbConnection, data.Contacts, true, null);
				IDbCommand	updLendCmd			=	CreateSPCommand(spUpdateLendDiskAssignment, DbConnection, data.LendDiskAssignments, true, null);
				IDbCommand	delLendCmd			=	CreateSPCommand(spDeleteLendDiskAssignment, DbConnection, data.LendDiskAssignments, true, null);

				tran = DbConnection.BeginTransaction();
				updContactCmd.Transaction = delContactCmd.Transaction = updLendCmd.Transaction = delLendCmd.Transaction = tran;
				
				IDbDataAdapter	adapter	=	CreateDataAdapter(null);
				
				adapter.InsertCommand	=	adapter.UpdateCommand	=	updContactCmd;
				adapter.DeleteCommand	=	delContactCmd;
				
				// register event handler to update all subordinates
				EventInfo	mi	=	adapter.GetType().GetEvent(evtRowUpdated);
				mi.AddEventHandler(adapter, contactRowUpdatedHandler);
				
				int	numRows	=	(adapter as System.Data.Common.DbDataAdapter).Update(data.Contacts);
				Log.trace("{0} Contacts updated.", numRows);
				
				// now handle the children's table
				IDbDataAdapter	lendAdapter;
				if (data.HasChanges())
				{
					lendAdapter	=	CreateDataAdapter(null);
					lendAdapter.InsertCommand	=	lendAdapter.UpdateCommand	=	updLendCmd;
					lendAdapter.DeleteCommand	=	delLendCmd;
					numRows	=	(lendAdapter as System.Data.Common.DbDataAdapter).Update(data.LendDiskAssignments);
					Log.trace("{0} LendDiskAssignments updated.", numRows);
				}
				
				// all right. commit!
				tran.Commit();
			}
			catch (NotLoggedInException)
			{
			}
			catch (Exception x)
			{
				Log.error(x);
				lastError		=	x.Message;
				lastErrorCode	=	ErrorCodes.UnhandledException;
				RollbackTran(tran);
			}
			Log.leave("UpdateContacts() = {0}", lastErrorCode);
			return lastErrorCode;
		}

		/// <summary>
		/// Cascade step for one contact. After its own statement succeeded, and if it was not an
		/// insert, the contact's lend assignments are saved on the firing command's connection and
		/// transaction.
		/// </summary>
		protected	void	OnContactsData_Contacts_RowUpdated(object sender, System.Data.Common.RowUpdatedEventArgs e)
		{
			if (e.Status == UpdateStatus.Continue && e.StatementType != StatementType.Insert)
			{
				ContactsData.LendDiskAssignment[]	lend		=	((ContactsData.Contact) e.Row).GetLendDiskAssignments();

				if (lend != null && lend.Length > 0)
				{
					ContactsData		parent	=	(((ContactsData.Contact) e.Row).Table.DataSet as ContactsData);
					IDbCommand	updLendCmd	=	CreateSPCommand(spUpdateLendDiskAssignment, e.Command.Connection, parent.LendDiskAssignments, true, null);
					IDbCommand	delLendCmd	=	CreateSPCommand(spDeleteLendDiskAssignment, e.Command.Connection, parent.LendDiskAssignments, true, null);
					updLendCmd.Transaction = delLendCmd.Transaction = e.Command.Transaction;
								
					IDbDataAdapter	adapter	=	CreateDataAdapter(null);
					adapter.InsertCommand	=	adapter.UpdateCommand	=	updLendCmd;
					adapter.DeleteCommand	=	delLendCmd;
					
					Log.trace("{0} LendDiskAssignments updated.", (adapter as System.Data.Common.DbDataAdapter).Update(lend));
				}
			}
		}
		
		#endregion
	}
}
