/*
 * Sets up .NET Remoting channels once per process and creates remote data accessor objects at a
 * URI built by MiscFunc.FormatURI from protocol, host, port and virtual directory.
 * CreateRemoteDataAccessor activates the named class remotely. If activation fails with an
 * exception that MiscFunc.IsWebUnauthorizedException accepts, it retries with the given
 * credentials or ones typed into a login dialog, and puts them in the channel sink properties of
 * the activation service, the accessor proxy and its lease. Each created accessor is paired with a
 * client sponsor in remoteProviders, which keeps its lease alive until DoneRemoteAccessor stops
 * it. Both creation methods call ConfigureRemoting themselves, so no caller has to run it first.
 */
using System;
using System.Collections;
using System.Net;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Activation;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Lifetime;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Services;
using System.Runtime.Serialization.Formatters;
using System.Security.Policy;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
	public class RemotingRoutines
	{
		#region Construction

		// Enforce the static (I know, it's a bit hackish)
		private RemotingRoutines()			{								}
		#endregion

		#region Statics

		/// <summary>
		/// Forwards to UserConfig.Log, so every trace written here goes to the application-wide
		/// logger.
		/// </summary>
		public	static Logger	Log			{
												get	{
														return(UserConfig.Log);
													}
											}
		/// <summary>
		/// Set by the first ConfigureRemoting call, before any channel is registered, with no
		/// locking, so later calls return at once.
		/// </summary>
		private	static bool		remotingConfigured	= false;
		/// <summary>
		/// Maps each accessor proxy to its DCClientSponsor. It stays null until ConfigureRemoting
		/// runs; a failure in DoneRemoteAccessor's lookup is only logged.
		/// </summary>
		private	static Hashtable	remoteProviders		= null;

		#endregion

		/// <summary>
		/// Registered process-wide in ConfigureRemoting. It only traces tracking events, and for
		/// marshal events it logs the literal text "obj" in place of the object.
		/// </summary>
		class ClientRemotingTracker: ITrackingHandler
		{
			#region ITrackingHandler Members

			public void DisconnectedObject(Object o)
			{
				RemotingRoutines.Log.trace("ClientRemotingTracker::DisconnectedObject({0})", o);
			}

			public void MarshaledObject(Object obj, ObjRef objRef)
			{
				RemotingRoutines.Log.trace("ClientRemotingTracker::MarshaledObject({0}, {1})", "obj", objRef.URI);
			}

			public void UnmarshaledObject(Object obj, ObjRef objRef)
			{
				RemotingRoutines.Log.trace("ClientRemotingTracker::UnmarshaledObject({0}, {1})", "obj", objRef.URI);
			}

			#endregion
		}

		/// <summary>
		/// Derives from MarshalByRefObject so the server-side lease can call Renewal back into this
		/// process over one of the server channels registered in ConfigureRemoting.
		/// </summary>
		class DCClientSponsor: MarshalByRefObject, ISponsor
		{
			bool	sponsorshipStopped	= false;

			/// <summary>
			/// Every renewal extends the lease by three minutes. Once StopSponsorship has run, it
			/// returns zero, so the lease is no longer extended and can expire.
			/// </summary>
			public TimeSpan Renewal(ILease lease)
			{
				RemotingRoutines.Log.trace("DCClientSponsor.Renewal() called");
				if (sponsorshipStopped)
				{
					RemotingRoutines.Log.trace("DCClientSponsor.Renewal() sponsorship stopped");
					return(TimeSpan.FromSeconds(0));
				}
				return(TimeSpan.FromMinutes(3));
			}

			public void StopSponsorship()
			{
				sponsorshipStopped = true;
				RemotingRoutines.Log.trace("DCClientSponsor.StopSponsorship() called");
			}
		}

		#region Static methods

		/// <summary>
		/// Registers one TCP client channel and two HTTP client channels, one using binary
		/// formatting and one using SOAP. It also registers four server channels on port 0, which
		/// lets the system pick free ports: TCP and HTTP, each in a SOAP and a binary variant, with
		/// TypeFilterLevel.Full.
		/// </summary>
		public static void ConfigureRemoting()
		{
			if (!remotingConfigured)
			{
				remotingConfigured = true;

				remoteProviders = new Hashtable();

				TcpClientChannel clientChannel;
				HttpClientChannel httpClientChannel;
				clientChannel = new TcpClientChannel();
				ChannelServices.RegisterChannel(clientChannel);

				httpClientChannel = new HttpClientChannel(string.Empty, new BinaryClientFormatterSinkProvider());
				ChannelServices.RegisterChannel(httpClientChannel);

				httpClientChannel = new HttpClientChannel(string.Empty, new SoapClientFormatterSinkProvider());
				ChannelServices.RegisterChannel(httpClientChannel);

				BinaryServerFormatterSinkProvider srvSinkProvider;
				SoapServerFormatterSinkProvider sopSinkProvider;
				TcpServerChannel serverChannel;
				HttpServerChannel httpServerChannel;

				srvSinkProvider = new BinaryServerFormatterSinkProvider();
				srvSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;
				serverChannel = new TcpServerChannel(string.Empty, 0, srvSinkProvider);
				ChannelServices.RegisterChannel(serverChannel);

				sopSinkProvider = new SoapServerFormatterSinkProvider();
				sopSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;
				serverChannel = new TcpServerChannel(string.Empty, 0, sopSinkProvider);
				ChannelServices.RegisterChannel(serverChannel);

				// set up our preferences
				sopSinkProvider = new SoapServerFormatterSinkProvider();
				sopSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;
				httpServerChannel = new HttpServerChannel(string.Empty, 0, sopSinkProvider);
				ChannelServices.RegisterChannel(httpServerChannel);

				srvSinkProvider = new BinaryServerFormatterSinkProvider();
				srvSinkProvider.TypeFilterLevel = TypeFilterLevel.Full;
				httpServerChannel = new HttpServerChannel(string.Empty, 0, srvSinkProvider);
				ChannelServices.RegisterChannel(httpServerChannel);

				// Registered once with the channels, so marshal and unmarshal events from every
				// later activation are traced.
				TrackingServices.RegisterTrackingHandler(new ClientRemotingTracker());
			}
		}

		/// <summary>
		/// Activator.GetObject only builds a proxy for the URI with "DataProviderAutodiscover.rem"
		/// appended. The server is first contacted when a member of the result is used. Any
		/// exception is logged and rethrown.
		/// </summary>
		public static DataProviderAutodiscover GetAutodiscoverObject(string protocol, string host, int port, string virtDir)
		{
			Log.enter("RemotingRoutines.GetAutodiscoverObject(protocol: `{0}`, host: `{1}`, port: {2}, virtDir: `{3}`)", protocol, host, port, virtDir);
			DataProviderAutodiscover	result = null;
			ConfigureRemoting();
			try
			{
				string		uri;

				uri = MiscFunc.FormatURI(protocol, host, port, virtDir);
				uri += "DataProviderAutodiscover.rem";
				Log.trace("URI: `{0}`", uri);

				result = (DataProviderAutodiscover)(Activator.GetObject(typeof(DataProviderAutodiscover), uri));
			}
			catch (Exception ex)
			{
				Log.error(ex);
				throw;
			}
			finally
			{
				Log.leave("RemotingRoutines.GetAutodiscoverObject() {0}", result != null);
			}
			return(result);
		}

		/// <summary>
		/// The ref parameters are written back only after an authenticated activation succeeds.
		/// Returns null if the user cancels the dialog or if a retry fails with an error that is
		/// not an unauthorized error.
		/// </summary>
		public static IDataAccessor CreateRemoteDataAccessor(Form parent, string protocol, string host, int port, string virtDir, string asmName, string className, ref NetworkCredential credentials, ref bool allowPasswordSaving)
		{
			Log.enter("RemotingRoutines.CreateRemoteDataAccessor(protocol: `{0}`, host: `{1}`, port: {2}, virtDir: `{3}`, asmName: `{4}`, className: `{5}`)", protocol, host, port, virtDir, asmName, className);
			IDataAccessor result = null;
			ConfigureRemoting();
			CredentialCache		credCache		= null;
			NetworkCredential	credentialsInt	= null;
			// Holds the dialog's remember-password state until success copies it into
			// allowPasswordSaving.
			bool				allowSavingInt	= allowPasswordSaving;
			try
			{
				string		uri;

				uri = MiscFunc.FormatURI(protocol, host, port, virtDir);
				Log.trace("URI: `{0}`", uri);

				object[] objAttrs = new object[]
				{
					new UrlAttribute(uri)
				};

				ObjectHandle oh = null;

				try
				{
					// The first attempt uses the default channel settings, without explicit
					// credentials.
					oh = Activator.CreateInstance(
						asmName,				// assembly
						className,				// class
						true,					// ignore case
						System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,	// binding flags
						null,					// binder
						null,					// args
						null,					// information on the culture
						objAttrs,				// attributes
						null);					// evidence
				}
				catch (Exception opa)
				{
					// Only unauthorized errors, directly or as the inner exception, lead to the
					// login loop; every other exception is rethrown.
					if (MiscFunc.IsWebUnauthorizedException(opa) || (opa.InnerException != null && MiscFunc.IsWebUnauthorizedException(opa.InnerException)))
					{
						using (frmRemoteServerLogin login = new frmRemoteServerLogin())
						{
							UserConfig.AppearanceSettings.ApplyAppearance(login); 

							if (credentials == null)
								credentialsInt = new NetworkCredential();
							else
								credentialsInt = credentials;


							bool				firstTime = true;
							DialogResult		dlgResult;
							do
							{
								// If allowPasswordSaving is true, the first pass tries the
								// supplied credentials without showing the dialog. Every other
								// pass shows the dialog with user name and domain filled in and
								// the password left blank.
								if (firstTime && allowPasswordSaving != false)
								{
									firstTime = false;
									dlgResult = DialogResult.OK;
								}
								else
								{
									login.Login				= credentialsInt.UserName;
									login.Password			= string.Empty;
									login.Domain			= credentialsInt.Domain;
									login.RememberPassword	= allowSavingInt;

									dlgResult = login.ShowDialog(parent);

									if (dlgResult == DialogResult.OK)
									{
										credentialsInt.UserName		= login.Login;
										credentialsInt.Password		= login.Password;
										credentialsInt.Domain		= login.Domain;
										allowSavingInt				= login.RememberPassword;
									}
								}

								if (dlgResult == DialogResult.OK)
								{
									// Credentials are set on the RemoteActivationService proxy's
									// sink so the following CreateInstance request carries them.
									// The connection group name domain_user keeps each account's
									// connections apart.
									MarshalByRefObject	mbo = (MarshalByRefObject)System.Activator.GetObject(typeof(MarshalByRefObject), uri + "RemoteActivationService.rem");
									if (mbo != null)
									{
										IDictionary sinkProps;
										sinkProps = ChannelServices.GetChannelSinkProperties(mbo);
										credCache = new CredentialCache();
										PopulateCredentialsCache(credCache, new Uri(uri), credentialsInt, false);
										PopulateClientSink(sinkProps, credCache, credentialsInt.Domain + "_" + credentialsInt.UserName);
									}

									try
									{
										oh = Activator.CreateInstance(
											asmName,				// assembly
											className,				// class
											true,					// ignore case
											System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Public,	// binding flags
											null,					// binder
											null,					// args
											null,					// information on the culture
											objAttrs,				// attributes
											null);					// evidence
										credentials				= credentialsInt;
										allowPasswordSaving		= allowSavingInt;
										break;
									}
									catch (Exception opa1)
									{
										if (MiscFunc.IsWebUnauthorizedException(opa1) || (opa1.InnerException != null && MiscFunc.IsWebUnauthorizedException(opa1.InnerException)))
										{
											HelpNavigator	helpNavigator;
											string			helpString = null;
											UserConfig.GetHelpParamsFor(parent, out helpNavigator, out helpString);
											// Points the parent's help at the invalid-login topic
											// only while the error box is shown; the finally block
											// restores the earlier help settings.
											UserConfig.EnableHelpFor(parent, HelpNavigator.Topic, "/Errors/InvalidRemoteLogin.htm");

											try
											{
												MiscFunc.ShowError(parent,
													UserConfig.Resources.GetString("RemotingRoutines.ErrLogin") + "\n\n" + opa.Message,
													UserConfig.Resources.GetString("RemotingRoutines.ErrLoginCaption"), true);
											}
											finally
											{
												UserConfig.EnableHelpFor(parent, helpNavigator, helpString);
											}
											// Repeats the loop so the dialog is shown again for a
											// new try.
											continue;
										}
										// A non-authorization failure ends the loop with oh still
										// null.
										break;
									}
								}
								// Reached after a successful first try, or when the dialog is not
								// confirmed with OK; cancelling leaves oh null.
								break;
							} while (true);
						}
					}
					else
						throw;
				}

				if (oh != null)
				{
					result = (IDataAccessor)oh.Unwrap();
				}

				if (result != null)
				{
					// Each proxy has its own sink properties, so the credentials applied to the
					// activation service are set again on the accessor proxy and, below, on its
					// lease proxy.
					if (credentialsInt != null)
					{
						IDictionary sinkProps;
						sinkProps = ChannelServices.GetChannelSinkProperties(result);
						PopulateClientSink(sinkProps, credCache, credentialsInt.Domain + "_" + credentialsInt.UserName);
						Log.trace("ObjectUri is `{0}`", RemotingServices.GetObjectUri((MarshalByRefObject)result));
					}

					ILease				objLease;
					DCClientSponsor		sponsor;

					// register the host as a sponsor for the remote object lifetime management
					// this is to prevent untimely object expiration and ensure that the server is running
					// for as long as this application is running
					objLease = (ILease)RemotingServices.GetLifetimeService((MarshalByRefObject)result);
					sponsor = new DCClientSponsor();

					Log.trace("Registering a sponsor for the remote object lifetime lease...");

					if (credentialsInt != null)
					{
						IDictionary sinkProps;
						sinkProps = ChannelServices.GetChannelSinkProperties(objLease);
						PopulateClientSink(sinkProps, credCache, credentialsInt.Domain + "_" + credentialsInt.UserName);
					}

					// Registering the sponsor also renews the lease by 30 seconds. Later
					// extensions come from DCClientSponsor.Renewal.
					objLease.Register(sponsor, TimeSpan.FromSeconds(30));
					// Hashtable.Add throws if the same proxy is registered twice.
					remoteProviders.Add(result, sponsor);
					Log.trace("Done.");
				}

			}
			catch (Exception ex)
			{
				Log.error(ex);
				throw;
			}
			finally
			{
				Log.leave("RemotingRoutines.CreateRemoteDataAccessor() {0}", result != null);
			}
			return(result);
		}

		/// <summary>
		/// Removes the accessor before stopping its sponsor, so the lease's next renewal request
		/// gets zero and the lease can lapse. An accessor that is not in the table is ignored, and
		/// errors are logged, not thrown.
		/// </summary>
		public static void DoneRemoteAccessor(IDataAccessor accessor)
		{
			Log.enter("RemotingRoutines.DoneRemoteAccessor()");
			try
			{
				if (remoteProviders.Contains(accessor))
				{
					DCClientSponsor		sp = (DCClientSponsor)remoteProviders[accessor];
					remoteProviders.Remove(accessor);
					sp.StopSponsorship();
				}
			}
			catch (Exception ex)
			{
				Log.error(ex);
			}
			Log.leave("RemotingRoutines.DoneRemoteAccessor()");
		}

		#endregion

		#region Utility routines

		public static bool IsRemoteObject(object o)
		{
			// False for null and for local objects; true only for transparent proxies, such as the
			// ones CreateRemoteDataAccessor returns.
			return(o != null && RemotingServices.IsTransparentProxy(o));
		}

		private static void	PopulateCredentialsCache(CredentialCache credCache, Uri	uri, NetworkCredential credentials, bool allowClearText)
		{
			if (credCache != null)
			{
				// Credentials are added to the cache only for the Negotiate scheme on this exact
				// URI.
				credCache.Add(uri, "Negotiate", credentials);
			}
		}

		private static void PopulateClientSink(IDictionary dict, ICredentials creds, string connectionGroupName)
		{
			// Sets explicit credentials with preauthentication, turns off authenticated connection
			// sharing and leaves the proxy name empty with port -1.
			dict["useDefaultCredentials"]				= false;
			dict["credentials"]							= creds;
			dict["preauthenticate"]						= true;
			dict["useAuthenticatedConnectionSharing"]	= false;
			dict["unsafeAuthenticatedConnectionSharing"]= false;
			dict["connectionGroupName"]					= connectionGroupName;
			dict["timeout"]								= 300000;  // 5 minutes
			dict["proxyname"]							= string.Empty;
			dict["proxyport"]							= -1;
		}

		/// <summary>
		/// Traces each key and value of a dictionary, such as a sink property table; a null
		/// dictionary is skipped.
		/// </summary>
		private static void DumpDictionary(IDictionary dictionary)
		{
			if (dictionary != null)
			{
				foreach (object k in dictionary.Keys)
				{
					Log.trace("  {0}: `{1}`", k, dictionary[k]);
				}
			}
		}

		private static void DumpAuthModules()
		{

			// Traces the authentication type of each module registered with AuthenticationManager.
			IEnumerator	e = AuthenticationManager.RegisteredModules;
			e.Reset();
			while (e.MoveNext())
			{
				object	o = e.Current;
				if (o is IAuthenticationModule)
				{
					Log.trace((o as IAuthenticationModule).AuthenticationType);
				}
			}
		}

		private static void DumpRegisteredChannels(string url)
		{
			IMessageSink				ms;
			IClientChannelSink			cs;
			
			foreach (IChannel c in ChannelServices.RegisteredChannels)
			{
				if (c is HttpClientChannel)
				{
					string dummy = string.Empty;

					HttpClientChannel	hcc	= c as HttpClientChannel;
					// For each HTTP client channel, builds a message sink for the URL, follows
					// NextChannelSink to the last sink in the chain and traces each sink and the
					// last sink's properties.
					ms = hcc.CreateMessageSink(url, c, out dummy);
					Log.trace("{0}", ms);
					cs = (IClientChannelSink)ms;
					while (cs.NextChannelSink != null)
					{
						cs = cs.NextChannelSink;
						Log.trace("{0}", cs);
					}

					if (cs != null)
					{
						foreach (object o in cs.Properties)
						{
							Log.trace(o.ToString());
						}
					}
				}
			}

		}

		#endregion
	}
}
