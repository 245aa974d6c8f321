/*
 * Compares a disk stored in the catalogue dataset with the live file system under a given path,
 * and either only collects the differences in memory or also writes them to the database. The
 * static UpdateDisk and GetDifferences build a DiskComparer, attach the caller's progress and
 * cancel handlers, copy the ignore flags and call the matching instance method. That method copies
 * the disk row into a fresh DisksData, loads its folders through the accessor and picks the start
 * or root folder, then runs ProcessFiles on that folder and ProcessFolder on its subfolders.
 * Database rows are matched to directory entries by name, lowercased unless the disk's file system
 * is case-sensitive, and each match, change, removal or addition is recorded as row changes and
 * counted in comparerStats. The shared aborted flag can be set by any event handler; once set,
 * loops stop and every public method reports UserCanceled.
 */
#region USING DIRECTIVES

using System;
using System.Data;
using System.Threading;
using System.Windows.Forms;
using System.IO;
using System.Collections;
using System.ComponentModel;
using System.Reflection;

using DiskCatalogue.Common;

#endregion

namespace DiskCatalogue
{
    /// <summary>
    /// Each instance keeps per-run state (error text, abort flag, case mode, counters) that the two
    /// instance entry points reset at their start, so one instance should run one comparison at a
    /// time.
    /// </summary>
    public class DiskComparer : IListingCreator
    {
        /// <summary>
        /// Static, so every DiskComparer writes through this one logger.
        /// </summary>
        private static Logger log = new Logger("DiskComparer.log", "DiskComparer");
        private static Logger Log { get { return log; } }
        private string lastError = String.Empty;
        /// <summary>
        /// Set through the out parameter of the ProcessingFolder and ProcessingFile handlers and
        /// from the Cancel flag of PostingData; reset only at the start of GetDifferences and
        /// UpdateDisk.
        /// </summary>
        private bool aborted = false;
        /// <summary>
        /// When false, names on both sides are lowercased before lookup, so a stored "Readme.TXT"
        /// matches "readme.txt" on disk.
        /// </summary>
        private bool isCaseSensitiveFS = false;

        private Form parentForm = null;
        /// <summary>
        /// Maps each enabled IAttributeFilter to the FilterRecord array it must process; filled
        /// once by the constructor.
        /// </summary>
        private Hashtable filtersToProcess = new Hashtable();
        /// <summary>
        /// Cleared at the start of each run; the static wrappers hand this same object back to the
        /// caller.
        /// </summary>
        private ComparerStats comparerStats = new ComparerStats();

        public event ProcessingFolderEventHandler ProcessingFolder = null;
        public event ProcessingFileEventHandler ProcessingFile = null;
        /// <summary>
        /// Raised by DoUpdateDatabase just before each write; a handler that sets Cancel aborts the
        /// whole run.
        /// </summary>
        public event PostingDataEventHandler PostingData = null;

        public string LastError { get { return lastError; } }
        /// <summary>
        /// Both flags are set only by the static wrappers and read by FileDiffers.
        /// </summary>
        private bool ignoreCreationDate = false;
        private bool ignoreAttributes = false;

        /// <summary>
        /// Tallies of what one comparison found, incremented by ProcessFiles and ProcessFolder.
        /// </summary>
        public class ComparerStats
        {
            public void Clear()
            {
                // Resets all seven counters in one chained assignment.
                filesAdded = filesModified = filesDeleted = filesUnmodified =
                    foldersAdded = foldersDeleted = foldersUnmodified = 0;
            }
            public int filesAdded = 0;
            public int filesModified = 0;
            public int filesDeleted = 0;
            public int filesUnmodified = 0;
            public int foldersAdded = 0;
            public int foldersDeleted = 0;
            public int foldersUnmodified = 0;
        }

        /// <summary>
        /// Keeps only filters that exist, have a configuration, are not disabled and return at
        /// least one attribute record; others are never run.
        /// </summary>
        public DiskComparer(Form parentForm, FiltersManager filters)
        {
            this.parentForm = parentForm;
            for (int i = 0; i < filters.AvailableFilterCount; i++)
            {
                IAttributeFilter filter = filters.GetAvailableFilter(i);
                if (filter != null)
                {
                    FiltersManager.FilterRec filterRec = filters.GetFilterConfig(filter);
                    if (filterRec != null && !filterRec.IsDisabled)
                    {
                        FilterRecord[] filterRecords = filters.GetAttributesToProcess(filter);
                        if (filterRecords != null && filterRecords.Length > 0)
                        {
                            filtersToProcess.Add(filter, filterRecords);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Loads the stored disk attributes for a row that already exists in the database, then
        /// gives each configured filter a chance to process the disk.
        /// </summary>
        private void ProcessDiskFilters(IDataAccessor accessor, DisksData data, DisksData.Disk disk)
        {
            if (filtersToProcess != null)
            {
                // A row in the Added state is new, so it has no stored attributes to fetch.
                if (disk.RowState != DataRowState.Added)
                {
                    accessor.GetDiskAttributes(ref data, disk.DiskID);
                }

                foreach (IAttributeFilter filter in filtersToProcess.Keys)
                {
                    try
                    {

                        // Checked before every filter because an earlier filter may have deleted
                        // or detached the row; the break skips the remaining filters.
                        if (disk.RowState == DataRowState.Detached || disk.RowState == DataRowState.Deleted)
                            break;
                        FilterRecord[] filterRecords = (FilterRecord[])filtersToProcess[filter];
                        // Any exception from a filter is swallowed, so the loop goes on with the
                        // next filter.
                        filter.ProcessDisk(accessor, parentForm, data, disk, filterRecords);
                    }
                    catch (Exception)
                    {

                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as ProcessDiskFilters, for a folder row: fetch stored attributes unless the
        /// row is new, then run each filter until one removes the row, ignoring filter exceptions.
        /// </summary>
        private void ProcessFolderFilters(IDataAccessor accessor, DisksData data, DisksData.Folder folder)
        {
            if (filtersToProcess != null)
            {
                if (folder.RowState != DataRowState.Added)
                {
                    accessor.GetFolderAttributes(ref data, folder.FolderID);
                }

                foreach (IAttributeFilter filter in filtersToProcess.Keys)
                {
                    try
                    {
                        if (folder.RowState == DataRowState.Detached || folder.RowState == DataRowState.Deleted)
                            break;
                        FilterRecord[] filterRecords = (FilterRecord[])filtersToProcess[filter];
                        filter.ProcessFolder(accessor, parentForm, data, folder, filterRecords);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as ProcessDiskFilters, for a file row; called only for newly added files
        /// while updating the database.
        /// </summary>
        private void ProcessFileFilters(IDataAccessor accessor, DisksData data, DisksData.File file)
        {
            if (filtersToProcess != null)
            {
                if (file.RowState != DataRowState.Added)
                {
                    accessor.GetFileAttributes(ref data, file.FileID);
                }

                foreach (IAttributeFilter filter in filtersToProcess.Keys)
                {
                    try
                    {
                        if (file.RowState == DataRowState.Detached || file.RowState == DataRowState.Deleted)
                            break;
                        FilterRecord[] filterRecords = (FilterRecord[])filtersToProcess[filter];
                        filter.ProcessFile(accessor, parentForm, data, file, filterRecords);
                    }
                    catch (Exception)
                    {
                    }
                }
            }
        }

        /// <summary>
        /// Makes a path relative to the scan root while keeping the separator that ends the root,
        /// e.g. root "D:\" and "D:\Docs\a" give Substring(2) = "\Docs\a". An empty root or a path
        /// outside it is returned unchanged.
        /// </summary>
        private String StripRoot(String rootPath, String path)
        {
            string newPath = path;
            if (newPath.StartsWith(rootPath) && rootPath.Length > 0)
            {
                newPath = newPath.Substring(rootPath.Length - 1);
            }
            return newPath;
        }

        /// <summary>
        /// Copies the three file timestamps into the row; when GetDateTimeIfValid yields DBNull for
        /// a value, the column is set to null instead of holding that date.
        /// </summary>
        private void SetFileDates(DisksData.File file, System.IO.FileInfo fi)
        {
            object date = MiscFunc.GetDateTimeIfValid(fi.CreationTime, DBNull.Value);
            if (Convert.IsDBNull(date))
                file.SetDateCreatedNull();
            else
                file.DateCreated = (DateTime)date;
            date = MiscFunc.GetDateTimeIfValid(fi.LastAccessTime, DBNull.Value);
            if (Convert.IsDBNull(date))
                file.SetLastAccessTimeNull();
            else
                file.LastAccessTime = (DateTime)date;
            date = MiscFunc.GetDateTimeIfValid(fi.LastWriteTime, DBNull.Value);
            if (Convert.IsDBNull(date))
                file.SetLastWriteTimeNull();
            else
                file.LastWriteTime = (DateTime)date;
        }

        /// <summary>
        /// Folder counterpart of SetFileDates, with the same null rule for each of the three
        /// timestamps.
        /// </summary>
        private void SetFolderDates(DisksData.Folder folder, DirectoryInfo di)
        {
            object date = MiscFunc.GetDateTimeIfValid(di.CreationTime, DBNull.Value);
            if (Convert.IsDBNull(date))
                folder.SetDateCreatedNull();
            else
                folder.DateCreated = (DateTime)date;
            date = MiscFunc.GetDateTimeIfValid(di.LastAccessTime, DBNull.Value);
            if (Convert.IsDBNull(date))
                folder.SetLastAccessTimeNull();
            else
                folder.LastAccessTime = (DateTime)date;
            date = MiscFunc.GetDateTimeIfValid(di.LastWriteTime, DBNull.Value);
            if (Convert.IsDBNull(date))
                folder.SetLastWriteTimeNull();
            else
                folder.LastWriteTime = (DateTime)date;
        }

        /// <summary>
        /// Checks size, attributes, creation time, last access time and last write time in that
        /// order and stops at the first difference. Times count as equal when under 10,000,000
        /// ticks (one second) apart: stored 10:00:00.0 against 10:00:00.9 is 9,000,000 ticks, so no
        /// change. A null stored date differs only when the file's date passes IsValidFileDate.
        /// </summary>
        private bool FileDiffers(DisksData.File dbFile, System.IO.FileInfo fi, bool ignoreLastAccessTime)
        {
            bool diff = dbFile.FileSize != fi.Length;
            if (!diff && !ignoreAttributes)
            {
                // A row with no stored attributes always counts as changed unless attributes are
                // ignored.
                diff = dbFile.IsAttributesNull() || dbFile.Attributes != (int)fi.Attributes;
            }
            if (!diff && !ignoreCreationDate)
            {
                diff = dbFile.IsDateCreatedNull() ? MiscFunc.IsValidFileDate(fi.CreationTime) : Math.Abs(fi.CreationTime.Ticks - dbFile.DateCreated.Ticks) >= 10000000L;
            }
            if (!diff && !ignoreLastAccessTime)
            {
                diff = dbFile.IsLastAccessTimeNull() ? MiscFunc.IsValidFileDate(fi.LastAccessTime) : Math.Abs(fi.LastAccessTime.Ticks - dbFile.LastAccessTime.Ticks) >= 10000000L;
            }
            // Last write time is compared in every case; no flag skips it.
            if(!diff)
            {
                diff = dbFile.IsLastWriteTimeNull() ? MiscFunc.IsValidFileDate(fi.LastWriteTime) : Math.Abs(fi.LastWriteTime.Ticks - dbFile.LastWriteTime.Ticks) >= 10000000L;
            }
            return diff;
        }

        /// <summary>
        /// Compares the file rows of one catalogue folder with the files in dirInfo. Unchanged rows
        /// are dropped from the dataset, changed ones updated, missing ones marked deleted and new
        /// ones added. With updateDatabase the changes are posted in two writes, first updates and
        /// deletions, then additions.
        /// </summary>
        public ErrorCodes ProcessFiles(IDataAccessor accessor, DisksData.Folder folder, DirectoryInfo dirInfo, bool updateDatabase)
        {
            Log.enter("ProcessFiles(`{0}`)", dirInfo.FullName);
            ErrorCodes rc = ErrorCodes.Success;
            try
            {
                DisksData data = folder.Table.DataSet as DisksData;
                rc = accessor.GetFolderFiles(ref data, folder.FolderID);
                // NotFound means the folder has no stored files, which is treated as an empty
                // list.
                if (rc == ErrorCodes.NotFound)
                    rc = ErrorCodes.Success;
                if (rc == ErrorCodes.Success && !aborted)
                {
                    if (data != null && RemotingRoutines.IsRemoteObject(accessor))
                    {
                        // adding DB data with Merge because client/server auto mode keeps data on the client
                        // with CopyFilesToNewFolder or AddFiles it overwrites the data
                        folder.Table.DataSet.Merge(data.Files, true, MissingSchemaAction.Ignore);
                    }
                    // The folder's child file rows after loading, including any merged in above.
                    DisksData.File[] dbFiles = folder.GetFiles();

                    FileInfo[] fileInfos = null;
                    // An IOException is retried once when its HResult, read by reflection from a
                    // non-public property, equals the code shown; any other IOException is thrown
                    // again.
                    try
                    {
                        fileInfos = dirInfo.GetFiles();
                    }
                    catch (IOException ioex)
                    {
                        // .Net ver. 3.x has no Win Errors constants
                        // .NET Framework Version 3.5: IOException.HResult Property
                        // http://msdn.microsoft.com/en-us/library/system.io.ioexception.hresult.aspx
                        bool retried = false;
                        PropertyInfo pi = typeof(IOException).GetProperty("HResult",
                            BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (pi != null)
                        {
                            object retVal = pi.GetValue(ioex, BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, null);
                            if (MiscFunc.Str2IntDef(retVal, 0) == -2147023897) // 0x800703E7 : 0x8007xxxx, where xxxx is a win error code
                            {
                                retried = true;
                                fileInfos = dirInfo.GetFiles();
                            }
                        }
                        if (!retried)
                            throw ioex;
                    }
                    // Keys use the same case rule as the database names, so each lookup below
                    // compares like with like.
                    Hashtable fileInfoTable = new Hashtable();
                    foreach (FileInfo fi in fileInfos)
                        fileInfoTable.Add(isCaseSensitiveFS ? fi.Name : fi.Name.ToLower(), fi);

                    // total starts as database rows plus disk files and drops by one for each
                    // matched pair, so a pair is reported once: 3 rows and 4 files with 2 matches
                    // give 7, then 5, which ends as count after 3 rows and 2 additions.
                    int count = 0;
                    int total = dbFiles.Length + fileInfos.Length;
                    DisksData.File file;
                    string filename;
                    if (!aborted)
                    {
                        foreach (DisksData.File dbFile in dbFiles)
                        {
                            filename = isCaseSensitiveFS ? dbFile.Name : dbFile.Name.ToLower();
                            if (ProcessingFile != null)
                            {
                                // The handler receives the lowercased name when the file system is
                                // not case-sensitive, and may set aborted.
                                ProcessingFile(this, filename, ++count, total, out aborted);
                            }
                            if (aborted)
                                break;

                            if (fileInfoTable.ContainsKey(filename))
                            {
                                total--; // remove file from the file list.
                                FileInfo fi = fileInfoTable[filename] as FileInfo;
                                // Removing matched entries leaves only new files in the table for
                                // the adding loop below.
                                fileInfoTable.Remove(filename);
                                // ProcessFiles passes true, so last access time never counts as a
                                // change here.
                                if (FileDiffers(dbFile, fi, true))
                                {
                                    comparerStats.filesModified++;
                                    // folder was loaded from the db
                                    MiscFunc.AddFolderFilesStats(folder, fi.Length - dbFile.FileSize, 0);

                                    dbFile.FileSize = fi.Length;
                                    dbFile.Attributes = (int)fi.Attributes;
                                    SetFileDates(dbFile, fi);
                                }
                                else
                                {
                                    comparerStats.filesUnmodified++;
                                    // Delete followed by AcceptChanges removes the row from the
                                    // dataset with nothing pending, so only real differences
                                    // remain in it.
                                    dbFile.Delete();
                                    dbFile.AcceptChanges();
                                }
                            }
                            else
                            {
                                // A row with no matching file on disk; the delete stays pending so
                                // it is reported or posted as a removal.
                                comparerStats.filesDeleted++;
                                // folder was loaded from the db
                                MiscFunc.AddFolderFilesStats(folder, -dbFile.FileSize, -1);
                                dbFile.Delete();
                            }
                        }
                    }
                    // First write posts modifications and deletions; folder attributes are kept
                    // because clearFolderAttributes is false.
                    if (rc == ErrorCodes.Success && !aborted)
                    {
                        if (updateDatabase)
                        {
                            SetFolderDates(folder, dirInfo);
                            rc = DoUpdateDatabase(folder.Table.DataSet as DisksData, accessor, false, false);
                        }
                    }

                    if (rc == ErrorCodes.Success && !aborted)
                    {
                        // Every key left in the table is a file present on disk but not in the
                        // catalogue.
                        foreach (string fn in fileInfoTable.Keys)
                        {
                            FileInfo fi = fileInfoTable[fn] as FileInfo;
                            // added folder file
                            comparerStats.filesAdded++;
                            Log.trace("Adding file system file {0}...", fi.Name);
                            if (ProcessingFile != null)
                            {
                                ProcessingFile(this, fn, ++count, total, out aborted);
                            }
                            if (aborted)
                                break;

                            // The placeholder DateTime.Now values are replaced right after by
                            // SetFileDates.
                            file = (folder.Table.DataSet as DisksData).Files.AddFile(
                                folder, // parent row
                                Path.GetFileName(fi.Name), // filename
                                (int)fi.Attributes,
                                DateTime.Now, // date created
                                DateTime.Now, // last access time
                                DateTime.Now, // last write time
                                fi.Extension, // extension
                                fi.Length, // length
                                String.Empty); // resume
                            // for some reason the constructor sets the current date always
                            SetFileDates(file, fi);
                            // folder was loaded from the db
                            MiscFunc.AddFolderFilesStats(folder, fi.Length, 1);
                            // Filters run on new files only when writing to the database.
                            if (updateDatabase)
                            {
                                ProcessFileFilters(accessor, file.Table.DataSet as DisksData, file);
                            }
                        }
                    }

                    // Second write posts the added files and their attributes, this time also
                    // clearing folder attributes.
                    if (rc == ErrorCodes.Success && !aborted)
                    {
                        if (updateDatabase)
                        {
                            SetFolderDates(folder, dirInfo);
                            rc = DoUpdateDatabase(folder.Table.DataSet as DisksData, accessor, false, true);
                        }
                    }
                }
                else
                {
                    // Loading the folder's files failed, so the accessor's message is kept for the
                    // caller.
                    lastError = accessor.LastError;
                }
            }
            finally
            {
                Log.leave("ProcessFiles() = {0}", rc);
            }
            // A cancellation overrides whatever code was reached.
            return (aborted) ? ErrorCodes.UserCanceled : rc;
        }

        /// <summary>
        /// Posts pending changes when there are any and the run is not aborted, first letting the
        /// PostingData listener cancel. After a successful write it clears the attribute tables
        /// chosen by the flags, always FileAttributes and Files, and calls AcceptChanges, so later
        /// HasChanges calls see only newer edits. Folder rows are kept for the rest of the walk.
        /// </summary>
        private ErrorCodes DoUpdateDatabase(DisksData disks, IDataAccessor accessor, bool clearDiskAttributes, bool clearFolderAttributes)
        {
            ErrorCodes rc = ErrorCodes.Success;
            if (disks.HasChanges() && !aborted)
            {
                if (PostingData != null)
                {
                    CancelEventArgs cea = new CancelEventArgs();
                    PostingData(this, cea);
                    aborted = cea.Cancel;
                }
                if (!aborted) // unless user has cancelled the operation
                {
                    // The accessor takes the dataset by ref, so a local copy of the reference is
                    // passed rather than the parameter itself.
                    DisksData data = disks;
                    Log.trace("Updating the database...");
                    rc = accessor.UpdateDisks(ref data);
                    if (rc == ErrorCodes.Success)
                    {
                        if (clearDiskAttributes)
                        {
                            disks.DiskAttributes.Clear();
                        }
                        if (clearFolderAttributes)
                        {
                            disks.FolderAttributes.Clear();
                        }
                        disks.FileAttributes.Clear();
                        disks.Files.Clear();
                        disks.AcceptChanges();
                    }
                }
            }
            return (aborted) ? ErrorCodes.UserCanceled : rc;
        }

        /// <summary>
        /// Loads the file rows of a folder and all its descendants into the dataset, reporting each
        /// folder with count equal to total; NotFound is turned into Success. Only an abort stops
        /// the walk over children.
        /// </summary>
        private ErrorCodes GetFolderFilesRecursively(IDataAccessor accessor, DisksData.Folder folder)
        {
            DisksData data = folder.Table.DataSet as DisksData;
            ErrorCodes rc = accessor.GetFolderFiles(ref data, folder.FolderID);
            if (rc == ErrorCodes.Success || rc == ErrorCodes.NotFound)
            {
                if (ProcessingFile != null)
                {
                    int files = folder.GetFiles().Length;
                    ProcessingFile(this, folder.Name, files, files, out aborted);
                }
                if (!aborted)
                {
                    DisksData.Folder[] dbFolders = folder.GetFolders();
                    foreach (DisksData.Folder childFolder in dbFolders)
                    {
                        if (aborted)
                            break;
                        rc = GetFolderFilesRecursively(accessor, childFolder);
                    }
                }
            }
            if (rc == ErrorCodes.NotFound)
            {
                rc = ErrorCodes.Success;
            }
            return rc;
        }

        /// <summary>
        /// Deletes descendants depth-first, so grandchildren go before children; with acceptChanges
        /// true each row leaves the dataset with nothing pending.
        /// </summary>
        public void DeleteSubfolders(DisksData.Folder parentFolder, bool acceptChanges)
        {
            DisksData.Folder[] dbFolders = parentFolder.GetFolders();
            foreach (DisksData.Folder childFolder in dbFolders)
            {
                DeleteSubfolders(childFolder, acceptChanges);

                childFolder.Delete();
                if (acceptChanges)
                    childFolder.AcceptChanges();
            }
        }

		/// <summary>
		/// Compares the stored subfolders of folder with the directories under rootPath plus the
		/// folder's full name, recursing into matched and new folders when recursive is set. With
		/// updateDatabase the collected changes are written once this folder's subfolders are done.
		/// </summary>
		public ErrorCodes ProcessFolder(IDataAccessor accessor, DisksData.Folder folder, string rootPath, bool updateDatabase, bool recursive)
		{
            string path = MiscFunc.FormatFileName(rootPath, folder.FullName, String.Empty);
            Log.enter("ProcessFolder(`{0}`)", path);
            ErrorCodes rc = ErrorCodes.Success;
			try
			{
                if (ProcessingFolder != null)
                {
                    ProcessingFolder(this, path, out aborted);
                }
                if (!aborted)
                {
                    DisksData.Folder[] dbFolders = folder.GetFolders();
                    DirectoryInfo dirInfo = new DirectoryInfo(path);
                    // GetDirectories can throw; there is no catch here, so the exception reaches
                    // the public method's handler.
                    DirectoryInfo[] dirInfos = dirInfo.GetDirectories();
                    Hashtable dirInfoTable = new Hashtable();
                    foreach (DirectoryInfo di in dirInfos)
                        dirInfoTable.Add(isCaseSensitiveFS ? di.Name : di.Name.ToLower(), di);

                    string folderName;
                    DisksData.Folder childFolder;
                    DirectoryInfo childDirInfo;
                    if (!aborted)
                    {
                        foreach (DisksData.Folder dbFolder in dbFolders)
                        {
                            folderName = isCaseSensitiveFS ? dbFolder.Name : dbFolder.Name.ToLower();
                            Log.trace("Processing subfolder `{0}`...", folderName);

                            // A name with no matching directory is also checked against files: if
                            // a file now has that name, the stored folder is neither counted nor
                            // deleted and its row is left as it is.
                            bool directoryExist = dirInfoTable.ContainsKey(folderName);

                            bool isFile = false;
                            if (!directoryExist)
                            {
                                string tmp = MiscFunc.FormatFileName(path, String.Empty, folderName);
                                isFile = File.Exists(tmp);
                            }

                            if (directoryExist || isFile)
                            {
                                if (directoryExist) // folder or file is not changed
                                {
                                    comparerStats.foldersUnmodified++;
                                    childDirInfo = dirInfoTable[folderName] as DirectoryInfo;
                                    dirInfoTable.Remove(folderName);
                                    // Without recursion a matched subfolder is only counted; its
                                    // files and subfolders are not compared.
                                    if (recursive)
                                    {
                                        // Files of the child first, then its own subfolders
                                        // through a recursive call.
                                        rc = ProcessFiles(accessor, dbFolder, childDirInfo, updateDatabase);
                                        if (rc == ErrorCodes.Success && !aborted)
                                        {
                                            rc = ProcessFolder(accessor, dbFolder as DisksData.Folder, rootPath, updateDatabase, recursive);
                                        }
                                    }
                                }
                            }
                            else
                            {
                                // The directory is gone. When comparing recursively, all files
                                // below it are loaded so that MiscFunc.DeleteFolder receives the
                                // whole subtree. When comparing non-recursively, its descendants
                                // are removed outright and only this row keeps a pending delete.
                                // When updating, only this row is deleted.
                                comparerStats.foldersDeleted++;
                                // this operation is IMPOSIBLE because we don't know the subfolders current structure (we don't know the full folder state)
                                // and folders in the database will remain unchanged.
                                // check if some files exist in the subfolders
                                if (!updateDatabase && recursive != false)
                                {
                                    rc = GetFolderFilesRecursively(accessor, dbFolder);
                                    if (rc == ErrorCodes.Success || rc == ErrorCodes.NotFound)
                                    {
                                        MiscFunc.DeleteFolder(dbFolder, true, false);
                                    }
                                }
                                else
                                {
                                    if (recursive == false && updateDatabase == false)
                                    {
                                        DeleteSubfolders(dbFolder, true);
                                    }
                                    dbFolder.Delete();
                                }
                            }
                            // Any failure stops the scan of the remaining stored subfolders.
                            if (rc != ErrorCodes.Success)
                                break;
                        }
                    }

                    if (rc == ErrorCodes.Success && !aborted)
                    {
                        DirectoryInfo di;
                        DisksData.File file;
                        string filename;
                        int count, total;
                        // Every key left in the table is a directory that is not yet in the
                        // catalogue.
                        foreach (string dn in dirInfoTable.Keys)
                        {
                            Log.trace("Adding new file system folder `{0}`", dn);
                            di = dirInfoTable[dn] as DirectoryInfo;
                            comparerStats.foldersAdded++;
                            // Placeholder dates are overwritten by SetFolderDates; the stored path
                            // is made relative to the scan root by StripRoot.
                            childFolder = (folder.Table as DisksData.FoldersDataTable).AddFolder(
                                folder, // parent row
                                folder.Disk, // disk
                                Path.GetFileName(di.Name), // name
                                (int)di.Attributes, // attributes
                                DateTime.Now, // date created
                                StripRoot(rootPath, di.FullName), // path
                                DateTime.Now, // last access time
                                DateTime.Now, // last write time
                                0,
                                0L,
                                String.Empty); // resume
                            SetFolderDates(childFolder, di);
                            if (updateDatabase)
                            {
                                ProcessFolderFilters(accessor, childFolder.Table.DataSet as DisksData, childFolder);
                            }
                            // A new folder's files are all added directly, then ProcessFolder
                            // handles its subdirectories, which all come out as added because the
                            // new row has no stored children.
                            if (recursive)
                            {
                                Log.trace("Adding files to the new file system folder `{0}`", dn);
                                FileInfo[] dirFiles = di.GetFiles();
                                total = dirFiles != null ? dirFiles.Length : 0;
                                count = 0;
                                // count restarts for each new folder, so progress is per folder
                                // here.
                                foreach (FileInfo fi in dirFiles)
                                {
                                    filename = Path.GetFileName(fi.Name);
                                    if (ProcessingFile != null)
                                    {
                                        ProcessingFile(this, filename, ++count, total, out aborted);
                                    }
                                    if (aborted)
                                        break;

                                    Log.trace("Adding new file system file `{0}`", fi.Name);
                                    comparerStats.filesAdded++;
                                    file = (childFolder.Table.DataSet as DisksData).Files.AddFile(
                                    childFolder, // parent row
                                    filename, // filename
                                    (int)fi.Attributes, // attributes
                                    DateTime.Now, // date created
                                    DateTime.Now, // last access time
                                    DateTime.Now, // last write time
                                    fi.Extension, // extension
                                    fi.Length, // length
                                    String.Empty); // resume
                                    SetFileDates(file, fi);
                                    // folder was loaded from the db
                                    MiscFunc.AddFolderFilesStats(childFolder, fi.Length, 1);
                                    if (updateDatabase)
                                    {
                                        ProcessFileFilters(accessor, file.Table.DataSet as DisksData, file);
                                    }
                                }
                                if (!aborted)
                                    rc = ProcessFolder(accessor, childFolder, rootPath, updateDatabase, recursive);
                            }
                        }
                        // In update mode the folder's dates are refreshed only when something
                        // changed, then all pending rows are posted, clearing disk and folder
                        // attributes as well.
                        if (rc == ErrorCodes.Success && !aborted)
                        {
                            if (updateDatabase)
                            {
                                if (folder.Table.DataSet.HasChanges())
                                    SetFolderDates(folder, dirInfo);
                                rc = DoUpdateDatabase(folder.Table.DataSet as DisksData, accessor, true, true);
                            }
                        }
                    }
                }
            }
			finally
			{
                Log.leave("ProcessFolder(`{0}`) = {1}", path, rc);
			}
            return (aborted) ? ErrorCodes.UserCanceled : rc;
        }

        /// <summary>
        /// Copies values by column name; any destination column the source table lacks is set to
        /// DBNull.
        /// </summary>
        void AssignRowValues(DataRow srcRow, DataRow dstRow)
        {
            foreach (DataColumn dstColumn in dstRow.Table.Columns)
            {
                if (srcRow.Table.Columns.Contains(dstColumn.ColumnName))
                    dstRow[dstColumn.ColumnName] = srcRow[dstColumn.ColumnName];
                else
                    dstRow[dstColumn.ColumnName] = DBNull.Value;
            }
        }

        /// <summary>
        /// Runs the comparison without writing anything: ProcessFiles and ProcessFolder are called
        /// with updateDatabase false, so the returned dataset holds the differences as pending row
        /// changes. diskData is set only on success.
        /// </summary>
        public ErrorCodes GetDifferences(IDataAccessor accessor, DisksData.Disk disk, DisksData.Folder startFolder, string path, bool recursive, out DisksData diskData)
        {
            Log.enter("DiskComparer.GetDifferences(path: {0}, recursive: {1}, ignoreCreationDate: {2}, ignoreAttributes: {3})", path, recursive, ignoreCreationDate, ignoreAttributes);
            ErrorCodes rc = ErrorCodes.GENERAL_ERROR;
            diskData = null;
            lastError = String.Empty;
            DisksData dataToUpdate = null;
            aborted = false;
            comparerStats.Clear();
            try
            {
                // Case sensitivity comes from the disk's stored file system flags; with no flags
                // stored, comparison is case-insensitive.
                isCaseSensitiveFS = !disk.IsFileSystemFlagsNull() && WinIO.IsCaseSensitiveFileSystem((uint)disk.FileSystemFlags);
                string pathToScan = Path.GetFullPath(MiscFunc.NormalizePath(path));
                // On failure DirectoryExists fills lastError and rc stays GENERAL_ERROR.
                if (WNet.DirectoryExists(pathToScan, out lastError))
                {
                    dataToUpdate = new DisksData();
                    DisksData.Disk diskToUpdate = (DisksData.Disk)dataToUpdate.Disks.NewRow();
                    AssignRowValues(disk, diskToUpdate);
                    dataToUpdate.Disks.Rows.Add(diskToUpdate); // attaching the row to the table 
                    // Accepting the copied disk row leaves it Unchanged, so it is not reported as
                    // an added disk.
                    dataToUpdate.AcceptChanges();

                    rc = accessor.GetDiskFolders(ref dataToUpdate, disk.DiskID);
                    if (rc == ErrorCodes.Success)
                    {
                        DisksData.Folder rootFolder = null;
                        // The start folder is looked up by ID in the newly loaded rows; if it is
                        // not found, the disk's root folder is used instead.
                        if (startFolder != null)
                        {
                            rootFolder = dataToUpdate.Folders.FindByFolderID(startFolder.FolderID);
                        }
                        if (rootFolder == null)
                        {
                            rootFolder = MiscFunc.GetDiskRootFolder(diskToUpdate, dataToUpdate);
                        }
                        // If no root folder is found either, rc remains Success from
                        // GetDiskFolders and the dataset is returned without any comparison.
                        if (rootFolder != null)
                        {
                            // The folder's catalogue path is joined to the scanned path to reach
                            // the matching directory on disk.
                            string nativePath = MiscFunc.FormatFileName(pathToScan, rootFolder.FullName, String.Empty);
                            DirectoryInfo dirInfo = new DirectoryInfo(nativePath);
                            rc = ProcessFiles(accessor, rootFolder, dirInfo, false);
                            if (rc == ErrorCodes.Success)
                            {
                                rc = ProcessFolder(accessor, rootFolder, pathToScan, false, recursive);
                            }

                        }
                        if (rc == ErrorCodes.Success)
                        {
                            diskData = dataToUpdate;
                        }
                    }
                }

                // Message order: the text DirectoryExists already set, then the accessor's
                // LastError, then the generic message for the code.
                if (rc != ErrorCodes.Success && lastError.Length == 0)
                {
                    lastError = accessor.LastError;
                    if (lastError.Length == 0)
                        lastError = Errors.GetMessage(rc);
                }

            }
            catch (Exception ex)
            {
                rc = ErrorCodes.GENERAL_ERROR;
                lastError = ex.Message;
                Log.error(ex);
            }

            Log.leave("DiskComparer.GetDifferences() = {0} ({1})", rc, LastError);
            return rc;
        }

        /// <summary>
        /// Updates the catalogue from the file system: runs disk filters and posts their results,
        /// loads folders, compares and writes changes folder by folder, then posts whatever is
        /// left.
        /// </summary>
        public ErrorCodes UpdateDisk(IDataAccessor accessor, DisksData.Disk disk, DisksData.Folder startFolder, string path, bool recursive, out DisksData updatedData)
		{
            Log.enter("DiskComparer.UpdateDisk(path: {0}, recursive: {1}, ignoreCreationDate: {2}, ignoreAttributes: {3})", path, recursive, ignoreCreationDate, ignoreAttributes);
            ErrorCodes rc = ErrorCodes.GENERAL_ERROR;
			lastError = String.Empty;
            DisksData dataToUpdate = null;
            aborted = false;
            updatedData = null;
            comparerStats.Clear();
			try
            {
                isCaseSensitiveFS = !disk.IsFileSystemFlagsNull() && WinIO.IsCaseSensitiveFileSystem((uint)disk.FileSystemFlags);
                string pathToScan = Path.GetFullPath(MiscFunc.NormalizePath(path));
                if (WNet.DirectoryExists(pathToScan, out lastError))
                {
                    dataToUpdate = new DisksData();
                    DisksData.Disk diskToUpdate = (DisksData.Disk)dataToUpdate.Disks.NewRow();
                    AssignRowValues(disk, diskToUpdate);
                    dataToUpdate.Disks.Rows.Add(diskToUpdate); // attaching the row to the table 
                    dataToUpdate.AcceptChanges();

                    // get disk attributes
                    rc = accessor.GetDiskAttributes(ref dataToUpdate, disk.DiskID);
                    // NotFound means the disk has no stored attributes yet, which is not an error.
                    if (rc == ErrorCodes.Success || rc == ErrorCodes.NotFound)
                    {
                        rc = ErrorCodes.Success;
                        ProcessDiskFilters(accessor, dataToUpdate, diskToUpdate);
                        // Disk filter results are posted before the folder walk starts.
                        if (dataToUpdate.HasChanges())
                        {
                            rc = DoUpdateDatabase(dataToUpdate, accessor, false, true);
                        }
                    }
                    if (rc == ErrorCodes.Success)
                    {
                        rc = accessor.GetDiskFolders(ref dataToUpdate, disk.DiskID);
                    }
                    if (rc == ErrorCodes.Success)
                    {
                        DisksData.Folder rootFolder = null;
                        if (startFolder != null)
                        {
                            rootFolder = dataToUpdate.Folders.FindByFolderID(startFolder.FolderID);
                        }
                        if (rootFolder == null)
                        {
                            rootFolder = MiscFunc.GetDiskRootFolder(diskToUpdate, dataToUpdate);
                        }
                        if (rootFolder != null)
                        {
                            string nativePath = MiscFunc.FormatFileName(pathToScan, rootFolder.FullName, String.Empty);
                            DirectoryInfo dirInfo = new DirectoryInfo(nativePath);
                            // The start folder's dates are refreshed from the directory before its
                            // contents are compared.
                            SetFolderDates(rootFolder, dirInfo);
                            rc = ProcessFiles(accessor, rootFolder, dirInfo, true);
                            if (rc == ErrorCodes.Success && !aborted)
                                rc = ProcessFolder(accessor, rootFolder, pathToScan, true, recursive);

                            if (rc == ErrorCodes.Success && !aborted)
                            {
                                // Final write picks up changes not posted by the per-folder
                                // writes.
                                rc = DoUpdateDatabase(dataToUpdate, accessor, true, true);
                            }
                        }
                    }
                }
                    

                // updatedData receives dataToUpdate whenever this branch is not taken, including
                // failures that already have a message; when the directory is missing that value
                // is still null.
                if (rc != ErrorCodes.Success && lastError.Length == 0)
                {
                    lastError = accessor.LastError;
                    if (lastError.Length == 0)
                        lastError = Errors.GetMessage(rc);
                }
                else
                    updatedData = dataToUpdate;
			}
			catch (Exception ex)
			{
                rc = ErrorCodes.GENERAL_ERROR;
				lastError = ex.Message;
				Log.error(ex);
			}

			Log.leave("DiskComparer.UpdateDisk() = {0} ({1})", rc, LastError);
            return rc;
        }

        /// <summary>
        /// One-call form of UpdateDisk: builds a comparer with the given filters, attaches any
        /// non-null handlers, sets the ignore flags, runs it and returns its counters and error
        /// text. A ThreadAbortException is reported as UserCanceled; other exceptions become
        /// GENERAL_ERROR with their message.
        /// </summary>
        public static ErrorCodes UpdateDisk(
            Form parentForm,
            IDataAccessor dataAccessor,
            DisksData.Disk disk,
            DisksData.Folder startFolder,
            string updatePath,
            bool recursive,
            bool ignoreCreationDate,
            bool ignoreAttributes,
            out DisksData updatedData,
            out String errDescr,
            ProcessingFolderEventHandler processingFolderEventHandler,
            ProcessingFileEventHandler processingFileEventHandler,
            PostingDataEventHandler postingDataEventHandler,
            FiltersManager filters,
            out ComparerStats stats)
        {
            Log.enter("UpdateDisk(updatePath: `{0}`)", updatePath);
            ErrorCodes rc = ErrorCodes.GENERAL_ERROR;
            errDescr = String.Empty;
            updatedData = null;
            stats = null;
            try
            {
                DiskComparer comparer = new DiskComparer(parentForm, filters);

                if (processingFolderEventHandler != null)
                {
                    comparer.ProcessingFolder += processingFolderEventHandler;
                }
                if (processingFileEventHandler != null)
                {
                    comparer.ProcessingFile += processingFileEventHandler;
                }
                if (postingDataEventHandler != null)
                {
                    comparer.PostingData += postingDataEventHandler;
                }

                comparer.ignoreCreationDate = ignoreCreationDate;
                comparer.ignoreAttributes = ignoreAttributes;

                rc = comparer.UpdateDisk(dataAccessor, disk, startFolder, updatePath, recursive, out updatedData);
                // Stats and error text are read only when the instance call returns; if it throws,
                // stats stays null.
                stats = comparer.comparerStats;
                errDescr = comparer.lastError;
            }
            catch (ThreadAbortException)
            {
                rc = ErrorCodes.UserCanceled;
                errDescr = Errors.GetMessage(rc);

            }
            catch (Exception ex)
            {
                rc = ErrorCodes.GENERAL_ERROR;
                errDescr = ex.Message;
            }

            Log.leave("UpdateDisk() = {0} {1}", rc, errDescr);
            return rc;
        }

        /// <summary>
        /// One-call form of GetDifferences, set up like the static UpdateDisk; no PostingData
        /// handler is taken because this path never writes to the database.
        /// </summary>
        public static ErrorCodes GetDifferences(
            Form parentForm,
            IDataAccessor dataAccessor,
            DisksData.Disk disk,
            DisksData.Folder startFolder,
            string updatePath,
            bool recursive,
            bool ignoreCreationDate,
            bool ignoreAttributes,
            out DisksData diffData,
            out String errDescr,
            ProcessingFolderEventHandler processingFolderEventHandler,
            ProcessingFileEventHandler processingFileEventHandler,
            FiltersManager filters,
            out ComparerStats stats)
        {
            Log.enter("GetDifferences(updatePath: `{0}`)", updatePath);
            ErrorCodes rc = ErrorCodes.GENERAL_ERROR;
            errDescr = String.Empty;
            diffData = null;
            stats = null;
            try
            {
                DiskComparer comparer = new DiskComparer(parentForm, filters);

                if (processingFolderEventHandler != null)
                {
                    comparer.ProcessingFolder += processingFolderEventHandler;
                }
                if (processingFileEventHandler != null)
                {
                    comparer.ProcessingFile += processingFileEventHandler;
                }
                comparer.ignoreCreationDate = ignoreCreationDate;
                comparer.ignoreAttributes = ignoreAttributes;
                rc = comparer.GetDifferences(dataAccessor, disk, startFolder, updatePath, recursive, out diffData);
                stats = comparer.comparerStats;
                errDescr = comparer.lastError;
            }
            catch (ThreadAbortException)
            {
                rc = ErrorCodes.UserCanceled;
                errDescr = Errors.GetMessage(rc);

            }
            catch (Exception ex)
            {
                rc = ErrorCodes.GENERAL_ERROR;
                errDescr = ex.Message;
            }

            Log.leave("GetDifferences() = {0} {1}", rc, errDescr);
            return rc;
        }

    }
}
