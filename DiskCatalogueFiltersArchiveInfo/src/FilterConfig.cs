using System;
using System.IO;
using System.Windows.Forms;
using System.Resources;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	#region FilterConfig
	/// <summary>
	/// Provides static access to configuration settings for SFX infos filter accessable 
	/// throu static filter CFG property. This property is guranteed to contain address of valid class 
	/// instance.
	/// </summary>
	/// <remarks>
	/// A singleton class providing a global access to filter configuration.
	/// We dynamically create Config singletone instance apon first request.
	/// </remarks>
	public class FilterConfig
	{
		#region Variables and constants

			#region Class variables
			static FilterConfig sFilterConfig = null;
			#endregion
			#region Instance variables
			bool processSFX = true;
			bool treatAsFolders = false;
			bool keepFile = true;
			#endregion

		#endregion
		#region Constructors

		FilterConfig()
		{
			ResetDefaults();
		}

		#endregion
		#region Properties

			#region Class properties

		/// <summary>
		/// Provides access for the FilterConfig instance
		/// </summary>
		public static FilterConfig Cfg
		{
			get
			{
				// Lazy creation with no locking; this assumes the first access comes from a single
				// thread.
				if (sFilterConfig == null)
				{
					sFilterConfig = new FilterConfig();
				}
				return sFilterConfig;
			}
		}
			#endregion
		#region Properties

		/// <summary>
		/// Defines whether to attempt treating unkown Windows PE EXE files as SFX self extractors
		/// </summary>
		public bool ProcessSFX
		{
			get { return processSFX; }
			set { processSFX = value; }
		}

		/// <summary>
		/// Defines whether SFX like rars shall be treated as .rar files or as folders containing info.
		/// TRUE = treated as folder (contains extracted files)
		/// FALSE = treated as file (extractable with winrar)
		/// </summary>
		public bool TreatAsFolders
		{
			get { return treatAsFolders; }
			set { treatAsFolders = value; }
		}
		/// <summary>
		/// Defines whether the filter object should be kept on operation completion or not
		/// </summary>
		/// <value>TRUE = keep, FALSE = release</value>
		public bool KeepFile
		{
			get { return keepFile; }
			set { keepFile = value; }
		}
			#endregion

		#endregion
		#region Methods

		internal string ConfigString
		{
			get
			{
				string s;

				// Writes the values as True/False with CRLF endings; the setter reads this same
				// key=value form back.
				s = string.Format("processSFX={0}\r\ntreatAsFolders={1}\r\nkeepFile={2}\r\n",
					ProcessSFX, TreatAsFolders, KeepFile);
				return s;
			}
			set
			{
				if (value.Trim().Length == 0)
				{
					ResetDefaults();
					return;
				}
				// Splitting on both CR and LF leaves empty entries between lines, which the
				// a.Length check skips. Keys and values are lower-cased first, so matching is
				// case-insensitive.
				string[] ss = value.Split(Environment.NewLine.ToCharArray());
				string[] a;
				foreach(string s in ss) 
				{
					a = s.Trim().ToLower().Split("=".ToCharArray());
					if (a.Length > 1)
					{
						if (string.Compare(a[0], "processSFX", true) == 0)
							ProcessSFX = MiscFunc.Str2BoolDef(a[1], true);
						else
						if (string.Compare(a[0], "treatAsFolders", true) == 0)
							TreatAsFolders = MiscFunc.Str2BoolDef(a[1], false);
						else
						if (string.Compare(a[0], "keepFile", true) == 0)
							KeepFile = MiscFunc.Str2BoolDef(a[1], true);
					}
				}
			}
		}

		/// <summary>
		/// Resets the instance to default values.
		/// </summary>
		public void ResetDefaults()
		{
			ProcessSFX      = true;
			TreatAsFolders  = false;
			KeepFile        = true;
		}

		/// <summary>
		/// Returns true if the extension of the supplied file is .exe
		/// </summary>
		/// <param name="fileName">the file name</param>
		/// <returns></returns>
		public static bool IsExecutable(string fileName)
		{
			// Only the extension is compared, case-insensitively, so an ".EXE" file counts but the
			// file's contents are never checked.
			return (string.Compare(Path.GetExtension(fileName), ".exe", true) == 0);
		}
		#endregion
	}
	#endregion
}
