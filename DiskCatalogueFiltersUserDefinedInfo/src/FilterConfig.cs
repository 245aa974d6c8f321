using System;
using System.Collections;
using System.IO;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// Settings of this plug-in and the temporary files written to show records with the
	/// programs that open them.
	/// </summary>
	public class FilterConfig
	{
		#region Singleton
		private static FilterConfig sFilterConfig = null;

		private FilterConfig()
		{
			ResetDefaults();
		}

		public static FilterConfig Cfg
		{
			get
			{
				if (sFilterConfig == null)
				{
					sFilterConfig = new FilterConfig();
				}
				return sFilterConfig;
			}
		}
		#endregion

		private string tempFolder = String.Empty;
		private ArrayList tempFiles = new ArrayList();

		/// <summary>
		/// Folder for the temporary files; empty means the system's temporary folder.
		/// </summary>
		public string TempFolder
		{
			get { return tempFolder; }
			set { tempFolder = value == null ? String.Empty : value.Trim(); }
		}

		public void ResetDefaults()
		{
			tempFolder = String.Empty;
		}

		internal string ConfigString
		{
			get
			{
				return "TempFolder=" + tempFolder;
			}
			set
			{
				if (value == null || value.Trim().Length == 0)
				{
					ResetDefaults();
					return;
				}
				foreach (string line in value.Split(Environment.NewLine.ToCharArray()))
				{
					int eq = line.IndexOf('=');
					if (eq > 0 && String.Compare(line.Substring(0, eq).Trim(), "TempFolder", true) == 0)
						TempFolder = line.Substring(eq + 1);
				}
			}
		}

		/// <summary>
		/// Writes content to a new temporary file named fileName (in a folder of its own, so
		/// that the name is kept) and returns its path; DeleteTempFiles removes it.
		/// </summary>
		internal string WriteTempFile(string fileName, byte[] content)
		{
			string dir = Path.Combine(tempFolder.Length > 0 ? tempFolder : Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, fileName);
			using (FileStream fs = new FileStream(path, FileMode.CreateNew, FileAccess.Write))
				fs.Write(content, 0, content.Length);
			tempFiles.Add(path);
			return path;
		}

		/// <summary>
		/// Removes the temporary files and their folders; files still open elsewhere are left.
		/// </summary>
		public void DeleteTempFiles()
		{
			foreach (string path in tempFiles)
			{
				try
				{
					File.Delete(path);
					Directory.Delete(Path.GetDirectoryName(path));
				}
				catch (Exception)
				{
				}
			}
			tempFiles.Clear();
		}
	}
}
