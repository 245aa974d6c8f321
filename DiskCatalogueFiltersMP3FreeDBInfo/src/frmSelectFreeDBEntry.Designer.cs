namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	partial class frmSelectFreeDBEntry
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblEntries;
		private System.Windows.Forms.ListBox lstEntries;
		private System.Windows.Forms.Button btnOk;
		private System.Windows.Forms.Button btnCancel;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSelectFreeDBEntry));
			this.lblEntries = new System.Windows.Forms.Label();
			this.lstEntries = new System.Windows.Forms.ListBox();
			this.btnOk = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// lblEntries
			// 
			resources.ApplyResources(this.lblEntries, "lblEntries");
			this.lblEntries.Name = "lblEntries";
			// 
			// lstEntries
			// 
			resources.ApplyResources(this.lstEntries, "lstEntries");
			this.lstEntries.Name = "lstEntries";
			this.lstEntries.DoubleClick += new System.EventHandler(this.lstEntries_DoubleClick);
			// 
			// btnOk
			// 
			resources.ApplyResources(this.btnOk, "btnOk");
			this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnOk.Name = "btnOk";
			// 
			// btnCancel
			// 
			resources.ApplyResources(this.btnCancel, "btnCancel");
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Name = "btnCancel";
			// 
			// frmSelectFreeDBEntry
			// 
			resources.ApplyResources(this, "$this");
			this.AcceptButton = this.btnOk;
			this.CancelButton = this.btnCancel;
			this.Controls.Add(this.lblEntries);
			this.Controls.Add(this.lstEntries);
			this.Controls.Add(this.btnOk);
			this.Controls.Add(this.btnCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Name = "frmSelectFreeDBEntry";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
