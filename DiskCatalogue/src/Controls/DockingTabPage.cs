using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// Page hosting user controls. Every child added to it is moved onto an inner scrolling panel.
	/// </summary>
	public class DockingTabPage : Control
	{
		private System.Windows.Forms.Panel pnlSite;
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components = null;
		private DockingTabs tabControl = null;

		public DockingTabPage(DockingTabs tabControl)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.tabControl = tabControl;
			this.Dock = DockStyle.Fill;
			this.Visible = false;

			this.pnlSite.Dock = DockStyle.Fill;
			this.pnlSite.AutoScroll = true;
			this.pnlSite.SetAutoScrollMargin(5, 5);
			this.Controls.Add(this.pnlSite);
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			// Moving the child into the inner panel raises ControlAdded on that panel rather than
			// here, so this does not recurse.
			if (e.Control != this.ControlsSite)
				e.Control.Parent = this.ControlsSite;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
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
			this.pnlSite = new System.Windows.Forms.Panel();
			// 
			// pnlSite
			// 
			this.pnlSite.Location = new System.Drawing.Point(17, 17);
			this.pnlSite.Name = "pnlSite";
			this.pnlSite.TabIndex = 0;
			// 
			// DockingTabPage
			// 
			this.Dock = System.Windows.Forms.DockStyle.Fill;

		}
		#endregion
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
			Brush backBrush = new SolidBrush(this.BackColor);
			pe.Graphics.FillRectangle(backBrush, pe.ClipRectangle);
			backBrush.Dispose();
		}

		/// <summary>
		/// A page always fills its host; other Dock values are ignored.
		/// </summary>
		public override DockStyle Dock { get { return base.Dock; } set { base.Dock = DockStyle.Fill; } }

		internal Panel ControlsSite { get { return this.pnlSite; } }
	}
}
