/*
 * Implements IAttributeFilter for three user-defined attributes, one each for disks, folders and
 * files, whose values are entered by the user rather than computed, so the Process methods do
 * nothing. GetShowInfoControl builds a ctlDisplayInfo only for the attribute name matching its
 * object kind, and SetInfoControlData later points such a control at new data. Configuration lives
 * in the static FilterConfig.Cfg, which Dispose also uses to delete temp files. A Get*Menus call
 * stores the chosen object and filter records in instance fields, and OnEditMenuClick reads them
 * when its menu item is clicked to open frmEditList.
 */
using System;
using System.Data.OleDb;
using System.Resources;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DisksData=DiskCatalogue.Common.DisksData;
using File=DiskCatalogue.Common.DisksData.File;


namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// User defined information attribute in IAttributeFilter design
	/// </summary>
	public class UserDefinedInfo : IAttributeFilter, IDisposable
	{
		public const string FILTER_NAME = "User Defined Info";
		/// <summary>
		/// The order is relied on by index: 0 is disk, 1 is folder and 2 is file, in both
		/// GetShowInfoControl and the Get*Menus methods.
		/// </summary>
		internal static readonly string[] ATTR_NAMES = new string[]
			{
				"User Defined Disk Data",
				"User Defined Folder Data",
				"User Defined File Data"
			};

		public UserDefinedInfo()
		{
		}


		/// <summary>
		/// releases resources
		/// </summary>
		public void Dispose()
		{
			// releases resources
			FilterConfig.Cfg.DeleteTempFiles();
		}


		public string FilterName { get { return FILTER_NAME; } }
		public string[] AttributeNames { get { return ATTR_NAMES; } }

		public string LocalizedFilterName { get { return Loc.GetString("FILTER_NAME"); } }
		/// <summary>
		/// The resource holds every name in one string separated by '^', so "A^B^C" becomes three
		/// entries.
		/// </summary>
		public string[] LocalizedAttributeNames { get { return Loc.GetString("ATTR_NAMES").Split('^'); } }

		public void ProcessFile(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.File file, FilterRecord[] attributesToProcess)
		{
			// do nothing, since processiong is user interactive
		}

		public void ProcessFolder(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Folder folder, FilterRecord[] attributesToProcess)
		{
			// do nothing, since processiong is user interactive
		}

		public void ProcessDisk(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Disk disk, FilterRecord[] attributesToProcess)
		{
			// do nothing, since processiong is user interactive
		}

		public Control GetShowInfoControl(DisksData.FileAttribute attribute, string attributeName)
		{
			Control ret = null;
			// The match ignores case, so "user defined file data" also matches. Any other name
			// makes this return null.
			if(String.Compare(
				attributeName,
				ATTR_NAMES[2],
				true) == 0)
			{
				ret = new ctlDisplayInfo(
					null,
					null,
					attribute);
			}
			return ret;
		}

		public Control GetShowInfoControl(DisksData.DiskAttribute attribute, string attributeName)
		{
			Control ret = null;
			if(String.Compare(
				attributeName,
				ATTR_NAMES[0],
				true) == 0)
			{
				ret = new ctlDisplayInfo(
					attribute,
					null,
					null);
			}
			return ret;
		}

		public Control GetShowInfoControl(DisksData.FolderAttribute attribute, string attributeName)
		{
			Control ret = null;
			if(String.Compare(
				attributeName,
				ATTR_NAMES[1],
				true) == 0)
			{
				ret = new ctlDisplayInfo(
					null,
					attribute,
					null);
			}
			return ret;
		}

		public void SetInfoControlData(Control control, DisksData.FileAttribute attribute)
		{
			// A control of any other type is left unchanged.
			if(control is ctlDisplayInfo)
			{
				(control as ctlDisplayInfo).Attribute = attribute;
			}
		}

		public void SetInfoControlData(Control control, DisksData.DiskAttribute attribute)
		{
			if(control is ctlDisplayInfo)
			{
				(control as ctlDisplayInfo).Attribute = attribute;
			}
		}

		public void SetInfoControlData(Control control, DisksData.FolderAttribute attribute)
		{
			if(control is ctlDisplayInfo)
			{
				(control as ctlDisplayInfo).Attribute = attribute;
			}
		}

		public DiskCatalogue.Common.IOptionsControl GetConfigurationControl()
		{
			return new ctlOptions();
		}

		public void SetConfigString(string configStr)
		{
			// Cfg is static, so every instance of this filter reads and writes the same
			// configuration.
			FilterConfig.Cfg.ConfigString = configStr;
		}

		public string GetConfigString()
		{
			return FilterConfig.Cfg.ConfigString;
		}


		/// <summary>
		/// Set by the Get*Menus methods and read by OnEditMenuClick. After a Get*Menus call, at
		/// most one of the three objects is non-null.
		/// </summary>
		DisksData.Disk menuDisk = null;
		DisksData.Folder menuFolder = null;
		DisksData.File menuFile = null;
		FilterRecord[] menuFilterRecords = null;

		private void OnEditMenuClick(Object sender, EventArgs e)
		{
			if(menuFilterRecords != null)
			{
				// Nothing happens if ClearMenuData ran after the menu was built, for example when
				// a later Get*Menus call found no matching attribute.
				if(menuDisk != null || menuFolder != null || menuFile != null)
				{
					using(frmEditList form = new frmEditList(
						menuDisk,
						menuFolder,
						menuFile,
						menuFilterRecords))
					{
						// The using block disposes the dialog once it closes. The currently active
						// form is its owner.
						form.ShowDialog(Form.ActiveForm);
					}
				}
			}
		}

		/// <summary>
		/// Clearing all four fields first means a Get*Menus call that returns null also drops an
		/// earlier selection, so a stale menu item does nothing when clicked.
		/// </summary>
		private void ClearMenuData()
		{
			this.menuDisk = null;
			this.menuFolder = null;
			this.menuFile = null;
			this.menuFilterRecords = null;
		}

		/// <summary>
		/// The comparison is exact and case-sensitive, unlike the one in GetShowInfoControl. A null
		/// filterRecords array makes the foreach throw.
		/// </summary>
		private bool IsAttrPresent(FilterRecord[] filterRecords, string attrName)
		{
			foreach(FilterRecord fr in filterRecords)
			{
				if(fr.AttributeName == attrName)
				{
					return true;
				}
			}
			return false;
		}

		public MenuItem[] GetDiskMenus(FilterRecord[] filterRecords, DisksData.Disk disk)
		{
			ClearMenuData();
			// The disk must be non-null and the records must include "User Defined Disk Data". If
			// either check fails, no menu is returned.
			if(disk != null && IsAttrPresent(filterRecords, ATTR_NAMES[0]))
			{
				this.menuDisk = disk;
				this.menuFilterRecords = filterRecords;
				// The handler receives no disk argument, so the click relies on the fields set
				// just above.
				return new MenuItem[]{
					new MenuItem(Loc.GetString("UserDefinedInfo.MenuEdit"), new EventHandler(OnEditMenuClick))
				};
			}
			return null;
		}

		public MenuItem[] GetFolderMenus(FilterRecord[] filterRecords, DisksData.Folder folder)
		{
			ClearMenuData();
			// The same rule applies as for disks, using the folder attribute at index 1.
			if(folder != null && IsAttrPresent(filterRecords, ATTR_NAMES[1]))
			{
				this.menuFolder = folder;
				this.menuFilterRecords = filterRecords;
				return new MenuItem[]{
					new MenuItem(Loc.GetString("UserDefinedInfo.MenuEdit"), new EventHandler(OnEditMenuClick))
				};
			}
			return null;
		}

		public MenuItem[] GetFileMenus(FilterRecord[] filterRecords, DisksData.File file)
		{
			ClearMenuData();
			// The same rule applies, using the file attribute at index 2.
			if(file != null && IsAttrPresent(filterRecords, ATTR_NAMES[2]))
			{
				this.menuFile = file;
				this.menuFilterRecords = filterRecords;
				return new MenuItem[]{
					new MenuItem(Loc.GetString("UserDefinedInfo.MenuEdit"), new EventHandler(OnEditMenuClick))
				};
			}
			return null;
		}
	}
}
