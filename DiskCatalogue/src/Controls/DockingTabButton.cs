/*
 * Draws one tab on the docking strip and sizes it from its text, image and the strip's
 * orientation. Mouse entry and exit stop and restart the strip's auto-hide timer. Hovering raises
 * ButtonActivated with false and clicking raises it with true, so the strip can show the matching
 * page. Changes to text, font, image, text visibility or the strip's dock all go through
 * RecalcBounds, which resizes the button and repaints it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	internal class DockingTabButton : Control
	{
		private DockingTabs tabControl = null;
		private Image image = null;

		internal DockingTabButton(DockingTabs tabControl) : this(tabControl, String.Empty, null, null) {}
		internal DockingTabButton(DockingTabs tabControl, string text, Image image, ToolTip toolTip)
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			this.BackColor = Color.FromKnownColor(KnownColor.Control);
			this.tabControl = tabControl;
			tabControl.DockChanged += new EventHandler(tabControl_DockChanged);
			this.image = image;
			this.Text = text;
			// The ToolTip setter registers the current text, so the tip is in place even though
			// OnTextChanged ran while the tip was still null.
			this.ToolTip = toolTip;
		}

		private void InitializeComponent()
		{
			this.Cursor = Cursors.Hand;
		}

		internal Image Image { get { return this.image; } set { this.image = value; this.RecalcBounds(); } }

		internal delegate void ButtonActivatedEventHandler(DockingTabButton sender, bool activatePanel);
		internal event ButtonActivatedEventHandler ButtonActivated = null;

		private bool isTextVisible = false;
		internal bool IsTextVisible { get { return this.isTextVisible; } set { this.isTextVisible = value; this.RecalcBounds(); } }

		#region Overridden Control Properties
		protected override void OnTextChanged(EventArgs e)
		{
			base.OnTextChanged(e);
			if (this.ToolTip != null)
				this.ToolTip.SetToolTip(this, this.Text);
			this.RecalcBounds();
		}

		protected override void OnFontChanged(EventArgs e)
		{
			base.OnFontChanged(e);
			this.RecalcBounds();
		}
		#endregion

		#region Mouse Events
		protected override void OnMouseHover(EventArgs e)
		{
			base.OnMouseHover(e);
			// Hover passes false, so the page is shown without taking focus; OnClick passes true.
			if (ButtonActivated != null)
				ButtonActivated(this, false);
		}

		protected override void OnMouseLeave(EventArgs e)
		{
			base.OnMouseLeave(e);
			// Leaving starts the strip's hide timer and entering any button stops it, so moving
			// between buttons keeps the pages open.
			this.tabControl.StartHideTimer();
		}

		protected override void OnMouseEnter(EventArgs e)
		{
			base.OnMouseEnter(e);
			this.tabControl.StopHideTimer();
		}

		protected override void OnClick(EventArgs e)
		{
			base.OnClick(e);
			if (ButtonActivated != null)
				ButtonActivated(this, true);
		}
		#endregion

		private ToolTip toolTip = null;
		internal ToolTip ToolTip { get { return this.toolTip; } set { this.toolTip = value; if (this.ToolTip != null) this.ToolTip.SetToolTip(this, this.Text); } }
		private bool IsVertical { get { return this.tabControl.IsVertical; } }

		/// <summary>
		/// With text shown, the length along the strip is the measured text width plus 30, plus 20
		/// more with an image, capped at 300, and the other side matches the strip. For example,
		/// text 100 wide with an image on a bottom strip 24 high gives 150 by 24. Without text, the
		/// button is a square as wide as the strip's thickness.
		/// </summary>
		private void RecalcBounds()
		{
			if (this.IsTextVisible)
			{
				Graphics graph = Graphics.FromHwnd(this.Handle);
				if (graph != null)
				{
					SizeF sizeText = graph.MeasureString(this.Text, this.Font);
					int width = 0;
					int height = 0;
					if (this.IsVertical)
					{
						width = this.tabControl.Width;
						height = Convert.ToInt32(sizeText.Width) + 30 + (this.image == null ? 0 : 20);
					}
					else
					{
						width = Convert.ToInt32(sizeText.Width) + 30 + (this.image == null ? 0 : 20);
						height = this.tabControl.Height;
					}
					if (width > 300)
						width = 300;
					if (height > 300)
						height = 300;
					this.SetBounds(0, 0, width, height, BoundsSpecified.Size);
				}
			}
			else
				this.SetBounds(0, 0, this.IsVertical ? this.tabControl.Width : this.tabControl.Height, this.IsVertical ? this.tabControl.Width : this.tabControl.Height, BoundsSpecified.Size);
			this.Invalidate();
		}

		protected override void OnPaint(PaintEventArgs pe)
		{
			Brush backBrush = new SolidBrush(this.BackColor);
			pe.Graphics.FillRectangle(backBrush, pe.ClipRectangle);
			backBrush.Dispose();

			Rectangle paintRect = this.ClientRectangle;
			paintRect.Inflate(-1, -1);
			Pen pen = new Pen(this.ForeColor);
			pe.Graphics.DrawRectangle(pen, paintRect);
			pen.Dispose();

			// The image sits at 4,4 at 16 by 16. The text area moves 30 pixels past it and shrinks
			// by 35 along the strip, so a 150-wide horizontal button leaves text from x 30 with
			// width 115.
			Rectangle textRect = this.ClientRectangle;
			if (this.image != null)
			{
				pe.Graphics.DrawImage(this.image, this.ClientRectangle.X + 4, this.ClientRectangle.Y + 4, 16, 16);
				if (this.IsVertical)
				{
					textRect.Offset(0, 30);
					textRect.Height -= 35;
				}
				else
				{
					textRect.Offset(30, 0);
					textRect.Width -= 35;
				}
			}
			// Only the active page's button draws text: one line, rotated on vertical strips,
			// centred across the button and ended with an ellipsis when it does not fit.
			if (this.IsTextVisible)
			{
				// NoWrap
				StringFormat textFormat = new StringFormat(StringFormatFlags.NoWrap);

				// VerticalText
				if (this.IsVertical)
					textFormat.FormatFlags |= StringFormatFlags.DirectionVertical;

				// VerticalCenter
				textFormat.LineAlignment = StringAlignment.Center;

				// EllipsisCharacter
				textFormat.Trimming = StringTrimming.EllipsisCharacter;

				// Draw Text
				backBrush = new SolidBrush(this.ForeColor);
				pe.Graphics.DrawString(this.Text, this.Font, backBrush, textRect, textFormat);
				backBrush.Dispose();
			}

			base.OnPaint(pe);
		}

		private void tabControl_DockChanged(object sender, EventArgs e)
		{
			this.RecalcBounds();
		}
	}
}
