/*
 * A user control that hosts docked pages under a caption bar with pin and close buttons, and shows
 * whether keyboard focus is inside the page area by changing caption colours and button images. As
 * the mouse or focus enters or leaves the panel, it calls the owning DockingTabs to stop or start
 * its hide timer. Pages come in through AddPage. From then on, PageControlAddedHandler hooks mouse
 * events on every control later placed under a page. Dragging the splitter resizes the panel
 * itself.
 */
namespace DiskCatalogue.Controls
{
	using System;
	using System.Drawing;
	using System.Collections;
	using System.ComponentModel;
	using System.Windows.Forms;

	/// <summary>
	/// Summary description for SlidingPanel.
	/// </summary>
	internal class SlidingPanel : System.Windows.Forms.UserControl
	{
		private System.Windows.Forms.Label lblCaption;
		private System.Windows.Forms.Panel pnlPagesSite;
		private System.Windows.Forms.Splitter spltMain;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnPin;
		private System.Windows.Forms.ImageList imlCaptionButtons;
		private System.Windows.Forms.Button btnClose;
		private System.Windows.Forms.ContextMenu mnuPopup;
		private System.Windows.Forms.MenuItem mnuAutoHide;
		private System.Windows.Forms.MenuItem mnuHide;

		private DockingTabs tabControl = null;
		private bool panelActive = false;
		private ArrayList pages = new ArrayList();
		private ToolTip toolTip = null;
    
		#region "imlButtonsAdopted" static variable and constructor

		/// <summary>
		/// Static, so every instance constructed replaces it with a freshly built list; each
		/// instance's buttons keep the list built by their own constructor.
		/// </summary>
		private static ImageList imlButtonsAdopted = null;

		#endregion

		/// <summary>
		/// Initializes a new instance of the SlidingPanel class.
		/// </summary>
		/// 
		/// <param name="tabControl">
		/// Parent tab control.
		/// </param>
		/// <param name="toolTip">
		/// Default tooltip object.
		/// </param>
		/// 
		internal SlidingPanel(DockingTabs tabControl, ToolTip toolTip)
		{
			//
			// The base constructor
			//
			InitializeComponent();

			// 
			// Default configuration
			//
			this.tabControl = tabControl;

			//
			// Dark caption buttons
			//
			imlButtonsAdopted = new ImageList();
			imlButtonsAdopted.ColorDepth = imlCaptionButtons.ColorDepth;
			imlButtonsAdopted.ImageSize = imlCaptionButtons.ImageSize;
			imlButtonsAdopted.TransparentColor = imlCaptionButtons.TransparentColor;
			Color lightPixel = Color.FromKnownColor(KnownColor.ActiveCaptionText);
			Color darkPixel = Color.FromKnownColor(KnownColor.ControlText);

			// Each source image yields two entries, so source image i lands at index 2i (pure
			// white turned into ActiveCaptionText) and 2i+1 (white turned into ControlText), with
			// every other pixel made transparent; AssignButtonImages relies on that even/odd
			// pairing.
			foreach (Bitmap srcBmp in imlCaptionButtons.Images)
			{
				Bitmap dstBmp1 = srcBmp.Clone() as Bitmap;
				Bitmap dstBmp2 = srcBmp.Clone() as Bitmap;

				for (int x=0; x<srcBmp.Width; x++)
				{
					for (int y=0; y<srcBmp.Height; y++)
					{
						Color srcPixel = srcBmp.GetPixel(x,y);

						if (srcPixel.R == 255 && srcPixel.G == 255 && srcPixel.B == 255)
						{
							dstBmp1.SetPixel(x, y, lightPixel);
							dstBmp2.SetPixel(x, y, darkPixel);
						}
						else
						{
							dstBmp1.SetPixel(x, y, imlButtonsAdopted.TransparentColor);
							dstBmp2.SetPixel(x, y, imlButtonsAdopted.TransparentColor);
						}
					}
				}

				imlButtonsAdopted.Images.Add(dstBmp1, imlCaptionButtons.TransparentColor);
				imlButtonsAdopted.Images.Add(dstBmp2, imlCaptionButtons.TransparentColor);
			}

			btnPin.ImageList   = imlButtonsAdopted;
			btnClose.ImageList = imlButtonsAdopted;

			// Must run after tabControl is assigned, because it reads tabControl.IsFloating.
			AssignButtonImages();

			//
			// Setting default tooltip for caption controls
			//
			this.ToolTip = toolTip;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
				components.Dispose();
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(SlidingPanel));
			this.spltMain = new System.Windows.Forms.Splitter();
			this.lblCaption = new System.Windows.Forms.Label();
			this.mnuPopup = new System.Windows.Forms.ContextMenu();
			this.mnuHide = new System.Windows.Forms.MenuItem();
			this.mnuAutoHide = new System.Windows.Forms.MenuItem();
			this.pnlPagesSite = new System.Windows.Forms.Panel();
			this.btnPin = new System.Windows.Forms.Button();
			this.imlCaptionButtons = new System.Windows.Forms.ImageList(this.components);
			this.btnClose = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// spltMain
			// 
			this.spltMain.AccessibleDescription = resources.GetString("spltMain.AccessibleDescription");
			this.spltMain.AccessibleName = resources.GetString("spltMain.AccessibleName");
			this.spltMain.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("spltMain.Anchor")));
			this.spltMain.BackColor = System.Drawing.SystemColors.ActiveBorder;
			this.spltMain.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("spltMain.BackgroundImage")));
			this.spltMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.spltMain.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("spltMain.Dock")));
			this.spltMain.Enabled = ((bool)(resources.GetObject("spltMain.Enabled")));
			this.spltMain.Font = ((System.Drawing.Font)(resources.GetObject("spltMain.Font")));
			this.spltMain.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("spltMain.ImeMode")));
			this.spltMain.Location = ((System.Drawing.Point)(resources.GetObject("spltMain.Location")));
			this.spltMain.MinExtra = ((int)(resources.GetObject("spltMain.MinExtra")));
			this.spltMain.MinSize = ((int)(resources.GetObject("spltMain.MinSize")));
			this.spltMain.Name = "spltMain";
			this.spltMain.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("spltMain.RightToLeft")));
			this.spltMain.Size = ((System.Drawing.Size)(resources.GetObject("spltMain.Size")));
			this.spltMain.TabIndex = ((int)(resources.GetObject("spltMain.TabIndex")));
			this.spltMain.TabStop = false;
			this.spltMain.Visible = ((bool)(resources.GetObject("spltMain.Visible")));
			this.spltMain.MouseLeave += new System.EventHandler(this.pnlPagesSite_MouseLeave);
			this.spltMain.MouseMove += new System.Windows.Forms.MouseEventHandler(this.spltMain_MouseMove);
			this.spltMain.MouseEnter += new System.EventHandler(this.pnlPagesSite_MouseEnter);
			// 
			// lblCaption
			// 
			this.lblCaption.AccessibleDescription = resources.GetString("lblCaption.AccessibleDescription");
			this.lblCaption.AccessibleName = resources.GetString("lblCaption.AccessibleName");
			this.lblCaption.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblCaption.Anchor")));
			this.lblCaption.AutoSize = ((bool)(resources.GetObject("lblCaption.AutoSize")));
			this.lblCaption.BackColor = System.Drawing.SystemColors.Control;
			this.lblCaption.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.lblCaption.ContextMenu = this.mnuPopup;
			this.lblCaption.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblCaption.Dock")));
			this.lblCaption.Enabled = ((bool)(resources.GetObject("lblCaption.Enabled")));
			this.lblCaption.Font = ((System.Drawing.Font)(resources.GetObject("lblCaption.Font")));
			this.lblCaption.ForeColor = System.Drawing.SystemColors.ControlText;
			this.lblCaption.Image = ((System.Drawing.Image)(resources.GetObject("lblCaption.Image")));
			this.lblCaption.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCaption.ImageAlign")));
			this.lblCaption.ImageIndex = ((int)(resources.GetObject("lblCaption.ImageIndex")));
			this.lblCaption.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblCaption.ImeMode")));
			this.lblCaption.Location = ((System.Drawing.Point)(resources.GetObject("lblCaption.Location")));
			this.lblCaption.Name = "lblCaption";
			this.lblCaption.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblCaption.RightToLeft")));
			this.lblCaption.Size = ((System.Drawing.Size)(resources.GetObject("lblCaption.Size")));
			this.lblCaption.TabIndex = ((int)(resources.GetObject("lblCaption.TabIndex")));
			this.lblCaption.Text = resources.GetString("lblCaption.Text");
			this.lblCaption.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblCaption.TextAlign")));
			this.lblCaption.Visible = ((bool)(resources.GetObject("lblCaption.Visible")));
			this.lblCaption.MouseLeave += new System.EventHandler(this.pnlPagesSite_MouseLeave);
			this.lblCaption.Click += new System.EventHandler(this.lblCaption_Click);
			this.lblCaption.MouseEnter += new System.EventHandler(this.pnlPagesSite_MouseEnter);
			// 
			// mnuPopup
			// 
			this.mnuPopup.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					 this.mnuHide,
																					 this.mnuAutoHide});
			this.mnuPopup.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("mnuPopup.RightToLeft")));
			this.mnuPopup.Popup += new System.EventHandler(this.mnuPopup_Popup);
			// 
			// mnuHide
			// 
			this.mnuHide.Enabled = ((bool)(resources.GetObject("mnuHide.Enabled")));
			this.mnuHide.Index = 0;
			this.mnuHide.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuHide.Shortcut")));
			this.mnuHide.ShowShortcut = ((bool)(resources.GetObject("mnuHide.ShowShortcut")));
			this.mnuHide.Text = resources.GetString("mnuHide.Text");
			this.mnuHide.Visible = ((bool)(resources.GetObject("mnuHide.Visible")));
			this.mnuHide.Click += new System.EventHandler(this.mnuHide_Click);
			// 
			// mnuAutoHide
			// 
			this.mnuAutoHide.Checked = true;
			this.mnuAutoHide.Enabled = ((bool)(resources.GetObject("mnuAutoHide.Enabled")));
			this.mnuAutoHide.Index = 1;
			this.mnuAutoHide.Shortcut = ((System.Windows.Forms.Shortcut)(resources.GetObject("mnuAutoHide.Shortcut")));
			this.mnuAutoHide.ShowShortcut = ((bool)(resources.GetObject("mnuAutoHide.ShowShortcut")));
			this.mnuAutoHide.Text = resources.GetString("mnuAutoHide.Text");
			this.mnuAutoHide.Visible = ((bool)(resources.GetObject("mnuAutoHide.Visible")));
			this.mnuAutoHide.Click += new System.EventHandler(this.mnuAutoHide_Click);
			// 
			// pnlPagesSite
			// 
			this.pnlPagesSite.AccessibleDescription = resources.GetString("pnlPagesSite.AccessibleDescription");
			this.pnlPagesSite.AccessibleName = resources.GetString("pnlPagesSite.AccessibleName");
			this.pnlPagesSite.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlPagesSite.Anchor")));
			this.pnlPagesSite.AutoScroll = ((bool)(resources.GetObject("pnlPagesSite.AutoScroll")));
			this.pnlPagesSite.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlPagesSite.AutoScrollMargin")));
			this.pnlPagesSite.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlPagesSite.AutoScrollMinSize")));
			this.pnlPagesSite.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlPagesSite.BackgroundImage")));
			this.pnlPagesSite.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlPagesSite.Dock")));
			this.pnlPagesSite.Enabled = ((bool)(resources.GetObject("pnlPagesSite.Enabled")));
			this.pnlPagesSite.Font = ((System.Drawing.Font)(resources.GetObject("pnlPagesSite.Font")));
			this.pnlPagesSite.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlPagesSite.ImeMode")));
			this.pnlPagesSite.Location = ((System.Drawing.Point)(resources.GetObject("pnlPagesSite.Location")));
			this.pnlPagesSite.Name = "pnlPagesSite";
			this.pnlPagesSite.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlPagesSite.RightToLeft")));
			this.pnlPagesSite.Size = ((System.Drawing.Size)(resources.GetObject("pnlPagesSite.Size")));
			this.pnlPagesSite.TabIndex = ((int)(resources.GetObject("pnlPagesSite.TabIndex")));
			this.pnlPagesSite.Text = resources.GetString("pnlPagesSite.Text");
			this.pnlPagesSite.Visible = ((bool)(resources.GetObject("pnlPagesSite.Visible")));
			this.pnlPagesSite.MouseLeave += new System.EventHandler(this.pnlPagesSite_MouseLeave);
			this.pnlPagesSite.Enter += new System.EventHandler(this.pnlPagesSite_Enter);
			this.pnlPagesSite.MouseEnter += new System.EventHandler(this.pnlPagesSite_MouseEnter);
			this.pnlPagesSite.Leave += new System.EventHandler(this.pnlPagesSite_Leave);
			// 
			// btnPin
			// 
			this.btnPin.AccessibleDescription = resources.GetString("btnPin.AccessibleDescription");
			this.btnPin.AccessibleName = resources.GetString("btnPin.AccessibleName");
			this.btnPin.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnPin.Anchor")));
			this.btnPin.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnPin.BackgroundImage")));
			this.btnPin.ContextMenu = this.mnuPopup;
			this.btnPin.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnPin.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnPin.Dock")));
			this.btnPin.Enabled = ((bool)(resources.GetObject("btnPin.Enabled")));
			this.btnPin.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnPin.FlatStyle")));
			this.btnPin.Font = ((System.Drawing.Font)(resources.GetObject("btnPin.Font")));
			this.btnPin.ForeColor = System.Drawing.SystemColors.Control;
			this.btnPin.Image = ((System.Drawing.Image)(resources.GetObject("btnPin.Image")));
			this.btnPin.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPin.ImageAlign")));
			this.btnPin.ImageIndex = ((int)(resources.GetObject("btnPin.ImageIndex")));
			this.btnPin.ImageList = this.imlCaptionButtons;
			this.btnPin.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnPin.ImeMode")));
			this.btnPin.Location = ((System.Drawing.Point)(resources.GetObject("btnPin.Location")));
			this.btnPin.Name = "btnPin";
			this.btnPin.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnPin.RightToLeft")));
			this.btnPin.Size = ((System.Drawing.Size)(resources.GetObject("btnPin.Size")));
			this.btnPin.TabIndex = ((int)(resources.GetObject("btnPin.TabIndex")));
			this.btnPin.TabStop = false;
			this.btnPin.Text = resources.GetString("btnPin.Text");
			this.btnPin.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnPin.TextAlign")));
			this.btnPin.Visible = ((bool)(resources.GetObject("btnPin.Visible")));
			this.btnPin.MouseLeave += new System.EventHandler(this.pnlPagesSite_MouseLeave);
			this.btnPin.Click += new System.EventHandler(this.btnPin_Click);
			this.btnPin.MouseEnter += new System.EventHandler(this.pnlPagesSite_MouseEnter);
			// 
			// imlCaptionButtons
			// 
			this.imlCaptionButtons.ColorDepth = System.Windows.Forms.ColorDepth.Depth32Bit;
			this.imlCaptionButtons.ImageSize = ((System.Drawing.Size)(resources.GetObject("imlCaptionButtons.ImageSize")));
			this.imlCaptionButtons.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imlCaptionButtons.ImageStream")));
			this.imlCaptionButtons.TransparentColor = System.Drawing.Color.Lime;
			// 
			// btnClose
			// 
			this.btnClose.AccessibleDescription = resources.GetString("btnClose.AccessibleDescription");
			this.btnClose.AccessibleName = resources.GetString("btnClose.AccessibleName");
			this.btnClose.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnClose.Anchor")));
			this.btnClose.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnClose.BackgroundImage")));
			this.btnClose.ContextMenu = this.mnuPopup;
			this.btnClose.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnClose.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnClose.Dock")));
			this.btnClose.Enabled = ((bool)(resources.GetObject("btnClose.Enabled")));
			this.btnClose.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnClose.FlatStyle")));
			this.btnClose.Font = ((System.Drawing.Font)(resources.GetObject("btnClose.Font")));
			this.btnClose.ForeColor = System.Drawing.SystemColors.Control;
			this.btnClose.Image = ((System.Drawing.Image)(resources.GetObject("btnClose.Image")));
			this.btnClose.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.ImageAlign")));
			this.btnClose.ImageIndex = ((int)(resources.GetObject("btnClose.ImageIndex")));
			this.btnClose.ImageList = this.imlCaptionButtons;
			this.btnClose.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnClose.ImeMode")));
			this.btnClose.Location = ((System.Drawing.Point)(resources.GetObject("btnClose.Location")));
			this.btnClose.Name = "btnClose";
			this.btnClose.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnClose.RightToLeft")));
			this.btnClose.Size = ((System.Drawing.Size)(resources.GetObject("btnClose.Size")));
			this.btnClose.TabIndex = ((int)(resources.GetObject("btnClose.TabIndex")));
			this.btnClose.TabStop = false;
			this.btnClose.Text = resources.GetString("btnClose.Text");
			this.btnClose.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnClose.TextAlign")));
			this.btnClose.Visible = ((bool)(resources.GetObject("btnClose.Visible")));
			this.btnClose.MouseLeave += new System.EventHandler(this.pnlPagesSite_MouseLeave);
			this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
			this.btnClose.MouseEnter += new System.EventHandler(this.pnlPagesSite_MouseEnter);
			// 
			// SlidingPanel
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.spltMain);
			this.Controls.Add(this.btnClose);
			this.Controls.Add(this.btnPin);
			this.Controls.Add(this.pnlPagesSite);
			this.Controls.Add(this.lblCaption);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "SlidingPanel";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);
		}
		#endregion

		public override string Text
		{
			get { return base.Text; }
			set 
			{
				// The caption label and its tooltip mirror the control's text.
				base.Text = value;
				lblCaption.Text = value;

				if (ToolTip != null)
					ToolTip.SetToolTip(lblCaption, value);
			}
		}

		internal ToolTip ToolTip
		{
			get { return this.toolTip; }
			set
			{
				this.toolTip = value;
				// Re-applies all three tooltips to the new object, so a tooltip set later still
				// gets the current caption text.
				if (ToolTip != null)
				{
					ToolTip.SetToolTip(lblCaption, this.Text);
					ToolTip.SetToolTip(btnClose,   Loc.GetString("SlidingPanel.Close"));
					ToolTip.SetToolTip(btnPin,     Loc.GetString("SlidingPanel.AutoHide"));
				}
			}
		}

		#region Bottom: Events

		/// <summary>
		/// Focus entering the page area marks the panel active, paints the caption in active
		/// colours, switches to the light button images, and stops the hide timer.
		/// </summary>
		private void pnlPagesSite_Enter(object sender, EventArgs e)
		{
			panelActive = true;

			lblCaption.BackColor = Color.FromKnownColor(KnownColor.ActiveCaption);
			lblCaption.ForeColor = Color.FromKnownColor(KnownColor.ActiveCaptionText);

			AssignButtonImages();
			
			tabControl.StopHideTimer();
		}

		/// <summary>
		/// The reverse of pnlPagesSite_Enter: inactive colours and dark images, then the hide timer
		/// starts again.
		/// </summary>
		private void pnlPagesSite_Leave(object sender, EventArgs e)
		{
			panelActive = false;

			lblCaption.BackColor = Color.FromKnownColor(KnownColor.Control);
			lblCaption.ForeColor = Color.FromKnownColor(KnownColor.ControlText);

			AssignButtonImages();

			tabControl.StartHideTimer();
		}

		private void pnlPagesSite_MouseEnter(object sender, EventArgs e)
		{
			tabControl.StopHideTimer();
		}

		private void pnlPagesSite_MouseLeave(object sender, EventArgs e)
		{
			tabControl.StartHideTimer();
		}

		/// <summary>
		/// e.X and e.Y are relative to the splitter, so a negative value means the drag moved left
		/// or up. Each limit is checked before the move, and only a move that grows the panel or
		/// one that shrinks it is restricted.
		/// </summary>
		private void spltMain_MouseMove(object sender, MouseEventArgs e)
		{
			if(e.Button != MouseButtons.Left) return;

			Rectangle rc = this.Bounds;
			switch(this.SplitterDock)
			{
				case DockStyle.Left:
					// Example: X=200, Width=300, e.X=-10 gives X=190, Width=310, keeping the right
					// edge fixed. Growing needs X > MinExtra; shrinking needs Width > MinSize.
					if ((rc.X > spltMain.MinExtra || e.X > 0) && (rc.Width > spltMain.MinSize || e.X < 0))
					{
						rc.Offset(e.X, 0);
						rc.Width -= e.X;
						this.SetBounds(rc.X,rc.Y,rc.Width,rc.Height);
					}
					break;
				case DockStyle.Right:
					// Growing needs room left in the parent beyond the panel and the tab strip
					// greater than MinSize; shrinking needs Width > MinExtra.
					if ((rc.Width > spltMain.MinExtra || e.X > 0) && (this.Parent.Width - rc.Width - tabControl.Width > spltMain.MinSize || e.X < 0))
					{
						this.Width += e.X;
					}
					break;
				case DockStyle.Top:
					if ((rc.Height > spltMain.MinSize || e.Y < 0) && (this.Parent.Height - rc.Height - tabControl.Height > spltMain.MinSize || e.Y > 0))
					{
						// Moving up (negative e.Y) raises the top edge and grows the height by the
						// same amount, keeping the bottom edge fixed.
						rc.Offset(0, e.Y);
						rc.Height -= e.Y;
						this.SetBounds(rc.X, rc.Y, rc.Width, rc.Height);
					}
					break;
				case DockStyle.Bottom: break;
			}
		}

		#endregion
        
		internal void AssignButtonImages()
		{
			// Even index is the light image for the active state, odd the dark one: pin uses 2/3
			// when floating and 0/1 otherwise, and close uses 4/5.
			int pinImageOffset = this.IsActive ? 2 : 3;

			btnPin.ImageIndex   = tabControl.IsFloating ? pinImageOffset : pinImageOffset - 2;
			btnClose.ImageIndex = this.IsActive ? 4 : 5;

			btnClose.BackColor = lblCaption.BackColor;
			btnPin.BackColor   = lblCaption.BackColor;

			// Fore colour is set to the caption background as well as the back colour.
			btnClose.ForeColor = lblCaption.BackColor;
			btnPin.ForeColor   = lblCaption.BackColor;
		}

		private void btnPin_Click(object sender, EventArgs e)
		{
			tabControl.IsFloating = !tabControl.IsFloating;

			AssignButtonImages();
			// Focusing the page area raises pnlPagesSite_Enter, which puts the panel into its
			// active state.
			pnlPagesSite.Focus();
		}

		private void btnClose_Click(object sender, EventArgs e)
		{
			tabControl.StopHideTimer();
			this.Hide();
		}
        
		internal DockStyle SplitterDock
		{
			get { return spltMain.Dock; }
			set 
			{ 
				spltMain.Dock = value;
				// A docked control at the back of the z-order is laid out first, so this keeps the
				// splitter on the panel's outer edge.
				spltMain.SendToBack();

				btnClose.Top = lblCaption.Top + 1;
				btnPin.Top   = btnClose.Top;

				// When the tab strip is horizontal, the caption is sent back after the splitter,
				// so it is docked first and spans the outermost edge.
				if (!tabControl.IsVertical)
					lblCaption.SendToBack();
			}
		}
    
		#region Methods to deal with pages/controls

		internal bool IsActive
		{
			get { return panelActive; }
		}

		internal void SetFocus()
		{
			pnlPagesSite.Focus();
		}

		internal void ActivatePage(DockingTabPage page)
		{
			// Shows only the given page; a page not in the list hides all pages.
			foreach(DockingTabPage item in pages)
				item.Visible = item == page;
		}

		/// <summary>
		/// Returns the page's index in the list. Only controls added to ControlsSite after this
		/// call are hooked, through PageControlAddedHandler.
		/// </summary>
		internal int AddPage(DockingTabPage page)
		{
			page.Parent = pnlPagesSite;

			page.ControlsSite.MouseEnter += new EventHandler(pnlPagesSite_MouseEnter);
			page.ControlsSite.MouseLeave += new EventHandler(pnlPagesSite_MouseLeave);
			page.ControlsSite.ControlAdded += new ControlEventHandler(PageControlAddedHandler);
        
			return pages.Add(page);
		}

		/// <summary>
		/// Walks the existing descendants of a newly added control, since ControlAdded fires only
		/// for the top control.
		/// </summary>
		private void AddMouseEventsRecursively(Control ctrl)
		{
			foreach(Control item in ctrl.Controls)
			{
				item.MouseEnter += new EventHandler(pnlPagesSite_MouseEnter);
				item.MouseLeave += new EventHandler(pnlPagesSite_MouseLeave);
				item.ControlAdded += new ControlEventHandler(PageControlAddedHandler);

				AddMouseEventsRecursively(item);
			}
		}

		internal void PageControlAddedHandler(object sender, ControlEventArgs e)
		{
			e.Control.MouseEnter += new EventHandler(pnlPagesSite_MouseEnter);
			e.Control.MouseLeave += new EventHandler(pnlPagesSite_MouseLeave);
			// Hooking ControlAdded on the new control too means later additions at any depth are
			// also wired to the hide-timer handlers.
			e.Control.ControlAdded += new ControlEventHandler(PageControlAddedHandler);

			// adding events to subsequent controls
			AddMouseEventsRecursively(e.Control);
		}
        
		#endregion

		#region Context Menu: Events

		private void lblCaption_Click(object sender, EventArgs e)
		{
			pnlPagesSite.Focus();
		}

		private void mnuPopup_Popup(object sender, EventArgs e)
		{
			// Opening the menu focuses the page area, making the panel active, and the check mark
			// follows the floating state.
			SetFocus();
			this.mnuAutoHide.Checked = tabControl.IsFloating;
		}

		private void mnuHide_Click(object sender, EventArgs e)
		{
			tabControl.ShowSitePanel(false);
		}

		private void mnuAutoHide_Click(object sender, EventArgs e)
		{
			// Reuses the pin button's click path, so toggling, image refresh and focus stay in one
			// place.
			this.btnPin.PerformClick();
		}
    
		#endregion
	}
}
