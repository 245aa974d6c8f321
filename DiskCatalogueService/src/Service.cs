// DiskCatalogueService: the console host of the remote data providers. It publishes
// DataProviderAutodiscover.rem, offers the providers of its DataProviders folder for client
// activation, and gives each provider the connection string from its settings, as the
// program (RemotingRoutines.cs) expects of the server side.
using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Http;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Services;
using System.Runtime.Serialization.Formatters;
using System.Threading;
using System.Xml;
using DiskCatalogue;
using DiskCatalogue.Common;

namespace DiskCatalogueService
{
	/// <summary>
	/// Sets the connection string of a provider when it is handed to a client: the client
	/// never sets it for a remote provider.
	/// </summary>
	class ConnectionStringSetter : ITrackingHandler
	{
		private NameValueCollection settings;

		public ConnectionStringSetter(NameValueCollection settings)
		{
			this.settings = settings;
		}

		public void MarshaledObject(object obj, ObjRef or)
		{
			IDataAccessor accessor = obj as IDataAccessor;
			string connStr = accessor == null ? null : settings[obj.GetType().FullName];
			if (connStr != null)
				accessor.ConnectionString = connStr;
		}

		public void UnmarshaledObject(object obj, ObjRef or)
		{
		}

		public void DisconnectedObject(object obj)
		{
		}
	}

	class Service
	{
		/// <summary>The appSettings of the given file.</summary>
		static NameValueCollection ReadSettings(string file)
		{
			NameValueCollection settings = new NameValueCollection();
			XmlDocument doc = new XmlDocument();
			doc.Load(file);
			foreach (XmlElement add in doc.SelectNodes("/configuration/appSettings/add"))
				settings[add.GetAttribute("key")] = add.GetAttribute("value");
			return settings;
		}

		static IChannel CreateChannel(bool http, string bindTo, string port)
		{
			Hashtable props = new Hashtable();
			props["name"] = http ? "http" : "tcp";
			props["port"] = int.Parse(port);
			props["bindTo"] = bindTo;
			BinaryServerFormatterSinkProvider formatter = new BinaryServerFormatterSinkProvider();
			formatter.TypeFilterLevel = TypeFilterLevel.Full;
			if (http)
				return new HttpChannel(props, new BinaryClientFormatterSinkProvider(), formatter);
			return new TcpChannel(props, new BinaryClientFormatterSinkProvider(), formatter);
		}

		/// <summary>
		/// Usage: DiskCatalogueService.exe [settings file]; without one the settings are read
		/// from DiskCatalogueService.exe.config.
		/// </summary>
		static void Main(string[] args)
		{
			NameValueCollection settings = ReadSettings(args.Length > 0 ? args[0] : AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);
			string bindTo = settings["BindTo"];
			ChannelServices.RegisterChannel(CreateChannel(false, bindTo, settings["TcpPort"]), false);
			ChannelServices.RegisterChannel(CreateChannel(true, bindTo, settings["HttpPort"]), false);
			// A virtual directory as IIS would give it: the client appends it to host:port.
			if (settings["ApplicationName"] != null && settings["ApplicationName"].Length > 0)
				RemotingConfiguration.ApplicationName = settings["ApplicationName"];

			MiscFunc.AppendPrivatePath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UserConfig.DATAPROVIDERS_FOLDER));
			foreach (Type provider in new DataProviderAutodiscover().AvailableRemoteDataProviders.Keys)
			{
				RemotingConfiguration.RegisterActivatedServiceType(provider);
				Console.WriteLine(provider.FullName);
			}
			RemotingConfiguration.RegisterWellKnownServiceType(typeof(DataProviderAutodiscover), "DataProviderAutodiscover.rem", WellKnownObjectMode.Singleton);
			TrackingServices.RegisterTrackingHandler(new ConnectionStringSetter(settings));

			Console.WriteLine("ready: tcp://{0}:{1}/ http://{0}:{2}/", bindTo, settings["TcpPort"], settings["HttpPort"]);
			Thread.Sleep(Timeout.Infinite);
		}
	}
}
