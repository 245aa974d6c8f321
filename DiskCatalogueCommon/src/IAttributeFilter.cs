/*
 * Declares what a filter must provide to the host: plain and localized names for itself and its
 * attributes, processing of a disk, folder or file within a DisksData set, controls to show an
 * attribute row, a configuration string with its options control, and context menus.
 */
using System;
using System.Windows.Forms;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// The contract of a filter plug-in: it reads extra attributes of disks, folders and
	/// files, shows them and offers menus for them.
	/// </summary>
	public interface IAttributeFilter : IDisposable
	{
		string FilterName { get; }
		string[] AttributeNames { get; }
		string LocalizedFilterName { get; }
		string[] LocalizedAttributeNames { get; }

		/// <summary>
		/// Each Process method gets the accessor, a parent form, the whole DisksData set and the
		/// one row to handle, plus the FilterRecord entries to process for it.
		/// </summary>
		void ProcessFile(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.File file, FilterRecord[] attributesToProcess);
		void ProcessFolder(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Folder folder, FilterRecord[] attributesToProcess);
		void ProcessDisk(IDataAccessor dataAccessor, Form parentForm, DisksData data, DisksData.Disk disk, FilterRecord[] attributesToProcess);

		Control GetShowInfoControl(DisksData.FileAttribute attribute, string attributeName);
		Control GetShowInfoControl(DisksData.DiskAttribute attribute, string attributeName);
		Control GetShowInfoControl(DisksData.FolderAttribute attribute, string attributeName);
		void SetInfoControlData(Control control, DisksData.FileAttribute attribute);
		void SetInfoControlData(Control control, DisksData.DiskAttribute attribute);
		void SetInfoControlData(Control control, DisksData.FolderAttribute attribute);

		IOptionsControl GetConfigurationControl();
		/// <summary>
		/// SetConfigString and GetConfigString pass all of the filter's settings as one string.
		/// </summary>
		void SetConfigString(string configStr);
		string GetConfigString();

		MenuItem[] GetDiskMenus(FilterRecord[] filterRecords, DisksData.Disk disk);
		MenuItem[] GetFolderMenus(FilterRecord[] filterRecords, DisksData.Folder folder);
		MenuItem[] GetFileMenus(FilterRecord[] filterRecords, DisksData.File file);
	}
}
