using System;
using System.IO;
using System.Collections;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Class for reading local FreeDB database.
	/// </summary>
	public class LocalFreeDB
	{
		public static readonly string[] CDDBFolders = new string[] 
		{"blues", "classical", "country", "data", "folk", 
			"jazz", "misc", "newage", "reggae", "rock", "soundtrack"};
		public const int DiskIDLength = 8;

		private string freeDbPath = string.Empty;

		/// <summary>
		/// Creates an instance of object.
		/// </summary>
		/// <param name="path">Path to the FreeDB root folder.</param>
		public LocalFreeDB (string path)
		{
			// Category names are appended straight to this path, so NormalizePath is relied on to
			// supply the trailing separator.
			freeDbPath = MiscFunc.NormalizePath (path);
		}

		/// <summary>
		/// Searches for specified DiskID in all category folders and returns the entries found.
		/// </summary>
		public LocalFreeDBEntry[] FindDisk (string diskID)
		{
			ArrayList alResults = new ArrayList ();

			// Only an 8-character ID after trimming is searched; anything else returns an empty
			// array.
			diskID = MiscFunc.SafeToString (diskID, string.Empty).Trim();

			if ((freeDbPath.Length > 0) && (diskID.Length == DiskIDLength))
			{
				try
				{
					if (Directory.Exists (freeDbPath))
					{
						foreach (string category in CDDBFolders)
						{
							LocalFreeDBDir ldir = new LocalFreeDBDir(freeDbPath + category, category);
							LocalFreeDBEntry entry = ldir.FindDisk (diskID);
							if (entry != null)
							{
								alResults.Add (entry);
							}
						}
					}
				}
				catch (Exception)
				{
				}
			}

			return (LocalFreeDBEntry[])alResults.ToArray (typeof(LocalFreeDBEntry));
		}
	}

	/// <summary>
	/// Represents FreeDB database folder.
	/// </summary>
	public class LocalFreeDBDir
	{
		/// <summary>The name mask to use for multi entry disks files</summary>
		public const string MultiEntryFileMask = "??to??";

		private string path = string.Empty;
		private string category = string.Empty;

		/// <summary>
		/// Creates an instance of object for given path and category name.
		/// </summary>
		public LocalFreeDBDir (string path, string category)
		{
			this.path = MiscFunc.NormalizePath (path);
			this.category = category;
		}

		private string FindMultiEntryFileName (string diskID)
		{
			// Only the first two hex digits choose the file; a non-hex ID throws and is swallowed
			// by FindDisk. Two hex digits never exceed 0xFF, so this test always passes.
			uint filePrefix = uint.Parse (diskID.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
			if (filePrefix != 0xFFFF)
			{
				// Files are named like 00to3f; ID 2a... matches it because 0x2a lies between 0x00
				// and 0x3f inclusive.
				string[] files = Directory.GetFiles (path, MultiEntryFileMask);
				uint lbound = 0;
				uint hbound = 0;

				foreach (string fileName in files)
				{
					// determine lbound and hbound
					string shortFileName = Path.GetFileName (fileName);
					
					try
					{
						lbound = uint.Parse (shortFileName.Substring (0, 2), System.Globalization.NumberStyles.HexNumber);
					}
					catch (Exception)
					{
						// Names whose bounds are not hex are skipped, not treated as errors.
						continue;
					}

					try
					{
						hbound = uint.Parse (shortFileName.Substring (4, 2), System.Globalization.NumberStyles.HexNumber);
					}
					catch (Exception)
					{
						continue;
					}

					// if all prefixes in the limits - yes, its the right file
					if ((filePrefix >= lbound) && (filePrefix <= hbound))
					{
						return fileName;
					}
				}
			}

			return string.Empty;
		}


		/// <summary>
		/// Searches for specified DiskID.
		/// </summary>
		public LocalFreeDBEntry FindDisk (string diskID)
		{
			LocalFreeDBEntry result = null;
			if (diskID.Length == LocalFreeDB.DiskIDLength)
			{
				try
				{
					// first case - single disk on file

					string fileName = Path.Combine (path, diskID);
					if (File.Exists (fileName))
					{
						LocalFreeDBFile ldf = new LocalFreeDBFile (fileName, category);											
						result = ldf.ReadEntry (diskID);

					}
					else
					{
						// untill now it ias a single entry case, lets try to make a multi entry hit
						// second case - multidisk on file

						string multiFilename = FindMultiEntryFileName(diskID);
						if (multiFilename.Length > 0)
						{
							LocalFreeDBFile ldf = new LocalFreeDBFile (multiFilename, category);											
							result = ldf.ReadEntry (diskID);
						}
					}
				}
				catch (Exception)
				{}
			}

			return result;
		}
	}

	/// <summary>
	/// Class to store LocalFreeDB diskID and associated data.
	/// </summary>
	public class LocalFreeDBEntry
	{
		/// <summary>The string beginning an entry in file.</summary>
		public const string EntryStartPattern = "#FILENAME=";

		private string diskID = string.Empty;
		private string category = string.Empty;

		private XmcdEntry xmcdEntry = null;

		/// <summary>
		/// Default constructor.
		/// </summary>
		public LocalFreeDBEntry (string diskID, string category)
		{
			this.diskID = diskID;
			this.category = category;
		}

		/// <summary>
		/// Creates an entry with given XMCD data.
		/// </summary>
		public LocalFreeDBEntry (string diskID, string category, XmcdEntry xmcdEntry)
		{
			this.diskID = diskID;
			this.category = category;
			this.xmcdEntry = xmcdEntry;
		}

		/// <summary>
		/// Clear all dependent data.
		/// </summary>
		private void Clear ()
		{
			xmcdEntry = null;
		}

		/// <summary>
		/// Return or sets DiskID.
		/// </summary>
		public string DiskID
		{
			get {return diskID;}
			set 
			{
				Clear ();
				diskID = value;
			}
		}

		/// <summary>
		/// Return or sets category name.
		/// </summary>
		public string Category
		{
			get {return category;}
			set {this.category = value;}
		}

		/// <summary>
		/// Returns last teried XMCD entry.
		/// </summary>
		public XmcdEntry XmcdEntry
		{
			get {return xmcdEntry;}
		}

		/// <summary>
		/// Reads entry in the StreamReader.
		/// </summary>
		public bool ReadEntry (StreamReader reader)
		{
			Clear ();
			bool result = false;

			if (reader != null)
			{
				// read up the stream till the next entry start pattern encountered or stream is finished
				System.Text.StringBuilder sb = new System.Text.StringBuilder ();
				string currentLine = string.Empty;
				while ((currentLine = reader.ReadLine()) != null)
				{
					// An entry ends at a blank line or at the next entry marker; the marker line
					// itself is consumed.
					if ((currentLine.Length == 0) || (currentLine.StartsWith (EntryStartPattern)))
					{
						break;
					}

					if (sb.Length > 0) {sb.Append (System.Environment.NewLine);}
					sb.Append (currentLine);
				}

				XmcdEntry entry = new XmcdEntry ();
				entry.FreeDbCategory = this.category;
				result = entry.ReadFromString (sb.ToString ());
				if (result)
				{
					xmcdEntry = entry;
				}
			}

			return result;
		}
	}

	/// <summary>
	/// Represents database file.
	/// </summary>
	public class LocalFreeDBFile
	{
		/// <summary>String to use as delimiter in multi entry disks files.</summary>
		public const string MultiEntryNameDelimiter = "to";
		/// <summary>Length of multi file name.</summary>
		public const int MultiEntryNameLength = 6;

		private string fileName = string.Empty;
		private string category = string.Empty;

		private bool isMultiEntry = false;

		/// <summary>
		/// Creates an instance of object.
		/// </summary>
		public LocalFreeDBFile (string fileName, string category)
		{
			this.fileName = MiscFunc.SafeToString (fileName, string.Empty);
			this.category = category;

			// check for multientry file
			string shortName = Path.GetFileName (this.fileName);
			// A multi-entry name is six characters with "to" at position 2, such as 00to3f.
			isMultiEntry = ((shortName.Length == MultiEntryNameLength) && 
				(shortName.IndexOf (MultiEntryNameDelimiter) == 2));
		}

		private bool LocateDisk (StreamReader reader, string diskID)
		{
			// The marker must match the whole line exactly, case included.
			string pattern = LocalFreeDBEntry.EntryStartPattern + diskID;
			string currentLine = string.Empty;

			while ((currentLine = reader.ReadLine()) != null)
			{
				if (currentLine == pattern)
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Reads FreeDB entry for disk ID.
		/// </summary>
		public LocalFreeDBEntry ReadEntry (string diskID)
		{
			LocalFreeDBEntry result = new LocalFreeDBEntry (diskID, category);			

			// Files are read with the system's default ANSI code page.
			StreamReader reader = new StreamReader (fileName, System.Text.Encoding.Default);
			try
			{
				if (!this.isMultiEntry)
				{
					result.ReadEntry (reader);
				}
				else
				{
					// for multi entry files: find given disk entry first
					if (LocateDisk (reader, diskID))
					{
						result.ReadEntry (reader);
					}
				}
			}
			finally
			{
				reader.Close ();
			}

			// A missing entry and an unparsable one both give null.
			if (result.XmcdEntry == null)
			{
				result = null;
			}

			return result;
		}
	}

}
