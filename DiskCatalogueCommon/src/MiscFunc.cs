using System;
using System.Collections;
using System.Globalization;
using System.IO;
using System.Net;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Helpers shared by the program, the data providers and the filter plug-ins.
	/// </summary>
	public sealed class MiscFunc
	{
		public static readonly char[] DIR_SEPARATORS_ARRAY = new char[] { '\\', '/' };
		public const string DIR_SEPARATOR_STRING = "\\";

		private MiscFunc()
		{
		}

		#region Binary helpers (plain: little-endian, Lo: big-endian)
		public static ushort MakeUShort(byte[] buf, int offset)
		{
			return (ushort)(buf[offset] | (buf[offset + 1] << 8));
		}

		public static uint MakeUInt(byte[] buf, int offset)
		{
			return (uint)MakeUShort(buf, offset) | ((uint)MakeUShort(buf, offset + 2) << 16);
		}

		public static ulong MakeULong(byte[] buf, int offset)
		{
			return (ulong)MakeUInt(buf, offset) | ((ulong)MakeUInt(buf, offset + 4) << 32);
		}

		public static ushort MakeUShortLo(byte[] buf, int offset)
		{
			return (ushort)((buf[offset] << 8) | buf[offset + 1]);
		}

		public static uint MakeUIntLo(byte[] buf, int offset)
		{
			return ((uint)MakeUShortLo(buf, offset) << 16) | (uint)MakeUShortLo(buf, offset + 2);
		}

		public static ulong MakeULongLo(byte[] buf, int offset)
		{
			return ((ulong)MakeUIntLo(buf, offset) << 32) | (ulong)MakeUIntLo(buf, offset + 4);
		}

		public static void UShortToBytes(ushort v, byte[] buf, int offset)
		{
			buf[offset] = (byte)v;
			buf[offset + 1] = (byte)(v >> 8);
		}

		public static void UIntToBytes(uint v, byte[] buf, int offset)
		{
			UShortToBytes((ushort)v, buf, offset);
			UShortToBytes((ushort)(v >> 16), buf, offset + 2);
		}

		public static void ULongToBytes(ulong v, byte[] buf, int offset)
		{
			UIntToBytes((uint)v, buf, offset);
			UIntToBytes((uint)(v >> 32), buf, offset + 4);
		}

		/// <summary>Index of the first <paramref name="value"/> at or after startIndex, -1 if none.</summary>
		public static int GetPos(byte[] buf, byte value, int startIndex)
		{
			return startIndex < buf.Length ? Array.IndexOf(buf, value, startIndex) : -1;
		}

		/// <summary>Converts an MS-DOS date and time (FAT, ZIP, CAB, RAR) to a DateTime.</summary>
		public static DateTime DosDateTimeToFileTime(ushort dosDate, ushort dosTime)
		{
			try
			{
				return new DateTime(1980 + (dosDate >> 9), (dosDate >> 5) & 0x0F, dosDate & 0x1F,
					dosTime >> 11, (dosTime >> 5) & 0x3F, (dosTime & 0x1F) * 2);
			}
			catch (ArgumentException)
			{
				return DateTime.MinValue;
			}
		}
		#endregion

		#region Conversions with defaults
		public static bool Str2BoolDef(string s, bool def)
		{
			try
			{
				return s == null ? def : bool.Parse(s.Trim());
			}
			catch (Exception)
			{
				return def;
			}
		}

		public static int Str2IntDef(object value, int def)
		{
			try
			{
				return value == null || Convert.IsDBNull(value) ? def : Convert.ToInt32(value, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return def;
			}
		}

		public static long Str2LongDef(object value, long def)
		{
			try
			{
				return value == null || Convert.IsDBNull(value) ? def : Convert.ToInt64(value, CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return def;
			}
		}

		public static ulong Str2ULongDef(string s, ulong def)
		{
			try
			{
				return s == null ? def : ulong.Parse(s.Trim(), CultureInfo.InvariantCulture);
			}
			catch (Exception)
			{
				return def;
			}
		}

		public static string SafeToString(object value, string def)
		{
			return value == null || Convert.IsDBNull(value) ? def : value.ToString();
		}

		public static int CheckIntRange(int value, int min, int max, int def)
		{
			return value >= min && value <= max ? value : def;
		}

		/// <summary>False for dates a file system reports when it has none, and dates a database can't store.</summary>
		public static bool IsValidFileDate(DateTime dt)
		{
			return dt > new DateTime(1753, 1, 1) && dt < new DateTime(9999, 1, 1);
		}

		public static object GetDateTimeIfValid(DateTime dt, object def)
		{
			return IsValidFileDate(dt) ? (object)dt : def;
		}

		private static readonly FileAttributes[] attributeFlags = new FileAttributes[] {
			FileAttributes.ReadOnly, FileAttributes.Hidden, FileAttributes.System, FileAttributes.Directory,
			FileAttributes.Archive, FileAttributes.Compressed, FileAttributes.Encrypted, FileAttributes.Temporary,
			FileAttributes.Offline, FileAttributes.SparseFile, FileAttributes.ReparsePoint, FileAttributes.NotContentIndexed };

		/// <summary>One letter per set attribute, for example "RHSA".</summary>
		public static string GetAttributesString(int fileAttributes)
		{
			const string letters = "RHSDACETOPLI";
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < attributeFlags.Length; i++)
				if ((fileAttributes & (int)attributeFlags[i]) != 0)
					sb.Append(letters[i]);
			return sb.ToString();
		}

		/// <summary>The localized name of each set attribute.</summary>
		public static string[] GetFileAttributesArray(int fileAttributes)
		{
			ArrayList names = new ArrayList();
			foreach (FileAttributes fa in attributeFlags)
				if ((fileAttributes & (int)fa) != 0)
				{
					string name = Errors.Resources.GetString("FileAttributes." + fa.ToString());
					names.Add(name != null ? name : fa.ToString());
				}
			return (string[])names.ToArray(typeof(string));
		}
		#endregion

		#region Paths, files, strings
		/// <summary>Joins the non-empty parts with exactly one directory separator between them.</summary>
		public static string FormatFileName(string root, string folder, string file)
		{
			string result = string.Empty;
			foreach (string part in new string[] { root, folder, file })
			{
				if (part == null || part.Length == 0)
					continue;
				if (result.Length == 0)
					result = part;
				else
					result = result.TrimEnd(DIR_SEPARATORS_ARRAY) + Path.DirectorySeparatorChar + part.TrimStart(DIR_SEPARATORS_ARRAY);
			}
			return result;
		}

		/// <summary>The path with a trailing directory separator; an empty path stays empty.</summary>
		public static string NormalizePath(string path)
		{
			if (path == null || path.Length == 0)
				return string.Empty;
			return path.IndexOfAny(DIR_SEPARATORS_ARRAY, path.Length - 1) < 0 ? path + Path.DirectorySeparatorChar : path;
		}

		/// <summary>The path relative to the application folder when it lies in it, else the path unchanged.</summary>
		public static string GetRelativePath(string path)
		{
			string baseDir = NormalizePath(AppDomain.CurrentDomain.BaseDirectory);
			string full = Path.GetFullPath(path);
			StringComparison cmp = Path.DirectorySeparatorChar == '\\' ? StringComparison.OrdinalIgnoreCase : StringComparison.Ordinal;
			return full.StartsWith(baseDir, cmp) && full.Length > baseDir.Length ? full.Substring(baseDir.Length) : path;
		}

		/// <summary>True for a non-empty name without invalid characters (the file need not exist).</summary>
		public static bool IsValidFileName(string fileName)
		{
			if (fileName == null || fileName.Trim().Length == 0)
				return false;
			if (fileName.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
				return false;
			string name = Path.GetFileName(fileName);
			return name.Length > 0 && name.IndexOfAny(Path.GetInvalidFileNameChars()) < 0;
		}

		/// <summary>
		/// The full path of the copy of the file for the current UI culture: looked for in the
		/// culture's sub-folder (de-DE, then de) of the calling assembly's folder and of the
		/// application folder, then in those folders themselves.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static string GetLocalizedFileName(string fileName)
		{
			string name = Path.GetFileName(fileName);
			string[] dirs = new string[] { Path.GetDirectoryName(Assembly.GetCallingAssembly().Location), AppDomain.CurrentDomain.BaseDirectory };
			CultureInfo ci = Thread.CurrentThread.CurrentUICulture;
			string[] subDirs = new string[] { ci.Name, ci.TwoLetterISOLanguageName, string.Empty };
			foreach (string sub in subDirs)
				foreach (string dir in dirs)
				{
					if (dir == null || dir.Length == 0)
						continue;
					string candidate = Path.Combine(Path.Combine(dir, sub), name);
					if (File.Exists(candidate))
						return candidate;
				}
			return Path.Combine(dirs[0] != null && dirs[0].Length > 0 ? dirs[0] : dirs[1], name);
		}

		/// <summary>Case-insensitive search of an extension (".ext") in a list of strings.</summary>
		public static bool ListContainsExt(IList list, string ext)
		{
			if (list == null || ext == null)
				return false;
			foreach (object o in list)
				if (o != null && string.Compare(o.ToString(), ext, true, CultureInfo.InvariantCulture) == 0)
					return true;
			return false;
		}

		/// <summary>True when both lists hold the same strings, ignoring order and case.</summary>
		public static bool AreListsEqual(IList a, IList b)
		{
			if (a == null || b == null)
				return a == b;
			if (a.Count != b.Count)
				return false;
			foreach (object o in a)
				if (!ListContainsExt(b, o == null ? null : o.ToString()))
					return false;
			return true;
		}

		/// <summary>
		/// protocol://host:port/path. A folder path gets a trailing '/' so a file name can be
		/// appended; a path with a query is kept as it is.
		/// </summary>
		public static string FormatURI(string protocol, string host, int port, string path)
		{
			string p = path == null ? string.Empty : path.Trim().Replace('\\', '/').TrimStart('/');
			if (p.Length > 0 && p.IndexOf('?') < 0 && !p.EndsWith("/"))
				p += "/";
			return string.Format("{0}://{1}:{2}/{3}", protocol, host, port, p);
		}

		public static bool IsWebUnauthorizedException(Exception ex)
		{
			WebException we = ex as WebException;
			if (we == null)
				return false;
			HttpWebResponse resp = we.Response as HttpWebResponse;
			return resp != null && resp.StatusCode == HttpStatusCode.Unauthorized;
		}

		/// <summary>Quotes a value for a connection string when it holds ';', '=', quotes or outer spaces.</summary>
		public static string EncodeConnectionValue(string value)
		{
			if (value == null)
				return string.Empty;
			if (value.IndexOfAny(new char[] { ';', '=', '\'', '"' }) < 0 && value.Trim() == value)
				return value;
			if (value.IndexOf('"') < 0)
				return "\"" + value + "\"";
			return "'" + value.Replace("'", "''") + "'";
		}

		// Key of the stored settings and connection files.
		private static readonly byte[] cryptKey = Encoding.ASCII.GetBytes("DiskCatalogueCfg");
		private static readonly byte[] cryptIV = Encoding.ASCII.GetBytes("DiskCatalogue.IV");

		private static byte[] Crypt(byte[] data, bool encrypt)
		{
			using (Rijndael alg = Rijndael.Create())
			{
				ICryptoTransform t = encrypt ? alg.CreateEncryptor(cryptKey, cryptIV) : alg.CreateDecryptor(cryptKey, cryptIV);
				return t.TransformFinalBlock(data, 0, data.Length);
			}
		}

		/// <summary>Encrypts a text for a settings or connection file.</summary>
		public static byte[] EncryptString(string s)
		{
			return Crypt(Encoding.UTF8.GetBytes(s == null ? string.Empty : s), true);
		}

		/// <summary>Decrypts what EncryptString made; throws on other data.</summary>
		public static string DecryptString(byte[] data)
		{
			return Encoding.UTF8.GetString(Crypt(data, false));
		}
		#endregion

		#region Runtime
		public static void DoDispose(object o)
		{
			try
			{
				IDisposable d = o as IDisposable;
				if (d != null)
					d.Dispose();
			}
			catch (Exception)
			{
			}
		}

		private static ArrayList privatePaths = new ArrayList();

		/// <summary>Adds a folder where the dependencies of assemblies loaded from it are looked for.</summary>
		public static void AppendPrivatePath(string dir)
		{
			lock (privatePaths)
			{
				if (dir == null || privatePaths.Contains(dir))
					return;
				if (privatePaths.Count == 0)
					AppDomain.CurrentDomain.AssemblyResolve += new ResolveEventHandler(OnAssemblyResolve);
				privatePaths.Add(dir);
			}
			AppDomain.CurrentDomain.AppendPrivatePath(dir);
		}

		private static Assembly OnAssemblyResolve(object sender, ResolveEventArgs args)
		{
			string name = new AssemblyName(args.Name).Name;
			foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				if (asm.GetName().Name == name)
					return asm;
			string[] dirs;
			lock (privatePaths)
				dirs = (string[])privatePaths.ToArray(typeof(string));
			foreach (string dir in dirs)
			{
				string file = Path.Combine(dir, name + ".dll");
				if (File.Exists(file))
					return Assembly.LoadFrom(file);
			}
			return null;
		}

		/// <summary>Full names of the exported classes of the assembly that implement IDataAccessor.</summary>
		public static string[] GetIDataAccessorImpls(Assembly asm)
		{
			ArrayList result = new ArrayList();
			foreach (Type t in asm.GetExportedTypes())
				if (t.IsClass && !t.IsAbstract && t.GetInterface(typeof(IDataAccessor).ToString(), true) != null)
					result.Add(t.ToString());
			return (string[])result.ToArray(typeof(string));
		}
		#endregion

		#region Message boxes
		public static DialogResult MsgBox(object owner, string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defButton, bool showHelp)
		{
			if (caption == null || caption.Length == 0)
				caption = Errors.Resources.GetString("Caption.Application");
			// The help button asks the active window (the owner) for help through its HelpProvider.
			DialogResult result = showHelp ? MessageBox.Show(text, caption, buttons, icon, defButton, 0, true)
				: MessageBox.Show(owner as IWin32Window, text, caption, buttons, icon, defButton);
			// Mono gives the focus back to the owner's control only later, from window events;
			// callers that ask which control has the focus right after the box need it now.
			Form form = owner is Control ? ((Control)owner).FindForm() : null;
			if (form != null && form.ActiveControl != null)
				form.ActiveControl.Focus();
			return result;
		}

		public static DialogResult ShowError(object owner, string text, bool showHelp)
		{
			return ShowError(owner, text, Errors.Resources.GetString("Caption.Error"), showHelp);
		}

		public static DialogResult ShowError(object owner, string text, string caption, bool showHelp)
		{
			return MsgBox(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, showHelp);
		}

		public static DialogResult ShowInfo(object owner, string text, bool showHelp)
		{
			return ShowInfo(owner, text, Errors.Resources.GetString("Caption.Information"), showHelp);
		}

		public static DialogResult ShowInfo(object owner, string text, string caption, bool showHelp)
		{
			return MsgBox(owner, text, caption, MessageBoxButtons.OK, MessageBoxIcon.Information, MessageBoxDefaultButton.Button1, showHelp);
		}

		public static DialogResult ShowYesNo(object owner, string text, bool showHelp)
		{
			return ShowYesNo(owner, text, MessageBoxDefaultButton.Button1, showHelp);
		}

		public static DialogResult ShowYesNo(object owner, string text, MessageBoxDefaultButton defButton, bool showHelp)
		{
			return ShowYesNo(owner, text, defButton, Errors.Resources.GetString("Caption.Question"), showHelp);
		}

		public static DialogResult ShowYesNo(object owner, string text, MessageBoxDefaultButton defButton, string caption, bool showHelp)
		{
			return MsgBox(owner, text, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defButton, showHelp);
		}
		#endregion

		#region Users and roles
		/// <summary>The logged-in user of the accessor, or null.</summary>
		public static UsersData.User GetLoggedInUser(IDataAccessor accessor)
		{
			UsersData data = accessor == null ? null : accessor.LoggedInUser;
			return data != null && data.Users.Count > 0 ? data.Users[0] : null;
		}

		/// <summary>True for the built-in account that is written before anyone can log in.</summary>
		public static bool IsPredefinedUser(string login)
		{
			return login != null && string.Compare(login, "Admin", true, CultureInfo.InvariantCulture) == 0;
		}

		public static bool IsUserInAdminRole
		{
			get { return Thread.CurrentPrincipal.IsInRole("Administrator"); }
		}

		public static bool IsUserGuest
		{
			get { return Thread.CurrentPrincipal.IsInRole("Guest"); }
		}
		#endregion

		#region DisksData helpers
		/// <summary>The folder of the disk without a master folder, or null.</summary>
		public static DisksData.Folder GetDiskRootFolder(DisksData.Disk disk, DisksData data)
		{
			foreach (DisksData.Folder f in data.Folders.Select("DiskID = " + disk.DiskID + " AND (MasterFolderID IS NULL OR MasterFolderID = 0)"))
				return f;
			return null;
		}

		public static DisksData.FileAttribute GetFileAttribute(DisksData.File file, int filterID)
		{
			foreach (DisksData.FileAttribute a in file.GetFileAttributes())
				if (a.FilterID == filterID)
					return a;
			return null;
		}

		public static DisksData.FolderAttribute GetFolderAttribute(DisksData.Folder folder, int filterID)
		{
			foreach (DisksData.FolderAttribute a in folder.GetFolderAttributes())
				if (a.FilterID == filterID)
					return a;
			return null;
		}

		public static DisksData.DiskAttribute GetDiskAttribute(DisksData.Disk disk, int filterID)
		{
			foreach (DisksData.DiskAttribute a in disk.GetDiskAttributes())
				if (a.FilterID == filterID)
					return a;
			return null;
		}

		/// <summary>Adds to the folder's FilesSize and FileCount (null counts as 0).</summary>
		public static void AddFolderFilesStats(DisksData.Folder folder, long sizeDelta, int countDelta)
		{
			folder.FilesSize = (folder.IsFilesSizeNull() ? 0 : folder.FilesSize) + sizeDelta;
			folder.FileCount = (folder.IsFileCountNull() ? 0 : folder.FileCount) + countDelta;
		}

		/// <summary>
		/// Deletes the sub-folders and files of the folder, and the folder itself when
		/// deleteFolderItself is set. With acceptChanges the deleted rows leave the DataSet at
		/// once; else they stay as pending deletions for an update.
		/// </summary>
		public static void DeleteFolder(DisksData.Folder folder, bool deleteFolderItself, bool acceptChanges)
		{
			if (folder == null || folder.RowState == System.Data.DataRowState.Deleted || folder.RowState == System.Data.DataRowState.Detached)
				return;
			foreach (DisksData.Folder sub in folder.GetFolders())
				DeleteFolder(sub, true, acceptChanges);
			foreach (DisksData.File file in folder.GetFiles())
			{
				foreach (DisksData.FileAttribute a in file.GetFileAttributes())
					DeleteRow(a, acceptChanges);
				DeleteRow(file, acceptChanges);
			}
			if (deleteFolderItself)
			{
				foreach (DisksData.FolderAttribute a in folder.GetFolderAttributes())
					DeleteRow(a, acceptChanges);
				DeleteRow(folder, acceptChanges);
			}
		}

		private static void DeleteRow(System.Data.DataRow row, bool acceptChanges)
		{
			row.Delete();
			if (acceptChanges && row.RowState == System.Data.DataRowState.Deleted)
				row.AcceptChanges();
		}

		/// <summary>
		/// Totals of the folder's subtree from the folders' FileCount and FilesSize columns
		/// (files are loaded only on demand): files and bytes of the folder and all its
		/// sub-folders, and the number of sub-folders at any depth.
		/// </summary>
		public static void GetFolderStatsRecursive(DisksData.Folder folder, out int fileCount, out long bytes, out int folderCount)
		{
			fileCount = folder.IsFileCountNull() ? 0 : folder.FileCount;
			bytes = folder.IsFilesSizeNull() ? 0 : folder.FilesSize;
			folderCount = 0;
			foreach (DisksData.Folder sub in folder.GetFolders())
			{
				int files, folders;
				long size;
				GetFolderStatsRecursive(sub, out files, out size, out folders);
				fileCount += files;
				bytes += size;
				folderCount += folders + 1;
			}
		}

		/// <summary>Totals of the disk from its root folder, as GetFolderStatsRecursive counts them.</summary>
		public static void GetDiskStatsRecursive(DisksData.Disk disk, out int fileCount, out long bytes, out int folderCount)
		{
			fileCount = 0;
			bytes = 0;
			folderCount = 0;
			DisksData.Folder root = GetDiskRootFolder(disk, (DisksData)disk.Table.DataSet);
			if (root != null)
				GetFolderStatsRecursive(root, out fileCount, out bytes, out folderCount);
		}
		#endregion
	}
}
