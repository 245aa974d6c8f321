namespace DiskCatalogue.Controls
{
	partial class ctlExtensionList
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.TextBox edtExtension;
		private System.Windows.Forms.Button btnAdd;
		private System.Windows.Forms.ListBox lbxExtensions;
		private System.Windows.Forms.Button btnRemove;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.Controls.ctlExtensionList));
			this.edtExtension = new System.Windows.Forms.TextBox();
			this.btnAdd = new System.Windows.Forms.Button();
			this.lbxExtensions = new System.Windows.Forms.ListBox();
			this.btnRemove = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// edtExtension
			// 
			resources.ApplyResources(this.edtExtension, "edtExtension");
			this.edtExtension.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.edtExtension.Name = "edtExtension";
			this.edtExtension.KeyDown += new System.Windows.Forms.KeyEventHandler(this.edtExtension_KeyDown);
			// 
			// btnAdd
			// 
			resources.ApplyResources(this.btnAdd, "btnAdd");
			this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnAdd.Name = "btnAdd";
			this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
			// 
			// lbxExtensions
			// 
			resources.ApplyResources(this.lbxExtensions, "lbxExtensions");
			this.lbxExtensions.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.lbxExtensions.IntegralHeight = false;
			this.lbxExtensions.Name = "lbxExtensions";
			this.lbxExtensions.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
			this.lbxExtensions.Sorted = true;
			// 
			// btnRemove
			// 
			resources.ApplyResources(this.btnRemove, "btnRemove");
			this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
			this.btnRemove.Name = "btnRemove";
			this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
			// 
			// ctlExtensionList
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.btnRemove);
			this.Controls.Add(this.lbxExtensions);
			this.Controls.Add(this.btnAdd);
			this.Controls.Add(this.edtExtension);
			this.Name = "ctlExtensionList";
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion
	}
}
