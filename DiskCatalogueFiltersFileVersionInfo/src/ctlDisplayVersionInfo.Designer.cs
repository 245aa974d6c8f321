using System.Windows.Forms;

namespace DiskCatalogue.Filters.FileVersionInfo
{
	partial class ctlDisplayVersionInfo
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.ListView lvInfo;
		private System.Windows.Forms.ColumnHeader colName;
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlDisplayVersionInfo));
			this.lvInfo = new System.Windows.Forms.ListView();
			this.colName = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.SuspendLayout();
			// 
			// lvInfo
			// 
			this.lvInfo.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
			this.colName,
			this.colValue});
			resources.ApplyResources(this.lvInfo, "lvInfo");
			this.lvInfo.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvInfo.FullRowSelect = true;
			this.lvInfo.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
			this.lvInfo.Name = "lvInfo";
			this.lvInfo.View = System.Windows.Forms.View.Details;
			// 
			// colName
			// 
			resources.ApplyResources(this.colName, "colName");
			// 
			// colValue
			// 
			resources.ApplyResources(this.colValue, "colValue");
			// 
			// ctlDisplayVersionInfo
			// 
			this.Controls.Add(this.lvInfo);
			resources.ApplyResources(this, "$this");
			this.Name = "ctlDisplayVersionInfo";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
