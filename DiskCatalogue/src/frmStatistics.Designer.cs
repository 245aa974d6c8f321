namespace DiskCatalogue
{
    partial class frmStatistics
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListView lvwStats;
        private System.Windows.Forms.ColumnHeader colUser;
        private System.Windows.Forms.ColumnHeader colFiles;
        private System.Windows.Forms.ColumnHeader colBytes;
        private System.Windows.Forms.Button btnClose;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer generated code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmStatistics));
            this.lvwStats = new System.Windows.Forms.ListView();
            this.colUser = new System.Windows.Forms.ColumnHeader();
            this.colFiles = new System.Windows.Forms.ColumnHeader();
            this.colBytes = new System.Windows.Forms.ColumnHeader();
            this.btnClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            resources.ApplyResources(this.colUser, "colUser");
            resources.ApplyResources(this.colFiles, "colFiles");
            this.colFiles.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            resources.ApplyResources(this.colBytes, "colBytes");
            this.colBytes.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            resources.ApplyResources(this.lvwStats, "lvwStats");
            this.lvwStats.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colUser,
            this.colFiles,
            this.colBytes});
            this.lvwStats.FullRowSelect = true;
            this.lvwStats.Name = "lvwStats";
            this.lvwStats.View = System.Windows.Forms.View.Details;
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.Name = "btnClose";
            // 
            // frmStatistics
            // 
            this.AcceptButton = this.btnClose;
            this.CancelButton = this.btnClose;
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lvwStats);
            this.Controls.Add(this.btnClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmStatistics";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.frmStatistics_Load);
            this.ResumeLayout(false);
        }
        #endregion
    }
}
