/*
 * Runs an edge strip of tab buttons that opens a sliding panel of pages. Each AddPage pairs a
 * button on the strip with a page in the sliding panel inside pageInfos, and that list's order
 * gives page indexes, button order and context menu order. Hovering or clicking a button, or
 * choosing a menu item, goes through ButtonActivatedHandler to DisplayPage, which makes the page
 * active and shows the panel. The panel either docks beside the strip or floats over its parent.
 * When it floats, a one-second timer hides it once the mouse has left and its IsActive is false.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

using DiskCatalogue.Common;

namespace DiskCatalogue.Controls
{
	public class DockingTabs : Control
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Timer tmrAutoHide;
		private System.Windows.Forms.ToolTip tipMain;
		private ContextMenu mnuButtons;

		private class PageInfo
		{
			public DockingTabButton button = null;
			public DockingTabPage page = null;
			public PageInfo() {}
		}
		private SlidingPanel pnlPagesSite = null;
		private ArrayList pageInfos = new ArrayList();
		private PageInfo activePageInfo = null;

		private bool windowAnimationEnabled = false;
		private int windowAnimationTime = 200;

		public delegate void PagesVisibleChanged(object sender, EventArgs e);
		public PagesVisibleChanged OnPagesVisibleChanged = null;

		public delegate void ActivePageChanged(object sender, EventArgs e);
		public ActivePageChanged OnActivePageChanged = null;

		public DockingTabs()
		{
			// This call is required by the Windows.Forms Designer.
			InitializeComponent();

			// The panel is built after InitializeComponent because it takes tipMain. It starts
			// hidden, so the strip shows only buttons until a page is displayed.
			this.pnlPagesSite = new SlidingPanel(this, this.tipMain);
			this.pnlPagesSite.Visible = false;
			this.pnlPagesSite.VisibleChanged += new System.EventHandler(this.pnlPagesSite_VisibleChanged);
		}

		private DockingTabButton AddButtonControl(string text, System.Drawing.Image image)
		{
			DockingTabButton button = new DockingTabButton(this, text, image, this.tipMain);
			button.ButtonActivated += new DockingTabButton.ButtonActivatedEventHandler(this.ButtonActivatedHandler);

			// The button joins Controls after AddPage has already stored its PageInfo, so
			// OnControlAdded sees a nonzero count and attaches the menu.
			this.Controls.Add(button);
			button.ContextMenu = this.mnuButtons;
			return button;
		}

		private DockingTabPage AddPageControl()
		{
			DockingTabPage page = new DockingTabPage(this);
			this.pnlPagesSite.Controls.Add(page);
			return page;
		}

		/// <summary>
		/// Both private indexers search pageInfos linearly and return null when no entry holds the
		/// button or page.
		/// </summary>
		private PageInfo this[DockingTabButton button]
		{
			get
			{
				foreach (PageInfo pageInfo in this.pageInfos)
					if (pageInfo.button == button)
						return pageInfo;
				return null;
			}
		}

		private PageInfo this[DockingTabPage page]
		{
			get
			{
				foreach (PageInfo pageInfo in this.pageInfos)
					if (pageInfo.page == page)
						return pageInfo;
				return null;
			}
		}

		/// <summary>
		/// Places buttons end to end from the strip's start using their current sizes, so it must
		/// run after any button resizes. For example, a vertical strip with buttons 24, 150 and 24
		/// high puts them at y 0, 24 and 174. Vertical strips offset x by 1 unless docked left;
		/// horizontal strips offset y by 1.
		/// </summary>
		private void RecalcLayout()
		{
			int delta = 0;
			if (this.IsVertical)
			{
				foreach (PageInfo pageInfo in this.pageInfos)
				{
					pageInfo.button.SetBounds(this.IsLeftAligned ? 0 : 1, delta, 0, 0, BoundsSpecified.Location);
					delta += pageInfo.button.Height;
				}
			}
			else
			{
				foreach (PageInfo pageInfo in this.pageInfos)
				{
					pageInfo.button.SetBounds(delta, 1, 0, 0, BoundsSpecified.Location);
					delta += pageInfo.button.Width;
				}
			}
		}

		private PageInfo ActivePageInfo
		{
			get { return this.activePageInfo; }
			// Switching entries renames the panel, shows the entry's page, turns text on for its
			// button only and relays the strip, because the old and new buttons change length.
			// Setting the same entry again does nothing.
			set
			{
				if (this.activePageInfo != value)
				{
					this.activePageInfo = value;
					this.pnlPagesSite.Text = value.button.Text;
					this.pnlPagesSite.ActivatePage(value.page);
					foreach (PageInfo pageInfo in this.pageInfos)
						pageInfo.button.IsTextVisible = (this.activePageInfo == pageInfo);
					this.RecalcLayout();
					if (this.OnActivePageChanged != null)
						this.OnActivePageChanged(this, EventArgs.Empty);
				}
			}
		}
		
		internal bool IsVertical { get { return ((this.Dock == DockStyle.Left) || (this.Dock == DockStyle.Right)); } }
		internal bool IsLeftAligned { get { return (this.Dock == DockStyle.Left); } }
		internal bool IsTopAligned { get { return (this.Dock == DockStyle.Top); } }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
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
			this.components = new System.ComponentModel.Container();
			this.tmrAutoHide = new System.Windows.Forms.Timer(this.components);
			this.tipMain = new System.Windows.Forms.ToolTip(this.components);
			this.mnuButtons = new System.Windows.Forms.ContextMenu();
			// 
			// tmrAutoHide
			// 
			this.tmrAutoHide.Interval = 1000;
			this.tmrAutoHide.Tick += new System.EventHandler(this.tmrAutoHide_Tick);
			// 
			// mnuButtons
			// 
			this.mnuButtons.Popup += new System.EventHandler(this.mnuButtons_Popup);
			// 
			// tabControl
			// 
			this.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.ContextMenu = this.mnuButtons;
			this.Dock = System.Windows.Forms.DockStyle.Right;
			this.Size = new System.Drawing.Size(24, 24);
			this.TabStop = false;
		}
		#endregion
		protected override void OnPaint(PaintEventArgs pe)
		{
			base.OnPaint(pe);
		}

		/// <summary>
		/// A hover passes false and only displays the page; a click or menu choice passes true and
		/// also focuses the panel.
		/// </summary>
		private void ButtonActivatedHandler(DockingTabButton sender, bool activatePanel)
		{
			this.DisplayPage(this[sender].page);
			if (activatePanel)
				this.pnlPagesSite.SetFocus();
		}

		#region Show/Hide Animation
		/// <summary>
		/// Enabling takes effect only when WindowsFunc.SupportsWindowAnimation is true; disabling
		/// always does.
		/// </summary>
		public bool WindowAnimationEnabled { get { return this.windowAnimationEnabled; } set { if (value) this.windowAnimationEnabled = WindowsFunc.SupportsWindowAnimation; else this.windowAnimationEnabled = value; } }
		/// <summary>
		/// Zero or negative times are ignored and the previous value is kept.
		/// </summary>
		public int WindowAnimationTime { get { return this.windowAnimationTime; } set { if (value > 0) this.windowAnimationTime = value; } }

		/// <summary>
		/// Does nothing when the panel already has the requested visibility. Showing re-parents the
		/// panel to the strip's parent, slides it out away from the strip's edge, then reassigns
		/// IsFloating so the current layout is applied again. Hiding slides it back toward the
		/// edge. Animation errors are swallowed, so the panel is still shown or hidden.
		/// </summary>
		internal void ShowSitePanel(bool show)
		{
			if (this.IsVisible != show)
			{
				if (show)
				{
					this.pnlPagesSite.Parent = this.Parent;
					if (this.WindowAnimationEnabled)
						try
						{
							WindowsFunc.AnnimateWindowFlags showFlags = WindowsFunc.AnnimateWindowFlags.Slide | WindowsFunc.AnnimateWindowFlags.Activate;
							if (IsVertical)
								showFlags |= IsLeftAligned ? WindowsFunc.AnnimateWindowFlags.HorPositive : WindowsFunc.AnnimateWindowFlags.HorNegative;
							else
								showFlags |= IsTopAligned ? WindowsFunc.AnnimateWindowFlags.VertPositive : WindowsFunc.AnnimateWindowFlags.VertNegative;
							WindowsFunc.AnimateWindow(this.pnlPagesSite.Handle, this.WindowAnimationTime, showFlags);
						}
						catch {}
						finally { this.pnlPagesSite.Refresh(); }
					this.pnlPagesSite.Show();
					this.IsFloating = this.IsFloating;
				}
				else
				{
					if (this.WindowAnimationEnabled)
						try
						{
							WindowsFunc.AnnimateWindowFlags hideFlags = WindowsFunc.AnnimateWindowFlags.Slide | WindowsFunc.AnnimateWindowFlags.Hide;
							if (IsVertical)
								hideFlags |= IsLeftAligned ? WindowsFunc.AnnimateWindowFlags.HorNegative : WindowsFunc.AnnimateWindowFlags.HorPositive;
							else
								hideFlags |= IsTopAligned ? WindowsFunc.AnnimateWindowFlags.VertNegative : WindowsFunc.AnnimateWindowFlags.VertPositive;
							WindowsFunc.AnimateWindow(this.pnlPagesSite.Handle, this.WindowAnimationTime, hideFlags);
						}
						catch {}
					this.pnlPagesSite.Hide();
				}
			}
		}
		#endregion

		public bool IsVisible { get { return this.pnlPagesSite.Visible; } }
		
		/// <summary>
		/// Disabling first restarts the timer, so the full interval counts from the latest mouse
		/// exit.
		/// </summary>
		internal void StartHideTimer()
		{
			this.StopHideTimer();
			this.tmrAutoHide.Enabled = true;
		}

		internal void StopHideTimer()
		{
			this.tmrAutoHide.Enabled = false;
		}

		private void tmrAutoHide_Tick(object sender, EventArgs e)
		{
			this.tmrAutoHide.Enabled = true;
			// Hides the panel only when it floats, its IsActive is false and the mouse is outside
			// its client area.
			if (this.IsFloating && !this.pnlPagesSite.IsActive)
				try
				{
					Point pagesPoint = this.pnlPagesSite.PointToClient(Control.MousePosition);
					if (!this.pnlPagesSite.ClientRectangle.Contains(pagesPoint))
						this.ShowSitePanel(false);
				}
				catch {}
		}

		protected override void OnControlAdded(ControlEventArgs e)
		{
			// The strip offers the page menu only once it has pages; with none, ContextMenu is
			// null.
			this.ContextMenu = (this.pageInfos.Count > 0 ? this.mnuButtons : null);
			base.OnControlAdded (e);
		}

		protected override void OnControlRemoved(ControlEventArgs e)
		{
			this.ContextMenu = (this.pageInfos.Count > 0 ? this.mnuButtons : null);
			base.OnControlRemoved (e);
		}

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Drops the width request on vertical strips and the height request on horizontal
			// ones, so outside layout calls cannot change the strip's thickness.
			BoundsSpecified specToApply = this.IsVertical ? (BoundsSpecified)(specified & ~BoundsSpecified.Width) : (BoundsSpecified)(specified & ~BoundsSpecified.Height);
			base.SetBoundsCore (x, y, width, height, specToApply);
		}

		public int SlidingSize
		{
			// Measures the panel away from the strip: its width for left or right docking and its
			// height otherwise, or 0 when no panel exists.
			get { return (this.pnlPagesSite != null ? (this.IsVertical ? this.pnlPagesSite.Width : this.pnlPagesSite.Height) : 0 ); }
			set { if (this.pnlPagesSite != null) if (this.IsVertical) this.pnlPagesSite.Width = value; else this.pnlPagesSite.Height = value; }
		}

		/// <summary>
		/// Setting true anchors the panel beside the strip and brings it to the front. A left strip
		/// at x 0 and 24 wide puts it at x 24; a right strip at x 500 with a 200-wide panel puts it
		/// at x 300; a bottom strip puts it directly above. Setting false docks it to the strip's
		/// side and sends the panel and then the strip to the back, so WinForms docks the strip at
		/// the outer edge with the panel inside it.
		/// </summary>
		public bool IsFloating
		{
			get { return ((this.pnlPagesSite == null) || (this.pnlPagesSite.Dock == DockStyle.None)); }
			set
			{
				if (value)
				{
					if (this.IsVertical)
					{
						if (this.IsLeftAligned)
						{
							this.pnlPagesSite.Anchor = AnchorStyles.Left | AnchorStyles.Top | AnchorStyles.Bottom;
							this.pnlPagesSite.Location = new Point(this.Location.X + this.Width, this.Location.Y);
						}
						else
						{
							this.pnlPagesSite.Anchor = AnchorStyles.Right | AnchorStyles.Top | AnchorStyles.Bottom;
							this.pnlPagesSite.Location = new Point(this.Location.X - this.pnlPagesSite.Width, this.Location.Y);
						}
						this.pnlPagesSite.Height = this.Height;
					}
					else
					{
						this.pnlPagesSite.Anchor = AnchorStyles.Left | AnchorStyles.Right | AnchorStyles.Bottom;
						this.pnlPagesSite.Location = new Point(this.Location.X, this.Location.Y - this.pnlPagesSite.Height);
						this.pnlPagesSite.Width = this.Width;
					}
					this.pnlPagesSite.BringToFront();
				}
				else
				{
					this.pnlPagesSite.Dock = this.Dock;
					this.pnlPagesSite.SendToBack();
					this.SendToBack();
					this.ShowSitePanel(true);
				}
				this.pnlPagesSite.AssignButtonImages();
			}
		}

		public override DockStyle Dock
		{
			get { return base.Dock; }
			set
			{
				// Only Left, Right and Bottom are accepted; Top, Fill and None leave the dock
				// unchanged. The panel's splitter goes on the side away from the strip.
				// RecalcLayout runs after base.Dock, whose DockChanged has already made each
				// button resize.
				if (value != this.Dock)
				{
					if ((value == DockStyle.Left) || (value == DockStyle.Right) || (value == DockStyle.Bottom))
					{
						if (this.pnlPagesSite != null)
						{
							switch(value)
							{
								case (DockStyle.Left):
									this.pnlPagesSite.SplitterDock = DockStyle.Right;
									break;
								case (DockStyle.Right):
									this.pnlPagesSite.SplitterDock = DockStyle.Left;
									break;
								case (DockStyle.Bottom):
									this.pnlPagesSite.SplitterDock = DockStyle.Top;
									break;
							}
						}
						base.Dock = value;
						this.RecalcLayout();
					}
				}
			}
		}

		public void SetActivePage(DockingTabPage page)
		{
			if (page != null)
				this.ActivePageInfo = this[page];
		}

		public void DisplayPage(DockingTabPage page)
		{
			if (page != null)
			{
				this.ActivePageInfo = this[page];
				this.ShowSitePanel(true);
			}
		}

		/// <summary>
		/// An out-of-range index makes the int indexer return null, which SetActivePage ignores, so
		/// the active page stays. The getter gives -1 when no page is active.
		/// </summary>
		public int ActivePageIndex { get { return (this.ActivePageInfo == null ? -1 : this.pageInfos.IndexOf(this.ActivePageInfo)); } set { this.SetActivePage(value); } }

		public void SetActivePage(int pageIndex)
		{
			this.SetActivePage(this[pageIndex]);
		}

		public void DisplayPage(int pageIndex)
		{
			this.DisplayPage(this[pageIndex]);
		}

		public bool IsPageActive(DockingTabPage page)
		{
			return ((page != null) && (this.ActivePageInfo != null) && (page == this.ActivePageInfo.page));
		}

		public bool IsPageActive(int pageIndex)
		{
			return this.IsPageActive(this[pageIndex]);
		}

		public void HidePages()
		{
			this.ShowSitePanel(false);
		}

		public int PageCount { get { return this.pageInfos.Count; } }

		/// <summary>
		/// Returns the new page's index. The first page becomes active and shows its text. Later
		/// pages start as text-less buttons and only the strip layout is redone. The panel is not
		/// opened.
		/// </summary>
		public int AddPage(string text, Image buttonImage)
		{
			PageInfo pageInfo = new PageInfo();
			int result = this.pageInfos.Add(pageInfo);
			pageInfo.button = this.AddButtonControl(text, buttonImage);
			pageInfo.page = this.AddPageControl();
			this.pnlPagesSite.AddPage(pageInfo.page);
			if (this.activePageInfo == null)
				this.ActivePageInfo = pageInfo;
			else
			{
				pageInfo.button.IsTextVisible = false;
				this.RecalcLayout();
			}
			return result;
		}

		private void mnuButtons_Popup(object sender, EventArgs e)
		{
			// The menu is rebuilt on each popup in pageInfos order, so an item's Index equals its
			// page index, which OnButtonMenuClick relies on.
			this.mnuButtons.MenuItems.Clear();
			foreach(PageInfo pageInfo in this.pageInfos)
			{
				MenuItem buttonMenu = new MenuItem(pageInfo.button.Text, new EventHandler(this.OnButtonMenuClick));
				this.mnuButtons.MenuItems.Add(buttonMenu);
			}
		}
		private void OnButtonMenuClick(object sender, EventArgs e)
		{
			if (sender is MenuItem)
			{
				int menuIndex = (sender as MenuItem).Index;
				DockingTabPage page = this[menuIndex];
				if (page != null)
				{
					DockingTabButton tabButton = this[page].button;
					if (tabButton != null) this.ButtonActivatedHandler(tabButton, true);
				}
			}
		}

		public DockingTabPage this[int index]
		{
			get
			{
				if ((index >= 0) && (index < this.pageInfos.Count))
					return (this.pageInfos[index] as PageInfo).page;
				return null;
			}
		}
		#region Private Events
		private void pnlPagesSite_VisibleChanged(object sender, EventArgs e)
		{
			// While the strip is visible, resets its thickness to 24 if it differs, then forwards
			// the event to OnPagesVisibleChanged.
			if (this.Visible)
			{
				if (this.IsVertical)
				{
					if (this.Width != 24)
						this.Width = 24;
				}
				else
				{
					if (this.Height != 24)
						this.Height = 24;
				}
			}
			if (this.OnPagesVisibleChanged != null)
				this.OnPagesVisibleChanged(this, e);
		}
		#endregion
	}
}
