using System;
using System.Collections;
using System.IO;
using System.Reflection;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
	/// <summary>
	/// Remoting contract through which a client asks a server which data providers it offers.
	/// The server publishes it as "DataProviderAutodiscover.rem"; the list is built from the
	/// provider libraries in the DataProviders folder beside the server program.
	/// </summary>
	public class DataProviderAutodiscover : MarshalByRefObject
	{
		/// <summary>
		/// Keys are the provider classes (System.Type), values the simple names of their
		/// assemblies. Libraries that cannot be loaded are skipped.
		/// </summary>
		public Hashtable AvailableRemoteDataProviders
		{
			get
			{
				Hashtable result = new Hashtable();
				string dir = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, UserConfig.DATAPROVIDERS_FOLDER);
				if (Directory.Exists(dir))
				{
					foreach (string dll in Directory.GetFiles(dir, "*.dll"))
					{
						try
						{
							Assembly asm = Assembly.LoadFrom(dll);
							foreach (string className in MiscFunc.GetIDataAccessorImpls(asm))
								result[asm.GetType(className)] = asm.GetName().Name;
						}
						catch (Exception)
						{
						}
					}
				}
				return result;
			}
		}
	}
}
