using System;
using System.Windows.Forms;

namespace DiskCatalogue.Filters.ImageInfo
{
    partial class ctlDisplayImageInfo
    {
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.ListView lvwTags;
        private System.Windows.Forms.ColumnHeader colProperty;
        private System.Windows.Forms.ColumnHeader colValue;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.Filters.ImageInfo.ctlDisplayImageInfo));
            this.lvwTags = new System.Windows.Forms.ListView();
            this.colProperty = new System.Windows.Forms.ColumnHeader();
            this.colValue = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
            // 
            // lvwTags
            // 
            this.lvwTags.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.colProperty, this.colValue });
            this.lvwTags.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lvwTags.FullRowSelect = true;
            this.lvwTags.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.lvwTags.Name = "lvwTags";
            this.lvwTags.View = System.Windows.Forms.View.Details;
            // 
            // colProperty
            // 
            resources.ApplyResources(this.colProperty, "colProperty");
            // 
            // colValue
            // 
            resources.ApplyResources(this.colValue, "colValue");
            // 
            // ctlDisplayImageInfo
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.lvwTags);
            this.Name = "ctlDisplayImageInfo";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
