/*
 * Walks a directory tree from a root path and records the root folder, its subfolders and their
 * files as rows of a DisksData set under its first disk row, passing each row through the
 * configured attribute filters. The static ProcessDisk builds an iterator, attaches the optional
 * progress and posting handlers and runs Iterate. Iterate adds and saves the root folder row,
 * lists its files, saves again, then hands off to IterateFolder, which repeats the same steps
 * depth-first for each subfolder through ProcessFiles. Every save goes through the data accessor's
 * UpdateDisks, and a cancel from any handler or a declined access-denied prompt sets the shared
 * aborted flag, which stops every level and yields UserCanceled.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Threading;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
	#region Delegates
	#endregion

	/// <summary>
	/// Summary description for DiskIterator.
	/// </summary>
	public class DiskIterator : IListingCreator
	{
		/// <summary>
		/// Batch threshold for ProcessFiles: once more than 20 file attribute rows are pending, the
		/// file rows gathered so far are saved and cleared before the next file is handled.
		/// </summary>
		private const int PostAttributesCount = 20;

		private Common.IDataAccessor dataAccessor = null;
		/// <summary>
		/// Absolute, normalized root of the scan; StripRoot measures stored folder paths against
		/// it.
		/// </summary>
		private string rootPath = string.Empty;
		/// <summary>
		/// Root of the drive that holds rootPath, normalized the same way; StripSysRoot uses its
		/// length.
		/// </summary>
		private string sysRoot = string.Empty;
		private DisksData data = null;
		private string lastError = string.Empty;
		private ErrorCodes lastErrorCode = ErrorCodes.Success;
		/// <summary>
		/// Shared cancel flag, written by the ProcessingFolder and ProcessingFile handlers through
		/// their out parameter, by a cancelled PostingData call and by a declined access-denied
		/// prompt; each loop level checks it and breaks.
		/// </summary>
		private bool aborted = false;
		/// <summary>
		/// Maps each enabled filter to its non-empty array of attributes to fill; filled once in
		/// the constructor and read by the three filter runners.
		/// </summary>
		private System.Collections.Hashtable filtersToProcess = new System.Collections.Hashtable();
		private Form parentForm = null;
		/// <summary>
		/// Answer to the latest access-denied prompt only; it is reset before each prompt is shown.
		/// </summary>
		private bool ignoreAccessDenied = false;
		/// <summary>
		/// Once set, it stays set for the rest of the scan and no further prompts are shown.
		/// </summary>
		private bool ignoreAllAccessDenied = false;

		public event ProcessingFolderEventHandler ProcessingFolder;
		public event ProcessingFileEventHandler ProcessingFile;
		public event PostingDataEventHandler PostingData;

		private static Logger sLog = new Logger("DiskIterator.log", "DiskIterator");

		/// <summary>
		/// Reached only through ProcessDisk. A filter is kept only when it is non-null, has a
		/// config record, is not disabled and has at least one attribute to process. The ref data
		/// parameter is only read, so the field holds the caller's DisksData object.
		/// </summary>
		private DiskIterator(Form parentForm, Common.IDataAccessor dataAccessor, string rootPath, FiltersManager filters, ref DisksData data)
		{			
			this.dataAccessor = dataAccessor;
			// A relative root is resolved against the current directory, so stored paths and
			// StripRoot always work from a full path.
			this.rootPath = Path.GetFullPath(MiscFunc.NormalizePath(rootPath));
			this.sysRoot = MiscFunc.NormalizePath(Path.GetPathRoot(this.rootPath));
			this.data = data;

			this.parentForm = parentForm;

			for (int i = 0; i < filters.AvailableFilterCount; i++)
			{
				IAttributeFilter filter = filters.GetAvailableFilter(i);
				if (filter != null)
				{
					FiltersManager.FilterRec cfg = filters.GetFilterConfig(filter);
					if (cfg != null)
					{
						if (!cfg.IsDisabled)
						{
							FilterRecord[] attribsToProcess = filters.GetAttributesToProcess(filter);
							if (attribsToProcess != null && attribsToProcess.Length > 0)
							{
								this.filtersToProcess.Add(filter, attribsToProcess);
							}
						}
					}
				}
			}
		}

		public static Logger Log
		{
			get {return DiskIterator.sLog;}
		}

		/// <summary>
		/// Runs each kept filter on the disk row. If a filter deletes or detaches the row, the
		/// remaining filters are skipped. An exception from one filter is swallowed so the next one
		/// still runs. Hashtable key order is undefined, so filters run in no guaranteed order.
		/// </summary>
		private void ProcessDiskFilters(DisksData.Disk disk)
		{
			if (this.filtersToProcess != null)
			{
				foreach (IAttributeFilter filter in this.filtersToProcess.Keys)
				{
					try
					{
						if (disk.RowState == System.Data.DataRowState.Deleted || 
							disk.RowState == System.Data.DataRowState.Detached)
						{
							break;
						}

						FilterRecord[] attribsToProcess = (FilterRecord[])this.filtersToProcess[filter];
						filter.ProcessDisk(this.dataAccessor, this.parentForm, this.data, disk, attribsToProcess);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Same rules as ProcessDiskFilters, applied to a folder row.
		/// </summary>
		private void ProcessFolderFilters(DisksData.Folder folder)
		{
			if (this.filtersToProcess != null)
			{
				foreach (IAttributeFilter filter in this.filtersToProcess.Keys)
				{
					try
					{
						if (folder.RowState == System.Data.DataRowState.Deleted || 
							folder.RowState == System.Data.DataRowState.Detached)
						{
							break;
						}

						FilterRecord[] attribsToProcess = (FilterRecord[])this.filtersToProcess[filter];
						filter.ProcessFolder(this.dataAccessor, this.parentForm, this.data, folder, attribsToProcess);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Same rules as ProcessDiskFilters, applied to a file row.
		/// </summary>
		private void ProcessFileFilters(DisksData.File file)
		{
			if (this.filtersToProcess != null)
			{
				foreach (IAttributeFilter filter in this.filtersToProcess.Keys)
				{
					try
					{
						if (file.RowState == System.Data.DataRowState.Deleted || 
							file.RowState == System.Data.DataRowState.Detached)
						{
							break;
						}

						FilterRecord[] attribsToProcess = (FilterRecord[])this.filtersToProcess[filter];
						filter.ProcessFile(this.dataAccessor, this.parentForm, this.data, file, attribsToProcess);
					}
					catch (Exception)
					{
					}
				}
			}
		}

		/// <summary>
		/// Shows a modal dialog over parentForm. Abort means ignore all later denials, and Ignore
		/// means skip only this one. Any other result leaves both flags false, so the caller sets
		/// aborted. Once ignoreAllAccessDenied is set, no dialog appears and the caller's check
		/// passes on that flag alone.
		/// </summary>
		private void ShowIgnoreAccessDeniedPrompt(string exceptionMessage)
		{
			if (!this.ignoreAllAccessDenied)
			{
				this.ignoreAccessDenied = false;
				using (frmIgnoreAccDenied frm = new frmIgnoreAccDenied(exceptionMessage))
				{
					DialogResult result = frm.ShowDialog(this.parentForm);
					switch (result)
					{
						case DialogResult.Abort:
							this.ignoreAllAccessDenied = true;
							break;
						case DialogResult.Ignore:
							this.ignoreAccessDenied = true;
							break;
					}
				}
			}
		}

		/// <summary>
		/// Adds a row for each file in dirInfo under parentRow and returns Success, the accessor's
		/// failure code or UserCanceled. It starts by clearing the in-memory Files and
		/// FileAttributes tables, so any file rows still unsaved at that point are dropped; callers
		/// save before calling it.
		/// </summary>
		private ErrorCodes ProcessFiles(DirectoryInfo dirInfo, DisksData.Folder parentRow)
		{
			Log.trace("Processing files in {0}, FolderID = {1}", dirInfo.FullName, parentRow.FolderID);

			ErrorCodes result = ErrorCodes.Success;
			((DisksData)parentRow.Table.DataSet).FileAttributes.Clear();
			((DisksData)parentRow.Table.DataSet).Files.Clear();
			FileInfo[] files = null;
			// If the listing is denied, files stays null and the folder's FileCount and FilesSize
			// are left untouched.
			try {files = dirInfo.GetFiles();}
			catch (UnauthorizedAccessException e)
			{
				ShowIgnoreAccessDeniedPrompt(string.Format(UserConfig.Resources.GetString("DiskIterator.errListingFolderFiles"), dirInfo.Name, e.Message));
				if (!this.ignoreAccessDenied && !this.ignoreAllAccessDenied)
				{
					this.aborted = true;
				}
			}

			if (files != null)
			{
				long filesSize = 0;
				int currentFile = 0;
				foreach (FileInfo file in files)
				{
					if (this.ProcessingFile != null)
					{
						// The handler gets a 1-based position and the total, for example 3 and 10
						// for the third of ten files, and its out value replaces aborted.
						this.ProcessingFile(this, file.Name, ++currentFile, files.Length, out this.aborted);
					}
					if (this.aborted)
					{
						break;
					}

					// The DateTime.Now values only fill the required arguments; each date below is
					// first set to null and then replaced only when IsValidFileDate accepts the
					// real value, so a rejected or unreadable date ends up null.
					DisksData.File fileRow = this.data.Files.AddFile(parentRow, file.Name, 
						(int)file.Attributes, DateTime.Now, DateTime.Now, DateTime.Now, file.Extension, 
						file.Length, string.Empty);

					try
					{
						fileRow.SetDateCreatedNull();
						if (MiscFunc.IsValidFileDate(file.CreationTime))
						{
							fileRow.DateCreated = file.CreationTime;
						}
					}
					catch (Exception) {}
					try
					{
						fileRow.SetLastAccessTimeNull();
						if (MiscFunc.IsValidFileDate(file.LastAccessTime))
						{
							fileRow.LastAccessTime = file.LastAccessTime;
						}
					}
					catch (Exception) {}
					try
					{
						fileRow.SetLastWriteTimeNull();
						if (MiscFunc.IsValidFileDate(file.LastWriteTime))
						{
							fileRow.LastWriteTime = file.LastWriteTime;
						}
					}
					catch (Exception) {}
					filesSize += file.Length;

					this.ProcessFileFilters(fileRow);

					// Mid-folder flush: PostingData may cancel before anything is written. After a
					// successful save, the file tables are cleared and AcceptChanges is called so
					// the saved rows are not sent again.
					if (this.data.FileAttributes.Count > PostAttributesCount)
					{
						if (this.PostingData != null)
						{
							CancelEventArgs eArgs = new CancelEventArgs();
							this.PostingData(this, eArgs);
							this.aborted = eArgs.Cancel;
							if (this.aborted)
							{
								break;
							}
						}

						DisksData tmpData = this.data;
						result = this.dataAccessor.UpdateDisks(ref tmpData);

						if (result == ErrorCodes.Success)
						{
							this.data.FileAttributes.Clear();
							this.data.Files.Clear();
							((DataSet)this.data).AcceptChanges();
						}
					}

					// A failed batch save stops the loop and keeps the accessor's error text in
					// lastError.
					if (result != 0)
					{
						this.lastError = this.dataAccessor.LastError;
						break;
					}
				}
				// FileCount takes the full listing length, while filesSize holds only the files
				// reached before any break.
				parentRow.FileCount = files.Length;
				parentRow.FilesSize = filesSize;
			}

			// A cancel replaces any other result, including one caused by a declined prompt.
			if (this.aborted) result = ErrorCodes.UserCanceled;
			return result;	
		}

		/// <summary>
		/// Depth-first walk. For each subfolder it calls the handler, adds and dates a row linked
		/// to parentRow and the first disk, runs the folder filters and saves. It then lists the
		/// files, offers PostingData a cancel, saves again and recurses only if that save
		/// succeeded.
		/// </summary>
		private ErrorCodes IterateFolder(DirectoryInfo parentDir, DisksData.Folder parentRow)
		{
			Log.trace("Processing {0}, parent FolderID = {1}", parentDir.FullName, parentRow.FolderID);

			ErrorCodes result = ErrorCodes.Success;
			DirectoryInfo[] folders = null;
			try {folders = parentDir.GetDirectories();}
			catch (UnauthorizedAccessException e)
			{
				ShowIgnoreAccessDeniedPrompt(string.Format(UserConfig.Resources.GetString("DiskIterator.errListingFolderSubfolders"), parentDir.Name, e.Message));
				if (!this.ignoreAccessDenied && !this.ignoreAllAccessDenied)
				{
					this.aborted = true;
				}
			}

			if (folders != null)
			{
				foreach (DirectoryInfo dir in folders)
				{
					if (this.ProcessingFolder != null)
					{
						this.ProcessingFolder(this, dir.FullName, out this.aborted);
					}
					if (this.aborted)
					{
						break;
					}

					// Name comes from Path.GetFileName, and FullName is stored relative to the
					// scan root through StripRoot.
					DisksData.Folder folderRow = this.data.Folders.AddFolder(parentRow, 
						this.data.Disks[0], Path.GetFileName(dir.Name),
						(int)dir.Attributes, DateTime.Now, this.StripRoot(dir.FullName),
						DateTime.Now, DateTime.Now, 0, 0, string.Empty);
					try
					{
						folderRow.SetDateCreatedNull();
						if (MiscFunc.IsValidFileDate(dir.CreationTime))
						{
							folderRow.DateCreated = dir.CreationTime;
						}
					}
					catch (Exception) {}
					try
					{
						folderRow.SetLastAccessTimeNull();
						if (MiscFunc.IsValidFileDate(dir.LastAccessTime))
						{
							folderRow.LastAccessTime = dir.LastAccessTime;
						}
					}
					catch (Exception) {}
					try
					{
						folderRow.SetLastWriteTimeNull();
						if (MiscFunc.IsValidFileDate(dir.LastWriteTime))
						{
							folderRow.LastWriteTime = dir.LastWriteTime;
						}
					}
					catch (Exception) {}


					this.ProcessFolderFilters(folderRow);

					DisksData tmpData = this.data;
					// The folder row is saved before its files are listed, so file rows hang off a
					// stored folder.
					result = this.dataAccessor.UpdateDisks(ref tmpData);

					if (result == ErrorCodes.Success && RemotingRoutines.IsRemoteObject(dataAccessor))
					{
						// With a remote accessor, the saved copy is a separate set. The row under
						// the same parent with the highest FolderID is taken to be the one just
						// added, and its values, including the stored ID, are copied into the
						// local row. AcceptChanges then stops that row from being inserted twice.
						DisksData.Folder[] folders1 = (DisksData.Folder[])tmpData.Folders.Select(string.Format("MasterFolderID={0}", parentRow.FolderID), "FolderID DESC");
						folderRow.ItemArray = folders1[0].ItemArray;
						((DataSet)this.data).AcceptChanges();
						tmpData.Dispose();
					}

					// ProcessFiles clears the file tables again, so each folder's files form a
					// fresh batch.
					result = this.ProcessFiles(dir, folderRow);
					if (result != ErrorCodes.Success)
					{
						this.lastError = this.dataAccessor.LastError;
						break;					
					}

					if (this.aborted)
					{
						break;
					}
					if (this.PostingData != null)
					{
						CancelEventArgs eArgs = new CancelEventArgs();
						this.PostingData(this, eArgs);
						this.aborted = eArgs.Cancel;
						if (this.aborted)
						{
							break;
						}
					}

					// Second save: writes file rows left below the batch threshold and the
					// FileCount and FilesSize just set on folderRow.
					tmpData = this.data;
					result = this.dataAccessor.UpdateDisks(ref tmpData);
					if (result == ErrorCodes.Success)
					{
						if (RemotingRoutines.IsRemoteObject(dataAccessor))
						{
							DisksData.Folder[] folders2 = (DisksData.Folder[])tmpData.Folders.Select(string.Format("MasterFolderID={0}", parentRow.FolderID), "FolderID DESC");
							folderRow.ItemArray = folders2[0].ItemArray;
							((DataSet)this.data).AcceptChanges();
							tmpData.Dispose();
						}
						result = this.IterateFolder(dir, folderRow);
					}
					if (result != ErrorCodes.Success)
					{
						this.lastError = this.dataAccessor.LastError;
						break;
					}
				}
			}

			if (this.aborted) result = ErrorCodes.UserCanceled;
			return result;
		}

		/// <summary>
		/// Scans the whole root and leaves its outcome in lastErrorCode and lastError rather than
		/// returning it. The code starts as GENERAL_ERROR and becomes Success only through the
		/// saves and walks below.
		/// </summary>
		private void Iterate()
		{
			Log.enter("DiskIterator.Iterate() {0}", this.rootPath);
			this.lastErrorCode = ErrorCodes.GENERAL_ERROR;
			try
			{
				try
				{
					this.ProcessDiskFilters(this.data.Disks[0]);

					if (this.ProcessingFolder != null)
					{
						this.ProcessingFolder(this, this.rootPath, out this.aborted);
					}

					if (!this.aborted)
					{
						DirectoryInfo di = new DirectoryInfo(this.rootPath);
						DisksData.Folder folderRow = this.data.Folders.NewFolder();
						// A null MasterFolderID marks this row as the top of the disk's folder
						// tree.
						folderRow.SetMasterFolderIDNull();
						folderRow.DiskID = this.data.Disks[0].DiskID;
						folderRow.Name = di.Name;
						folderRow.Attributes = (int)di.Attributes;
						try 
						{
							if (MiscFunc.IsValidFileDate(di.CreationTime))
							{
								folderRow.DateCreated = di.CreationTime;
							}
						}
						catch (Exception) {}
					
						folderRow.FullName = this.StripRoot(di.FullName);
						try
						{
							if (MiscFunc.IsValidFileDate(di.LastAccessTime))
							{
								folderRow.LastAccessTime = di.LastAccessTime;
							}
						}
						catch (Exception) {}

						try
						{
							if (MiscFunc.IsValidFileDate(di.LastWriteTime))
							{
								folderRow.LastWriteTime = di.LastWriteTime;
							}
						}
						catch (Exception) {}

						this.data.Folders.AddFolder(folderRow);
						this.ProcessFolderFilters(folderRow);

						DisksData tmpData = this.data;
						this.lastErrorCode = this.dataAccessor.UpdateDisks(ref tmpData);

						if (this.lastErrorCode == ErrorCodes.Success)
						{
							if (RemotingRoutines.IsRemoteObject(dataAccessor))
							{
								// With a remote accessor, the disk row and the disk's first folder
								// row are copied back from the saved set. That folder is taken to
								// be this root row, so later child rows use the stored IDs.
								this.data.Disks[0].ItemArray = tmpData.Disks[0].ItemArray;
								int diskID = this.data.Disks[0].DiskID;
								DisksData.Disk tmpDisk = tmpData.Disks.FindByDiskID(diskID);
								DisksData.Folder[] folders = tmpDisk.GetFolders();
								folderRow.ItemArray = folders[0].ItemArray;
								((DataSet)this.data).AcceptChanges();
								tmpData.Dispose();
							}
						}
						else
						{
							this.lastError = this.dataAccessor.LastError;
						}
						
						if (this.lastErrorCode == ErrorCodes.Success)
						{
							this.lastErrorCode = this.ProcessFiles(di, folderRow);
						}

						if (this.lastErrorCode == ErrorCodes.Success)
						{
							tmpData = this.data;
							// Stores the root's files and counts before descending into
							// subfolders.
							this.lastErrorCode = this.dataAccessor.UpdateDisks(ref tmpData);
							if (this.lastErrorCode == ErrorCodes.Success)
							{
								if (RemotingRoutines.IsRemoteObject(dataAccessor))
								{
									this.data.Disks[0].ItemArray = tmpData.Disks[0].ItemArray;
									int diskID = this.data.Disks[0].DiskID;
									DisksData.Disk tmpDisk = tmpData.Disks.FindByDiskID(diskID);
									DisksData.Folder[] folders = tmpDisk.GetFolders();
									folderRow.ItemArray = folders[0].ItemArray;
									((DataSet)this.data).AcceptChanges();
									tmpData.Dispose();
								}
								this.lastErrorCode = this.IterateFolder(di, folderRow);
							}
							else
							{
								this.lastError = this.dataAccessor.LastError;
							}
						}
						else
						{
							this.lastError = this.dataAccessor.LastError;
						}
					}
					// A cancel anywhere overrides any other result with UserCanceled and its
					// standard message.
					if (this.aborted)
					{
						this.lastErrorCode = ErrorCodes.UserCanceled;
						this.lastError = Errors.GetMessage(this.lastErrorCode);
					}
				}
				catch (Exception e)
				{
					// Any exception thrown anywhere in the scan ends it here. The message becomes
					// lastError and is logged.
					this.lastErrorCode = ErrorCodes.GENERAL_ERROR;
					this.lastError = e.Message;
					Log.error(e);
				}
			}
			finally
			{
				Log.leave("DiskIterator.Iterate(), `{0}`", this.lastError);
			}
		}

		/// <summary>
		/// Removes the root prefix but keeps its last character. For example, with rootPath
		/// C:\Data\ the path C:\Data\Sub becomes \Sub and the root itself becomes \. Paths not
		/// starting with rootPath (case-sensitive) come back unchanged.
		/// </summary>
		private string StripRoot(string path)
		{
			string result = path;
			if (result.StartsWith(this.rootPath) && this.rootPath.Length > 0)
			{
				result = result.Substring(this.rootPath.Length - 1);
			}
			return result;
		}

		/// <summary>
		/// Cuts the first sysRoot length minus one characters without checking the prefix. For
		/// example, with sysRoot C:\ the path C:\Data becomes \Data.
		/// </summary>
		private string StripSysRoot(string path)
		{
			string result = path;
			if (this.sysRoot.Length > 0)
			{
				result = result.Substring(this.sysRoot.Length - 1);
			}
			return result;
		}

		/// <summary>
		/// Public entry point. It returns the scan's error code and sets errDescr to its text,
		/// which is empty on success. The handlers are attached only when non-null. The caller's
		/// data receives the rows; on a remote accessor, the ID values are copied back into it as
		/// well.
		/// </summary>
		public static ErrorCodes ProcessDisk(Form parentForm, Common.IDataAccessor dataAccessor, string rootPath, ref DisksData data,
			out string errDescr, ProcessingFolderEventHandler processingFolderEventHandler,
			ProcessingFileEventHandler processingFileEventHandler,
			PostingDataEventHandler postingDataEventHandler,
			FiltersManager filters)
		{
			Log.enter("ProcessDisk(rootPath: `{0}`)", rootPath);
			ErrorCodes result = ErrorCodes.GENERAL_ERROR;
			errDescr = string.Empty;
			try
			{
				DiskIterator iterator = new DiskIterator(parentForm, dataAccessor, rootPath, filters, ref data);
				if (processingFolderEventHandler != null)
				{
					iterator.ProcessingFolder += processingFolderEventHandler;
				}
				if (processingFileEventHandler != null)
				{
					iterator.ProcessingFile += processingFileEventHandler;
				}
				if (postingDataEventHandler != null)
				{
					iterator.PostingData += postingDataEventHandler;
				}
				iterator.Iterate();
				
				result = iterator.lastErrorCode;
				errDescr = iterator.lastError;
			}
			catch (ThreadAbortException)
			{
				// Lets the calling thread be aborted mid-scan and reports it as a cancel. On .NET
				// Framework the runtime rethrows ThreadAbortException when this block ends, unless
				// the abort is reset, so the logging and return below are not reached.
				result = ErrorCodes.UserCanceled;
				errDescr = Errors.GetMessage(result);
			}
			catch (Exception e)
			{
				// Iterate catches its own exceptions, so this covers failures while setting up the
				// iterator. Pending file and folder changes are rolled back before reporting.
				data.Files.RejectChanges();
				data.Folders.RejectChanges();
				result = ErrorCodes.GENERAL_ERROR;
				errDescr = e.Message;
			}

			Log.leave("ProcessDisk() = {0} {1}", result, errDescr);
			return result;
		}
	}
}
