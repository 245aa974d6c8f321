/*
 * Builds the typed in-memory catalogue: six tables for disks, folders, files and the per-filter
 * attribute rows of each, joined by named relations. InitClass adds every table and then the
 * relations between them, and the table properties find each table again by the name its
 * constructor passed to the base. Every table creates its own typed row class, so rows taken by
 * index, Find or relation can be cast to Disk, Folder, File or an attribute row. Folders form a
 * tree through MasterFolderID, files hang under folders, and each attribute row ties one disk,
 * folder or file to a filter by FilterID.
 */
using System;
using System.Data;
using System.Runtime.Serialization;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// Disks with their folder tree, files and the filters' attributes of each.
	/// </summary>
	[Serializable]
	public class DisksData : TypedDataSet
	{
		public DisksData()
		{
		}

		/// <summary>
		/// Deserialization constructor for the [Serializable] set; this class declares no fields,
		/// so restoring the tables is left entirely to the base constructor.
		/// </summary>
		protected DisksData(SerializationInfo info, StreamingContext context) : base(info, context)
		{
		}

		/// <summary>
		/// The relation names set here are the exact strings the row classes pass to GetChildRows
		/// and GetParentRow, so renaming one on either side breaks those lookups.
		/// </summary>
		protected override void InitClass()
		{
			// All six tables are added before any relation, because each AddRelation call reaches
			// its tables through the properties below, which look them up by name in Tables.
			Tables.Add(new DisksDataTable());
			Tables.Add(new FoldersDataTable());
			Tables.Add(new FilesDataTable());
			Tables.Add(new DiskAttributesDataTable());
			Tables.Add(new FolderAttributesDataTable());
			Tables.Add(new FileAttributesDataTable());
			// Joins on DiskID alone, so Disk.GetFolders returns every folder of the disk at all
			// depths, not only the top ones.
			AddRelation("DisksFolders", Disks, "DiskID", Folders, "DiskID");
			// Self-relation: a folder's MasterFolderID holds its parent's FolderID, which makes
			// Folders a tree whose top folders have MasterFolderID null.
			AddRelation("FoldersFolders", Folders, "FolderID", Folders, "MasterFolderID");
			AddRelation("FoldersFiles", Folders, "FolderID", Files, "FolderID");
			// Each attribute relation hangs an attribute row under its owner by the owner's ID,
			// e.g. a FileAttributes row with FileID 7 is a child of the Files row whose FileID is
			// 7.
			AddRelation("DisksDiskAttributes", Disks, "DiskID", DiskAttributes, "DiskID");
			AddRelation("FoldersFolderAttributes", Folders, "FolderID", FolderAttributes, "FolderID");
			AddRelation("FilesFileAttributes", Files, "FileID", FileAttributes, "FileID");
		}

		/// <summary>
		/// Each property casts the table stored under the name given to that table's base
		/// constructor; should the two names differ, the lookup finds nothing and the property
		/// returns null.
		/// </summary>
		public DisksDataTable Disks { get { return (DisksDataTable)Tables["Disks"]; } }
		public FoldersDataTable Folders { get { return (FoldersDataTable)Tables["Folders"]; } }
		public FilesDataTable Files { get { return (FilesDataTable)Tables["Files"]; } }
		public DiskAttributesDataTable DiskAttributes { get { return (DiskAttributesDataTable)Tables["DiskAttributes"]; } }
		public FolderAttributesDataTable FolderAttributes { get { return (FolderAttributesDataTable)Tables["FolderAttributes"]; } }
		public FileAttributesDataTable FileAttributes { get { return (FileAttributesDataTable)Tables["FileAttributes"]; } }

		#region Disks

		/// <summary>
		/// Disk rows, keyed on DiskID; the column order passed to AddColumns is also the column
		/// order of every row.
		/// </summary>
		[Serializable]
		public class DisksDataTable : TypedTable
		{
			public DisksDataTable() : base("Disks")
			{
				AddColumns("DiskID", typeof(int), "UserID", typeof(int), "Label", typeof(string),
					"DiskRoot", typeof(string), "DateCreated", typeof(DateTime), "DriveType", typeof(int),
					"VolumeName", typeof(string), "VolumeSerialNumber", typeof(int), "FileSystemName", typeof(string),
					"FileSystemFlags", typeof(int), "SharingFlags", typeof(int), "Comment", typeof(string));
				// Rows.Find in FindByDiskID searches the table's primary key and returns null when
				// no row holds the given ID.
				SetKey(true, "DiskID");
			}

			/// <summary>
			/// Deserialization constructor: unlike the public one it calls neither AddColumns nor
			/// SetKey, so the columns and key must come back through the base constructor.
			/// </summary>
			protected DisksDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			/// <summary>
			/// The index is a position in Rows, not a DiskID; this[0] is the first row held,
			/// whatever its ID.
			/// </summary>
			public Disk this[int index] { get { return (Disk)Rows[index]; } }
			/// <summary>
			/// The new row is detached until AddDisk puts it into Rows.
			/// </summary>
			public Disk NewDisk() { return (Disk)NewRow(); }
			/// <summary>
			/// Rows.Add throws if the row already belongs to a table.
			/// </summary>
			public void AddDisk(Disk row) { Rows.Add(row); }
			public Disk FindByDiskID(int DiskID) { return (Disk)Rows.Find(DiskID); }
			/// <summary>
			/// GetRowType and NewRowFromBuilder make every row of this table a Disk, which is what
			/// lets the indexer, Find and the row arrays from GetChildRows be cast to the typed
			/// classes.
			/// </summary>
			protected override Type GetRowType() { return typeof(Disk); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Disk(builder); }
		}

		/// <summary>
		/// Each property casts whatever Get returns straight to the column type, so for a column
		/// that has an IsXNull method, test it before reading.
		/// </summary>
		public class Disk : TypedRow
		{
			internal Disk(DataRowBuilder builder) : base(builder) { }

			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
			public int UserID { get { return (int)Get("UserID"); } set { this["UserID"] = value; } }
			public string Label { get { return (string)Get("Label"); } set { this["Label"] = value; } }
			public string DiskRoot { get { return (string)Get("DiskRoot"); } set { this["DiskRoot"] = value; } }
			public DateTime DateCreated { get { return (DateTime)Get("DateCreated"); } set { this["DateCreated"] = value; } }
			public int DriveType { get { return (int)Get("DriveType"); } set { this["DriveType"] = value; } }
			public string VolumeName { get { return (string)Get("VolumeName"); } set { this["VolumeName"] = value; } }
			public int VolumeSerialNumber { get { return (int)Get("VolumeSerialNumber"); } set { this["VolumeSerialNumber"] = value; } }
			public string FileSystemName { get { return (string)Get("FileSystemName"); } set { this["FileSystemName"] = value; } }
			public int FileSystemFlags { get { return (int)Get("FileSystemFlags"); } set { this["FileSystemFlags"] = value; } }
			public int SharingFlags { get { return (int)Get("SharingFlags"); } set { this["SharingFlags"] = value; } }
			public string Comment { get { return (string)Get("Comment"); } set { this["Comment"] = value; } }

			public bool IsLabelNull() { return IsNull("Label"); }
			public bool IsDiskRootNull() { return IsNull("DiskRoot"); }
			public bool IsDateCreatedNull() { return IsNull("DateCreated"); }
			public bool IsDriveTypeNull() { return IsNull("DriveType"); }
			public bool IsVolumeNameNull() { return IsNull("VolumeName"); }
			public bool IsVolumeSerialNumberNull() { return IsNull("VolumeSerialNumber"); }
			public bool IsFileSystemNameNull() { return IsNull("FileSystemName"); }
			public bool IsFileSystemFlagsNull() { return IsNull("FileSystemFlags"); }
			public bool IsSharingFlagsNull() { return IsNull("SharingFlags"); }
			public bool IsCommentNull() { return IsNull("Comment"); }
			/// <summary>
			/// SetXNull clears the column to DBNull; the matching IsXNull then returns true.
			/// </summary>
			public void SetDateCreatedNull() { SetNull("DateCreated"); }
			public void SetDriveTypeNull() { SetNull("DriveType"); }
			public void SetVolumeNameNull() { SetNull("VolumeName"); }
			public void SetVolumeSerialNumberNull() { SetNull("VolumeSerialNumber"); }
			public void SetFileSystemNameNull() { SetNull("FileSystemName"); }
			public void SetFileSystemFlagsNull() { SetNull("FileSystemFlags"); }
			public void SetSharingFlagsNull() { SetNull("SharingFlags"); }

			/// <summary>
			/// Both arrays follow relations set up in InitClass; with no children the result is an
			/// empty array, not null.
			/// </summary>
			public Folder[] GetFolders() { return (Folder[])GetChildRows("DisksFolders"); }
			public DiskAttribute[] GetDiskAttributes() { return (DiskAttribute[])GetChildRows("DisksDiskAttributes"); }
		}

		#endregion

		#region Folders

		/// <summary>
		/// Folder rows, keyed on FolderID; the AddColumns order here is the slot order that the
		/// value array in AddFolder must follow.
		/// </summary>
		[Serializable]
		public class FoldersDataTable : TypedTable
		{
			public FoldersDataTable() : base("Folders")
			{
				AddColumns("FolderID", typeof(int), "MasterFolderID", typeof(int), "DiskID", typeof(int),
					"Name", typeof(string), "Attributes", typeof(int), "DateCreated", typeof(DateTime),
					"FullName", typeof(string), "LastAccessTime", typeof(DateTime), "LastWriteTime", typeof(DateTime),
					"FileCount", typeof(int), "FilesSize", typeof(long), "Comment", typeof(string));
				SetKey(true, "FolderID");
			}

			/// <summary>
			/// Deserialization constructor, as for the Disks table.
			/// </summary>
			protected FoldersDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public Folder this[int index] { get { return (Folder)Rows[index]; } }
			/// <summary>
			/// Detached until AddFolder(Folder) adds it; DiskID and MasterFolderID on the row are
			/// what the relations follow to place it in the tree.
			/// </summary>
			public Folder NewFolder() { return (Folder)NewRow(); }
			public void AddFolder(Folder row) { Rows.Add(row); }

			/// <summary>
			/// Builds the row from positional values: the FolderID slot is null so its value comes
			/// from the column's own setting, and the parent folder and disk become their IDs, or
			/// null when not given, so passing no parent folder makes a top folder. Adding or
			/// moving a column means changing this array too.
			/// </summary>
			public Folder AddFolder(Folder parentFolderByFoldersFolders, Disk parentDiskByDisksFolders, string Name,
				int Attributes, DateTime DateCreated, string FullName, DateTime LastAccessTime, DateTime LastWriteTime,
				int FileCount, long FilesSize, string Comment)
			{
				return (Folder)Rows.Add(new object[] { null,
					parentFolderByFoldersFolders == null ? null : parentFolderByFoldersFolders["FolderID"],
					parentDiskByDisksFolders == null ? null : parentDiskByDisksFolders["DiskID"],
					Name, Attributes, DateCreated, FullName, LastAccessTime, LastWriteTime, FileCount, FilesSize, Comment });
			}

			/// <summary>
			/// Returns null when no folder has that ID.
			/// </summary>
			public Folder FindByFolderID(int FolderID) { return (Folder)Rows.Find(FolderID); }
			protected override Type GetRowType() { return typeof(Folder); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new Folder(builder); }
		}

		/// <summary>
		/// FileCount and FilesSize are plain stored columns; nothing in this class recomputes them
		/// from GetFiles.
		/// </summary>
		public class Folder : TypedRow
		{
			internal Folder(DataRowBuilder builder) : base(builder) { }

			public int FolderID { get { return (int)Get("FolderID"); } set { this["FolderID"] = value; } }
			public int MasterFolderID { get { return (int)Get("MasterFolderID"); } set { this["MasterFolderID"] = value; } }
			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
			public string Name { get { return (string)Get("Name"); } set { this["Name"] = value; } }
			public int Attributes { get { return (int)Get("Attributes"); } set { this["Attributes"] = value; } }
			public DateTime DateCreated { get { return (DateTime)Get("DateCreated"); } set { this["DateCreated"] = value; } }
			public string FullName { get { return (string)Get("FullName"); } set { this["FullName"] = value; } }
			public DateTime LastAccessTime { get { return (DateTime)Get("LastAccessTime"); } set { this["LastAccessTime"] = value; } }
			public DateTime LastWriteTime { get { return (DateTime)Get("LastWriteTime"); } set { this["LastWriteTime"] = value; } }
			public int FileCount { get { return (int)Get("FileCount"); } set { this["FileCount"] = value; } }
			public long FilesSize { get { return (long)Get("FilesSize"); } set { this["FilesSize"] = value; } }
			public string Comment { get { return (string)Get("Comment"); } set { this["Comment"] = value; } }

			public bool IsMasterFolderIDNull() { return IsNull("MasterFolderID"); }
			public bool IsNameNull() { return IsNull("Name"); }
			public bool IsAttributesNull() { return IsNull("Attributes"); }
			public bool IsDateCreatedNull() { return IsNull("DateCreated"); }
			public bool IsFullNameNull() { return IsNull("FullName"); }
			public bool IsLastAccessTimeNull() { return IsNull("LastAccessTime"); }
			public bool IsLastWriteTimeNull() { return IsNull("LastWriteTime"); }
			public bool IsFileCountNull() { return IsNull("FileCount"); }
			public bool IsFilesSizeNull() { return IsNull("FilesSize"); }
			public bool IsCommentNull() { return IsNull("Comment"); }
			public void SetMasterFolderIDNull() { SetNull("MasterFolderID"); }
			public void SetAttributesNull() { SetNull("Attributes"); }
			public void SetDateCreatedNull() { SetNull("DateCreated"); }
			public void SetFullNameNull() { SetNull("FullName"); }
			public void SetLastAccessTimeNull() { SetNull("LastAccessTime"); }
			public void SetLastWriteTimeNull() { SetNull("LastWriteTime"); }
			public void SetFileCountNull() { SetNull("FileCount"); }
			public void SetFilesSizeNull() { SetNull("FilesSize"); }

			/// <summary>
			/// Parent lookups: Disk follows DiskID, and FolderParent follows MasterFolderID,
			/// returning null for a top folder.
			/// </summary>
			public Disk Disk { get { return (Disk)GetParentRow("DisksFolders"); } }
			public Folder FolderParent { get { return (Folder)GetParentRow("FoldersFolders"); } }
			/// <summary>
			/// Only direct subfolders, one level down; walk it recursively for a whole branch.
			/// </summary>
			public Folder[] GetFolders() { return (Folder[])GetChildRows("FoldersFolders"); }
			/// <summary>
			/// Files directly in this folder only; files of subfolders are reached through
			/// GetFolders.
			/// </summary>
			public File[] GetFiles() { return (File[])GetChildRows("FoldersFiles"); }
			public FolderAttribute[] GetFolderAttributes() { return (FolderAttribute[])GetChildRows("FoldersFolderAttributes"); }
		}

		#endregion

		#region Files

		/// <summary>
		/// File rows, keyed on FileID; a file holds only FolderID, so its disk is reached through
		/// its folder.
		/// </summary>
		[Serializable]
		public class FilesDataTable : TypedTable
		{
			public FilesDataTable() : base("Files")
			{
				AddColumns("FileID", typeof(int), "FolderID", typeof(int), "Name", typeof(string),
					"Attributes", typeof(int), "DateCreated", typeof(DateTime), "LastAccessTime", typeof(DateTime),
					"LastWriteTime", typeof(DateTime), "FileType", typeof(string), "FileSize", typeof(long),
					"Comment", typeof(string));
				SetKey(true, "FileID");
			}

			protected FilesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public File this[int index] { get { return (File)Rows[index]; } }
			public File NewFile() { return (File)NewRow(); }
			public void AddFile(File row) { Rows.Add(row); }

			/// <summary>
			/// Same positional pattern as AddFolder: FileID is null, the parent folder becomes its
			/// FolderID or null, and the other values follow the AddColumns order.
			/// </summary>
			public File AddFile(Folder parentFolderByFoldersFiles, string Name, int Attributes, DateTime DateCreated,
				DateTime LastAccessTime, DateTime LastWriteTime, string FileType, long FileSize, string Comment)
			{
				return (File)Rows.Add(new object[] { null,
					parentFolderByFoldersFiles == null ? null : parentFolderByFoldersFiles["FolderID"],
					Name, Attributes, DateCreated, LastAccessTime, LastWriteTime, FileType, FileSize, Comment });
			}

			/// <summary>
			/// Returns null when no file has that ID.
			/// </summary>
			public File FindByFileID(int FileID) { return (File)Rows.Find(FileID); }
			protected override Type GetRowType() { return typeof(File); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new File(builder); }
		}

		public class File : TypedRow
		{
			internal File(DataRowBuilder builder) : base(builder) { }

			public int FileID { get { return (int)Get("FileID"); } set { this["FileID"] = value; } }
			public int FolderID { get { return (int)Get("FolderID"); } set { this["FolderID"] = value; } }
			public string Name { get { return (string)Get("Name"); } set { this["Name"] = value; } }
			public int Attributes { get { return (int)Get("Attributes"); } set { this["Attributes"] = value; } }
			public DateTime DateCreated { get { return (DateTime)Get("DateCreated"); } set { this["DateCreated"] = value; } }
			public DateTime LastAccessTime { get { return (DateTime)Get("LastAccessTime"); } set { this["LastAccessTime"] = value; } }
			public DateTime LastWriteTime { get { return (DateTime)Get("LastWriteTime"); } set { this["LastWriteTime"] = value; } }
			public string FileType { get { return (string)Get("FileType"); } set { this["FileType"] = value; } }
			/// <summary>
			/// FileSize is a long, so sizes past the int range of about 2 GB still fit.
			/// </summary>
			public long FileSize { get { return (long)Get("FileSize"); } set { this["FileSize"] = value; } }
			public string Comment { get { return (string)Get("Comment"); } set { this["Comment"] = value; } }

			public bool IsNameNull() { return IsNull("Name"); }
			public bool IsAttributesNull() { return IsNull("Attributes"); }
			public bool IsDateCreatedNull() { return IsNull("DateCreated"); }
			public bool IsLastAccessTimeNull() { return IsNull("LastAccessTime"); }
			public bool IsLastWriteTimeNull() { return IsNull("LastWriteTime"); }
			public bool IsFileTypeNull() { return IsNull("FileType"); }
			public bool IsFileSizeNull() { return IsNull("FileSize"); }
			public bool IsCommentNull() { return IsNull("Comment"); }
			public void SetAttributesNull() { SetNull("Attributes"); }
			public void SetDateCreatedNull() { SetNull("DateCreated"); }
			public void SetLastAccessTimeNull() { SetNull("LastAccessTime"); }
			public void SetLastWriteTimeNull() { SetNull("LastWriteTime"); }
			public void SetFileTypeNull() { SetNull("FileType"); }
			public void SetFileSizeNull() { SetNull("FileSize"); }

			/// <summary>
			/// The containing folder through FoldersFiles; Folder.Disk then leads on to the disk.
			/// </summary>
			public Folder Folder { get { return (Folder)GetParentRow("FoldersFiles"); } }
			public FileAttribute[] GetFileAttributes() { return (FileAttribute[])GetChildRows("FilesFileAttributes"); }
		}

		#endregion

		#region Attributes

		/// <summary>
		/// Attribute values of disks: DiskID names the disk, FilterID the filter, and
		/// AttributeValue a byte array this class does not interpret. The key is DiskAttributeID
		/// alone, so two rows for the same disk and filter are not rejected here.
		/// </summary>
		[Serializable]
		public class DiskAttributesDataTable : TypedTable
		{
			public DiskAttributesDataTable() : base("DiskAttributes")
			{
				AddColumns("DiskAttributeID", typeof(int), "DiskID", typeof(int), "FilterID", typeof(int), "AttributeValue", typeof(byte[]));
				SetKey(true, "DiskAttributeID");
			}

			protected DiskAttributesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public DiskAttribute this[int index] { get { return (DiskAttribute)Rows[index]; } }
			public DiskAttribute NewDiskAttribute() { return (DiskAttribute)NewRow(); }
			public void AddDiskAttribute(DiskAttribute row) { Rows.Add(row); }

			/// <summary>
			/// The disk becomes its DiskID, or null when none is passed; the ID slot is left null
			/// as in the other positional Add methods.
			/// </summary>
			public DiskAttribute AddDiskAttribute(Disk parentDiskByDisksDiskAttributes, int FilterID, byte[] AttributeValue)
			{
				return (DiskAttribute)Rows.Add(new object[] { null,
					parentDiskByDisksDiskAttributes == null ? null : parentDiskByDisksDiskAttributes["DiskID"], FilterID, AttributeValue });
			}

			public DiskAttribute FindByDiskAttributeID(int DiskAttributeID) { return (DiskAttribute)Rows.Find(DiskAttributeID); }
			protected override Type GetRowType() { return typeof(DiskAttribute); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new DiskAttribute(builder); }
		}

		/// <summary>An attribute row; AttributeValue reads as null when it is DBNull.</summary>
		public class DiskAttribute : TypedRow
		{
			internal DiskAttribute(DataRowBuilder builder) : base(builder) { }

			public int DiskAttributeID { get { return (int)Get("DiskAttributeID"); } set { this["DiskAttributeID"] = value; } }
			public int DiskID { get { return (int)Get("DiskID"); } set { this["DiskID"] = value; } }
			public int FilterID { get { return (int)Get("FilterID"); } set { this["FilterID"] = value; } }
			/// <summary>
			/// The setter stores DBNull.Value for null, so IsAttributeValueNull reports it and the
			/// getter gives null back.
			/// </summary>
			public byte[] AttributeValue { get { return (byte[])Get("AttributeValue", null); } set { this["AttributeValue"] = value == null ? (object)DBNull.Value : value; } }
			public bool IsAttributeValueNull() { return IsNull("AttributeValue"); }
			public void SetAttributeValueNull() { SetNull("AttributeValue"); }
			/// <summary>
			/// Null when DiskID matches no row in Disks.
			/// </summary>
			public Disk Disk { get { return (Disk)GetParentRow("DisksDiskAttributes"); } }
		}

		/// <summary>
		/// Same layout as the disk attribute table, keyed on FolderAttributeID and tied to a folder
		/// by FolderID.
		/// </summary>
		[Serializable]
		public class FolderAttributesDataTable : TypedTable
		{
			public FolderAttributesDataTable() : base("FolderAttributes")
			{
				AddColumns("FolderAttributeID", typeof(int), "FolderID", typeof(int), "FilterID", typeof(int), "AttributeValue", typeof(byte[]));
				SetKey(true, "FolderAttributeID");
			}

			protected FolderAttributesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public FolderAttribute this[int index] { get { return (FolderAttribute)Rows[index]; } }
			public FolderAttribute NewFolderAttribute() { return (FolderAttribute)NewRow(); }
			public void AddFolderAttribute(FolderAttribute row) { Rows.Add(row); }

			/// <summary>
			/// The folder becomes its FolderID, or null when none is passed.
			/// </summary>
			public FolderAttribute AddFolderAttribute(Folder parentFolderByFoldersFolderAttributes, int FilterID, byte[] AttributeValue)
			{
				return (FolderAttribute)Rows.Add(new object[] { null,
					parentFolderByFoldersFolderAttributes == null ? null : parentFolderByFoldersFolderAttributes["FolderID"], FilterID, AttributeValue });
			}

			public FolderAttribute FindByFolderAttributeID(int FolderAttributeID) { return (FolderAttribute)Rows.Find(FolderAttributeID); }
			protected override Type GetRowType() { return typeof(FolderAttribute); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FolderAttribute(builder); }
		}

		public class FolderAttribute : TypedRow
		{
			internal FolderAttribute(DataRowBuilder builder) : base(builder) { }

			public int FolderAttributeID { get { return (int)Get("FolderAttributeID"); } set { this["FolderAttributeID"] = value; } }
			public int FolderID { get { return (int)Get("FolderID"); } set { this["FolderID"] = value; } }
			public int FilterID { get { return (int)Get("FilterID"); } set { this["FilterID"] = value; } }
			/// <summary>
			/// Null maps to DBNull and back, as in DiskAttribute.
			/// </summary>
			public byte[] AttributeValue { get { return (byte[])Get("AttributeValue", null); } set { this["AttributeValue"] = value == null ? (object)DBNull.Value : value; } }
			public bool IsAttributeValueNull() { return IsNull("AttributeValue"); }
			public void SetAttributeValueNull() { SetNull("AttributeValue"); }
			public Folder Folder { get { return (Folder)GetParentRow("FoldersFolderAttributes"); } }
		}

		/// <summary>
		/// Same layout again, keyed on FileAttributeID and tied to a file by FileID.
		/// </summary>
		[Serializable]
		public class FileAttributesDataTable : TypedTable
		{
			public FileAttributesDataTable() : base("FileAttributes")
			{
				AddColumns("FileAttributeID", typeof(int), "FileID", typeof(int), "FilterID", typeof(int), "AttributeValue", typeof(byte[]));
				SetKey(true, "FileAttributeID");
			}

			protected FileAttributesDataTable(SerializationInfo info, StreamingContext context) : base(info, context)
			{
			}

			public FileAttribute this[int index] { get { return (FileAttribute)Rows[index]; } }
			public FileAttribute NewFileAttribute() { return (FileAttribute)NewRow(); }
			public void AddFileAttribute(FileAttribute row) { Rows.Add(row); }

			/// <summary>
			/// The file becomes its FileID, or null when none is passed.
			/// </summary>
			public FileAttribute AddFileAttribute(File parentFileByFilesFileAttributes, int FilterID, byte[] AttributeValue)
			{
				return (FileAttribute)Rows.Add(new object[] { null,
					parentFileByFilesFileAttributes == null ? null : parentFileByFilesFileAttributes["FileID"], FilterID, AttributeValue });
			}

			public FileAttribute FindByFileAttributeID(int FileAttributeID) { return (FileAttribute)Rows.Find(FileAttributeID); }
			protected override Type GetRowType() { return typeof(FileAttribute); }
			protected override DataRow NewRowFromBuilder(DataRowBuilder builder) { return new FileAttribute(builder); }
		}

		public class FileAttribute : TypedRow
		{
			internal FileAttribute(DataRowBuilder builder) : base(builder) { }

			public int FileAttributeID { get { return (int)Get("FileAttributeID"); } set { this["FileAttributeID"] = value; } }
			public int FileID { get { return (int)Get("FileID"); } set { this["FileID"] = value; } }
			public int FilterID { get { return (int)Get("FilterID"); } set { this["FilterID"] = value; } }
			public byte[] AttributeValue { get { return (byte[])Get("AttributeValue", null); } set { this["AttributeValue"] = value == null ? (object)DBNull.Value : value; } }
			public bool IsAttributeValueNull() { return IsNull("AttributeValue"); }
			public void SetAttributeValueNull() { SetNull("AttributeValue"); }
			/// <summary>
			/// Attribute rows of files hold only FileID; File.Folder and then Folder.Disk lead from
			/// here up to the disk.
			/// </summary>
			public File File { get { return (File)GetParentRow("FilesFileAttributes"); } }
		}

		#endregion
	}
}
