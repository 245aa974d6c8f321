using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DiskCatalogue
{
    partial class ctlFileProps
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        private System.Windows.Forms.PictureBox pictureBox1;
        internal System.Windows.Forms.TextBox edtFileSize;
        internal System.Windows.Forms.TextBox edtAttributes;
        internal System.Windows.Forms.TextBox edtLastAccessTime;
        internal System.Windows.Forms.TextBox edtModifiedTime;
        internal System.Windows.Forms.TextBox edtCreatedTime;
        internal System.Windows.Forms.TextBox edtPath;
        internal System.Windows.Forms.TextBox edtName;
        private System.Windows.Forms.Label lblFileSize;
        private System.Windows.Forms.Label lblAttributes;
        private System.Windows.Forms.Label lblPath;
        private System.Windows.Forms.Label lblName;
        private System.Windows.Forms.Label lblLastAccessTime;
        private System.Windows.Forms.Label lblModifiedTime;
        private System.Windows.Forms.Label lblCreatedTime;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Designer Windows Generated Code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DiskCatalogue.ctlFileProps));
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.edtFileSize = new System.Windows.Forms.TextBox();
            this.edtAttributes = new System.Windows.Forms.TextBox();
            this.edtLastAccessTime = new System.Windows.Forms.TextBox();
            this.edtModifiedTime = new System.Windows.Forms.TextBox();
            this.edtCreatedTime = new System.Windows.Forms.TextBox();
            this.edtPath = new System.Windows.Forms.TextBox();
            this.edtName = new System.Windows.Forms.TextBox();
            this.lblFileSize = new System.Windows.Forms.Label();
            this.lblAttributes = new System.Windows.Forms.Label();
            this.lblLastAccessTime = new System.Windows.Forms.Label();
            this.lblModifiedTime = new System.Windows.Forms.Label();
            this.lblCreatedTime = new System.Windows.Forms.Label();
            this.lblPath = new System.Windows.Forms.Label();
            this.lblName = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // edtFileSize
            // 
            resources.ApplyResources(this.edtFileSize, "edtFileSize");
            this.edtFileSize.BackColor = System.Drawing.SystemColors.Control;
            this.edtFileSize.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtFileSize.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtFileSize.Name = "edtFileSize";
            this.edtFileSize.ReadOnly = true;
            // 
            // edtAttributes
            // 
            resources.ApplyResources(this.edtAttributes, "edtAttributes");
            this.edtAttributes.BackColor = System.Drawing.SystemColors.Control;
            this.edtAttributes.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.edtAttributes.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtAttributes.Name = "edtAttributes";
            this.edtAttributes.ReadOnly = true;
            // 
            // edtLastAccessTime
            // 
            resources.ApplyResources(this.edtLastAccessTime, "edtLastAccessTime");
            this.edtLastAccessTime.BackColor = System.Drawing.SystemColors.Control;
            this.edtLastAccessTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtLastAccessTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtLastAccessTime.Name = "edtLastAccessTime";
            this.edtLastAccessTime.ReadOnly = true;
            // 
            // edtModifiedTime
            // 
            resources.ApplyResources(this.edtModifiedTime, "edtModifiedTime");
            this.edtModifiedTime.BackColor = System.Drawing.SystemColors.Control;
            this.edtModifiedTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtModifiedTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtModifiedTime.Name = "edtModifiedTime";
            this.edtModifiedTime.ReadOnly = true;
            // 
            // edtCreatedTime
            // 
            resources.ApplyResources(this.edtCreatedTime, "edtCreatedTime");
            this.edtCreatedTime.BackColor = System.Drawing.SystemColors.Control;
            this.edtCreatedTime.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtCreatedTime.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtCreatedTime.Name = "edtCreatedTime";
            this.edtCreatedTime.ReadOnly = true;
            // 
            // edtPath
            // 
            resources.ApplyResources(this.edtPath, "edtPath");
            this.edtPath.BackColor = System.Drawing.SystemColors.Control;
            this.edtPath.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtPath.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtPath.Name = "edtPath";
            this.edtPath.ReadOnly = true;
            // 
            // edtName
            // 
            resources.ApplyResources(this.edtName, "edtName");
            this.edtName.BackColor = System.Drawing.SystemColors.Control;
            this.edtName.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtName.Cursor = System.Windows.Forms.Cursors.Default;
            this.edtName.Name = "edtName";
            this.edtName.ReadOnly = true;
            // 
            // lblFileSize
            // 
            resources.ApplyResources(this.lblFileSize, "lblFileSize");
            this.lblFileSize.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblFileSize.Name = "lblFileSize";
            // 
            // lblAttributes
            // 
            resources.ApplyResources(this.lblAttributes, "lblAttributes");
            this.lblAttributes.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblAttributes.Name = "lblAttributes";
            // 
            // lblLastAccessTime
            // 
            resources.ApplyResources(this.lblLastAccessTime, "lblLastAccessTime");
            this.lblLastAccessTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblLastAccessTime.Name = "lblLastAccessTime";
            // 
            // lblModifiedTime
            // 
            resources.ApplyResources(this.lblModifiedTime, "lblModifiedTime");
            this.lblModifiedTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblModifiedTime.Name = "lblModifiedTime";
            // 
            // lblCreatedTime
            // 
            resources.ApplyResources(this.lblCreatedTime, "lblCreatedTime");
            this.lblCreatedTime.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblCreatedTime.Name = "lblCreatedTime";
            // 
            // lblPath
            // 
            resources.ApplyResources(this.lblPath, "lblPath");
            this.lblPath.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblPath.Name = "lblPath";
            // 
            // lblName
            // 
            resources.ApplyResources(this.lblName, "lblName");
            this.lblName.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.lblName.Name = "lblName";
            // 
            // ctlFileProps
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.edtLastAccessTime);
            this.Controls.Add(this.edtModifiedTime);
            this.Controls.Add(this.edtCreatedTime);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.edtFileSize);
            this.Controls.Add(this.edtAttributes);
            this.Controls.Add(this.edtPath);
            this.Controls.Add(this.edtName);
            this.Controls.Add(this.lblFileSize);
            this.Controls.Add(this.lblAttributes);
            this.Controls.Add(this.lblLastAccessTime);
            this.Controls.Add(this.lblModifiedTime);
            this.Controls.Add(this.lblCreatedTime);
            this.Controls.Add(this.lblPath);
            this.Controls.Add(this.lblName);
            this.Name = "ctlFileProps";
            this.Load += new System.EventHandler(this.ctlFileProps_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private bool verticalLayout = false;
        public bool VerticalLayout
        {
            get { return verticalLayout; }
            set
            {
                if (value != verticalLayout)
                {
                    if (value)
                    {
                        ctlDiskProps.SetVerticalPosition(this, lblName, edtName);
                        ctlDiskProps.SetVerticalPosition(this, lblPath, edtPath);

                        ctlDiskProps.SetVerticalPosition(this, lblFileSize, edtFileSize);
                        ctlDiskProps.SetVerticalPosition(this, lblCreatedTime, edtCreatedTime);
                        ctlDiskProps.SetVerticalPosition(this, lblModifiedTime, edtModifiedTime);
                        ctlDiskProps.SetVerticalPosition(this, lblLastAccessTime, edtLastAccessTime);
                        ctlDiskProps.SetVerticalPosition(this, lblAttributes, edtAttributes);

                        lblPath.Left = lblCreatedTime.Left;
                        edtPath.Left = lblCreatedTime.Left;
                        edtPath.Width = edtCreatedTime.Width;

                        lblFileSize.Left = lblCreatedTime.Left;
                        edtFileSize.Left = lblCreatedTime.Left;
                        edtFileSize.Width = edtCreatedTime.Width;
                    }
                    verticalLayout = value;
                }
            }
        }
    }
}
