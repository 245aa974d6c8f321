/*
 * Implements the catalogue's attribute-filter interface for a single folder-level FreeDB Info
 * attribute. The file, folder and disk processing hooks do nothing, and of the display hooks only
 * folder attributes with that name get a ctlDisplayFreeDBInfo control. Menus are built per folder,
 * and a disk's menus are those of its root folder. When the filter records include the attribute
 * and the folder holds an .mp3 file or already has the attribute, a Manage item is returned, and
 * the folder and records are stored for its click handler. Each menu request clears that stored
 * pair first, so the handler acts on the last folder a menu was built for.
 */
using System;
using System.IO;
using System.Data;
using System.Text;
using System.Windows.Forms;

using DiskCatalogue.Common;
using Folder = DiskCatalogue.Common.DisksData.Folder;
using Disk = DiskCatalogue.Common.DisksData.Disk;
using FileAttribute = DiskCatalogue.Common.DisksData.FileAttribute;
using DiskAttribute = DiskCatalogue.Common.DisksData.DiskAttribute;
using FolderAttribute = DiskCatalogue.Common.DisksData.FolderAttribute;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
    public class MP3FreeDBInfo : IAttributeFilter, IDisposable
    {
        /// <summary>
        /// Non-localized name returned by FilterName; LocalizedFilterName reads its text from
        /// resources instead.
        /// </summary>
        public const string FILTER_NAME = @"MP3 FreeDB Info";

        #region Variables

        /// <summary>
        /// The filter's single attribute; display and menu checks compare against element 0.
        /// </summary>
        internal static string[] ATTR_NAMES = new string[] { @"FreeDB Info" };

        /// <summary>
        /// Captured when the Manage menu is built and read back by OnManageMenuClick; both are
        /// cleared whenever a new menu is requested.
        /// </summary>
        private Folder menuFolder = null;
        private FilterRecord[] menuFilterRecords = null;

        #endregion

        #region Class Constructor

        public MP3FreeDBInfo()
        {
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
        }

        #endregion

        #region Property Overrides

        public string FilterName
        {
            get { return FILTER_NAME; }
        }

        public string[] AttributeNames
        {
            get { return ATTR_NAMES; }
        }

        public string LocalizedFilterName
        {
            get { return Loc.GetString( "FILTER_NAME" ); }
        }

        public string[] LocalizedAttributeNames
        {
            // The resource string holds every localized attribute name, separated by '^'.
            get { return Loc.GetString( "ATTR_NAMES" ).Split( new char[] { '^' } ); }
        }

        #endregion

        #region Process Methods

        /// <summary>
        /// File, folder and disk processing leave the data untouched; the filter acts through the
        /// Manage dialog on the folder menu.
        /// </summary>
        public void ProcessFile( IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.File file, FilterRecord[] attributesToProcess )
        {
        }

        public void ProcessFolder( IDataAccessor dataAccessor, Form parentForm, DisksData data, Folder folder, FilterRecord[] attributesToProcess )
        {
        }

        public void ProcessDisk( IDataAccessor dataAccessor, Form parentForm, DisksData data, Disk disk, FilterRecord[] attributesToProcess )
        {
        }

        #endregion

        #region Info Display Methods

        public Control GetShowInfoControl( FileAttribute attribute, string attributeName )
        {
            return null;
        }

        public Control GetShowInfoControl( DiskAttribute attribute, string attributeName )
        {
            return null;
        }

        /// <summary>
        /// Matches the attribute name against ATTR_NAMES[0] ignoring case; any other name returns
        /// null.
        /// </summary>
        public Control GetShowInfoControl( FolderAttribute attribute, string attributeName )
        {
            Control result = null;

            if( String.Compare( attributeName, ATTR_NAMES[0], true ) == 0 )
            {
                result = new ctlDisplayFreeDBInfo( attribute );
            }

            return result;
        }

        public void SetInfoControlData( Control control, FileAttribute attribute )
        {
        }

        public void SetInfoControlData( Control control, DiskAttribute attribute )
        {
        }

        /// <summary>
        /// Passes the attribute only to a ctlDisplayFreeDBInfo; other controls are left unchanged.
        /// </summary>
        public void SetInfoControlData( Control control, FolderAttribute attribute )
        {
            if( control is ctlDisplayFreeDBInfo )
                ( control as ctlDisplayFreeDBInfo ).Attribute = attribute;
        }

        #endregion

        #region Config-Specific Methods

        public IOptionsControl GetConfigurationControl()
        {
            return new ctlOptions();
        }

        /// <summary>
        /// Configuration lives in the shared FilterConfig.Cfg instance, so this method and
        /// GetConfigString read and write the same string.
        /// </summary>
        public void SetConfigString( string configStr )
        {
            FilterConfig.Cfg.ConfigString = configStr;
        }

        public string GetConfigString()
        {
            return FilterConfig.Cfg.ConfigString;
        }

        #endregion

        #region Menus Methods

        /// <summary>
        /// Exact, case-sensitive name match, unlike GetFilterID, which ignores case.
        /// </summary>
        private bool IsAttrPresent( FilterRecord[] filterRecords, string attrName )
        {
            foreach( FilterRecord rec in filterRecords )
            {
                if( rec.AttributeName == attrName )
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Opens the manage dialog modally, owned by the active form, for the folder captured by
        /// the last menu build. It does nothing once ClearMenuData has run, and the using block
        /// disposes the form after it closes.
        /// </summary>
        private void OnManageMenuClick( object sender, EventArgs e )
        {
            if( menuFilterRecords != null &&
                menuFolder != null )
            {
                using( frmManageFolderEntries frm = new frmManageFolderEntries( menuFolder, menuFilterRecords ) )
                {
                    frm.ShowDialog( Form.ActiveForm );
                }
            }
        }

        private void ClearMenuData()
        {
            menuFolder = null;
            menuFilterRecords = null;
        }

        /// <summary>
        /// True as soon as any file returned by GetFiles has a .mp3 extension in any letter case,
        /// for example 'Track01.MP3'; a null folder gives false.
        /// </summary>
        private bool FolderContainsMP3s( Folder folder )
        {
            bool result = false;
            if( folder != null )
            {
                DisksData.File[] files = folder.GetFiles();
                foreach( DisksData.File file in files )
                {
                    string fileExt = Path.GetExtension( MiscFunc.SafeToString( file.Name, String.Empty ) );
                    if( String.Compare( fileExt, @".mp3", true ) == 0 )
                    {
                        result = true;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Resolves the root folder through the disk's DataSet and reuses the folder menu logic; a
        /// null disk returns no menus.
        /// </summary>
        public MenuItem[] GetDiskMenus( FilterRecord[] filterRecords, Disk disk )
        {
            ClearMenuData();
            if( disk != null )
            {
                Folder rootFolder = MiscFunc.GetDiskRootFolder( disk, disk.Table.DataSet as DisksData );
                return GetFolderMenus( filterRecords, rootFolder );
            }
            return null;
        }

        /// <summary>
        /// Returns the FilterID of the first record whose attribute name matches ignoring case, or
        /// -1 when none does.
        /// </summary>
        private int GetFilterID( FilterRecord[] filterRecords, String attrName )
        {
            foreach( FilterRecord filtrec in filterRecords )
            {
                if( String.Compare(filtrec.AttributeName, attrName, true ) == 0 )
                    return filtrec.FilterID;
            }
            return -1;
        }

        /// <summary>
        /// True when the folder already carries an attribute with the filter ID registered for
        /// attrName; a null folder or an unregistered name gives false.
        /// </summary>
        private bool AttributeExists( Folder folder, FilterRecord[] filterRecords, string attrName )
        {
            if( folder != null )
            {
                int filterID = GetFilterID( filterRecords, attrName );
                if( filterID >= 0 )
                {
                    FolderAttribute[] attributes = folder.GetFolderAttributes();
                    foreach( FolderAttribute recattr in attributes )
                    {
                        if( recattr.FilterID == filterID )
                            return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Returns null, with the stored pair cleared, unless the folder is non-null, the records
        /// include the FreeDB attribute, and the folder holds an .mp3 file or already has that
        /// attribute.
        /// </summary>
        public MenuItem[] GetFolderMenus( FilterRecord[] filterRecords, Folder folder )
        {
            ClearMenuData();
            
            bool mp3FilesExist = FolderContainsMP3s( folder );
            
            bool attrFreeDBInfoExists = mp3FilesExist || AttributeExists( folder, filterRecords, ATTR_NAMES[0] );

            if( folder != null &&
                IsAttrPresent( filterRecords, ATTR_NAMES[0] ) )
            {
                if( mp3FilesExist || attrFreeDBInfoExists )
                {
                    menuFolder = folder;
                    menuFilterRecords = filterRecords;

                    return new MenuItem[] {
                                              new MenuItem( Loc.GetString("MP3FreeDBInfo.MenuManage"), new EventHandler( OnManageMenuClick ) )
                                          };
                }
            }

            return null;
        }

        /// <summary>
        /// No per-file menus are offered.
        /// </summary>
        public MenuItem[] GetFileMenus( FilterRecord[] filterRecords, DisksData.File file )
        {
            return null;
        }

        #endregion
    }
}
