using System.Windows.Forms;

namespace DiskCatalogue.Filters.FolderInfo
{
	partial class ctlOptions
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblNames;
		private System.Windows.Forms.TextBox edtNames;
		private System.Windows.Forms.CheckBox chkEnableLimit;
		private System.Windows.Forms.NumericUpDown spnMaxBytes;
		private System.Windows.Forms.Label lblBytes;
		private System.Windows.Forms.Label lblFont;
		private System.Windows.Forms.TextBox edtFont;
		private System.Windows.Forms.Button btnFont;
		private System.Windows.Forms.Button btnResetDefaults;

		protected override void Dispose( bool disposing)
		{
			if ( disposing && ( components != null))
			{
				components.Dispose();
			}
			base.Dispose( disposing);
		}

		#region Designer Windows Generated Code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( ctlOptions));
			this.lblNames = new System.Windows.Forms.Label();
			this.edtNames = new System.Windows.Forms.TextBox();
			this.chkEnableLimit = new System.Windows.Forms.CheckBox();
			this.spnMaxBytes = new System.Windows.Forms.NumericUpDown();
			this.lblBytes = new System.Windows.Forms.Label();
			this.lblFont = new System.Windows.Forms.Label();
			this.edtFont = new System.Windows.Forms.TextBox();
			this.btnFont = new System.Windows.Forms.Button();
			this.btnResetDefaults = new System.Windows.Forms.Button();
			( (System.ComponentModel.ISupportInitialize)( this.spnMaxBytes)).BeginInit();
			this.SuspendLayout();
			// 
			// lblNames
			// 
			resources.ApplyResources( this.lblNames, "lblNames");
			this.lblNames.Name = "lblNames";
			// 
			// edtNames
			// 
			resources.ApplyResources( this.edtNames, "edtNames");
			this.edtNames.Multiline = true;
			this.edtNames.Name = "edtNames";
			this.edtNames.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			// 
			// chkEnableLimit
			// 
			resources.ApplyResources( this.chkEnableLimit, "chkEnableLimit");
			this.chkEnableLimit.Name = "chkEnableLimit";
			this.chkEnableLimit.CheckedChanged += new System.EventHandler( this.chkEnableLimit_CheckedChanged);
			// 
			// spnMaxBytes
			// 
			resources.ApplyResources( this.spnMaxBytes, "spnMaxBytes");
			this.spnMaxBytes.Maximum = new decimal( 1000000);
			this.spnMaxBytes.Name = "spnMaxBytes";
			// 
			// lblBytes
			// 
			resources.ApplyResources( this.lblBytes, "lblBytes");
			this.lblBytes.Name = "lblBytes";
			// 
			// lblFont
			// 
			resources.ApplyResources( this.lblFont, "lblFont");
			this.lblFont.Name = "lblFont";
			// 
			// edtFont
			// 
			resources.ApplyResources( this.edtFont, "edtFont");
			this.edtFont.Name = "edtFont";
			this.edtFont.ReadOnly = true;
			// 
			// btnFont
			// 
			resources.ApplyResources( this.btnFont, "btnFont");
			this.btnFont.Name = "btnFont";
			this.btnFont.Click += new System.EventHandler( this.btnFont_Click);
			// 
			// btnResetDefaults
			// 
			resources.ApplyResources( this.btnResetDefaults, "btnResetDefaults");
			this.btnResetDefaults.Name = "btnResetDefaults";
			this.btnResetDefaults.Click += new System.EventHandler( this.btnResetDefaults_Click);
			// 
			// ctlOptions
			// 
			this.Controls.Add( this.lblNames);
			this.Controls.Add( this.edtNames);
			this.Controls.Add( this.chkEnableLimit);
			this.Controls.Add( this.spnMaxBytes);
			this.Controls.Add( this.lblBytes);
			this.Controls.Add( this.lblFont);
			this.Controls.Add( this.edtFont);
			this.Controls.Add( this.btnFont);
			this.Controls.Add( this.btnResetDefaults);
			resources.ApplyResources( this, "$this");
			this.Name = "ctlOptions";
			( (System.ComponentModel.ISupportInitialize)( this.spnMaxBytes)).EndInit();
			this.ResumeLayout( false);
		}
		#endregion
	}
}
