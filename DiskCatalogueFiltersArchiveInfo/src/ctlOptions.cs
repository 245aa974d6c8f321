/*
 * A Windows Forms options page that edits three on/off settings stored in the shared
 * FilterConfig.Cfg object, one check box each. When the page loads, it registers help for itself
 * and copies the stored values into the boxes. AcceptChanges writes the boxes back, but only after
 * that copy has happened. RejectChanges and the reset button reload the boxes from the config. The
 * keep-files box is enabled only while the treat-as-folders box is checked.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Resources;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	public class ctlOptions : System.Windows.Forms.UserControl, IOptionsControl
	{
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.Button btnResetDefaults;
		private System.Windows.Forms.CheckBox chkProcessSFX;
		private System.Windows.Forms.CheckBox chkTreatAsFolders;
		private System.Windows.Forms.CheckBox chkKeepFiles;

		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Until SetInitialValues runs, AcceptChanges writes nothing, so the designer defaults
		/// never overwrite stored settings.
		/// </summary>
		private bool isInitialized = false;

		public ctlOptions()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlOptions));
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.btnResetDefaults = new System.Windows.Forms.Button();
			this.chkProcessSFX = new System.Windows.Forms.CheckBox();
			this.chkTreatAsFolders = new System.Windows.Forms.CheckBox();
			this.chkKeepFiles = new System.Windows.Forms.CheckBox();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.AccessibleDescription = resources.GetString("label1.AccessibleDescription");
			this.label1.AccessibleName = resources.GetString("label1.AccessibleName");
			this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
			this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
			this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
			this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
			this.label1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
			this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
			this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
			this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
			this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
			this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
			this.label1.Name = "label1";
			this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
			this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
			this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
			this.label1.Text = resources.GetString("label1.Text");
			this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
			this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
			// 
			// label2
			// 
			this.label2.AccessibleDescription = resources.GetString("label2.AccessibleDescription");
			this.label2.AccessibleName = resources.GetString("label2.AccessibleName");
			this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label2.Anchor")));
			this.label2.AutoSize = ((bool)(resources.GetObject("label2.AutoSize")));
			this.label2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label2.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label2.Dock")));
			this.label2.Enabled = ((bool)(resources.GetObject("label2.Enabled")));
			this.label2.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.label2.Font = ((System.Drawing.Font)(resources.GetObject("label2.Font")));
			this.label2.Image = ((System.Drawing.Image)(resources.GetObject("label2.Image")));
			this.label2.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.ImageAlign")));
			this.label2.ImageIndex = ((int)(resources.GetObject("label2.ImageIndex")));
			this.label2.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label2.ImeMode")));
			this.label2.Location = ((System.Drawing.Point)(resources.GetObject("label2.Location")));
			this.label2.Name = "label2";
			this.label2.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label2.RightToLeft")));
			this.label2.Size = ((System.Drawing.Size)(resources.GetObject("label2.Size")));
			this.label2.TabIndex = ((int)(resources.GetObject("label2.TabIndex")));
			this.label2.Text = resources.GetString("label2.Text");
			this.label2.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label2.TextAlign")));
			this.label2.Visible = ((bool)(resources.GetObject("label2.Visible")));
			// 
			// btnResetDefaults
			// 
			this.btnResetDefaults.AccessibleDescription = resources.GetString("btnResetDefaults.AccessibleDescription");
			this.btnResetDefaults.AccessibleName = resources.GetString("btnResetDefaults.AccessibleName");
			this.btnResetDefaults.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnResetDefaults.Anchor")));
			this.btnResetDefaults.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnResetDefaults.BackgroundImage")));
			this.btnResetDefaults.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnResetDefaults.Dock")));
			this.btnResetDefaults.Enabled = ((bool)(resources.GetObject("btnResetDefaults.Enabled")));
			this.btnResetDefaults.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnResetDefaults.FlatStyle")));
			this.btnResetDefaults.Font = ((System.Drawing.Font)(resources.GetObject("btnResetDefaults.Font")));
			this.btnResetDefaults.Image = ((System.Drawing.Image)(resources.GetObject("btnResetDefaults.Image")));
			this.btnResetDefaults.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnResetDefaults.ImageAlign")));
			this.btnResetDefaults.ImageIndex = ((int)(resources.GetObject("btnResetDefaults.ImageIndex")));
			this.btnResetDefaults.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnResetDefaults.ImeMode")));
			this.btnResetDefaults.Location = ((System.Drawing.Point)(resources.GetObject("btnResetDefaults.Location")));
			this.btnResetDefaults.Name = "btnResetDefaults";
			this.btnResetDefaults.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnResetDefaults.RightToLeft")));
			this.btnResetDefaults.Size = ((System.Drawing.Size)(resources.GetObject("btnResetDefaults.Size")));
			this.btnResetDefaults.TabIndex = ((int)(resources.GetObject("btnResetDefaults.TabIndex")));
			this.btnResetDefaults.Text = resources.GetString("btnResetDefaults.Text");
			this.btnResetDefaults.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnResetDefaults.TextAlign")));
			this.btnResetDefaults.Visible = ((bool)(resources.GetObject("btnResetDefaults.Visible")));
			this.btnResetDefaults.Click += new System.EventHandler(this.btnResetDefaults_Click);
			// 
			// chkProcessSFX
			// 
			this.chkProcessSFX.AccessibleDescription = resources.GetString("chkProcessSFX.AccessibleDescription");
			this.chkProcessSFX.AccessibleName = resources.GetString("chkProcessSFX.AccessibleName");
			this.chkProcessSFX.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkProcessSFX.Anchor")));
			this.chkProcessSFX.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkProcessSFX.Appearance")));
			this.chkProcessSFX.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkProcessSFX.BackgroundImage")));
			this.chkProcessSFX.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProcessSFX.CheckAlign")));
			this.chkProcessSFX.Checked = true;
			this.chkProcessSFX.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkProcessSFX.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkProcessSFX.Dock")));
			this.chkProcessSFX.Enabled = ((bool)(resources.GetObject("chkProcessSFX.Enabled")));
			this.chkProcessSFX.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkProcessSFX.FlatStyle")));
			this.chkProcessSFX.Font = ((System.Drawing.Font)(resources.GetObject("chkProcessSFX.Font")));
			this.chkProcessSFX.Image = ((System.Drawing.Image)(resources.GetObject("chkProcessSFX.Image")));
			this.chkProcessSFX.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProcessSFX.ImageAlign")));
			this.chkProcessSFX.ImageIndex = ((int)(resources.GetObject("chkProcessSFX.ImageIndex")));
			this.chkProcessSFX.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkProcessSFX.ImeMode")));
			this.chkProcessSFX.Location = ((System.Drawing.Point)(resources.GetObject("chkProcessSFX.Location")));
			this.chkProcessSFX.Name = "chkProcessSFX";
			this.chkProcessSFX.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkProcessSFX.RightToLeft")));
			this.chkProcessSFX.Size = ((System.Drawing.Size)(resources.GetObject("chkProcessSFX.Size")));
			this.chkProcessSFX.TabIndex = ((int)(resources.GetObject("chkProcessSFX.TabIndex")));
			this.chkProcessSFX.Text = resources.GetString("chkProcessSFX.Text");
			this.chkProcessSFX.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkProcessSFX.TextAlign")));
			this.chkProcessSFX.Visible = ((bool)(resources.GetObject("chkProcessSFX.Visible")));
			// 
			// chkTreatAsFolders
			// 
			this.chkTreatAsFolders.AccessibleDescription = resources.GetString("chkTreatAsFolders.AccessibleDescription");
			this.chkTreatAsFolders.AccessibleName = resources.GetString("chkTreatAsFolders.AccessibleName");
			this.chkTreatAsFolders.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkTreatAsFolders.Anchor")));
			this.chkTreatAsFolders.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkTreatAsFolders.Appearance")));
			this.chkTreatAsFolders.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkTreatAsFolders.BackgroundImage")));
			this.chkTreatAsFolders.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkTreatAsFolders.CheckAlign")));
			this.chkTreatAsFolders.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkTreatAsFolders.Dock")));
			this.chkTreatAsFolders.Enabled = ((bool)(resources.GetObject("chkTreatAsFolders.Enabled")));
			this.chkTreatAsFolders.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkTreatAsFolders.FlatStyle")));
			this.chkTreatAsFolders.Font = ((System.Drawing.Font)(resources.GetObject("chkTreatAsFolders.Font")));
			this.chkTreatAsFolders.Image = ((System.Drawing.Image)(resources.GetObject("chkTreatAsFolders.Image")));
			this.chkTreatAsFolders.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkTreatAsFolders.ImageAlign")));
			this.chkTreatAsFolders.ImageIndex = ((int)(resources.GetObject("chkTreatAsFolders.ImageIndex")));
			this.chkTreatAsFolders.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkTreatAsFolders.ImeMode")));
			this.chkTreatAsFolders.Location = ((System.Drawing.Point)(resources.GetObject("chkTreatAsFolders.Location")));
			this.chkTreatAsFolders.Name = "chkTreatAsFolders";
			this.chkTreatAsFolders.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkTreatAsFolders.RightToLeft")));
			this.chkTreatAsFolders.Size = ((System.Drawing.Size)(resources.GetObject("chkTreatAsFolders.Size")));
			this.chkTreatAsFolders.TabIndex = ((int)(resources.GetObject("chkTreatAsFolders.TabIndex")));
			this.chkTreatAsFolders.Text = resources.GetString("chkTreatAsFolders.Text");
			this.chkTreatAsFolders.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkTreatAsFolders.TextAlign")));
			this.chkTreatAsFolders.Visible = ((bool)(resources.GetObject("chkTreatAsFolders.Visible")));
			this.chkTreatAsFolders.CheckedChanged += new System.EventHandler(this.chkTreatAsFolders_CheckedChanged);
			// 
			// chkKeepFiles
			// 
			this.chkKeepFiles.AccessibleDescription = resources.GetString("chkKeepFiles.AccessibleDescription");
			this.chkKeepFiles.AccessibleName = resources.GetString("chkKeepFiles.AccessibleName");
			this.chkKeepFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("chkKeepFiles.Anchor")));
			this.chkKeepFiles.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("chkKeepFiles.Appearance")));
			this.chkKeepFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("chkKeepFiles.BackgroundImage")));
			this.chkKeepFiles.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkKeepFiles.CheckAlign")));
			this.chkKeepFiles.Checked = true;
			this.chkKeepFiles.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkKeepFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("chkKeepFiles.Dock")));
			this.chkKeepFiles.Enabled = ((bool)(resources.GetObject("chkKeepFiles.Enabled")));
			this.chkKeepFiles.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("chkKeepFiles.FlatStyle")));
			this.chkKeepFiles.Font = ((System.Drawing.Font)(resources.GetObject("chkKeepFiles.Font")));
			this.chkKeepFiles.Image = ((System.Drawing.Image)(resources.GetObject("chkKeepFiles.Image")));
			this.chkKeepFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkKeepFiles.ImageAlign")));
			this.chkKeepFiles.ImageIndex = ((int)(resources.GetObject("chkKeepFiles.ImageIndex")));
			this.chkKeepFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("chkKeepFiles.ImeMode")));
			this.chkKeepFiles.Location = ((System.Drawing.Point)(resources.GetObject("chkKeepFiles.Location")));
			this.chkKeepFiles.Name = "chkKeepFiles";
			this.chkKeepFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("chkKeepFiles.RightToLeft")));
			this.chkKeepFiles.Size = ((System.Drawing.Size)(resources.GetObject("chkKeepFiles.Size")));
			this.chkKeepFiles.TabIndex = ((int)(resources.GetObject("chkKeepFiles.TabIndex")));
			this.chkKeepFiles.Text = resources.GetString("chkKeepFiles.Text");
			this.chkKeepFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("chkKeepFiles.TextAlign")));
			this.chkKeepFiles.Visible = ((bool)(resources.GetObject("chkKeepFiles.Visible")));
			// 
			// ctlOptions
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.chkTreatAsFolders);
			this.Controls.Add(this.chkKeepFiles);
			this.Controls.Add(this.chkProcessSFX);
			this.Controls.Add(this.btnResetDefaults);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.label2);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlOptions";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlOptions_Load);
			this.ResumeLayout(false);

		}
		#endregion

		#region IOptionsControl Members

		public bool AcceptChanges()
		{
			if( isInitialized )
			{
				FilterConfig.Cfg.ProcessSFX = chkProcessSFX.Checked;
				FilterConfig.Cfg.TreatAsFolders = chkTreatAsFolders.Checked;
				FilterConfig.Cfg.KeepFile = chkKeepFiles.Checked;
			}
			return true;
		}

		private void SetInitialValues()
		{
			chkProcessSFX.Checked = FilterConfig.Cfg.ProcessSFX;
			chkTreatAsFolders.Checked = FilterConfig.Cfg.TreatAsFolders;
			chkKeepFiles.Checked = FilterConfig.Cfg.KeepFile;

			isInitialized = true;

			// Must follow the copy so the keep-files box's enabled state matches the loaded
			// folders flag.
			CheckControls();
		}

		/// <summary>
		/// True when any of the three boxes differs from the live config, so it reads false again
		/// right after AcceptChanges.
		/// </summary>
		public bool IsModified
		{
			get
			{
				bool b = ( FilterConfig.Cfg.ProcessSFX != chkProcessSFX.Checked || FilterConfig.Cfg.TreatAsFolders != chkTreatAsFolders.Checked ||
					FilterConfig.Cfg.KeepFile != chkKeepFiles.Checked );
				return b;
			}
		}

		public void RejectChanges()
		{
			SetInitialValues();
		}

		public bool IsValid
		{
			get
			{
				return true;
			}
		}

		public void ShowValidationError()
		{
		}

		#endregion

		private void btnResetDefaults_Click(object sender, System.EventArgs e)
		{
			// Resets the stored config itself, not only the boxes.
			FilterConfig.Cfg.ResetDefaults();
			SetInitialValues();
		}

		private void ctlOptions_Load(object sender, System.EventArgs e)
		{
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "PluginOptions.htm");
			SetInitialValues();
		}

		#region IOptionsControl Members


		public bool IsHelpAvailable
		{
			get
			{
				// A keyword exists only once ctlOptions_Load has registered help for this control.
				return !(Loc.HelpProvider.GetHelpKeyword(this) == null);
			}
		}

		public bool ShowHelp()
		{
			bool b = IsHelpAvailable;
			if( b )
				b = Loc.ShowHelp(this);
			return b;
		}

		#endregion

		private void chkTreatAsFolders_CheckedChanged(object sender, System.EventArgs e)
		{
			CheckControls();
		}

		private void CheckControls()
		{
			// A disabled keep-files box keeps its checked state, and AcceptChanges still saves it.
			chkKeepFiles.Enabled = chkTreatAsFolders.Checked;
		}
	}
}
