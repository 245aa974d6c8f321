using System;
using System.Collections;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// A vertical stack of captioned, collapsible sections, one per added control, in the order
	/// they were added. Docked to the top of its parent it keeps the height of its visible
	/// sections.
	/// </summary>
	public class ExpandableControlContainer : Panel
	{
		private ArrayList items = new ArrayList();
		private bool enableControlResizing = true;
		private bool enableControlSwapping = true;

		/// <summary>
		/// Wraps ctrl in a new section below the existing ones and returns the section's index.
		/// </summary>
		public int AddControl(Control ctrl, string caption)
		{
			ExpandableControl x = new ExpandableControl(ctrl, caption);
			x.Dock = DockStyle.Top;
			Controls.Add(x);
			// Docking starts with the last control in z-order, so the newest goes to the front to
			// end up below the others.
			x.BringToFront();
			items.Add(x);
			UpdateHeight();
			return items.Count - 1;
		}

		public void ShowControl(Control ctrl, bool visible)
		{
			foreach (ExpandableControl x in items)
			{
				if (x.HostedControl == ctrl)
				{
					x.IsShown = visible;
					x.Visible = visible;
					UpdateHeight();
					return;
				}
			}
		}

		public ExpandableControl GetExpandableControl(int index)
		{
			return (index >= 0 && index < items.Count) ? (ExpandableControl)items[index] : null;
		}

		/// <summary>
		/// Whether the user may resize the sections by their bottom grip.
		/// </summary>
		public bool EnableControlResizing
		{
			get { return enableControlResizing; }
			set
			{
				enableControlResizing = value;
				foreach (ExpandableControl x in items)
					x.UpdateHeight();
			}
		}

		/// <summary>
		/// Whether the user may drag a section's caption onto another to swap the two.
		/// </summary>
		public bool EnableControlSwapping
		{
			get { return enableControlSwapping; }
			set { enableControlSwapping = value; }
		}

		internal void SwapControls(ExpandableControl a, ExpandableControl b)
		{
			int ia = Controls.GetChildIndex(a);
			int ib = Controls.GetChildIndex(b);
			Controls.SetChildIndex(a, ib);
			Controls.SetChildIndex(b, ia);
		}

		/// <summary>
		/// Unless it fills its parent, the container is as high as its visible sections.
		/// </summary>
		internal void UpdateHeight()
		{
			if (Dock == DockStyle.Fill)
				return;
			int h = 0;
			foreach (ExpandableControl x in items)
				if (x.IsShown)
					h += x.Height;
			Height = h;
		}
	}
}
