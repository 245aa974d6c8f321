namespace DiskCatalogue
{
    partial class ctlDiskFilters
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.Label lblOwner;
        private System.Windows.Forms.ComboBox cbxOwner;
        private System.Windows.Forms.Label lblCategory;
        private System.Windows.Forms.ComboBox cbxCategory;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Windows Generated Code
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.ctlDiskFilters));
            this.lblOwner = new System.Windows.Forms.Label();
            this.cbxOwner = new System.Windows.Forms.ComboBox();
            this.lblCategory = new System.Windows.Forms.Label();
            this.cbxCategory = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            resources.ApplyResources(this, "$this");
            // 
            // lblOwner
            // 
            resources.ApplyResources(this.lblOwner, "lblOwner");
            this.lblOwner.Name = "lblOwner";
            // 
            // cbxOwner
            // 
            resources.ApplyResources(this.cbxOwner, "cbxOwner");
            this.cbxOwner.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxOwner.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxOwner.Name = "cbxOwner";
            this.cbxOwner.SelectedIndexChanged += new System.EventHandler(this.cbxOwner_SelectedIndexChanged);
            // 
            // lblCategory
            // 
            resources.ApplyResources(this.lblCategory, "lblCategory");
            this.lblCategory.Name = "lblCategory";
            // 
            // cbxCategory
            // 
            resources.ApplyResources(this.cbxCategory, "cbxCategory");
            this.cbxCategory.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.cbxCategory.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbxCategory.Name = "cbxCategory";
            this.cbxCategory.SelectedIndexChanged += new System.EventHandler(this.cbxCategory_SelectedIndexChanged);
            // 
            // ctlDiskFilters
            // 
            this.Controls.Add(this.cbxCategory);
            this.Controls.Add(this.lblCategory);
            this.Controls.Add(this.cbxOwner);
            this.Controls.Add(this.lblOwner);
            this.Name = "ctlDiskFilters";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
