using System;
using System.Data;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Shows the comment of the selected disk, folder or file and saves an edited comment to the
    /// catalogue, with the Save button or when the box loses the focus.
    /// </summary>
    public partial class ctlComment : UserControl
    {
        private IDataAccessor dataAccessor = null;
        private DataRow row = null;

        public ctlComment()
        {
            InitializeComponent();
        }

        public void SetData(IDataAccessor accessor, DisksData.Disk disk)
        {
            SetRow(accessor, disk);
        }

        public void SetData(IDataAccessor accessor, DisksData.Folder folder)
        {
            SetRow(accessor, folder);
        }

        public void SetData(IDataAccessor accessor, DisksData.File file)
        {
            SetRow(accessor, file);
        }

        /// <summary>
        /// True unless the logged-in user owns the item's disk; a read-only comment has no Save
        /// button.
        /// </summary>
        public bool ReadOnly
        {
            get { return edtComment.ReadOnly; }
            set
            {
                edtComment.ReadOnly = value;
                btnSave.Visible = !value;
            }
        }

        private void SetRow(IDataAccessor accessor, DataRow row)
        {
            this.dataAccessor = accessor;
            this.row = row;
            edtComment.Text = (row == null || row.IsNull("Comment")) ? String.Empty : (string)row["Comment"];
            btnSave.Enabled = false;
        }

        private void SaveComment()
        {
            btnSave.Enabled = false;
            if (row == null || dataAccessor == null || ReadOnly)
                return;
            DisksData data = (DisksData)row.Table.DataSet;
            row["Comment"] = edtComment.Text;
            DisksData changes = data;
            ErrorCodes err = dataAccessor.UpdateDisks(ref changes);
            if (err == ErrorCodes.Success)
            {
                // A remote accessor saved a copy, so the local rows are accepted here.
                if (RemotingRoutines.IsRemoteObject(dataAccessor))
                    data.AcceptChanges();
            }
            else
            {
                data.RejectChanges();
                edtComment.Text = row.IsNull("Comment") ? String.Empty : (string)row["Comment"];
                btnSave.Enabled = false;
                MiscFunc.ShowError(TopLevelControl, Errors.GetMessage(err), false);
            }
        }

        private void edtComment_TextChanged(object sender, EventArgs e)
        {
            btnSave.Enabled = !ReadOnly && row != null;
        }

        private void edtComment_Validated(object sender, EventArgs e)
        {
            if (btnSave.Enabled)
                SaveComment();
        }

        private void btnSave_Click(object sender, EventArgs e)
        {
            SaveComment();
        }

        private void ctlComment_Load(object sender, EventArgs e)
        {
            UserConfig.AppearanceSettings.ApplyAppearance(this);
        }
    }
}
