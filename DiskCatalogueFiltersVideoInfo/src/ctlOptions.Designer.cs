namespace DiskCatalogue.Filters.VideoInfo
{
	partial class ctlOptions
	{
		private System.Windows.Forms.Label lblAviExt;
		private System.Windows.Forms.Panel pnlAviExt;
		private System.Windows.Forms.Label lblMpegExt;
		private System.Windows.Forms.Panel pnlMpegExt;
		private System.Windows.Forms.CheckBox chkParseWholeMpegFile;
		private System.Windows.Forms.Label lblParseWholeMpegMinSize;
		private System.Windows.Forms.NumericUpDown numParseWholeMpegMinSize;
		private System.Windows.Forms.CheckBox chkDisplayIfoMenuInfo;
		private System.Windows.Forms.CheckBox chkDisplayAllDVDSegments;
		private System.Windows.Forms.Label lblDVDSegmentMinSize;
		private System.Windows.Forms.NumericUpDown numDVDSegmentMinSize;
		private System.Windows.Forms.Button btnResetDefaults;
		private System.ComponentModel.Container components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlOptions));
			this.lblAviExt = new System.Windows.Forms.Label();
			this.pnlAviExt = new System.Windows.Forms.Panel();
			this.lblMpegExt = new System.Windows.Forms.Label();
			this.pnlMpegExt = new System.Windows.Forms.Panel();
			this.chkParseWholeMpegFile = new System.Windows.Forms.CheckBox();
			this.lblParseWholeMpegMinSize = new System.Windows.Forms.Label();
			this.numParseWholeMpegMinSize = new System.Windows.Forms.NumericUpDown();
			this.chkDisplayIfoMenuInfo = new System.Windows.Forms.CheckBox();
			this.chkDisplayAllDVDSegments = new System.Windows.Forms.CheckBox();
			this.lblDVDSegmentMinSize = new System.Windows.Forms.Label();
			this.numDVDSegmentMinSize = new System.Windows.Forms.NumericUpDown();
			this.btnResetDefaults = new System.Windows.Forms.Button();
			((System.ComponentModel.ISupportInitialize)(this.numParseWholeMpegMinSize)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numDVDSegmentMinSize)).BeginInit();
			this.SuspendLayout();
			resources.ApplyResources(this.lblAviExt, "lblAviExt");
			this.lblAviExt.Name = "lblAviExt";
			resources.ApplyResources(this.pnlAviExt, "pnlAviExt");
			this.pnlAviExt.Name = "pnlAviExt";
			resources.ApplyResources(this.lblMpegExt, "lblMpegExt");
			this.lblMpegExt.Name = "lblMpegExt";
			resources.ApplyResources(this.pnlMpegExt, "pnlMpegExt");
			this.pnlMpegExt.Name = "pnlMpegExt";
			resources.ApplyResources(this.chkParseWholeMpegFile, "chkParseWholeMpegFile");
			this.chkParseWholeMpegFile.Name = "chkParseWholeMpegFile";
			this.chkParseWholeMpegFile.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
			resources.ApplyResources(this.lblParseWholeMpegMinSize, "lblParseWholeMpegMinSize");
			this.lblParseWholeMpegMinSize.Name = "lblParseWholeMpegMinSize";
			resources.ApplyResources(this.numParseWholeMpegMinSize, "numParseWholeMpegMinSize");
			this.numParseWholeMpegMinSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numParseWholeMpegMinSize.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
			this.numParseWholeMpegMinSize.Name = "numParseWholeMpegMinSize";
			this.numParseWholeMpegMinSize.Value = new decimal(new int[] { 30, 0, 0, 0 });
			resources.ApplyResources(this.chkDisplayIfoMenuInfo, "chkDisplayIfoMenuInfo");
			this.chkDisplayIfoMenuInfo.Name = "chkDisplayIfoMenuInfo";
			resources.ApplyResources(this.chkDisplayAllDVDSegments, "chkDisplayAllDVDSegments");
			this.chkDisplayAllDVDSegments.Name = "chkDisplayAllDVDSegments";
			this.chkDisplayAllDVDSegments.CheckedChanged += new System.EventHandler(this.UpdateEnabled);
			resources.ApplyResources(this.lblDVDSegmentMinSize, "lblDVDSegmentMinSize");
			this.lblDVDSegmentMinSize.Name = "lblDVDSegmentMinSize";
			resources.ApplyResources(this.numDVDSegmentMinSize, "numDVDSegmentMinSize");
			this.numDVDSegmentMinSize.Maximum = new decimal(new int[] { 100000, 0, 0, 0 });
			this.numDVDSegmentMinSize.Name = "numDVDSegmentMinSize";
			this.numDVDSegmentMinSize.Value = new decimal(new int[] { 200, 0, 0, 0 });
			resources.ApplyResources(this.btnResetDefaults, "btnResetDefaults");
			this.btnResetDefaults.Name = "btnResetDefaults";
			this.btnResetDefaults.Click += new System.EventHandler(this.btnResetDefaults_Click);
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblAviExt);
			this.Controls.Add(this.pnlAviExt);
			this.Controls.Add(this.lblMpegExt);
			this.Controls.Add(this.pnlMpegExt);
			this.Controls.Add(this.chkParseWholeMpegFile);
			this.Controls.Add(this.lblParseWholeMpegMinSize);
			this.Controls.Add(this.numParseWholeMpegMinSize);
			this.Controls.Add(this.chkDisplayIfoMenuInfo);
			this.Controls.Add(this.chkDisplayAllDVDSegments);
			this.Controls.Add(this.lblDVDSegmentMinSize);
			this.Controls.Add(this.numDVDSegmentMinSize);
			this.Controls.Add(this.btnResetDefaults);
			this.Name = "ctlOptions";
			this.Load += new System.EventHandler(this.ctlOptions_Load);
			((System.ComponentModel.ISupportInitialize)(this.numParseWholeMpegMinSize)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numDVDSegmentMinSize)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
	}
}
