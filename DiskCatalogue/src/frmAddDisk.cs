/*
 * Catalogues a folder or drive as a new disk. btnOK_Click validates the input, builds a one-row
 * DisksData with CreateDiskData and runs DiskIterator.ProcessDisk with a fresh FiltersManager,
 * while the progress callbacks pump messages so Cancel stays responsive. While a scan runs, cancel
 * and close only raise the cancelled flag. On success the data goes back through the ShowDialog
 * overload; otherwise any saved disk row is deleted.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Adds a disk: the user picks a folder or drive and a label, the folder is scanned with
    /// DiskIterator.ProcessDisk (which runs the enabled plug-ins and saves in batches), and the
    /// new disk's data is handed back to frmMain.
    /// </summary>
    public partial class frmAddDisk : Form
    {
        private IDataAccessor accessor = null;
        /// <summary>
        /// Set only after a scan succeeds; the ShowDialog overload hands it out only for an OK
        /// result.
        /// </summary>
        private DisksData result = null;
        private bool running = false;
        private bool cancelled = false;

        public frmAddDisk(IDataAccessor accessor)
        {
            InitializeComponent();
            this.accessor = accessor;
        }

        public DialogResult ShowDialog(IWin32Window owner, out DisksData data)
        {
            DialogResult dr = ShowDialog(owner);
            data = dr == DialogResult.OK ? result : null;
            return dr;
        }

        /// <summary>
        /// A DisksData holding one new disk row for the scan of root: the root's drive details
        /// are filled where the system reports them.
        /// </summary>
        public static DisksData CreateDiskData(int userID, string root, string label)
        {
            DisksData data = new DisksData();
            DisksData.Disk disk = (DisksData.Disk)data.Disks.NewRow();
            disk.UserID = userID;
            disk.Label = label;
            disk.DiskRoot = Path.GetFullPath(MiscFunc.NormalizePath(root));
            disk.DateCreated = DateTime.Now;
            disk.SharingFlags = 0;
            // Drive details are optional: any failure reading them leaves those columns unset and
            // the disk is still created, and volume name and file system are read only when the
            // drive reports ready.
            try
            {
                DriveInfo drive = new DriveInfo(Path.GetPathRoot(disk.DiskRoot));
                disk.DriveType = (int)drive.DriveType;
                if (drive.IsReady)
                {
                    disk.VolumeName = drive.VolumeLabel;
                    disk.FileSystemName = drive.DriveFormat;
                }
            }
            catch (Exception)
            {
            }
            data.Disks.Rows.Add(disk);
            return data;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = edtRoot.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                {
                    edtRoot.Text = dlg.SelectedPath;
                    if (edtLabel.Text.Trim().Length == 0)
                    {
                        // Trimming the trailing separator turns D:\Photos\ into D:\Photos so the
                        // label becomes Photos; a drive root such as D:\ yields an empty name, so
                        // the full path is used.
                        string name = Path.GetFileName(dlg.SelectedPath.TrimEnd(Path.DirectorySeparatorChar));
                        edtLabel.Text = name.Length > 0 ? name : dlg.SelectedPath;
                    }
                }
            }
        }

        private void OnProcessingFolder(object sender, string folderName, out bool abort)
        {
            lblProgress.Text = folderName;
            // DoEvents lets a Cancel click run during the scan, and its flag is passed back as
            // abort.
            Application.DoEvents();
            abort = cancelled;
        }

        private void OnProcessingFile(object sender, string fileName, int fileNumber, int filesCount, out bool abort)
        {
            // Maximum is set first and kept at least 1, and Value is clamped to it, since
            // ProgressBar rejects a Value above Maximum: 0 files gives Maximum 1, and file 5 of 3
            // shows 3.
            prgFiles.Maximum = Math.Max(filesCount, 1);
            prgFiles.Value = Math.Min(fileNumber, prgFiles.Maximum);
            Application.DoEvents();
            abort = cancelled;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string root = edtRoot.Text.Trim();
            if (root.Length == 0 || !Directory.Exists(root))
            {
                MiscFunc.ShowError(this, string.Format(UserConfig.Resources.GetString("frmAddDisk.ErrNoFolder"), root), false);
                return;
            }
            if (edtLabel.Text.Trim().Length == 0)
            {
                MiscFunc.ShowError(this, UserConfig.Resources.GetString("frmDiskProps.ErrEmptyDiskLabel"), false);
                return;
            }

            DisksData data = CreateDiskData(DataCache.Cache.LoggedInUser.UserID, root, edtLabel.Text.Trim());
            FiltersManager filters = new FiltersManager();
            filters.DataAccessor = accessor;
            string err;
            ErrorCodes rc;
            running = true;
            cancelled = false;
            edtRoot.Enabled = edtLabel.Enabled = btnBrowse.Enabled = btnOK.Enabled = false;
            try
            {
                rc = DiskIterator.ProcessDisk(this, accessor, root, ref data, out err,
                    new ProcessingFolderEventHandler(OnProcessingFolder),
                    new ProcessingFileEventHandler(OnProcessingFile), null, filters);
            }
            finally
            {
                // The finally block always releases the filters and re-enables input, even if
                // ProcessDisk throws; clearing running here also lets the OK close below pass
                // frmAddDisk_Closing.
                filters.DoneFilters();
                running = false;
                edtRoot.Enabled = edtLabel.Enabled = btnBrowse.Enabled = btnOK.Enabled = true;
                lblProgress.Text = string.Empty;
                prgFiles.Value = 0;
            }

            if (rc == ErrorCodes.Success)
            {
                result = data;
                DialogResult = DialogResult.OK;
                return;
            }
            // On failure or cancel the partly saved disk is removed; a cancel is not reported as
            // an error.
            DeleteSavedDisk(data.Disks[0]);
            if (rc != ErrorCodes.UserCanceled)
            {
                MiscFunc.ShowError(this, err, false);
            }
        }

        /// <summary>A scan that did not finish leaves no part of the disk in the catalogue.</summary>
        private void DeleteSavedDisk(DisksData.Disk disk)
        {
            // A row still Added or Detached was never written, so there is nothing to delete;
            // otherwise the copy is accepted as Unchanged so Delete marks it Deleted rather than
            // dropping it, and UpdateDisks sees a deletion.
            if (disk.RowState == System.Data.DataRowState.Added || disk.RowState == System.Data.DataRowState.Detached)
                return;
            DisksData data = new DisksData();
            DisksData.Disk copy = (DisksData.Disk)data.Disks.NewRow();
            copy.ItemArray = disk.ItemArray;
            data.Disks.Rows.Add(copy);
            data.AcceptChanges();
            copy.Delete();
            accessor.UpdateDisks(ref data);
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            if (running)
                cancelled = true;
            else
                DialogResult = DialogResult.Cancel;
        }

        private void frmAddDisk_Closing(object sender, CancelEventArgs e)
        {
            if (running)
            {
                cancelled = true;
                // Refusing the close keeps the form alive until the scan sees the abort and
                // returns.
                e.Cancel = true;
            }
        }
    }
}
