/*
 * Runs the disk scan on the UI thread and keeps the dialog responsive: the progress callbacks pump
 * messages and report the cancelled flag as abort to the comparer at each folder and file, so
 * Cancel or closing the window can stop a run. Diff only shows the changes; OK writes them, keeps
 * the returned data and closes only on success, and the ShowDialog overload hands that data back.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue
{
    /// <summary>
    /// Rescans a disk (or one of its folders) where it is mounted now: shows the differences
    /// with the catalogue (DiskComparer.GetDifferences, frmDiskDiff) and writes them
    /// (DiskComparer.UpdateDisk). The updated data is handed back to frmMain.
    /// </summary>
    public partial class frmUpdateDisk : Form
    {
        private IDataAccessor accessor = null;
        private DisksData.Disk disk = null;
        private DisksData.Folder folder = null;
        private DisksData result = null;
        private bool running = false;
        private bool cancelled = false;

        public frmUpdateDisk(IDataAccessor accessor, DisksData.Disk disk, DisksData.Folder folder)
        {
            InitializeComponent();
            this.accessor = accessor;
            this.disk = disk;
            this.folder = folder;
            this.Text = string.Format("{0} - {1}", this.Text, disk.Label);
            edtPath.Text = disk.DiskRoot;
        }

        /// <summary>
        /// Data is null unless the dialog ended with OK, which happens only after a successful
        /// update run.
        /// </summary>
        public DialogResult ShowDialog(IWin32Window owner, out DisksData data)
        {
            DialogResult dr = ShowDialog(owner);
            data = dr == DialogResult.OK ? result : null;
            return dr;
        }

        private void btnBrowse_Click(object sender, EventArgs e)
        {
            using (FolderBrowserDialog dlg = new FolderBrowserDialog())
            {
                dlg.SelectedPath = edtPath.Text;
                if (dlg.ShowDialog(this) == DialogResult.OK)
                    edtPath.Text = dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Called by the comparer per folder; DoEvents lets a Cancel click or close request run and
        /// set cancelled, which goes back as abort.
        /// </summary>
        private void OnProcessingFolder(object sender, string folderName, out bool abort)
        {
            lblProgress.Text = folderName;
            Application.DoEvents();
            abort = cancelled;
        }

        /// <summary>
        /// Same as the folder callback without progress text; being called per file, it also lets a
        /// cancel be seen between files.
        /// </summary>
        private void OnProcessingFile(object sender, string fileName, int fileNumber, int filesCount, out bool abort)
        {
            Application.DoEvents();
            abort = cancelled;
        }

        /// <summary>Runs a compare (update false) or an update; shows the error of a failed run.</summary>
        private bool Run(bool update)
        {
            // A new filter manager for each run, always paired with DoneFilters in the finally
            // block.
            FiltersManager filters = new FiltersManager();
            filters.DataAccessor = accessor;
            DisksData data;
            string err;
            DiskComparer.ComparerStats stats;
            ErrorCodes rc;
            running = true;
            cancelled = false;
            // Locks path and options so they cannot change mid-scan and no second run starts;
            // Cancel stays enabled so it can set the cancelled flag.
            btnDiff.Enabled = btnOK.Enabled = btnBrowse.Enabled = edtPath.Enabled = false;
            try
            {
                if (update)
                    rc = DiskComparer.UpdateDisk(this, accessor, disk, folder, edtPath.Text, chkRecursive.Checked,
                        chkIgnoreCreationDate.Checked, chkIgnoreAttributes.Checked, out data, out err,
                        new ProcessingFolderEventHandler(OnProcessingFolder), new ProcessingFileEventHandler(OnProcessingFile),
                        null, filters, out stats);
                else
                    rc = DiskComparer.GetDifferences(this, accessor, disk, folder, edtPath.Text, chkRecursive.Checked,
                        chkIgnoreCreationDate.Checked, chkIgnoreAttributes.Checked, out data, out err,
                        new ProcessingFolderEventHandler(OnProcessingFolder), new ProcessingFileEventHandler(OnProcessingFile),
                        filters, out stats);
            }
            finally
            {
                filters.DoneFilters();
                running = false;
                btnDiff.Enabled = btnOK.Enabled = btnBrowse.Enabled = edtPath.Enabled = true;
                lblProgress.Text = string.Empty;
            }
            // A user cancel returns false silently; any other failure shows the comparer's error
            // text.
            if (rc != ErrorCodes.Success)
            {
                if (rc != ErrorCodes.UserCanceled)
                    MiscFunc.ShowError(this, err, false);
                return false;
            }
            if (update)
            {
                result = data;
            }
            else
            {
                // The diff view starts at the chosen folder if the returned data holds it,
                // otherwise at the root of the first returned disk.
                DisksData.Folder diffFolder = folder == null ? null : data.Folders.FindByFolderID(folder.FolderID);
                if (diffFolder == null)
                    diffFolder = MiscFunc.GetDiskRootFolder(data.Disks[0], data);
                using (frmDiskDiff frm = new frmDiskDiff(diffFolder, stats, edtPath.Text))
                {
                    UserConfig.AppearanceSettings.ApplyAppearance(frm);
                    frm.ShowDialog(this);
                }
            }
            return true;
        }

        private void btnDiff_Click(object sender, EventArgs e)
        {
            Run(false);
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            if (Run(true))
                DialogResult = DialogResult.OK;
        }

        private void btnCancel_Click(object sender, EventArgs e)
        {
            // During a run Cancel only raises the flag the callbacks report; the dialog closes on
            // a later click.
            if (running)
                cancelled = true;
            else
                DialogResult = DialogResult.Cancel;
        }

        /// <summary>
        /// Closing mid-run is refused and turned into a cancel request, since the scan is still
        /// executing inside a click handler on this thread.
        /// </summary>
        private void frmUpdateDisk_Closing(object sender, CancelEventArgs e)
        {
            if (running)
            {
                cancelled = true;
                e.Cancel = true;
            }
        }
    }
}
