using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.UserDefinedInfo
{
	/// <summary>
	/// Shows the user defined records of a disk, folder or file: the list of records, the text
	/// or picture of the selected one, and Open / Save as for its content.
	/// </summary>
	public partial class ctlDisplayInfo : UserControl
	{
		private UserInfoRecords records = new UserInfoRecords();
		private DataRow attribute = null;

		public ctlDisplayInfo(DisksData.DiskAttribute diskAttribute, DisksData.FolderAttribute folderAttribute, DisksData.FileAttribute fileAttribute)
		{
			InitializeComponent();
			Attribute = diskAttribute != null ? (DataRow)diskAttribute : folderAttribute != null ? (DataRow)folderAttribute : fileAttribute;
		}

		/// <summary>
		/// The disk, folder or file attribute row whose records are shown; null shows none.
		/// </summary>
		public DataRow Attribute
		{
			get { return attribute; }
			set
			{
				attribute = value;
				records = new UserInfoRecords();
				if (value != null && !value.IsNull("AttributeValue"))
					records.FromByteArray((byte[])value["AttributeValue"]);
				lbxRecords.Items.Clear();
				for (int i = 0; i < records.RecordCount; i++)
					lbxRecords.Items.Add(ListText(records[i]));
				if (lbxRecords.Items.Count > 0)
					lbxRecords.SelectedIndex = 0;
				else
					ShowRecord(null);
			}
		}

		internal static string ListText(UserInfoRecord record)
		{
			return String.Format("{0} ({1})", record.ItemTitle, record.ItemTypeName);
		}

		/// <summary>
		/// The content of a record as bytes (text as UTF-8); never null.
		/// </summary>
		internal static byte[] RecordBytes(UserInfoRecord record)
		{
			byte[] bytes = null;
			if (record is TextRecord)
				bytes = System.Text.Encoding.UTF8.GetBytes(((TextRecord)record).Content);
			else if (record is ImageRecord)
				bytes = ((ImageRecord)record).RawContent;
			else if (record is CustomRecord)
				bytes = ((CustomRecord)record).Content;
			return bytes == null ? new byte[0] : bytes;
		}

		/// <summary>
		/// The name a record's content is written under: the name of the file it came from, or
		/// its title with ".txt" for texts.
		/// </summary>
		internal static string RecordFileName(UserInfoRecord record)
		{
			string name = Path.GetFileName(record.FileName);
			if (name.Length == 0)
				name = (record.ItemTitle.Length > 0 ? record.ItemTitle : record.ItemTypeName) + (record is TextRecord ? ".txt" : String.Empty);
			foreach (char c in Path.GetInvalidFileNameChars())
				name = name.Replace(c, '_');
			return name;
		}

		private UserInfoRecord SelectedRecord
		{
			get { return records[lbxRecords.SelectedIndex]; }
		}

		private void ShowRecord(UserInfoRecord record)
		{
			edtText.Visible = record is TextRecord;
			edtText.Text = record is TextRecord ? ((TextRecord)record).Content : String.Empty;
			if (picImage.Image != null)
				picImage.Image.Dispose();
			picImage.Image = null;
			picImage.Visible = record is ImageRecord;
			if (record is ImageRecord)
			{
				try
				{
					picImage.Image = ((ImageRecord)record).Content;
				}
				catch (Exception)
				{
				}
			}
			// From the record, not from the boxes' Visible, which reads false while the pane is hidden.
			lblFile.Visible = record != null && !(record is TextRecord) && !(record is ImageRecord);
			lblFile.Text = record == null ? String.Empty : record.FileName;
			btnOpen.Enabled = btnSave.Enabled = record != null;
		}

		private void lbxRecords_SelectedIndexChanged(object sender, EventArgs e)
		{
			ShowRecord(SelectedRecord);
		}

		private void btnOpen_Click(object sender, EventArgs e)
		{
			UserInfoRecord record = SelectedRecord;
			if (record == null)
				return;
			try
			{
				ProcessStartInfo psi = new ProcessStartInfo(FilterConfig.Cfg.WriteTempFile(RecordFileName(record), RecordBytes(record)));
				psi.UseShellExecute = true;
				Process.Start(psi);
			}
			catch (Exception ex)
			{
				MiscFunc.ShowError(TopLevelControl, ex.Message, false);
			}
		}

		private void btnSave_Click(object sender, EventArgs e)
		{
			UserInfoRecord record = SelectedRecord;
			if (record == null)
				return;
			using (SaveFileDialog dlg = new SaveFileDialog())
			{
				dlg.FileName = RecordFileName(record);
				if (dlg.ShowDialog(this) == DialogResult.OK)
				{
					try
					{
						byte[] bytes = RecordBytes(record);
						using (FileStream fs = new FileStream(dlg.FileName, FileMode.Create, FileAccess.Write))
							fs.Write(bytes, 0, bytes.Length);
					}
					catch (Exception ex)
					{
						MiscFunc.ShowError(TopLevelControl, ex.Message, false);
					}
				}
			}
		}
	}
}
