using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// One section of an ExpandableControlContainer: a caption bar above the hosted control.
	/// Clicking the caption collapses or expands the section; dragging the caption onto another
	/// section swaps the two, and dragging the grip at the bottom resizes the hosted control.
	/// </summary>
	public class ExpandableControl : Panel
	{
		private const int GripHeight = 4;

		private Label lblCaption = new Label();
		private Panel pnlGrip = new Panel();
		private Control hostedControl;
		private string caption;
		private bool isExpanded = true;
		private bool enableControlCollapse = true;
		private int dragStartY = -1;
		private bool captionDragged = false;

		/// <summary>
		/// Set by ShowControl; unlike Visible it does not depend on the parents being shown.
		/// </summary>
		internal bool IsShown = true;

		public ExpandableControl(Control hostedControl, string caption)
		{
			this.hostedControl = hostedControl;
			this.caption = caption;

			lblCaption.Dock = DockStyle.Top;
			lblCaption.Height = Control.DefaultFont.Height + 6;
			lblCaption.TextAlign = ContentAlignment.MiddleLeft;
			lblCaption.BackColor = SystemColors.ControlDark;
			lblCaption.ForeColor = SystemColors.ControlLightLight;
			lblCaption.Font = new Font(Control.DefaultFont, FontStyle.Bold);
			lblCaption.MouseDown += new MouseEventHandler(lblCaption_MouseDown);
			lblCaption.MouseUp += new MouseEventHandler(lblCaption_MouseUp);
			lblCaption.MouseMove += new MouseEventHandler(lblCaption_MouseMove);

			pnlGrip.Dock = DockStyle.Bottom;
			pnlGrip.Height = GripHeight;
			pnlGrip.Cursor = Cursors.HSplit;
			pnlGrip.MouseDown += new MouseEventHandler(pnlGrip_MouseDown);
			pnlGrip.MouseMove += new MouseEventHandler(pnlGrip_MouseMove);
			pnlGrip.MouseUp += new MouseEventHandler(pnlGrip_MouseUp);

			// The caption is docked first (last in z-order), then the grip, then the hosted control.
			Controls.Add(hostedControl);
			Controls.Add(pnlGrip);
			Controls.Add(lblCaption);
			hostedControl.BringToFront();
			hostedControl.Dock = DockStyle.Top;
			hostedControl.SizeChanged += new EventHandler(hostedControl_SizeChanged);
			UpdateCaption();
			UpdateHeight();
		}

		public Control HostedControl
		{
			get { return hostedControl; }
		}

		public bool IsExpanded
		{
			get { return isExpanded; }
			set
			{
				isExpanded = value;
				hostedControl.Visible = value;
				UpdateCaption();
				UpdateHeight();
			}
		}

		/// <summary>
		/// When false, clicking the caption no longer collapses the section.
		/// </summary>
		public bool EnableControlCollapse
		{
			get { return enableControlCollapse; }
			set
			{
				enableControlCollapse = value;
				UpdateCaption();
			}
		}

		private ExpandableControlContainer Container
		{
			get { return Parent as ExpandableControlContainer; }
		}

		private void UpdateCaption()
		{
			lblCaption.Text = (enableControlCollapse ? (isExpanded ? "- " : "+ ") : "  ") + caption;
		}

		/// <summary>
		/// A filling section takes the height its parent gives; any other is as high as its
		/// caption plus, when expanded, the hosted control and the resize grip.
		/// </summary>
		internal void UpdateHeight()
		{
			bool canResize = Container == null || Container.EnableControlResizing;
			bool grip = isExpanded && canResize && Dock != DockStyle.Fill;
			pnlGrip.Visible = grip;
			hostedControl.Dock = (Dock == DockStyle.Fill) ? DockStyle.Fill : DockStyle.Top;
			if (Dock != DockStyle.Fill)
				Height = lblCaption.Height + (isExpanded ? hostedControl.Height + (grip ? GripHeight : 0) : 0);
			if (Container != null)
				Container.UpdateHeight();
		}

		protected override void OnDockChanged(EventArgs e)
		{
			base.OnDockChanged(e);
			UpdateHeight();
		}

		protected override void OnParentChanged(EventArgs e)
		{
			base.OnParentChanged(e);
			UpdateHeight();
		}

		private void hostedControl_SizeChanged(object sender, EventArgs e)
		{
			if (Dock != DockStyle.Fill && isExpanded)
				UpdateHeight();
		}

		private void lblCaption_MouseDown(object sender, MouseEventArgs e)
		{
			captionDragged = false;
		}

		private void lblCaption_MouseMove(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left && !lblCaption.ClientRectangle.Contains(e.X, e.Y))
				captionDragged = true;
		}

		private void lblCaption_MouseUp(object sender, MouseEventArgs e)
		{
			if (e.Button != MouseButtons.Left)
				return;
			if (captionDragged)
			{
				// Dropped on another section of the same container: the two change places.
				if (Container != null && Container.EnableControlSwapping)
				{
					Point p = Container.PointToClient(lblCaption.PointToScreen(new Point(e.X, e.Y)));
					ExpandableControl target = Container.GetChildAtPoint(p) as ExpandableControl;
					if (target != null && target != this)
						Container.SwapControls(this, target);
				}
			}
			else if (enableControlCollapse)
				IsExpanded = !IsExpanded;
			captionDragged = false;
		}

		private void pnlGrip_MouseDown(object sender, MouseEventArgs e)
		{
			if (e.Button == MouseButtons.Left)
				dragStartY = e.Y;
		}

		private void pnlGrip_MouseMove(object sender, MouseEventArgs e)
		{
			if (dragStartY >= 0)
				hostedControl.Height = Math.Max(hostedControl.Height + e.Y - dragStartY, 0);
		}

		private void pnlGrip_MouseUp(object sender, MouseEventArgs e)
		{
			dragStartY = -1;
		}
	}
}
