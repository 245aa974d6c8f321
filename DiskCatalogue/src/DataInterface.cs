/*
 * Creates, clones and disposes IDataAccessor instances described by DataProviderRecord entries. A
 * provider is either a remote object created through RemotingRoutines with network credentials, or
 * a class loaded by reflection from a local assembly file. Every accessor created here is
 * registered with its provider record, which lets CloneDataAccessor build another accessor from
 * the same record and log it in as the same user. DoneDataAccessor unregisters and disposes one
 * accessor; DoneDataAccess disposes all registered ones at shutdown.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using DiskCatalogue.Common;
using DataProviderRecord = DiskCatalogue.UserConfig.DataProviderRecord;

namespace DiskCatalogue
{
	public class DataInterface
	{
		private DataInterface()
		{
		}

		//----------------
		private static Hashtable accessorInstances = new Hashtable();
		//----------------
		public static IDataAccessor GetNewDataAccessorInstance(Form parentForm, DataProviderRecord providerRecord, bool showError)
		{
			IDataAccessor accessor = null;
			try
			{
				if (providerRecord.IsRemoteProvider)
				{
					// Credentials already used for this record are reused; only when none exist
					// are stored ones requested from the record.
					NetworkCredential credential = providerRecord.credentialsUsed;
					bool savedCred = false;
					if (credential == null)
					{
						string login, domain, pwd;
						login = domain = pwd = string.Empty;
						if (providerRecord.GetCredentials(out login, out domain, out pwd, out savedCred))
						{
							credential = new NetworkCredential(login, pwd, domain);
						}
					}
					// Credentials and the saved flag go by ref, so the remote creation may replace
					// them; the result is written back to the record below.
					accessor = RemotingRoutines.CreateRemoteDataAccessor(parentForm,
																		providerRecord.RemoteProtocol,
																		providerRecord.RemoteHost,
																		providerRecord.RemotePort,
																		providerRecord.RemoteIISDir,
																		providerRecord.AsmName,
																		providerRecord.ClassName, ref credential, ref savedCred);
					providerRecord.credentialsUsed = credential;
					if (credential != null)
					{
						// Stores whatever credentials were finally used, with the saved flag
						// returned by the remote creation.
						providerRecord.SetCredentials(credential.UserName, credential.Domain, credential.Password, savedCred);
					}
				}
				else
				{
					System.Reflection.AssemblyName n = new System.Reflection.AssemblyName();
					// A relative assembly name is resolved against the current directory.
					string path = System.IO.Path.GetFullPath(providerRecord.AsmName);
					n.CodeBase = path;
					MiscFunc.AppendPrivatePath( System.IO.Path.GetDirectoryName(path) );
					System.Reflection.Assembly reflectedAssembly = System.AppDomain.CurrentDomain.Load(n);

					Type[] list = reflectedAssembly.GetExportedTypes();
					foreach (Type t in list)
					{
						// Compares the full type name ignoring case; if no exported type matches,
						// accessor stays null and null is returned without an error.
						if (string.Compare(t.ToString(), providerRecord.ClassName, true) == 0)
						{
							Type tInterface = t.GetInterface(typeof(IDataAccessor).ToString(), true);
							if (tInterface != null)
							{
								// The provider class must have a public parameterless constructor.
								System.Reflection.ConstructorInfo info = t.GetConstructor(new Type[] {});
								accessor = (IDataAccessor) info.Invoke(new object[] {});
								if (accessor != null)
								{
									accessor.SetConfigString(providerRecord.ConfigString);
								}
							}
							else
							{
								throw new Exception(String.Format(UserConfig.Resources.GetString("messages.AccessorIntfNotImplemnted"), providerRecord.ClassName, typeof(IDataAccessor).ToString()));
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// With showError the error is shown and swallowed, and execution continues below
				// with whatever accessor was assigned, usually null; otherwise it is logged and
				// rethrown to the caller.
				if (showError)
				{
					string msg = String.Format(UserConfig.Resources.GetString("messages.ErrorInitAccessor"), providerRecord.ClassName);
					if (providerRecord.IsRemoteProvider)
					{
						msg = String.Format(UserConfig.Resources.GetString("messages.ErrorInitAccessorAt"), providerRecord.ClassName, providerRecord.RemoteURI);
					}
					MiscFunc.ShowError(null, msg + Environment.NewLine + Environment.NewLine + ex.Message, UserConfig.Resources.GetString("messages.ErrorInstProviderCaption"), false);
				}
				else
				{
					frmMain.Log.error(ex);
					throw ex;
				}

			}
			if (accessor != null)
			{
				// Only registered accessors can be cloned or released through DoneDataAccessor.
				accessorInstances.Add(accessor, providerRecord);
			}
			return accessor;
		}
		//--------------------
		public static IDataAccessor CloneDataAccessor(Form parentForm, IDataAccessor accessor)
		{
			IDataAccessor newAccessor = null;
			// Accessors not created by this class cannot be cloned, and null is returned.
			if (accessor != null && accessorInstances.Contains(accessor))
			{
				newAccessor = GetNewDataAccessorInstance(parentForm, (DataProviderRecord) accessorInstances[accessor], true);
				if (newAccessor != null)
				{
					if (accessor.IsLoggedIn) 
					{
						DiskCatalogue.Common.UsersData.User user = MiscFunc.GetLoggedInUser(accessor);
						if (user != null)
						{
							// The connection string is copied only for local accessors; a remote
							// one keeps its own.
							if (!RemotingRoutines.IsRemoteObject(newAccessor))
							{
								newAccessor.ConnectionString = accessor.ConnectionString;
							}
							string pwd = (user.IsPwdNull() ? string.Empty : user.Pwd);
							// Logs in with the original user's stored login and password, using an
							// empty password when none is stored.
							ErrorCodes err = newAccessor.Login(user.Login, pwd);
							if (err != ErrorCodes.Success)
							{
								string msg = String.Format(UserConfig.Resources.GetString("messages.ErrorInitAccessor"), accessor.GetType());
								MiscFunc.ShowError(parentForm, msg + Environment.NewLine + Environment.NewLine + UserConfig.Resources.GetString("messages.UnableToLoginToDB"), UserConfig.Resources.GetString("messages.ErrorInstProviderCaption"), false);
								// A clone that cannot log in is released and unregistered, and
								// null is returned.
								DoneDataAccessor(newAccessor);
								newAccessor = null;
							}
						}
					}
				}
			}
			return newAccessor;
		}
		//--------------------
		public static void DoneDataAccess()
		{
			// Each accessor is disposed in its own try block so one failure is logged without
			// stopping the rest; the table itself is not emptied.
			foreach (IDataAccessor da in accessorInstances.Keys)
			{
				try 
				{
					if (RemotingRoutines.IsRemoteObject(da))
					{
						RemotingRoutines.DoneRemoteAccessor(da);
					}
					da.Dispose(); 
				}
				catch(Exception ex) { frmMain.Log.error(ex); }
			}
		}
		//--------------------
		public static void DoneDataAccessor(IDataAccessor accessor)
		{
			if (accessor != null)
			{
				try 
				{ 
					if (accessorInstances.Contains(accessor))
					{
						// Removed from the registry first so it can no longer be cloned, even if
						// disposal below throws.
						accessorInstances.Remove(accessor);
					}
					if (RemotingRoutines.IsRemoteObject(accessor))
					{
						RemotingRoutines.DoneRemoteAccessor(accessor);
					}
					accessor.Dispose(); 
				}
				catch(Exception ex) { frmMain.Log.error(ex); }
			}
		}
	}
}
