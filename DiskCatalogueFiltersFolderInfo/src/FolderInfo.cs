using System.Collections;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.FolderInfo
{
	/// <summary>
	/// Get folder info
	/// </summary>
	public class FolderInfo : IAttributeFilter, System.IDisposable
	{
		public const string FILTER_NAME = "Folder Description Info";
		private static string[] ATTR_NAMES = new string[]
		{
			"Folder Description",
		};

		public FolderInfo()
		{
		}

		#region IDisposable Members

		public void Dispose()
		{
		}
		#endregion
		
		#region IAttributeFilter Members
		/// <summary>
		/// Unique Filter Name
		/// </summary>
		public string FilterName
		{
			get
			{
				return FILTER_NAME;
			}
		}

		/// <summary>
		/// File attribute names provided by the Filter
		/// </summary>
		public string[] AttributeNames
		{
			get
			{
				return ATTR_NAMES;
			}
		}

		public string LocalizedFilterName
		{
			get
			{
				return Loc.GetString( "FILTER_NAME");
			}
		}

		public string[] LocalizedAttributeNames
		{
			get
			{
				// The localized names are one resource string separated by '^', in the same order
				// as ATTR_NAMES.
				return Loc.GetString( "ATTR_NAMES").Split( '^');
			}
		}

		private void AddFolderInfo( string fullFolderName, DisksData data, DisksData.Folder folder, int filterID)
		{
			try
			{
				// Read the description files
				ArrayList descriptions = new ArrayList();

				foreach ( string name in FilterConfig.Cfg.NamesList)
				{
					// A failure on one name is ignored so the other names are still tried.
					try
					{
						string fileName = System.IO.Path.Combine( fullFolderName, name);
						// A limit of 0 tells FileReader to read the whole file.
						FileReader fr = new FileReader( fileName, FilterConfig.Cfg.EnableLimit ? FilterConfig.Cfg.MaxBytes : 0);
						if ( fr.ReadInfo())
						{
							descriptions.Add( fr);
						}
					}
					catch ( System.Exception)
					{
					}
				}

				// With no readable description file Encode returns null, and the folder's existing
				// attribute is left untouched.
				byte[] data4Folder = Encode( descriptions);
				if ( data4Folder != null)
				{
					// An existing attribute for this filter is overwritten so a folder never holds
					// two of them.
					DisksData.FolderAttribute foldAttr = MiscFunc.GetFolderAttribute( folder, filterID);
					if ( foldAttr == null)
					{
						data.FolderAttributes.AddFolderAttribute( folder, filterID, data4Folder);
					}
					else
					{
						foldAttr.AttributeValue = data4Folder;
					}
				}
			}
			catch ( System.Exception)
			{
			}
		}

		/// <summary>
		/// Encode array to binary structure
		/// </summary>
		/// <param name="descriptions"></param>
		/// <returns></returns>
		private byte[] Encode( System.Collections.ArrayList descriptions)
		{
			byte[] res = null;
			if ( ( descriptions != null) && ( descriptions.Count > 0))
			{
				// Get the full size for the data
				int len = 0;
				// Each entry takes a 4-byte name length, the name in UTF-16 (2 bytes per char), a
				// 4-byte content length, then the content. Example: "dirinfo" with 100 bytes of
				// content gives 4 + 14 + 4 + 100 = 122 bytes.
				foreach ( FileReader fr in descriptions)
				{
					/*               name length + name + data length + data*/
					len += sizeof( int) + fr.JustName.Length * 2 + sizeof( int) + fr.ContentLength;
				}

				// Create and fill the array
				res = new byte[len];
				int offset = 0;
				foreach ( FileReader fr in descriptions)
				{
					byte[] name = System.Text.Encoding.Unicode.GetBytes( fr.JustName);
					
					MiscFunc.UIntToBytes( (uint)name.Length, res, offset);
					offset += sizeof( int);
					System.Array.Copy( name, 0, res, offset, name.Length);
					offset += name.Length;

					MiscFunc.UIntToBytes( (uint)fr.ContentLength, res, offset);
					offset += sizeof( int);
					System.Array.Copy( fr.Content, 0, res, offset, fr.ContentLength);
					offset += fr.ContentLength;
				}
			}

			return res;
		}

		public void ProcessFile( 
			IDataAccessor dataAccessor, 
			System.Windows.Forms.Form parentForm, 
			DiskCatalogue.Common.DisksData data, 
			DiskCatalogue.Common.DisksData.File file, 
			DiskCatalogue.Common.FilterRecord[] attributesToProcess)
		{
		}

		/// <summary>
		/// Add Folder information
		/// </summary>
		/// <param name="folder"></param>
		/// <param name="attributesToProcess"></param>
		public void ProcessFolder( 
			IDataAccessor dataAccessor, 
			System.Windows.Forms.Form parentForm, 
			DiskCatalogue.Common.DisksData data, 
			DiskCatalogue.Common.DisksData.Folder folder, 
			DiskCatalogue.Common.FilterRecord[] attributesToProcess)
		{
			// Deleted or detached folders are skipped; new ones (a scan's rows) are read.
			if ( ( folder.RowState != System.Data.DataRowState.Deleted) &&
				 ( folder.RowState != System.Data.DataRowState.Detached))
			{
				string fullFolderName = MiscFunc.FormatFileName( folder.Disk.DiskRoot, folder.FullName, string.Empty);

				foreach ( FilterRecord fr in attributesToProcess)
				{
					// The attribute name is matched case-insensitively against the single name
					// this filter provides.
					if ( string.Compare( fr.AttributeName, ATTR_NAMES[0], true) == 0)
					{
						// Only one attribute is provided by this filter, always add
						AddFolderInfo( fullFolderName, data, folder, fr.FilterID);
					}
				}
			}
		}

		public void ProcessDisk( 
			IDataAccessor dataAccessor, 
			System.Windows.Forms.Form parentForm, 
			DiskCatalogue.Common.DisksData data, 
			DiskCatalogue.Common.DisksData.Disk disk, 
			DiskCatalogue.Common.FilterRecord[] attributesToProcess)
		{
		}

		public System.Windows.Forms.Control GetShowInfoControl( 
			DiskCatalogue.Common.DisksData.FileAttribute attribute, 
			string attributeName)
		{
			return null;
		}

		public System.Windows.Forms.Control GetShowInfoControl( 
			DiskCatalogue.Common.DisksData.DiskAttribute attribute, 
			string attributeName)
		{
			return null;
		}

		public System.Windows.Forms.Control GetShowInfoControl( 
			DiskCatalogue.Common.DisksData.FolderAttribute attribute, 
			string attributeName)
		{
			ctlDisplayFolderInfo ctrl = new ctlDisplayFolderInfo( attribute);
			return ctrl;
		}

		public void SetInfoControlData( 
			System.Windows.Forms.Control control, 
			DiskCatalogue.Common.DisksData.FileAttribute attribute)
		{
		}

		public void SetInfoControlData( 
			System.Windows.Forms.Control control, 
			DiskCatalogue.Common.DisksData.DiskAttribute attribute)
		{
		}

		public void SetInfoControlData( 
			System.Windows.Forms.Control control, 
			DiskCatalogue.Common.DisksData.FolderAttribute attribute)
		{
			if ( control is ctlDisplayFolderInfo)
			{
				((ctlDisplayFolderInfo)control).Attribute = attribute;
			}
		}

		public IOptionsControl GetConfigurationControl()
		{
			return new ctlOptions();
		}

		public void SetConfigString( string configStr)
		{
			FilterConfig.Cfg.ConfigString = configStr;
		}

		public string GetConfigString()
		{
			return FilterConfig.Cfg.ConfigString;
		}

		/// <summary>
		/// Get disk menus added by plugins
		/// </summary>
		/// <param name="filterRecords">Filter records selected for the specified attribute</param>
		/// <param name="disk">Disk</param>
		/// <returns>Array of System.Windows.Forms.MenuItem objects</returns>
		public System.Windows.Forms.MenuItem[] GetDiskMenus( DiskCatalogue.Common.FilterRecord[] filterRecords, DiskCatalogue.Common.DisksData.Disk disk)
		{
			return null;
		}

		/// <summary>
		/// Get folder menus added by plugins
		/// </summary>
		/// <param name="filterRecords">Filter records selected for the specified attribute</param>
		/// <param name="folder">Folder</param>
		/// <returns>Array of System.Windows.Forms.MenuItem objects</returns>
		public System.Windows.Forms.MenuItem[] GetFolderMenus( DiskCatalogue.Common.FilterRecord[] filterRecords, DiskCatalogue.Common.DisksData.Folder folder)
		{
			return null;
		}

		/// <summary>
		/// Get file menus added by plugins
		/// </summary>
		/// <param name="filterRecords">Filter records selected for the specified attribute</param>
		/// <param name="file">File</param>
		/// <returns>Array of System.Windows.Forms.MenuItem objects</returns>
		public System.Windows.Forms.MenuItem[] GetFileMenus( DiskCatalogue.Common.FilterRecord[] filterRecords, DiskCatalogue.Common.DisksData.File file)
		{
			return null;
		}
		#endregion
	}
}
