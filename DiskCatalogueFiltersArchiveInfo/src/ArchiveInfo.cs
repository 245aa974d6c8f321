/*
 * Catalogue filter that reads RAR, ZIP or CAB archives among catalogued files and records what
 * they contain. ProcessFile matches each requested attribute name and the file's extension to one
 * reader. After a successful read, AddArchiveInfo binary-serializes the reader object and stores
 * the bytes as an attribute. When the shared FilterConfig says to treat archives as folders,
 * AddAsFolder and AddItemToListing first expand the listing into folder and file rows, reusing
 * rows whose names match and then deleting leftover unchanged rows under the archive folder. The
 * GetShowInfoControl and SetInfoControlData overloads pass stored bytes to a display control for
 * each format, and read failures are kept in lastError instead of being thrown.
 */
using System;
using System.IO;
using System.Data;
using System.Windows.Forms;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using DiskCatalogue.Common;
using Folder = DiskCatalogue.Common.DisksData.Folder;
using Disk = DiskCatalogue.Common.DisksData.Disk;

namespace DiskCatalogue.Filters.ArchiveInfo
{
  public class ArchiveInfo : IAttributeFilter, IDisposable
  {
    public const String FILTER_NAME = "Archive Info";

    /// <summary>
    /// These are the attribute names. ProcessFile and both GetShowInfoControl overloads compare
    /// requested names against these same three strings, ignoring case.
    /// </summary>
    private static String[] ATTR_NAMES = new String[] { "RAR Archive Listing", "ZIP Archive Listing", "CAB Archive Listing" };

    /// <summary>
    /// Holds the message from the most recent failed read, either the reader's LastError or a
    /// caught exception's message. A later successful read does not clear it.
    /// </summary>
    String lastError = String.Empty;

    public ArchiveInfo()
    {
    }

    public void Dispose()
    {
    }

    #region Члены IAttributeFilter

    public String FilterName
    {
      get { return FILTER_NAME; }
    }

    public String[] AttributeNames
    {
      get { return ATTR_NAMES; }
    }

    public String LocalizedFilterName
    {
      get { return Loc.GetString("FILTER_NAME"); }
    }

    public String[] LocalizedAttributeNames
    {
      // The localized resource holds all attribute names in one string, separated by '^'.
      get { return Loc.GetString("ATTR_NAMES").Split('^'); }
    }

    /// <summary>
    /// Returns an item's totals minus those of its direct subdirectories, which leaves the share of
    /// its own files. For example, totals of 100 uncompressed and 60 compressed, with one subfolder
    /// at 30 and 20, give 70 and 40. The result is meaningful only once directory totals hold their
    /// children's sums, as ArchiveItem.UpdateSizes computes them.
    /// </summary>
    private void GetNonRecursiveValues(ArchiveItem item, out UInt64 filesSize, out UInt64 compressedSize)
    {
      filesSize = item.UncompressedSize;
      compressedSize = item.CompressedSize;
      foreach (ArchiveItem item1 in item.Children)
      {
        if (item1.IsDirectory)
        {
          filesSize -= item1.UncompressedSize;
          compressedSize -= item1.CompressedSize;
        }
      }
    }

    /// <summary>
    /// Makes an absolute path relative to rootPath while keeping the root's last character. For
    /// example, rootPath "C:\" and "C:\a\b.zip" give "\a\b.zip". An empty rootPath, or a path
    /// outside it, is returned unchanged. AddAsFolder sets rootPath just before calling this.
    /// </summary>
    private String StripRoot(String path)
    {
      String result = path;
      if (result.StartsWith(rootPath) && (rootPath.Length > 0))
        result = result.Substring(rootPath.Length - 1);
      return result;
    }

    private Folder FindSubFolder(Folder parentFolder, String name)
    {
      // Case sensitivity follows the disk's file system flags, treated as 0 when none are stored.
      // The first folder whose name matches under that rule is returned, or null if none does.
      Int32 folderFlags = parentFolder.Disk.IsFileSystemFlagsNull() ? 0 : parentFolder.Disk.FileSystemFlags;
      bool caseSensitive = WinIO.IsCaseSensitiveFileSystem((uint)folderFlags);
      Folder[] folders = parentFolder.GetFolders();
      foreach (Folder fld in folders)
      {
        if (String.Compare(fld.Name, name, !caseSensitive) == 0)
        {
          return fld;
        }
      }
      return null;
    }

    private DiskCatalogue.Common.DisksData.File FindFile(Folder parentFolder, String name)
    {
      // Same lookup as FindSubFolder, but over the folder's file rows.
      Int32 folderFlags = parentFolder.Disk.IsFileSystemFlagsNull() ? 0 : parentFolder.Disk.FileSystemFlags;
      bool caseSensitive = WinIO.IsCaseSensitiveFileSystem((uint)folderFlags);
      DiskCatalogue.Common.DisksData.File[] files = parentFolder.GetFiles();
      foreach (DiskCatalogue.Common.DisksData.File fl in files)
      {
        if (String.Compare(fl.Name, name, !caseSensitive) == 0)
        {
          return fl;
        }
      }
      return null;
    }

    private void AddItemToListing(IDataAccessor accessor, ArchiveItem item, DisksData data, 
      Folder parentFolder, bool ignoreExisting)
    {
      // An item with no timestamp (DateTime.MinValue) is stored as a database null.
      object LastModified = ((item.LastModified > DateTime.MinValue) ? (object)item.LastModified : DBNull.Value);
      if (item.IsDirectory)
      {
        UInt64 compressedSize = 0, filesSize = 0;
        GetNonRecursiveValues(item, out compressedSize, out filesSize);

        String fullName = Path.Combine(parentFolder.FullName, item.Name);
        // ignoreExisting is true below a folder created in this run, so the lookup is skipped
        // there; a new folder has no rows to reuse.
        Folder fld = ignoreExisting ? null : FindSubFolder(parentFolder, item.Name);
        // The children of a newly added folder skip lookups as well.
        bool ignoreSubExisting = ignoreExisting || (fld == null);
        
        if (fld == null) 
        {
          // The values are positional, in the Folders table's column order.
          object[] vals = new object[] { null, parentFolder.FolderID, parentFolder.Disk.DiskID, 
            item.Name, 0, DBNull.Value, fullName, DBNull.Value, LastModified,  
            item.FileCount, compressedSize, string.Empty };
          fld = (Folder)data.Folders.Rows.Add(vals);
        }
        else
        {
          // An existing row is overwritten in place, and any attributes and dates the archive does
          // not supply are cleared. Writing to the row also moves it out of the Unchanged state,
          // so the sweep in AddAsFolder keeps it.
          fld.Attributes = 0;
          fld.SetDateCreatedNull();
          fld.SetLastAccessTimeNull();
          if (Convert.IsDBNull(LastModified))
            fld.SetLastWriteTimeNull();
          else
            fld.LastWriteTime = (DateTime)LastModified;
          fld.FileCount = item.FileCount;
          fld.FilesSize = (Int64)compressedSize;
          // Loads this folder's stored files into data, so that FindFile can match and reuse them
          // while the children are added.
          accessor.GetFolderFiles(ref data, fld.FolderID);
        }

        // A child directory repeats this find-or-create step one level down.
        foreach (ArchiveItem item1 in item.Children)
          AddItemToListing(accessor, item1, data, fld, ignoreSubExisting);
      }
      else
      {
        // Files follow the same find-or-create rule, storing the uncompressed size and the name's
        // extension.
        DiskCatalogue.Common.DisksData.File fl = ignoreExisting ? null : FindFile(parentFolder, item.Name);
        if (fl == null)
        {
          object[] vals = new object[] { null, parentFolder.FolderID,
             item.Name, 0, DBNull.Value, DBNull.Value, LastModified, 
             Path.GetExtension(item.Name), item.UncompressedSize, string.Empty };
          fl = (DiskCatalogue.Common.DisksData.File)data.Files.Rows.Add(vals);
        }
        else
        {
          fl.Attributes = 0;
          fl.SetDateCreatedNull();
          fl.SetLastAccessTimeNull();
          if (Convert.IsDBNull(LastModified))
            fl.SetLastWriteTimeNull();
          else
            fl.LastWriteTime = (DateTime)LastModified;
          fl.FileSize = (Int64)item.UncompressedSize;
        }
      }
    }

    /// <summary>
    /// Returns true if folder is masterFolder itself. On the same disk, it is also true if folder
    /// or any of its ancestors has a MasterFolderID equal to masterFolder's ID. A folder whose own
    /// MasterFolderID is null matches only by identity.
    /// </summary>
    private bool BelongsToMasterFolder(Folder masterFolder, Folder folder)
    {
      bool result = (folder.FolderID == masterFolder.FolderID);
      if (!result && !folder.IsMasterFolderIDNull() && (masterFolder.DiskID == folder.DiskID))
      {
        result = (folder.MasterFolderID == masterFolder.FolderID);
        if (!result)
        {
          Folder curFolder = folder.FolderParent;
          while (curFolder != null)
          {
            result = !curFolder.IsMasterFolderIDNull() && (curFolder.MasterFolderID == masterFolder.FolderID);
            if (result) break;
            curFolder = curFolder.FolderParent;
          }
        }
      }
      return result;
    }

    /// <summary>
    /// Expands an archive into a catalogue folder named after the archive file, placed in the
    /// file's own folder, and returns that folder. Returns null when the file has no folder or
    /// disk.
    /// </summary>
    private Folder AddAsFolder(IDataAccessor accessor, IArchiveListingProvider archiveInfo,
      String fullFileName, DisksData data, DisksData.File file)
    {
      Folder result = null;
      Folder parentFolder = file.Folder;
      if (parentFolder != null)
      {
        Disk disk = parentFolder.Disk;
        if (disk != null)
        {
          ArchiveFileListing listing = archiveInfo.GetArchiveListing();
          // A null listing or root leaves result null and skips the expansion.
          if ((listing != null) && (listing.rootItem != null))
          {
            String fileName = Path.GetFileName(fullFileName);
            UInt64 filesSize = 0, compressedSize = 0;
            // The archive folder's FilesSize counts only the files at the archive's top level.
            GetNonRecursiveValues(listing.rootItem, out filesSize, out compressedSize);

            // Sets the shared rootPath that StripRoot reads next.
            rootPath = disk.DiskRoot;
            String relativeFileName = StripRoot(fullFileName);
            // A folder from an earlier scan that has the archive's name is reused. Otherwise a new
            // one is added, and ignoreExisting makes the whole subtree skip lookups.
            result = FindSubFolder(parentFolder, file.Name);
            bool ignoreExisting = result == null;
            if (result == null)
              result = data.Folders.AddFolder(parentFolder, disk, file.Name, file.Attributes,
                DateTime.Now, relativeFileName, DateTime.Now, DateTime.Now,
                listing.rootItem.FileCount, (long)filesSize, String.Empty);
            else
            {
              result.Attributes = file.Attributes;             
              result.FullName = relativeFileName;
              result.FileCount = listing.rootItem.FileCount;
              result.FilesSize = (long)filesSize;
              // Loads the reused folder's stored files so that child lookups can find them.
              accessor.GetFolderFiles(ref data, result.FolderID);
            }
            // The folder takes the archive file's own timestamps, not those of the archive's
            // entries.
            result.DateCreated = file.DateCreated;
            result.LastAccessTime = file.LastAccessTime;
            result.LastWriteTime = file.LastWriteTime;

            foreach (ArchiveItem item in listing.rootItem.Children)
              AddItemToListing(accessor, item, data, result, ignoreExisting);
          }
          // Delete the unchanged rows under the archive folder that
          // the new listing did not touch
          for (int i = data.Files.Count - 1; i >= 0; i--)
          {
            // Iterating from the end keeps the remaining indexes valid if a deletion removes a row
            // from the table.
            DisksData.File fl1 = data.Files[i];
            if ((fl1.RowState == DataRowState.Unchanged) && 
              BelongsToMasterFolder(result, fl1.Folder))
              fl1.Delete();
          }
          for (int i = data.Folders.Count - 1; i >= 0; i--)
          {
            Folder fld1 = data.Folders[i];
            // Folders are also limited to the archive's disk. BelongsToMasterFolder also matches
            // result itself, which was written to above and so is not Unchanged.
            if ((fld1.RowState == DataRowState.Unchanged) && (fld1.DiskID == disk.DiskID)
              && BelongsToMasterFolder(result, fld1))
              fld1.Delete();
          }
        }
      }

      return result;
    }


    /// <summary>
    /// Stores the parsed archive as a serialized attribute. If TreatAsFolders is set, the expansion
    /// produced a folder and KeepFile is off, the bytes go on that folder and the archive's file
    /// row is deleted. In every other case they go on the file row. An existing attribute with the
    /// same filter ID is overwritten rather than duplicated.
    /// </summary>
    private void AddArchiveInfo(IDataAccessor accessor, String fullFileName,
      DisksData data, DiskCatalogue.Common.DisksData.File file, int filterID,
      IArchiveListingProvider info)
    {
      Folder fldFile = null;
      if (FilterConfig.Cfg.TreatAsFolders)
        fldFile = AddAsFolder(accessor, info, fullFileName, data, file);

      // The reader object itself is serialized with BinaryFormatter. If its type cannot be
      // serialized, Serialize throws, and the caller's catch records that in lastError.
      IFormatter formatter = new BinaryFormatter();
      MemoryStream stream = new MemoryStream();
      try
      {
        formatter.Serialize(stream, info);
        if (FilterConfig.Cfg.TreatAsFolders && (fldFile != null) && (!FilterConfig.Cfg.KeepFile))
        {
          DiskCatalogue.Common.DisksData.FolderAttribute attr = 
            MiscFunc.GetFolderAttribute(fldFile, filterID);
          if (attr == null)
            data.FolderAttributes.AddFolderAttribute(fldFile, filterID,
              stream.GetBuffer());
          else
            attr.AttributeValue = stream.GetBuffer();
          // Once the file row is removed, the folder is the archive's only entry in the catalogue.
          file.Delete();
        }
        else
        {
          DiskCatalogue.Common.DisksData.FileAttribute attr =
            MiscFunc.GetFileAttribute(file, filterID);
          if (attr == null)
            data.FileAttributes.AddFileAttribute(file, filterID,
              stream.GetBuffer());
          else
            attr.AttributeValue = stream.GetBuffer();
        }
      }
      finally
      {        
        stream.Close();
      }
    }

    private void AddRarInfo(IDataAccessor accessor, string fullFileName, 
      DisksData data, DiskCatalogue.Common.DisksData.File file, int filterID)
    {
      // A false result from the read, or any exception (including one raised while storing the
      // data), ends up in lastError instead of propagating.
      try
      {
        RarFileInfo rarInfo = new RarFileInfo();
        if (rarInfo.ReadFromFile(fullFileName))
          AddArchiveInfo(accessor, fullFileName, data, file, filterID, rarInfo);
        else
          lastError = rarInfo.LastError;
      }
      catch (Exception ex)
      {
        lastError = ex.Message;
      }
    }

    private void AddZipInfo(IDataAccessor accessor, string fullFileName,
      DisksData data, DiskCatalogue.Common.DisksData.File file, int filterID)
    {
      // Same pattern as AddRarInfo, using the ZIP reader.
      try
      {
        ZipFileInfo zipInfo = new ZipFileInfo();
        if (zipInfo.ReadFromFile(fullFileName))
          AddArchiveInfo(accessor, fullFileName, data, file, filterID, zipInfo);
        else
          lastError = zipInfo.LastError;
      }
      catch (Exception ex)
      {
        lastError = ex.Message;
      }
    }

    private void AddCabInfo(IDataAccessor accessor, string fullFileName,
      DisksData data, DiskCatalogue.Common.DisksData.File file, int filterID)
    {
      // Same pattern as AddRarInfo, using the CAB reader.
      try
      {
        CabFileInfo cabInfo = new CabFileInfo();
        if (cabInfo.ReadFromFile(fullFileName))
          AddArchiveInfo(accessor, fullFileName, data, file, filterID, cabInfo);
        else
          lastError = cabInfo.LastError;
      }
      catch (Exception ex)
      {
        lastError = ex.Message;
      }
    }

    /// <summary>
    /// .exe is listed for both RAR and ZIP, so an executable requested under both attributes is
    /// read by each reader.
    /// </summary>
    static readonly String[] validRarExtensions = new String[] { ".rar", ".exe" };
    static readonly String[] validZipExtensions = new String[] { ".zip", ".exe" };
    static readonly String[] validCabExtensions = new String[] { ".cab" };

    /// <summary>
    /// Holds the disk root of the archive currently being expanded. AddAsFolder sets it and
    /// StripRoot reads it.
    /// </summary>
    String rootPath = String.Empty;

    public void ProcessFile(IDataAccessor dataAccessor, Form parentForm, 
      DisksData data, DiskCatalogue.Common.DisksData.File file, 
      FilterRecord[] attributesToProcess)
    {
      // Rows that are already deleted or detached are skipped, because their current values cannot
      // be read.
      if ((file.RowState == DataRowState.Deleted) || (file.RowState == DataRowState.Detached))
        return;
      // The extension is lower-cased, and is empty when the name has none, for comparison with the
      // lists above.
      String ext = MiscFunc.SafeToString(Path.GetExtension(file.Name), String.Empty).ToLower();
      
      // Absolute path built from the disk root, the folder's stored path and the file name.
      String fileName = MiscFunc.FormatFileName(file.Folder.Disk.DiskRoot, 
        file.Folder.FullName, file.Name);

      // Each requested attribute runs at most one reader. An unknown name, or an extension not
      // listed for it, does nothing.
      foreach (FilterRecord rec in attributesToProcess)
      {
        if (String.Compare(rec.AttributeName, "RAR Archive Listing", true) == 0)
        {
          if (MiscFunc.ListContainsExt(validRarExtensions, ext))
            AddRarInfo(dataAccessor, fileName, data, file, rec.FilterID);
        } else
          if (String.Compare(rec.AttributeName, "ZIP Archive Listing", true) == 0)
          {
            if (MiscFunc.ListContainsExt(validZipExtensions, ext))
              AddZipInfo(dataAccessor, fileName, data, file, rec.FilterID);
          } else
		    if (String.Compare(rec.AttributeName, "CAB Archive Listing", true) == 0)
 	        {
              if (MiscFunc.ListContainsExt(validCabExtensions, ext))
                AddCabInfo(dataAccessor, fileName, data, file, rec.FilterID);
            }
      }
    }

    /// <summary>
    /// Archives are handled only per file, so the folder and disk passes do nothing.
    /// </summary>
    public void ProcessFolder(IDataAccessor dataAccessor, Form parentForm, 
      DisksData data, DiskCatalogue.Common.DisksData.Folder folder, 
      FilterRecord[] attributesToProcess)
    {
    }

    public void ProcessDisk(IDataAccessor dataAccessor, Form parentForm,
      DisksData data, DiskCatalogue.Common.DisksData.Disk disk, 
      FilterRecord[] attributesToProcess)
    {
    }

    /// <summary>
    /// Chooses the display control by attribute name, ignoring case, and gives it the stored bytes,
    /// or null when there is no attribute. An unrecognised name yields null.
    /// </summary>
    public Control GetShowInfoControl(DiskCatalogue.Common.DisksData.FileAttribute attribute, 
      String attributeName)
    {
      Control result = null;
      if (String.Compare(attributeName, "RAR Archive Listing", true) == 0)
        result = new ctlRarArchiveListing((attribute == null) ? null : attribute.AttributeValue);
      else
        if (String.Compare(attributeName, "ZIP Archive Listing", true) == 0)
          result = new ctlZipArchiveListing((attribute == null) ? null : attribute.AttributeValue);
        else
          if (String.Compare(attributeName, "CAB Archive Listing", true) == 0)
            result = new ctlCabArchiveListing((attribute == null) ? null : attribute.AttributeValue);
      return result;
    }

    /// <summary>
    /// No disk-level attributes are produced, so there is nothing to show.
    /// </summary>
    public Control GetShowInfoControl(DiskCatalogue.Common.DisksData.DiskAttribute attribute, 
      String attributeName)
    {
      return null;
    }

    /// <summary>
    /// Same choice as the file overload, for attributes stored on an archive that was expanded as a
    /// folder.
    /// </summary>
    public Control GetShowInfoControl(DiskCatalogue.Common.DisksData.FolderAttribute attribute, 
      String attributeName)
    {
      Control result = null;
      if (String.Compare(attributeName, "RAR Archive Listing", true) == 0)
        result = new ctlRarArchiveListing((attribute == null) ? null : attribute.AttributeValue);
      else
        if (String.Compare(attributeName, "ZIP Archive Listing", true) == 0)
          result = new ctlZipArchiveListing((attribute == null) ? null : attribute.AttributeValue);
        else
          if (String.Compare(attributeName, "CAB Archive Listing", true) == 0)
            result = new ctlCabArchiveListing((attribute == null) ? null : attribute.AttributeValue);
      return result;
    }

    /// <summary>
    /// Refreshes an existing display control with new bytes, choosing by the control's type.
    /// Controls of any other type are left alone.
    /// </summary>
    public void SetInfoControlData(Control control,
      DiskCatalogue.Common.DisksData.FileAttribute attribute)
    {
      if (control is ctlRarArchiveListing)
        (control as ctlRarArchiveListing).AttributeValue = 
          (attribute == null) ? null : attribute.AttributeValue;
      else
        if (control is ctlZipArchiveListing)
          (control as ctlZipArchiveListing).AttributeValue =
            (attribute == null) ? null : attribute.AttributeValue;
        else
          if (control is ctlCabArchiveListing)
            (control as ctlCabArchiveListing).AttributeValue =
              (attribute == null) ? null : attribute.AttributeValue;
    }

    public void SetInfoControlData(Control control,
      DiskCatalogue.Common.DisksData.DiskAttribute attribute)
    {
    }

    /// <summary>
    /// Same as the file overload, for attributes stored on folders.
    /// </summary>
    public void SetInfoControlData(Control control,
      DiskCatalogue.Common.DisksData.FolderAttribute attribute)
    {
      if (control is ctlRarArchiveListing)
        (control as ctlRarArchiveListing).AttributeValue =
          (attribute == null) ? null : attribute.AttributeValue;
      else
        if (control is ctlZipArchiveListing)
          (control as ctlZipArchiveListing).AttributeValue =
            (attribute == null) ? null : attribute.AttributeValue;
        else
          if (control is ctlCabArchiveListing)
            (control as ctlCabArchiveListing).AttributeValue =
              (attribute == null) ? null : attribute.AttributeValue;
    }

    /// <summary>
    /// Returns a new options control on each call.
    /// </summary>
    public DiskCatalogue.Common.IOptionsControl GetConfigurationControl()
    {
      return new ctlOptions();
    }

    /// <summary>
    /// The configuration lives in the shared FilterConfig.Cfg, so every ArchiveInfo instance sees
    /// the same settings, including the TreatAsFolders and KeepFile flags that AddArchiveInfo uses.
    /// </summary>
    public void SetConfigString(String configStr)
    {
      FilterConfig.Cfg.ConfigString = configStr;
    }

    public String GetConfigString()
    {
      return FilterConfig.Cfg.ConfigString;
    }

    /// <summary>
    /// No context menus are offered for disks, folders or files.
    /// </summary>
    public MenuItem[] GetDiskMenus(FilterRecord[] filterRecords,
      Disk disk)
    {
      return null;
    }

    public MenuItem[] GetFolderMenus(FilterRecord[] filterRecords, Folder folder)
    {
      return null;
    }

    public MenuItem[] GetFileMenus(FilterRecord[] filterRecords,
      DiskCatalogue.Common.DisksData.File file)
    {
      return null;
    }

    #endregion

  }
}
