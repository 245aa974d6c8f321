/*
 * Reads Windows version resources from catalogued files and stores them as a per-file attribute,
 * and supplies the hooks the host uses to show and configure that attribute. ProcessFile skips
 * removed rows and builds the file's full path. For each requested record named "Version", it
 * calls AddVersionInfo when the shared FilterConfig.Cfg allows all files or lists the file's
 * extension. AddVersionInfo packs eighteen version fields into one UTF-8 byte value and adds or
 * overwrites the attribute row. Folder and disk processing, menus and non-file display controls do
 * nothing or return null.
 */
using System;
using System.IO;
using System.Text;
using System.Data;
using System.Windows.Forms;
using DiskCatalogue.Common;
using DiskCatalogue.Controls;
using System.Diagnostics;

namespace DiskCatalogue.Filters.FileVersionInfo
{
	public class FileVersionInfoFilter : IAttributeFilter, IDisposable
	{
		public FileVersionInfoFilter()
		{
		}
		#region IAttributeFilter Members
		public const String FILTER_NAME = "File Version Info";
		/// <summary>
		/// The single attribute this filter produces; ProcessFile matches requests against element
		/// 0, so its position matters.
		/// </summary>
		private static String[] ATTR_NAMES = { "Version" };
		public void Dispose(){}

		public System.String FilterName
		{
			get
			{
				return FILTER_NAME;
			}
		}

		public System.String[] AttributeNames
		{
			get
			{
				  return ATTR_NAMES;
			}
		}

		public System.String LocalizedFilterName
		{
			get
			{
				return Loc.GetString("FILTER_NAME");
			}
		}

		public System.String[] LocalizedAttributeNames
		{
			get
			{
				// The localized names come as one resource string split on '^', so "A^B" yields
				// two names and a string without '^' yields one.
				String[] names = Loc.GetString("ATTR_NAMES").Split(new[]{'^'});
				return names;
			}
		}

		private void AddVersionInfo(String fullFileName, DisksData data, DisksData.File file, int filterID)
		{
			// Any exception while reading the file or storing the value is swallowed here, so it
			// never reaches ProcessFile's caller, and the file keeps whatever attribute it had.
			try
			{
				System.Diagnostics.FileVersionInfo info = System.Diagnostics.FileVersionInfo.GetVersionInfo(fullFileName);
				// A value is stored only when the file or product version is non-empty, so
				// unversioned files get no new attribute and an older one is left as it was.
				if (info.FileVersion.Length > 0 || info.ProductVersion.Length > 0){
					StringBuilder str = new StringBuilder();
					// Every field, the last included, ends in \x01, so splitting the decoded value
					// on \x01 gives 18 fields plus an empty trailing element. Readers depend on
					// this field order, and boolean flags appear as "True" or "False".
					str.AppendFormat("{0}\x01", info.FileVersion);
					str.AppendFormat("{0}\x01", info.FileDescription);
					str.AppendFormat("{0}\x01", info.LegalCopyright);
					str.AppendFormat("{0}\x01", info.CompanyName);
					str.AppendFormat("{0}\x01", info.InternalName);
					str.AppendFormat("{0}\x01", info.Language);
					str.AppendFormat("{0}\x01", info.OriginalFilename);
					str.AppendFormat("{0}\x01", info.ProductName);
					str.AppendFormat("{0}\x01", info.ProductVersion);
					str.AppendFormat("{0}\x01", info.Comments);
					str.AppendFormat("{0}\x01", info.IsDebug);
					str.AppendFormat("{0}\x01", info.IsPatched);
					str.AppendFormat("{0}\x01", info.IsPreRelease);
					str.AppendFormat("{0}\x01", info.IsPrivateBuild);
					str.AppendFormat("{0}\x01", info.IsSpecialBuild);
					str.AppendFormat("{0}\x01", info.LegalTrademarks);
					str.AppendFormat("{0}\x01", info.PrivateBuild);
					str.AppendFormat("{0}\x01", info.SpecialBuild);
					Byte[] attrVal = Encoding.UTF8.GetBytes(str.ToString());
					// An existing attribute for this file and filter ID is looked up first, so
					// re-scanning a file replaces its value instead of adding a duplicate row.
					DisksData.FileAttribute attr = MiscFunc.GetFileAttribute(file, filterID);
					if (attr == null)
					{
						data.FileAttributes.AddFileAttribute(file, filterID, attrVal);
					}
					else
					{
						attr.AttributeValue = attrVal;
					}
				}
			}
			catch (Exception){}
		}

		public void ProcessFile(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.File file, FilterRecord[] attributesToProcess)
		{
			// Deleted or detached rows are skipped because reading their Folder or Name columns
			// would throw.
			if (file.RowState != DataRowState.Deleted && file.RowState != DataRowState.Detached)
			{
				String fullFileName = MiscFunc.FormatFileName(file.Folder.Disk.DiskRoot, file.Folder.FullName, file.Name);
				foreach (FilterRecord rec in attributesToProcess)
				{
					// The match ignores case, and records for any other attribute name are
					// ignored.
					if (String.Compare(rec.AttributeName, ATTR_NAMES[0], true) == 0)
					{
						// Path.GetExtension keeps the leading dot, so "app.exe" gives ".exe" and a
						// name without an extension gives "".
						if (FilterConfig.Cfg.ProcessAllFiles || MiscFunc.ListContainsExt(FilterConfig.Cfg.ExtList, Path.GetExtension(file.Name)))
						{
							// If several records match, each one gets its own attribute, stored
							// under its own FilterID.
							AddVersionInfo(fullFileName, data, file, rec.FilterID);
						}
					}
				}
			}
		}

		public void ProcessFolder(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Folder folder, FilterRecord[] attributesToProcess)
		{
			//do nothing
		}

		public void ProcessDisk(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Disk disk, FilterRecord[] attributesToProcess)
		{
			//do nothing
		}
		#endregion

		public System.Windows.Forms.Control GetShowInfoControl(DisksData.FileAttribute attribute, String attributeName)
		{
			// Each call builds a new display control. SetInfoControlData later reuses it by
			// swapping in another attribute.
			ctlDisplayVersionInfo ctl = new ctlDisplayVersionInfo(attribute);
			return ctl;
		}
		public System.Windows.Forms.Control GetShowInfoControl(DisksData.DiskAttribute attribute, String attributeName)
		{
			return null;
		}
		public System.Windows.Forms.Control GetShowInfoControl(DisksData.FolderAttribute attribute, String attributeName)
		{
			return null;
		}

		public void SetInfoControlData(System.Windows.Forms.Control control, DisksData.FileAttribute attribute)
		{
			// Controls of any other type are left untouched.
			if (control is ctlDisplayVersionInfo)
			{
				(control as ctlDisplayVersionInfo).Attribute = attribute;
			}
		}

		public void SetInfoControlData(System.Windows.Forms.Control control, DisksData.DiskAttribute attribute)
		{
		}

		public void SetInfoControlData(System.Windows.Forms.Control control, DisksData.FolderAttribute attribute)
		{
		}
        #region IAttributeFilter Members


		public IOptionsControl GetConfigurationControl()
		{
			return new ctlOptions();
		}


		public void SetConfigString(System.String configStr)
		{
			// The config lives in the static FilterConfig.Cfg, so every filter instance and the
			// options page share it.
			FilterConfig.Cfg.ConfigString = configStr;
		}

		public String GetConfigString()
		{
			return FilterConfig.Cfg.ConfigString;
		}

		public System.Windows.Forms.MenuItem[] GetDiskMenus(FilterRecord[] filterRecords, DisksData.Disk disk)
		{
			return null;
		}

		public System.Windows.Forms.MenuItem[] GetFolderMenus(FilterRecord[] filterRecords, DisksData.Folder folder)
		{
			return null;
		}

		public System.Windows.Forms.MenuItem[] GetFileMenus(FilterRecord[] filterRecords, DisksData.File file)
		{
			return null;
		}

		#endregion
	}
}
