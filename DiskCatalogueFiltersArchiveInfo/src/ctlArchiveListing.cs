/*
 * Shows the contents of an archive as a tree, rebuilt from a serialized blob passed to the
 * constructor. Setting AttributeValue clears the control and deserializes the blob with
 * BinaryFormatter, through a binder that admits only a short list of type families. It then asks
 * the resulting IArchiveListingProvider for its ArchiveFileListing and adds the root item's
 * children to the tree recursively. Selecting the first node at the end raises AfterSelect, which
 * fills the type label and size boxes from the ArchiveItem in the node's Tag. The RAR, ZIP and CAB
 * subclasses only forward the blob.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Windows.Forms;

namespace DiskCatalogue.Filters.ArchiveInfo
{
	/// <summary>
	/// Summary description for ctlArchiveListing.
	/// </summary>
	public class ctlArchiveListing : System.Windows.Forms.UserControl
	{

		private System.Windows.Forms.TreeView treeListing;
		private System.Windows.Forms.Panel pnlInfo;
		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox edtArchiveStats;
		private System.Windows.Forms.Label lblIemType;
		private System.Windows.Forms.TextBox edtItemCompressed;
		private System.Windows.Forms.TextBox edtItemUncompressed;

		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		public ctlArchiveListing(byte[] attributeValue)
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// InitializeComponent must run first, because the setter clears and fills treeListing
			// and edtArchiveStats.
			this.AttributeValue = attributeValue;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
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
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlArchiveListing));
            this.treeListing = new System.Windows.Forms.TreeView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.pnlInfo = new System.Windows.Forms.Panel();
            this.edtItemUncompressed = new System.Windows.Forms.TextBox();
            this.edtItemCompressed = new System.Windows.Forms.TextBox();
            this.lblIemType = new System.Windows.Forms.Label();
            this.edtArchiveStats = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.pnlInfo.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // treeListing
            // 
            this.treeListing.AccessibleDescription = ((string)(resources.GetObject("treeListing.AccessibleDescription")));
            this.treeListing.AccessibleName = ((string)(resources.GetObject("treeListing.AccessibleName")));
            this.treeListing.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeListing.Anchor")));
            this.treeListing.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeListing.BackgroundImage")));
            this.treeListing.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeListing.Dock")));
            this.treeListing.Enabled = ((bool)(resources.GetObject("treeListing.Enabled")));
            this.treeListing.Font = ((System.Drawing.Font)(resources.GetObject("treeListing.Font")));
            this.treeListing.HotTracking = true;
            this.treeListing.ImageIndex = ((int)(resources.GetObject("treeListing.ImageIndex")));
            this.treeListing.ImageList = this.imageList1;
            this.treeListing.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeListing.ImeMode")));
            this.treeListing.Indent = ((int)(resources.GetObject("treeListing.Indent")));
            this.treeListing.ItemHeight = ((int)(resources.GetObject("treeListing.ItemHeight")));
            this.treeListing.Location = ((System.Drawing.Point)(resources.GetObject("treeListing.Location")));
            this.treeListing.Name = "treeListing";
            this.treeListing.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeListing.RightToLeft")));
            this.treeListing.SelectedImageIndex = ((int)(resources.GetObject("treeListing.SelectedImageIndex")));
            this.treeListing.Size = ((System.Drawing.Size)(resources.GetObject("treeListing.Size")));
            this.treeListing.TabIndex = ((int)(resources.GetObject("treeListing.TabIndex")));
            this.treeListing.Text = resources.GetString("treeListing.Text");
            this.treeListing.Visible = ((bool)(resources.GetObject("treeListing.Visible")));
            this.treeListing.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeListing_AfterSelect);
            // 
            // imageList1
            // 
            this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Lime;
            // 
            // pnlInfo
            // 
            this.pnlInfo.AccessibleDescription = ((string)(resources.GetObject("pnlInfo.AccessibleDescription")));
            this.pnlInfo.AccessibleName = ((string)(resources.GetObject("pnlInfo.AccessibleName")));
            this.pnlInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("pnlInfo.Anchor")));
            this.pnlInfo.AutoScroll = ((bool)(resources.GetObject("pnlInfo.AutoScroll")));
            this.pnlInfo.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("pnlInfo.AutoScrollMargin")));
            this.pnlInfo.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("pnlInfo.AutoScrollMinSize")));
            this.pnlInfo.BackColor = System.Drawing.SystemColors.Control;
            this.pnlInfo.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("pnlInfo.BackgroundImage")));
            this.pnlInfo.Controls.Add(this.edtItemUncompressed);
            this.pnlInfo.Controls.Add(this.edtItemCompressed);
            this.pnlInfo.Controls.Add(this.lblIemType);
            this.pnlInfo.Controls.Add(this.edtArchiveStats);
            this.pnlInfo.Controls.Add(this.label1);
            this.pnlInfo.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("pnlInfo.Dock")));
            this.pnlInfo.Enabled = ((bool)(resources.GetObject("pnlInfo.Enabled")));
            this.pnlInfo.Font = ((System.Drawing.Font)(resources.GetObject("pnlInfo.Font")));
            this.pnlInfo.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("pnlInfo.ImeMode")));
            this.pnlInfo.Location = ((System.Drawing.Point)(resources.GetObject("pnlInfo.Location")));
            this.pnlInfo.Name = "pnlInfo";
            this.pnlInfo.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("pnlInfo.RightToLeft")));
            this.pnlInfo.Size = ((System.Drawing.Size)(resources.GetObject("pnlInfo.Size")));
            this.pnlInfo.TabIndex = ((int)(resources.GetObject("pnlInfo.TabIndex")));
            this.pnlInfo.Text = resources.GetString("pnlInfo.Text");
            this.pnlInfo.Visible = ((bool)(resources.GetObject("pnlInfo.Visible")));
            // 
            // edtItemUncompressed
            // 
            this.edtItemUncompressed.AccessibleDescription = ((string)(resources.GetObject("edtItemUncompressed.AccessibleDescription")));
            this.edtItemUncompressed.AccessibleName = ((string)(resources.GetObject("edtItemUncompressed.AccessibleName")));
            this.edtItemUncompressed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtItemUncompressed.Anchor")));
            this.edtItemUncompressed.AutoSize = ((bool)(resources.GetObject("edtItemUncompressed.AutoSize")));
            this.edtItemUncompressed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtItemUncompressed.BackgroundImage")));
            this.edtItemUncompressed.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtItemUncompressed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtItemUncompressed.Dock")));
            this.edtItemUncompressed.Enabled = ((bool)(resources.GetObject("edtItemUncompressed.Enabled")));
            this.edtItemUncompressed.Font = ((System.Drawing.Font)(resources.GetObject("edtItemUncompressed.Font")));
            this.edtItemUncompressed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtItemUncompressed.ImeMode")));
            this.edtItemUncompressed.Location = ((System.Drawing.Point)(resources.GetObject("edtItemUncompressed.Location")));
            this.edtItemUncompressed.MaxLength = ((int)(resources.GetObject("edtItemUncompressed.MaxLength")));
            this.edtItemUncompressed.Multiline = ((bool)(resources.GetObject("edtItemUncompressed.Multiline")));
            this.edtItemUncompressed.Name = "edtItemUncompressed";
            this.edtItemUncompressed.PasswordChar = ((char)(resources.GetObject("edtItemUncompressed.PasswordChar")));
            this.edtItemUncompressed.ReadOnly = true;
            this.edtItemUncompressed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtItemUncompressed.RightToLeft")));
            this.edtItemUncompressed.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtItemUncompressed.ScrollBars")));
            this.edtItemUncompressed.Size = ((System.Drawing.Size)(resources.GetObject("edtItemUncompressed.Size")));
            this.edtItemUncompressed.TabIndex = ((int)(resources.GetObject("edtItemUncompressed.TabIndex")));
            this.edtItemUncompressed.TabStop = false;
            this.edtItemUncompressed.Text = resources.GetString("edtItemUncompressed.Text");
            this.edtItemUncompressed.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtItemUncompressed.TextAlign")));
            this.edtItemUncompressed.Visible = ((bool)(resources.GetObject("edtItemUncompressed.Visible")));
            this.edtItemUncompressed.WordWrap = ((bool)(resources.GetObject("edtItemUncompressed.WordWrap")));
            // 
            // edtItemCompressed
            // 
            this.edtItemCompressed.AccessibleDescription = ((string)(resources.GetObject("edtItemCompressed.AccessibleDescription")));
            this.edtItemCompressed.AccessibleName = ((string)(resources.GetObject("edtItemCompressed.AccessibleName")));
            this.edtItemCompressed.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtItemCompressed.Anchor")));
            this.edtItemCompressed.AutoSize = ((bool)(resources.GetObject("edtItemCompressed.AutoSize")));
            this.edtItemCompressed.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtItemCompressed.BackgroundImage")));
            this.edtItemCompressed.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtItemCompressed.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtItemCompressed.Dock")));
            this.edtItemCompressed.Enabled = ((bool)(resources.GetObject("edtItemCompressed.Enabled")));
            this.edtItemCompressed.Font = ((System.Drawing.Font)(resources.GetObject("edtItemCompressed.Font")));
            this.edtItemCompressed.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtItemCompressed.ImeMode")));
            this.edtItemCompressed.Location = ((System.Drawing.Point)(resources.GetObject("edtItemCompressed.Location")));
            this.edtItemCompressed.MaxLength = ((int)(resources.GetObject("edtItemCompressed.MaxLength")));
            this.edtItemCompressed.Multiline = ((bool)(resources.GetObject("edtItemCompressed.Multiline")));
            this.edtItemCompressed.Name = "edtItemCompressed";
            this.edtItemCompressed.PasswordChar = ((char)(resources.GetObject("edtItemCompressed.PasswordChar")));
            this.edtItemCompressed.ReadOnly = true;
            this.edtItemCompressed.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtItemCompressed.RightToLeft")));
            this.edtItemCompressed.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtItemCompressed.ScrollBars")));
            this.edtItemCompressed.Size = ((System.Drawing.Size)(resources.GetObject("edtItemCompressed.Size")));
            this.edtItemCompressed.TabIndex = ((int)(resources.GetObject("edtItemCompressed.TabIndex")));
            this.edtItemCompressed.TabStop = false;
            this.edtItemCompressed.Text = resources.GetString("edtItemCompressed.Text");
            this.edtItemCompressed.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtItemCompressed.TextAlign")));
            this.edtItemCompressed.Visible = ((bool)(resources.GetObject("edtItemCompressed.Visible")));
            this.edtItemCompressed.WordWrap = ((bool)(resources.GetObject("edtItemCompressed.WordWrap")));
            // 
            // lblIemType
            // 
            this.lblIemType.AccessibleDescription = ((string)(resources.GetObject("lblIemType.AccessibleDescription")));
            this.lblIemType.AccessibleName = ((string)(resources.GetObject("lblIemType.AccessibleName")));
            this.lblIemType.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("lblIemType.Anchor")));
            this.lblIemType.AutoSize = ((bool)(resources.GetObject("lblIemType.AutoSize")));
            this.lblIemType.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("lblIemType.Dock")));
            this.lblIemType.Enabled = ((bool)(resources.GetObject("lblIemType.Enabled")));
            this.lblIemType.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblIemType.Font = ((System.Drawing.Font)(resources.GetObject("lblIemType.Font")));
            this.lblIemType.Image = ((System.Drawing.Image)(resources.GetObject("lblIemType.Image")));
            this.lblIemType.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblIemType.ImageAlign")));
            this.lblIemType.ImageIndex = ((int)(resources.GetObject("lblIemType.ImageIndex")));
            this.lblIemType.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("lblIemType.ImeMode")));
            this.lblIemType.Location = ((System.Drawing.Point)(resources.GetObject("lblIemType.Location")));
            this.lblIemType.Name = "lblIemType";
            this.lblIemType.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("lblIemType.RightToLeft")));
            this.lblIemType.Size = ((System.Drawing.Size)(resources.GetObject("lblIemType.Size")));
            this.lblIemType.TabIndex = ((int)(resources.GetObject("lblIemType.TabIndex")));
            this.lblIemType.Text = resources.GetString("lblIemType.Text");
            this.lblIemType.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("lblIemType.TextAlign")));
            this.lblIemType.Visible = ((bool)(resources.GetObject("lblIemType.Visible")));
            // 
            // edtArchiveStats
            // 
            this.edtArchiveStats.AccessibleDescription = ((string)(resources.GetObject("edtArchiveStats.AccessibleDescription")));
            this.edtArchiveStats.AccessibleName = ((string)(resources.GetObject("edtArchiveStats.AccessibleName")));
            this.edtArchiveStats.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtArchiveStats.Anchor")));
            this.edtArchiveStats.AutoSize = ((bool)(resources.GetObject("edtArchiveStats.AutoSize")));
            this.edtArchiveStats.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtArchiveStats.BackgroundImage")));
            this.edtArchiveStats.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.edtArchiveStats.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtArchiveStats.Dock")));
            this.edtArchiveStats.Enabled = ((bool)(resources.GetObject("edtArchiveStats.Enabled")));
            this.edtArchiveStats.Font = ((System.Drawing.Font)(resources.GetObject("edtArchiveStats.Font")));
            this.edtArchiveStats.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtArchiveStats.ImeMode")));
            this.edtArchiveStats.Location = ((System.Drawing.Point)(resources.GetObject("edtArchiveStats.Location")));
            this.edtArchiveStats.MaxLength = ((int)(resources.GetObject("edtArchiveStats.MaxLength")));
            this.edtArchiveStats.Multiline = ((bool)(resources.GetObject("edtArchiveStats.Multiline")));
            this.edtArchiveStats.Name = "edtArchiveStats";
            this.edtArchiveStats.PasswordChar = ((char)(resources.GetObject("edtArchiveStats.PasswordChar")));
            this.edtArchiveStats.ReadOnly = true;
            this.edtArchiveStats.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtArchiveStats.RightToLeft")));
            this.edtArchiveStats.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtArchiveStats.ScrollBars")));
            this.edtArchiveStats.Size = ((System.Drawing.Size)(resources.GetObject("edtArchiveStats.Size")));
            this.edtArchiveStats.TabIndex = ((int)(resources.GetObject("edtArchiveStats.TabIndex")));
            this.edtArchiveStats.TabStop = false;
            this.edtArchiveStats.Text = resources.GetString("edtArchiveStats.Text");
            this.edtArchiveStats.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtArchiveStats.TextAlign")));
            this.edtArchiveStats.Visible = ((bool)(resources.GetObject("edtArchiveStats.Visible")));
            this.edtArchiveStats.WordWrap = ((bool)(resources.GetObject("edtArchiveStats.WordWrap")));
            // 
            // label1
            // 
            this.label1.AccessibleDescription = ((string)(resources.GetObject("label1.AccessibleDescription")));
            this.label1.AccessibleName = ((string)(resources.GetObject("label1.AccessibleName")));
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("label1.Anchor")));
            this.label1.AutoSize = ((bool)(resources.GetObject("label1.AutoSize")));
            this.label1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("label1.Dock")));
            this.label1.Enabled = ((bool)(resources.GetObject("label1.Enabled")));
            this.label1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.label1.Font = ((System.Drawing.Font)(resources.GetObject("label1.Font")));
            this.label1.Image = ((System.Drawing.Image)(resources.GetObject("label1.Image")));
            this.label1.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.ImageAlign")));
            this.label1.ImageIndex = ((int)(resources.GetObject("label1.ImageIndex")));
            this.label1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("label1.ImeMode")));
            this.label1.Location = ((System.Drawing.Point)(resources.GetObject("label1.Location")));
            this.label1.Name = "label1";
            this.label1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("label1.RightToLeft")));
            this.label1.Size = ((System.Drawing.Size)(resources.GetObject("label1.Size")));
            this.label1.TabIndex = ((int)(resources.GetObject("label1.TabIndex")));
            this.label1.Text = resources.GetString("label1.Text");
            this.label1.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("label1.TextAlign")));
            this.label1.Visible = ((bool)(resources.GetObject("label1.Visible")));
            // 
            // panel1
            // 
            this.panel1.AccessibleDescription = ((string)(resources.GetObject("panel1.AccessibleDescription")));
            this.panel1.AccessibleName = ((string)(resources.GetObject("panel1.AccessibleName")));
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("panel1.Anchor")));
            this.panel1.AutoScroll = ((bool)(resources.GetObject("panel1.AutoScroll")));
            this.panel1.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMargin")));
            this.panel1.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("panel1.AutoScrollMinSize")));
            this.panel1.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("panel1.BackgroundImage")));
            this.panel1.Controls.Add(this.treeListing);
            this.panel1.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("panel1.Dock")));
            this.panel1.Enabled = ((bool)(resources.GetObject("panel1.Enabled")));
            this.panel1.Font = ((System.Drawing.Font)(resources.GetObject("panel1.Font")));
            this.panel1.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("panel1.ImeMode")));
            this.panel1.Location = ((System.Drawing.Point)(resources.GetObject("panel1.Location")));
            this.panel1.Name = "panel1";
            this.panel1.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("panel1.RightToLeft")));
            this.panel1.Size = ((System.Drawing.Size)(resources.GetObject("panel1.Size")));
            this.panel1.TabIndex = ((int)(resources.GetObject("panel1.TabIndex")));
            this.panel1.Text = resources.GetString("panel1.Text");
            this.panel1.Visible = ((bool)(resources.GetObject("panel1.Visible")));
            // 
            // ctlArchiveListing
            // 
            this.AccessibleDescription = ((string)(resources.GetObject("$this.AccessibleDescription")));
            this.AccessibleName = ((string)(resources.GetObject("$this.AccessibleName")));
            this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
            this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
            this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
            this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.pnlInfo);
            this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
            this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
            this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
            this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
            this.Name = "ctlArchiveListing";
            this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
            this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
            this.pnlInfo.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

		}
		#endregion


		/// <summary>
		/// Empties the tree and the archive size box; the item type label and size boxes keep their
		/// text until the next selection.
		/// </summary>
		private void Clear()
		{
			treeListing.Nodes.Clear();
			edtArchiveStats.Text = string.Empty;
		}

		/// <summary>
		/// Adds a node for item under parentNode, or at the top level when parentNode is null, then
		/// recurses depth-first into Children so the tree mirrors the item hierarchy. Folders use
		/// image 0, and 1 when selected; files use image 2 either way.
		/// </summary>
		private void AddTreeItems(ArchiveItem item, TreeNode parentNode)
		{
			TreeNode node = new TreeNode(item.Name, item.IsDirectory ? 0 : 2, item.IsDirectory ? 1 : 2);
			node.Tag = item;

			if (parentNode == null)
			{
				treeListing.Nodes.Add(node);
			}
			else
			{
				parentNode.Nodes.Add(node);
			}

			foreach (ArchiveItem child in item.Children)
			{
				AddTreeItems(child, node);
			}

		}

		#region Event handling
		private void treeListing_AfterSelect(object sender, System.Windows.Forms.TreeViewEventArgs e)
		{
			// The null check skips the fill-in for a node whose Tag is empty.
			ArchiveItem item = (ArchiveItem)e.Node.Tag;
			if (item != null)
			{
				// set info for currently selected item
				if (item.IsDirectory)
				{
					lblIemType.Text = Loc.GetString("ctlArchiveListing.Folder");
				}
				else
				{
					lblIemType.Text = Loc.GetString("ctlArchiveListing.File");
				}

				// A compressed size of 0 or 0xFFFFFFFF shows "?", and any other value is formatted
				// with the localized format string. The uncompressed size treats only 0xFFFFFFFF
				// that way, so an uncompressed 0 is shown as a number.
				edtItemCompressed.Text = item.CompressedSize == 0 || item.CompressedSize == 0xFFFFFFFF ? "?" : item.CompressedSize.ToString(Loc.GetString("ctlArchiveListing.CompressedLbl"));
				edtItemUncompressed.Text = item.UncompressedSize == 0xFFFFFFFF ? "?" : item.UncompressedSize.ToString(Loc.GetString("ctlArchiveListing.UnCompressedLbl"));
			}
		}
		#endregion

		#region Properties
		/// <summary>
		/// Write-only; each assignment replaces the whole listing, and a null blob just leaves the
		/// control cleared.
		/// </summary>
		internal byte[] AttributeValue
		{
			set 
			{ 
				// need to clear down the tree view first
				Clear();

				if (value != null)
				{
					// Any exception, including the binder's SerializationException, is swallowed
					// and keeps whatever nodes were already added; the finally block still selects
					// the first node.
					try
					{
						// deserialise the info from the blob
						IFormatter fmt = new BinaryFormatter();
						// Set before Deserialize so every type named in the stream passes through
						// BindToType.
						fmt.Binder = new ArchiveListingBinder();
						IArchiveListingProvider provider = null;
						using (MemoryStream stream = new MemoryStream(value))
						{
							// The as cast yields null when the root object is not a provider, and
							// the tree then stays empty.
							provider = fmt.Deserialize(stream) as IArchiveListingProvider;
						}

						if (provider != null)
						{
							// fill in the tree, this will be tailored to the specific derived
							// class.
							ArchiveFileListing archiveInfo = provider.GetArchiveListing();
							if (archiveInfo != null)
							{
								// set info for archive
								edtArchiveStats.Text = archiveInfo.rootItem.UncompressedSize == 0xFFFFFFFF ? "?" : archiveInfo.rootItem.UncompressedSize.ToString(Loc.GetString("ctlArchiveListing.UnCompressedLbl"));

								// Add Items
								foreach(ArchiveItem item in archiveInfo.rootItem.Children)
								{
									// The root item gets no node of its own; its children become
									// the top-level nodes.
									AddTreeItems(item, null);
								}
							}
						}

					}
					catch (System.Exception) {}
					finally
					{
						// select the root node
						if (treeListing.Nodes.Count > 0)
						{
							// This raises AfterSelect, so the info panel shows the first item
							// straight away.
							treeListing.SelectedNode = treeListing.Nodes[0];
						}
					}
				}
			}
		}
		#endregion

		/// <summary>
		/// Limits the types that may be read from an archive listing blob.
		/// </summary>
		private sealed class ArchiveListingBinder : SerializationBinder
		{
			/// <summary>
			/// Resolves the type, getting null rather than an exception when it is unknown, and
			/// strips array layers, so int[][] is checked as int. It accepts primitives, enums,
			/// string, decimal, DateTime, ArrayList, Hashtable and types in DiskCatalogue or any
			/// namespace below it; anything else throws.
			/// </summary>
			public override Type BindToType(string assemblyName, string typeName)
			{
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				Type element = type;
				while (element != null && element.IsArray)
				{
					element = element.GetElementType();
				}
				if (element == null || !(element.IsPrimitive || element.IsEnum || element == typeof(string) ||
					element == typeof(decimal) || element == typeof(DateTime) ||
					element == typeof(System.Collections.ArrayList) || element == typeof(System.Collections.Hashtable) ||
					(element.Namespace != null && (element.Namespace == "DiskCatalogue" || element.Namespace.StartsWith("DiskCatalogue.")))))
				{
					throw new SerializationException("Unexpected type in archive listing: " + typeName);
				}
				return type;
			}
		}

	}

	/// <summary>
	/// Summary description for RAR file listing
	/// </summary>
	public class ctlRarArchiveListing : ctlArchiveListing
	{
		/// <summary>
		/// Passes the blob straight to the base constructor, which builds the same tree for every
		/// archive kind.
		/// </summary>
		public ctlRarArchiveListing(byte[] attributeValue)
			: base(attributeValue)
		{
		}
	}

	/// <summary>
	/// Summary description for ZIP file listing
	/// </summary>
	public class ctlZipArchiveListing : ctlArchiveListing
	{
		public ctlZipArchiveListing(byte[] attributeValue)
			: base(attributeValue)
		{
		}
	}

	/// <summary>
	/// Summary description for CAB file listing
	/// </summary>
	public class ctlCabArchiveListing : ctlArchiveListing
	{
		public ctlCabArchiveListing(byte[] attributeValue)
			: base(attributeValue)
		{
		}
	}
}
