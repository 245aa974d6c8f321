/*
 * Options page that edits the shared FilterConfig.Cfg, choosing between processing every file or
 * only files whose extension is in a list. The extension-list editor is added to its host panel in
 * Load, which then copies the current settings into the controls. Edits stay in the controls until
 * AcceptChanges writes them back; RejectChanges reloads them from the config. isInitialized keeps
 * AcceptChanges from writing back the state of controls that were never loaded.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.FileVersionInfo
{
    public class ctlOptions : System.Windows.Forms.UserControl, IOptionsControl
    {
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.RadioButton rbtnProcessAllFiles;
		private System.Windows.Forms.RadioButton rbtnProcessTheseFiles;
		private System.Windows.Forms.Panel pnlExtCtrlHost;
		private System.Windows.Forms.Button btnResetDefaults;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

		/// <summary>
		/// Not created by the designer; it is placed in pnlExtCtrlHost and filled to the panel in
		/// ctlOptions_Load.
		/// </summary>
		private Controls.ctlExtensionList extCtl = new Controls.ctlExtensionList();

		/// <summary>
		/// Set only by SetInitialValues, which first runs in Load.
		/// </summary>
		private Boolean isInitialized = false;

        public ctlOptions()
        {
            // required by the designer
            InitializeComponent();
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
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
			this.rbtnProcessAllFiles = new System.Windows.Forms.RadioButton();
			this.rbtnProcessTheseFiles = new System.Windows.Forms.RadioButton();
			this.pnlExtCtrlHost = new System.Windows.Forms.Panel();
			this.btnResetDefaults = new System.Windows.Forms.Button();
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
			// rbtnProcessAllFiles
			// 
			this.rbtnProcessAllFiles.AccessibleDescription = resources.GetString("rbtnProcessAllFiles.AccessibleDescription");
			this.rbtnProcessAllFiles.AccessibleName = resources.GetString("rbtnProcessAllFiles.AccessibleName");
			this.rbtnProcessAllFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbtnProcessAllFiles.Anchor")));
			this.rbtnProcessAllFiles.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbtnProcessAllFiles.Appearance")));
			this.rbtnProcessAllFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbtnProcessAllFiles.BackgroundImage")));
			this.rbtnProcessAllFiles.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnProcessAllFiles.CheckAlign")));
			this.rbtnProcessAllFiles.Checked = true;
			this.rbtnProcessAllFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbtnProcessAllFiles.Dock")));
			this.rbtnProcessAllFiles.Enabled = ((bool)(resources.GetObject("rbtnProcessAllFiles.Enabled")));
			this.rbtnProcessAllFiles.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbtnProcessAllFiles.FlatStyle")));
			this.rbtnProcessAllFiles.Font = ((System.Drawing.Font)(resources.GetObject("rbtnProcessAllFiles.Font")));
			this.rbtnProcessAllFiles.Image = ((System.Drawing.Image)(resources.GetObject("rbtnProcessAllFiles.Image")));
			this.rbtnProcessAllFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnProcessAllFiles.ImageAlign")));
			this.rbtnProcessAllFiles.ImageIndex = ((int)(resources.GetObject("rbtnProcessAllFiles.ImageIndex")));
			this.rbtnProcessAllFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbtnProcessAllFiles.ImeMode")));
			this.rbtnProcessAllFiles.Location = ((System.Drawing.Point)(resources.GetObject("rbtnProcessAllFiles.Location")));
			this.rbtnProcessAllFiles.Name = "rbtnProcessAllFiles";
			this.rbtnProcessAllFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbtnProcessAllFiles.RightToLeft")));
			this.rbtnProcessAllFiles.Size = ((System.Drawing.Size)(resources.GetObject("rbtnProcessAllFiles.Size")));
			this.rbtnProcessAllFiles.TabIndex = ((int)(resources.GetObject("rbtnProcessAllFiles.TabIndex")));
			this.rbtnProcessAllFiles.TabStop = true;
			this.rbtnProcessAllFiles.Text = resources.GetString("rbtnProcessAllFiles.Text");
			this.rbtnProcessAllFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnProcessAllFiles.TextAlign")));
			this.rbtnProcessAllFiles.Visible = ((bool)(resources.GetObject("rbtnProcessAllFiles.Visible")));
			this.rbtnProcessAllFiles.CheckedChanged += new System.EventHandler(this.rbtnProcessAllFiles_CheckedChanged);
			// 
			// rbtnProcessTheseFiles
			// 
			this.rbtnProcessTheseFiles.AccessibleDescription = resources.GetString("rbtnProcessTheseFiles.AccessibleDescription");
			this.rbtnProcessTheseFiles.AccessibleName = resources.GetString("rbtnProcessTheseFiles.AccessibleName");
			this.rbtnProcessTheseFiles.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("rbtnProcessTheseFiles.Anchor")));
			this.rbtnProcessTheseFiles.Appearance = ((System.Windows.Forms.Appearance)(resources.GetObject("rbtnProcessTheseFiles.Appearance")));
			this.rbtnProcessTheseFiles.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("rbtnProcessTheseFiles.BackgroundImage")));
			this.rbtnProcessTheseFiles.CheckAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnProcessTheseFiles.CheckAlign")));
			this.rbtnProcessTheseFiles.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("rbtnProcessTheseFiles.Dock")));
			this.rbtnProcessTheseFiles.Enabled = ((bool)(resources.GetObject("rbtnProcessTheseFiles.Enabled")));
			this.rbtnProcessTheseFiles.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("rbtnProcessTheseFiles.FlatStyle")));
			this.rbtnProcessTheseFiles.Font = ((System.Drawing.Font)(resources.GetObject("rbtnProcessTheseFiles.Font")));
			this.rbtnProcessTheseFiles.Image = ((System.Drawing.Image)(resources.GetObject("rbtnProcessTheseFiles.Image")));
			this.rbtnProcessTheseFiles.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnProcessTheseFiles.ImageAlign")));
			this.rbtnProcessTheseFiles.ImageIndex = ((int)(resources.GetObject("rbtnProcessTheseFiles.ImageIndex")));
			this.rbtnProcessTheseFiles.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("rbtnProcessTheseFiles.ImeMode")));
			this.rbtnProcessTheseFiles.Location = ((System.Drawing.Point)(resources.GetObject("rbtnProcessTheseFiles.Location")));
			this.rbtnProcessTheseFiles.Name = "rbtnProcessTheseFiles";
			this.rbtnProcessTheseFiles.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("rbtnProcessTheseFiles.RightToLeft")));
			this.rbtnProcessTheseFiles.Size = ((System.Drawing.Size)(resources.GetObject("rbtnProcessTheseFiles.Size")));
			this.rbtnProcessTheseFiles.TabIndex = ((int)(resources.GetObject("rbtnProcessTheseFiles.TabIndex")));
			this.rbtnProcessTheseFiles.Text = resources.GetString("rbtnProcessTheseFiles.Text");
			this.rbtnProcessTheseFiles.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("rbtnProcessTheseFiles.TextAlign")));
			this.rbtnProcessTheseFiles.Visible = ((bool)(resources.GetObject("rbtnProcessTheseFiles.Visible")));
			this.rbtnProcessTheseFiles.CheckedChanged += new System.EventHandler(this.rbtnProcessTheseFiles_CheckedChanged);
			// 
			// pnlExtCtrlHost
			// 
			this.pnlExtCtrlHost.AccessibleDescription = resources.GetString("pnlExtCtrlHost.AccessibleDescription");
			this.pnlExtCtrlHost.AccessibleName = resources.GetString("pnlExtCtrlHost.AccessibleName");
			this.pnlExtCtrlHost.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlExtCtrlHost.Anchor")));
			this.pnlExtCtrlHost.AutoScroll = ((bool)(resources.GetObject("pnlExtCtrlHost.AutoScroll")));
			this.pnlExtCtrlHost.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlExtCtrlHost.AutoScrollMargin")));
			this.pnlExtCtrlHost.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlExtCtrlHost.AutoScrollMinSize")));
			this.pnlExtCtrlHost.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlExtCtrlHost.BackgroundImage")));
			this.pnlExtCtrlHost.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlExtCtrlHost.Dock")));
			this.pnlExtCtrlHost.Enabled = ((bool)(resources.GetObject("pnlExtCtrlHost.Enabled")));
			this.pnlExtCtrlHost.Font = ((System.Drawing.Font)(resources.GetObject("pnlExtCtrlHost.Font")));
			this.pnlExtCtrlHost.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlExtCtrlHost.ImeMode")));
			this.pnlExtCtrlHost.Location = ((System.Drawing.Point)(resources.GetObject("pnlExtCtrlHost.Location")));
			this.pnlExtCtrlHost.Name = "pnlExtCtrlHost";
			this.pnlExtCtrlHost.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlExtCtrlHost.RightToLeft")));
			this.pnlExtCtrlHost.Size = ((System.Drawing.Size)(resources.GetObject("pnlExtCtrlHost.Size")));
			this.pnlExtCtrlHost.TabIndex = ((int)(resources.GetObject("pnlExtCtrlHost.TabIndex")));
			this.pnlExtCtrlHost.Text = resources.GetString("pnlExtCtrlHost.Text");
			this.pnlExtCtrlHost.Visible = ((bool)(resources.GetObject("pnlExtCtrlHost.Visible")));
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
			// ctlOptions
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.btnResetDefaults);
			this.Controls.Add(this.pnlExtCtrlHost);
			this.Controls.Add(this.rbtnProcessTheseFiles);
			this.Controls.Add(this.rbtnProcessAllFiles);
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
			// Before Load the controls do not reflect the config, so nothing is written then. The
			// method returns true in both cases.
			if (isInitialized == true)
			{
				FilterConfig.Cfg.ProcessAllFiles = rbtnProcessAllFiles.Checked;
				FilterConfig.Cfg.ExtList = extCtl.ExtensionList;
			}
			return true;
		}

		private void SetInitialValues()
		{
			rbtnProcessAllFiles.Checked = FilterConfig.Cfg.ProcessAllFiles;
			// The second radio button is set explicitly, and the list is enabled only in "these
			// files" mode.
			rbtnProcessTheseFiles.Checked = !rbtnProcessAllFiles.Checked;
			extCtl.ExtensionList = FilterConfig.Cfg.ExtList;
			extCtl.Enabled = rbtnProcessTheseFiles.Checked;
			isInitialized = true;
		}

		public bool IsModified
		{
			get
			{
				// The page is modified when the radio choice differs from the config; the lists
				// are compared only when the radio choice matches.
				Boolean b = (rbtnProcessAllFiles.Checked != FilterConfig.Cfg.ProcessAllFiles);
				if (b == false)
				{
					b = !MiscFunc.AreListsEqual(extCtl.ExtensionList, FilterConfig.Cfg.ExtList);
				}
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

		private void ctlOptions_Load(object sender, System.EventArgs e)
		{
			Loc.EnableHelpFor(this, HelpNavigator.Topic, "PluginOptions.htm");

			pnlExtCtrlHost.Controls.Add(extCtl);
			extCtl.Dock = DockStyle.Fill;
			SetInitialValues();
		}

		private void rbtnProcessAllFiles_CheckedChanged(object sender, System.EventArgs e)
		{
			// Switching the selection raises both CheckedChanged handlers, and they agree on the
			// list's enabled state.
			extCtl.Enabled = !rbtnProcessAllFiles.Checked;
		}

		private void rbtnProcessTheseFiles_CheckedChanged(object sender, System.EventArgs e)
		{
			extCtl.Enabled = rbtnProcessTheseFiles.Checked;
		}

		private void btnResetDefaults_Click(object sender, System.EventArgs e)
		{
			// The defaults are written straight into the shared config, not held back until
			// AcceptChanges, so a later RejectChanges reloads the defaults rather than the earlier
			// settings.
			FilterConfig.Cfg.ResetDefaults();
			SetInitialValues();
		}

		#region IOptionsControl Members

		public bool IsHelpAvailable
		{
			get
			{
				// True only when a help keyword is registered for this control, which Load asks
				// Loc to do.
				return (Loc.HelpProvider.GetHelpKeyword(this) != null);
			}
		}

		public bool ShowHelp()
		{
			// When no help is available, the method returns false without calling Loc.ShowHelp.
			Boolean b = IsHelpAvailable;
			if (b == true)
			{
				b = Loc.ShowHelp(this);
			}
			return b;
		}

		#endregion
	}
}
