/*
 * Collects video details while a disc is catalogued and shows them later. ProcessFile picks the
 * work for each file by its lower-cased extension, looked up in the AVI and MPEG lists held in the
 * shared FilterConfig.Cfg, or by the name VIDEO_TS.IFO. It then calls an Add method once for each
 * requested FilterRecord whose attribute name matches. Each Add method parses the file, serializes
 * the result with BinaryFormatter and either adds a new attribute row or overwrites the value of
 * the row already stored for that filter ID. On the display side, GetShowInfoControl and
 * SetInfoControlData pick a viewer control by attribute name or control type and bind it to a
 * file, disk or folder attribute.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Indexes into VideoInfo.ATTR_NAMES.
	/// </summary>
	internal enum KnownAttributes
	{
		/// <summary>
		/// The numbers are array positions, so AviInfo 0 selects "AVI Info", MpegInfo 1 selects
		/// "MPEG Info" and DvdInfo 2 selects "Video-DVD Info"; reordering either list breaks every
		/// name check.
		/// </summary>
		AviInfo = 0,
		MpegInfo = 1,
		DvdInfo = 2
	}

	/// <summary>
	/// Catalogue filter that attaches AVI and MPEG details to files and DVD details to folders or
	/// discs while scanning. Every Add method catches and ignores all exceptions, so an unreadable
	/// video never stops a scan.
	/// </summary>
	public class VideoInfo: IAttributeFilter, IDisposable
	{
		/// <summary>
		/// FilterName returns this constant, while LocalizedFilterName looks up a resource under
		/// the key "FILTER_NAME" instead.
		/// </summary>
		public const string FILTER_NAME="Video File Info";
		public VideoInfo()
		{
		}

        /// <summary>
        /// The class keeps no instance state, so there is nothing to release here.
        /// </summary>
        public void Dispose()
        {
        }

        public string FilterName
        {
            get {return FILTER_NAME;}
        }

        public string[] AttributeNames
        {
            // The static array itself is returned, not a copy, so its entries are the same ones
            // that ProcessFile and GetShowInfoControl compare against.
            get {return ATTR_NAMES;}
        }

        public string LocalizedFilterName
        {
            get {return Loc.GetString("FILTER_NAME");}
        }

        public string[] LocalizedAttributeNames
        {
            get
            {
				// The localized names are expected in the same order as ATTR_NAMES, joined with
				// '^'.
				return Loc.GetString("ATTR_NAMES").Split('^');
			}
        }

        /// <summary>
        /// The order matters: entries are picked by casting KnownAttributes values to indexes, and
        /// these strings are also compared with the attribute names from the host.
        /// </summary>
        private static string [] ATTR_NAMES=new string[]{"AVI Info","MPEG Info","Video-DVD Info"};

        /// <summary>
        /// Only a file that AviFileInfo parses successfully gets a record. On a parse failure or an
        /// exception, any record already stored for this file and filter ID stays unchanged.
        /// </summary>
        private void AddAVIInfo(string fullFileName,DisksData data,DisksData.File file,int filterID)
        {
            try
            {
                AviFileInfo aviInfo=new AviFileInfo();
                if (aviInfo.ReadFromFile(fullFileName))
                {
                    // BinaryFormatter writes the whole AviFileInfo object, so the stored bytes can
                    // be read back only with a formatter that can rebuild that type.
                    IFormatter formatter=new BinaryFormatter();
                    MemoryStream memStream=new MemoryStream();
                    try
                    {
                        formatter.Serialize(memStream,aviInfo);
                        // A null result means this file has no record yet for this filter ID and a
                        // new row is added; otherwise the existing row's value is replaced.
                        DisksData.FileAttribute fileAttribute=MiscFunc.GetFileAttribute(file,filterID);
                        if (fileAttribute==null)
                        {
                            // GetBuffer returns the whole internal array, which may be longer than
                            // the serialized data; binary deserialization stops at the end of the
                            // object graph.
                            data.FileAttributes.AddFileAttribute(file,filterID,memStream.GetBuffer());
                        }
                        else
                        {
                            fileAttribute.AttributeValue=memStream.GetBuffer();
                        }
                    }
                    finally
                    {
                        // The stream is closed only after the stored value has been taken from it,
                        // because GetBuffer hands over the stream's own internal array.
                        memStream.Close();
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Follows the same parse, serialize and add-or-replace steps as AddAVIInfo, using
        /// MpegFileInfo, whose stored data comes from its own Dump layout.
        /// </summary>
        private void AddMPEGInfo(string fullFileName,DisksData data,DisksData.File file,int filterID)
        {
            try
            {
                MpegFileInfo mpegInfo=new MpegFileInfo();
                if (mpegInfo.ReadFromFile(fullFileName))
                {
                    IFormatter formatter=new BinaryFormatter();
                    MemoryStream memStream=new MemoryStream();
                    try
                    {
                        formatter.Serialize(memStream,mpegInfo);
                        DisksData.FileAttribute fileAttribute=MiscFunc.GetFileAttribute(file,filterID);
                        if (fileAttribute==null)
                        {
                            data.FileAttributes.AddFileAttribute(file,filterID,memStream.GetBuffer());
                        }
                        else
                        {
                            fileAttribute.AttributeValue=memStream.GetBuffer();
                        }
                    }
                    finally
                    {
                        memStream.Close();
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Builds an IFO record for a single file with the same add-or-replace steps, storing it as
        /// a file attribute rather than a disk or folder attribute.
        /// </summary>
        private void AddIfoInfo(string fullFileName,DisksData data,DisksData.File file,int filterID)
        {
            try
            {
                IfoFileInfo ifoInfo=new IfoFileInfo();
                if (ifoInfo.ReadFromFile(fullFileName))
                {
                    IFormatter formatter=new BinaryFormatter();
                    MemoryStream memStream=new MemoryStream();
                    try
                    {
                        formatter.Serialize(memStream,ifoInfo);
                        DisksData.FileAttribute fileAttribute=MiscFunc.GetFileAttribute(file,filterID);
                        if (fileAttribute==null)
                        {
                            data.FileAttributes.AddFileAttribute(file,filterID,memStream.GetBuffer());
                        }
                        else
                        {
                            fileAttribute.AttributeValue=memStream.GetBuffer();
                        }
                    }
                    finally
                    {
                        memStream.Close();
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// For example "VIDEO_TS" and "video_ts" match, but "VIDEO_TS_OLD" or "D:\VIDEO_TS" do not.
        /// </summary>
        public static bool IsVideoTSFolder(string folderName)
        {
            // Case-insensitive match on the bare folder name only, not a path.
            return string.Compare(folderName,"VIDEO_TS",true)==0;
        }

        /// <summary>
        /// The file passed in is VIDEO_TS.IFO, and the whole title-set folder around it is read.
        /// The record is attached to the disc or to the folder, never to the file. If
        /// ReadVideoFolder fails, nothing is stored.
        /// </summary>
        private void AddDvdInfo(string fullFileName,DisksData data,DisksData.File file,int filterID)
        {
            try
            {
                VideoDVDInfo videoInfo=new VideoDVDInfo();
                // The DVD is read from the folder holding VIDEO_TS.IFO, not from the file itself.
                if (videoInfo.ReadVideoFolder(Path.GetDirectoryName(fullFileName)))
                {
                    IFormatter formatter=new BinaryFormatter();
                    MemoryStream memStream=new MemoryStream();
                    try
                    {
                        formatter.Serialize(memStream,videoInfo);
                        DataRow parentElement=null;
                        DataRow attributeElement=null;
                        string folderName=file.Folder.Name;
                        // For drive type 5 with VIDEO_TS directly below the root, the details go
                        // on the disc; in any other place they go on the VIDEO_TS folder.
                        if (file.Folder.Disk.DriveType==5)
                        {
                            if (IsVideoTSFolder(file.Folder.Name) && 
                                file.Folder.FolderParent!=null && file.Folder.FolderParent.FolderParent==null)
                            {
                                parentElement=file.Folder.Disk;
                                attributeElement=MiscFunc.GetDiskAttribute(file.Folder.Disk,filterID);
                            }
                            else
                            {
                                parentElement=file.Folder;
                                attributeElement=MiscFunc.GetFolderAttribute(file.Folder,filterID);
                            }
                        }
                        else
                        {
                            parentElement=file.Folder;
                            attributeElement=MiscFunc.GetFolderAttribute(file.Folder,filterID);
                        }
                        // The record is updated where one already exists for this filter, so
                        // scanning again does not add duplicates.
                        if (attributeElement==null)
                        {
                            // parentElement is typed as DataRow, so this type test is what picks
                            // the disk or folder attribute table.
                            if (parentElement is DisksData.Disk)
                            {
                                data.DiskAttributes.AddDiskAttribute(parentElement as DisksData.Disk,filterID,memStream.GetBuffer());
                            }
                            else
                            {
                                data.FolderAttributes.AddFolderAttribute(parentElement as DisksData.Folder,filterID,memStream.GetBuffer());
                            }
                        }
                        else
                        {
                            // Each branch above looks up the kind of attribute that matches its
                            // parent, so the element is either a disk or a folder attribute.
                            if (attributeElement is DisksData.DiskAttribute)
                            {
                                (attributeElement as DisksData.DiskAttribute).AttributeValue=memStream.GetBuffer();
                            }
                            else
                            {
                                (attributeElement as DisksData.FolderAttribute).AttributeValue=memStream.GetBuffer();
                            }
                        }
                    }
                    finally
                    {
                        memStream.Close();
                    }
                }
            }
            catch(Exception)
            {
            }
        }

        /// <summary>
        /// Does nothing for a file whose extension or name matches no configured case. The data.*
        /// tables are changed only through the Add methods, and their exceptions never reach the
        /// caller.
        /// </summary>
        public void ProcessFile(IDataAccessor dataAccessor, 
            System.Windows.Forms.Form parentForm,DisksData data, DisksData.File file,
            FilterRecord[] attributesToProcess)
        {
            // Deleted or detached rows are skipped; new ones (a scan's rows) are read.
            if (file.RowState!= DataRowState.Deleted && file.RowState!=DataRowState.Detached)
            {
                // The extension is lower-cased before it is matched against the configured lists.
                string fileExt=MiscFunc.SafeToString(Path.GetExtension(file.Name),string.Empty).ToLower();
                // Each list check returns a separate flag, so one extension listed in both
                // settings leads to both an AVI and an MPEG record.
                bool processAVI=MiscFunc.ListContainsExt(FilterConfig.Cfg.AviExtList,fileExt);
                bool processMPEG=MiscFunc.ListContainsExt(FilterConfig.Cfg.MpegExtList,fileExt);
                // A file may match both the AVI and the MPEG list and then gets both records.
                // VIDEO_TS.IFO is checked only when neither list matches.
                if (processAVI || processMPEG)
                {
                    // The on-disk path is rebuilt from the disc root, the folder path and the file
                    // name, because the catalogue row holds only the name.
                    string fullName=MiscFunc.FormatFileName(file.Folder.Disk.DiskRoot,file.Folder.FullName,file.Name);
                    if (processAVI)
                    {
                        // attributesToProcess lists only the attributes requested for this run, so
                        // a filter entry not named here gets no record.
                        foreach(FilterRecord filter in attributesToProcess)
                        {
                            // A record is written for each matching filter entry, each under its
                            // own FilterID.
                            if (string.Compare(filter.AttributeName,ATTR_NAMES[(int)KnownAttributes.AviInfo],true)==0)
                            {
                                AddAVIInfo(fullName,data,file,filter.FilterID);
                            }
                        }
                    }
                    if (processMPEG)
                    {
                        foreach(FilterRecord filter in attributesToProcess)
                        {
                            if (string.Compare(filter.AttributeName,ATTR_NAMES[(int)KnownAttributes.MpegInfo],true)==0)
                            {
                                AddMPEGInfo(fullName,data,file,filter.FilterID);
                            }
                        }
                    }
                }
                else if (string.Compare(file.Name,"VIDEO_TS.IFO",true)==0)
                {
                    // The name test ignores case, so "video_ts.ifo" also starts a DVD read, but a
                    // file with an .IFO extension in the MPEG list never reaches it.
                    string fullName=MiscFunc.FormatFileName(file.Folder.Disk.DiskRoot,file.Folder.FullName,file.Name);
                    foreach(FilterRecord filter in attributesToProcess)
                    {
                        if (string.Compare(filter.AttributeName,ATTR_NAMES[(int)KnownAttributes.DvdInfo],true)==0)
                        {
                            AddDvdInfo(fullName,data,file,filter.FilterID);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Folder and disc records are created from the VIDEO_TS.IFO file pass instead, so nothing
        /// is done per folder.
        /// </summary>
        public void ProcessFolder(IDataAccessor dataAccessor, 
            System.Windows.Forms.Form parentForm,DisksData data, DisksData.Folder folder,
            FilterRecord[] attributesToProcess)
        {
        }

        /// <summary>
        /// Disc records are likewise written from AddDvdInfo when VIDEO_TS lies directly below the
        /// root.
        /// </summary>
        public void ProcessDisk(IDataAccessor dataAccessor, 
            System.Windows.Forms.Form parentForm,DisksData data, DisksData.Disk disk,
            FilterRecord[] attributesToProcess)
        {
        }

        /// <summary>
        /// File attributes can be AVI or MPEG records only; DVD records live on discs and folders
        /// and use the other overloads.
        /// </summary>
        public System.Windows.Forms.Control GetShowInfoControl(DisksData.FileAttribute attribute,
            string attributeName)
        {
            Control res=null;
            // Returns null for attribute names this filter does not show.
            if (string.Compare(attributeName,ATTR_NAMES[(int)KnownAttributes.AviInfo],true)==0)
            {
                res=new ctlAviInfo(attribute);
            }
            else if (string.Compare(attributeName,ATTR_NAMES[(int)KnownAttributes.MpegInfo],true)==0)
            {
                res=new ctlMpegFileInfo(attribute);
            }
            return res;
        }

        /// <summary>
        /// A disc attribute is shown only for the DVD attribute name; any other name gives null.
        /// </summary>
        public System.Windows.Forms.Control GetShowInfoControl(DisksData.DiskAttribute attribute,
            string attributeName)
        {
            Control res=null;
            if (string.Compare(attributeName,ATTR_NAMES[(int)KnownAttributes.DvdInfo],true)==0)
            {
                // The DVD view takes either a disc or a folder attribute; the other argument is
                // null.
                res=new ctlDVDInfo(attribute,null);
            }
            return res;
        }

        /// <summary>
        /// Same as the disc overload, passing the folder attribute as the second argument of
        /// ctlDVDInfo.
        /// </summary>
        public System.Windows.Forms.Control GetShowInfoControl(DisksData.FolderAttribute attribute,string attributeName)
        {
            Control res=null;
            if (string.Compare(attributeName,ATTR_NAMES[(int)KnownAttributes.DvdInfo],true)==0)
            {
                res=new ctlDVDInfo(null,attribute);
            }
            return res;
        }

        /// <summary>
        /// Lets an existing viewer show another file's record without creating a new control.
        /// </summary>
        public void SetInfoControlData(System.Windows.Forms.Control control,DisksData.FileAttribute attribute)
        {
            // Controls of other types are left as they are.
            if (control is ctlAviInfo)
            {
                (control as ctlAviInfo).Attribute=attribute;
            }
            else if (control is ctlMpegFileInfo)
            {
                (control as ctlMpegFileInfo).Attribute=attribute;
            }
        }

        /// <summary>
        /// Only the disc attribute property is set here; a folder attribute already held by the
        /// control is not cleared in this method.
        /// </summary>
        public void SetInfoControlData(System.Windows.Forms.Control control,DisksData.DiskAttribute attribute)
        {
            if (control is ctlDVDInfo)
            {
                (control as ctlDVDInfo).DiskAttribute=attribute;
            }
        }

        /// <summary>
        /// Mirrors the disc overload for folder records.
        /// </summary>
        public void SetInfoControlData(System.Windows.Forms.Control control,DisksData.FolderAttribute attribute)
        {
            if (control is ctlDVDInfo)
            {
                (control as ctlDVDInfo).FolderAttribute=attribute;
            }
        }

        /// <summary>
        /// A new options control is created on every call; its settings reach this filter through
        /// SetConfigString and the shared FilterConfig.Cfg.
        /// </summary>
        public IOptionsControl GetConfigurationControl()
        {
            return new ctlOptions();
        }

        public void SetConfigString(string configStr)
        {
            // The setting is stored in FilterConfig.Cfg, which ProcessFile reads for its extension
            // lists.
            FilterConfig.Cfg.ConfigString=configStr;
        }

        public string GetConfigString()
        {
            // Returns whatever FilterConfig.Cfg holds, so it reflects the last SetConfigString
            // call from any VideoInfo instance.
            return FilterConfig.Cfg.ConfigString;
        }

        /// <summary>
        /// Returning null adds no disc menu items for this filter.
        /// </summary>
        public MenuItem [] GetDiskMenus(FilterRecord [] filterRecords,DisksData.Disk disk)
        {
            return null;
        }

        /// <summary>
        /// Returning null adds no folder menu items.
        /// </summary>
        public MenuItem [] GetFolderMenus(FilterRecord [] filterRecords, DisksData.Folder folder)
        {
            return null;
        }

        /// <summary>
        /// Returning null adds no file menu items; the records are shown only through the info
        /// controls.
        /// </summary>
        public MenuItem [] GetFileMenus(FilterRecord [] filterRecords, DisksData.File file)
        {
            return null;
        }
    }
}
