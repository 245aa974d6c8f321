/*
 * Edits the list of user defined records attached to one disk, folder or file, taking whichever is
 * passed non-null first in that order. The records are read once from the attribute row into an
 * in-memory UserInfoRecords. The list box holds one line per record in the same order, which
 * SelectedRecord relies on. Changes touch only that copy until OK calls WriteAttribute, so Cancel
 * leaves the row as it was.
 */
using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// Editor of the user defined records of one disk, folder or file. OK writes the records
	/// into the item's attribute row in its DisksData; the program saves that afterwards.
	/// </summary>
	public partial class frmEditList : Form
	{
		private DisksData.Disk disk;
		private DisksData.Folder folder;
		private DisksData.File file;
		private int filterID = -1;
		private UserInfoRecords records = new UserInfoRecords();
		/// <summary>
		/// True while ShowRecord fills the editors, so the TextChanged handlers do not write those
		/// values back into the record.
		/// </summary>
		private bool showingRecord = false;

		public frmEditList(DisksData.Disk disk, DisksData.Folder folder, DisksData.File file, FilterRecord[] filterRecords)
		{
			InitializeComponent();
			this.disk = disk;
			this.folder = folder;
			this.file = file;
			// Uses index 0, 1 or 2 for disk, folder or file. The name must match exactly, and
			// filterID stays -1 when none does.
			string attrName = UserDefinedInfo.ATTR_NAMES[disk != null ? 0 : folder != null ? 1 : 2];
			foreach (FilterRecord fr in filterRecords)
				if (fr.AttributeName == attrName)
					filterID = fr.FilterID;
			DataRow attr = AttributeRow;
			if (attr != null && !attr.IsNull("AttributeValue"))
				records.FromByteArray((byte[])attr["AttributeValue"]);
			for (int i = 0; i < records.RecordCount; i++)
				lbxRecords.Items.Add(ctlDisplayInfo.ListText(records[i]));
			// Selecting the first line raises SelectedIndexChanged, which shows that record. An
			// empty list needs ShowRecord(null) called directly to clear and disable the editors.
			if (lbxRecords.Items.Count > 0)
				lbxRecords.SelectedIndex = 0;
			else
				ShowRecord(null);
		}

		/// <summary>
		/// The item's attribute row of this plug-in, or null.
		/// </summary>
		private DataRow AttributeRow
		{
			get
			{
				if (disk != null)
					return MiscFunc.GetDiskAttribute(disk, filterID);
				if (folder != null)
					return MiscFunc.GetFolderAttribute(folder, filterID);
				return MiscFunc.GetFileAttribute(file, filterID);
			}
		}

		/// <summary>
		/// Stores the records in the attribute row: updates it, adds one, or deletes it when no
		/// record is left.
		/// </summary>
		private void WriteAttribute()
		{
			DataRow attr = AttributeRow;
			// With no records left the value is null, so an existing row is deleted and a missing
			// one is not created.
			byte[] value = records.RecordCount > 0 ? records.ToByteArray() : null;
			if (value == null)
			{
				if (attr != null)
					attr.Delete();
			}
			else if (attr != null)
				attr["AttributeValue"] = value;
			else if (disk != null)
				((DisksData)disk.Table.DataSet).DiskAttributes.AddDiskAttribute(disk, filterID, value);
			else if (folder != null)
				((DisksData)folder.Table.DataSet).FolderAttributes.AddFolderAttribute(folder, filterID, value);
			else
				((DisksData)file.Table.DataSet).FileAttributes.AddFileAttribute(file, filterID, value);
		}

		private UserInfoRecord SelectedRecord
		{
			get { return records[lbxRecords.SelectedIndex]; }
		}

		private void ShowRecord(UserInfoRecord record)
		{
			showingRecord = true;
			edtTitle.Enabled = record != null;
			edtTitle.Text = record == null ? String.Empty : record.ItemTitle;
			edtText.Visible = record is TextRecord;
			edtText.Text = record is TextRecord ? ((TextRecord)record).Content : String.Empty;
			// Disposes the previous picture before the next one is set. A record whose content
			// cannot be made into an image leaves the picture empty.
			if (picImage.Image != null)
				picImage.Image.Dispose();
			picImage.Image = null;
			try
			{
				if (record is ImageRecord)
					picImage.Image = ((ImageRecord)record).Content;
			}
			catch (Exception)
			{
			}
			picImage.Visible = record is ImageRecord;
			// The file label appears only for records that are neither text nor image, such as
			// CustomRecord.
			lblFile.Visible = record != null && !edtText.Visible && !picImage.Visible;
			lblFile.Text = record == null ? String.Empty : record.FileName;
			btnRemove.Enabled = record != null;
			showingRecord = false;
		}

		private void AddRecord(UserInfoRecord record)
		{
			records.Add(record);
			lbxRecords.SelectedIndex = lbxRecords.Items.Add(ctlDisplayInfo.ListText(record));
		}

		/// <summary>
		/// Asks for a file and returns its bytes, or null when the user cancels or it cannot be
		/// read.
		/// </summary>
		private byte[] ReadFile(string filter, out string path)
		{
			path = null;
			using (OpenFileDialog dlg = new OpenFileDialog())
			{
				dlg.Filter = filter;
				if (dlg.ShowDialog(this) != DialogResult.OK)
					return null;
				// path is set as soon as the dialog returns OK, so it is non-null even when
				// reading then fails and null is returned.
				path = dlg.FileName;
			}
			try
			{
				using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.Read))
				{
					byte[] bytes = new byte[fs.Length];
					fs.Read(bytes, 0, bytes.Length);
					return bytes;
				}
			}
			catch (Exception ex)
			{
				MiscFunc.ShowError(this, ex.Message, false);
				return null;
			}
		}

		private void lbxRecords_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowRecord(SelectedRecord);
		}

		private void edtTitle_TextChanged(object sender, EventArgs e)
		{
			UserInfoRecord record = SelectedRecord;
			if (!showingRecord && record != null)
			{
				record.ItemTitle = edtTitle.Text;
				lbxRecords.Items[lbxRecords.SelectedIndex] = ctlDisplayInfo.ListText(record);
			}
		}

		private void edtText_TextChanged(object sender, EventArgs e)
		{
			if (!showingRecord && SelectedRecord is TextRecord)
				((TextRecord)SelectedRecord).Content = edtText.Text;
		}

		private void btnAddText_Click(object sender, EventArgs e)
		{
			TextRecord record = new TextRecord();
			record.ItemTitle = Loc.GetString("frmEditList.NewText");
			AddRecord(record);
			edtText.Focus();
		}

		private void btnAddImage_Click(object sender, EventArgs e)
		{
			string path;
			byte[] bytes = ReadFile(Loc.GetString("frmEditList.ImageFilter"), out path);
			if (bytes == null)
				return;
			ImageRecord record = new ImageRecord();
			record.RawContent = bytes;
			try
			{
				// Reads Content once and disposes it only to test that the bytes decode as an
				// image. If they do not, the record is dropped and an error names the file.
				record.Content.Dispose();
			}
			catch (Exception)
			{
				MiscFunc.ShowError(this, String.Format(Loc.GetString("frmEditList.errNotAnImage"), path), false);
				return;
			}
			// Image titles drop the extension, while btnAddFile keeps it.
			record.ItemTitle = Path.GetFileNameWithoutExtension(path);
			record.FileName = path;
			AddRecord(record);
		}

		private void btnAddFile_Click(object sender, EventArgs e)
		{
			string path;
			byte[] bytes = ReadFile(Loc.GetString("frmEditList.FileFilter"), out path);
			if (bytes == null)
				return;
			CustomRecord record = new CustomRecord();
			record.Content = bytes;
			record.ItemTitle = Path.GetFileName(path);
			record.FileName = path;
			AddRecord(record);
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			int index = lbxRecords.SelectedIndex;
			if (index < 0)
				return;
			records.Remove(index);
			lbxRecords.Items.RemoveAt(index);
			if (lbxRecords.Items.Count > 0)
				lbxRecords.SelectedIndex = Math.Min(index, lbxRecords.Items.Count - 1);
			else
				ShowRecord(null);
		}

		private void btnOK_Click(object sender, EventArgs e)
		{
			// After the records are written, the form closes with OK through the button's
			// DialogResult.
			WriteAttribute();
		}

		private void frmEditList_Load(object sender, EventArgs e)
		{
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "EditUserDefinedInfo.htm");
		}
	}
}
