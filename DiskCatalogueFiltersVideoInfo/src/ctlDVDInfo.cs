/*
 * Shows the DVD structure held in a disk or folder attribute as a read-only tree with two root
 * nodes. The attribute's bytes are a binary-serialized VideoDVDInfo. The constructor or either
 * attribute setter clears the roots' children and passes those bytes to SetData, which
 * deserializes them through a binder that limits which types may load. SetData fills the first
 * root from the VMG IFO and the title names, and the second root with one node per video title
 * set. PopulateIfoInformation then hands off to the video, audio, subpicture and title helpers,
 * each of which appends labelled child nodes. Both roots come from the designer resources, and the
 * population code relies on them sitting at indices 0 and 1.
 */
namespace DiskCatalogue.Filters.VideoInfo
{
	using System;
	using System.Collections;
	using System.Globalization;
	using System.Windows.Forms;
	using System.Drawing;
	using System.ComponentModel;
	using System.Text;
	using System.IO;
	using System.Runtime.Serialization;
	using System.Runtime.Serialization.Formatters.Binary;

	using DiskCatalogue.Common.FilteringEngine;
	using static DiskCatalogue.Common.DisksData;

	/// <summary>
	/// Keeps no data state of its own: everything shown lives in the tree nodes, which are rebuilt
	/// in full on each assignment.
	/// </summary>
	public class ctlDVDInfo : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Looked up once, when the type initializes, so the yes/no text follows the localization
		/// active at that moment and is shared by every instance.
		/// </summary>
		private static string StrYes = Loc.GetString("Bool.Yes");
		private static string StrNo = Loc.GetString("Bool.No");
		/// <summary>
		/// Applied to each designer-created root node so the two section headers stand apart from
		/// the detail lines beneath them.
		/// </summary>
		private static Font rootNodeFont = new Font(DefaultFont, FontStyle.Underline);

		private System.Windows.Forms.ImageList imageList1;
		private System.Windows.Forms.TreeView treeProps;
		/// <summary>
		/// Owns imageList1, which was created with this container, so disposing it in Dispose also
		/// releases the image list.
		/// </summary>
		private System.ComponentModel.IContainer components;


		public ctlDVDInfo(DiskAttribute diskAttribute, FolderAttribute folderAttribute)
		{
			// Must run first: the root nodes it loads from resources are what the loop below and
			// every populate method write into.
			InitializeComponent();

			foreach (TreeNode rootNode in this.treeProps.Nodes)
				rootNode.NodeFont = ctlDVDInfo.rootNodeFont;

			// A folder attribute wins when both are given; with neither, the tree keeps only its
			// empty root nodes.
			if (folderAttribute != null)
				FolderAttribute = folderAttribute;
			else if (diskAttribute != null)
				DiskAttribute = diskAttribute;
			else
				Clear();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlDVDInfo));
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.treeProps = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Lime;
			// 
			// treeProps
			// 
			this.treeProps.AccessibleDescription = resources.GetString("treeProps.AccessibleDescription");
			this.treeProps.AccessibleName = resources.GetString("treeProps.AccessibleName");
			this.treeProps.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("treeProps.Anchor")));
			this.treeProps.BackColor = System.Drawing.SystemColors.Window;
			this.treeProps.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("treeProps.BackgroundImage")));
			this.treeProps.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("treeProps.Dock")));
			this.treeProps.Enabled = ((bool)(resources.GetObject("treeProps.Enabled")));
			this.treeProps.Font = ((System.Drawing.Font)(resources.GetObject("treeProps.Font")));
			this.treeProps.FullRowSelect = true;
			this.treeProps.HideSelection = false;
			this.treeProps.HotTracking = true;
			this.treeProps.ImageIndex = ((int)(resources.GetObject("treeProps.ImageIndex")));
			this.treeProps.ImageList = this.imageList1;
			this.treeProps.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("treeProps.ImeMode")));
			this.treeProps.Indent = ((int)(resources.GetObject("treeProps.Indent")));
			this.treeProps.ItemHeight = ((int)(resources.GetObject("treeProps.ItemHeight")));
			this.treeProps.Location = ((System.Drawing.Point)(resources.GetObject("treeProps.Location")));
			this.treeProps.Name = "treeProps";
			this.treeProps.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeProps.Nodes"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeProps.Nodes1")))});
			this.treeProps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeProps.RightToLeft")));
			this.treeProps.SelectedImageIndex = ((int)(resources.GetObject("treeProps.SelectedImageIndex")));
			this.treeProps.ShowRootLines = false;
			this.treeProps.Size = ((System.Drawing.Size)(resources.GetObject("treeProps.Size")));
			this.treeProps.TabIndex = ((int)(resources.GetObject("treeProps.TabIndex")));
			this.treeProps.Text = resources.GetString("treeProps.Text");
			this.treeProps.Visible = ((bool)(resources.GetObject("treeProps.Visible")));
			// 
			// ctlDVDInfo
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.Add(this.treeProps);
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlDVDInfo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Removes only the children, keeping the two designer root nodes that SetData indexes as
		/// Nodes[0] and Nodes[1].
		/// </summary>
		void Clear()
		{
			foreach (TreeNode rootNode in this.treeProps.Nodes)
				rootNode.Nodes.Clear();
		}

		/// <summary>
		/// Write-only; assigning null, or an attribute with no value, leaves the tree emptied
		/// rather than throwing.
		/// </summary>
		internal DiskAttribute DiskAttribute
		{
			set
			{
				Clear();
				if ((value != null) && (value.AttributeValue != null))
					SetData(value.AttributeValue);
			}
		}

		/// <summary>
		/// Same contract as DiskAttribute; the constructor prefers this one when both are
		/// available.
		/// </summary>
		internal FolderAttribute FolderAttribute
		{
			set
			{
				Clear();
				if ((value != null) && (value.AttributeValue != null))
					SetData(value.AttributeValue);
			}
		}
		

		/// <summary>
		/// Inserts a space before every upper-case character unless nothing has been appended yet,
		/// so "AbcDef" becomes "Abc Def" and consecutive capitals each get split, "ABc" becoming "A
		/// Bc". Used to turn enum member names into display text.
		/// </summary>
		private string GetSplittedByCapitalsString(string s)
		{
			// The capacity covers the worst case of a space before every character.
			StringBuilder sb = new StringBuilder(s.Length * 2);
			for (int i=0; i<s.Length; i++)
			{
				if ((sb.Length > 0) && Char.IsUpper(s, i))
					sb.Append(' ');
					
				sb.Append(s[i]);
			}
			return sb.ToString();
		}

		/// <summary>
		/// Adds six leaf lines under parentNode; the resolution line passes width and height as two
		/// arguments to a single format string.
		/// </summary>
		private void PopulateVideoInformation(TreeNode parentNode, VideoAttributes videoInfo)
		{
			parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtCodingMode"), videoInfo.CodingMode ), 4, 4));
			parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSignalFormat"), videoInfo.SignalFormat ), 4, 4));
			parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtAspectRatio"), videoInfo.AspectRatio ), 4, 4));
			parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtResolution"), videoInfo.Width, videoInfo.Height ), 4, 4));

			parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtIsLetterboxed"), videoInfo.IsLetterboxed ? ctlDVDInfo.StrYes : ctlDVDInfo.StrNo), 4, 4));
			// Chooses between the camera and film strings by IsCamera alone.
			parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSource"), videoInfo.IsCamera ? Loc.GetString("ctlDVDInfo.Camera") : Loc.GetString("ctlDVDInfo.Film") ), 4, 4));
		}

		/// <summary>
		/// Returns the English name of the specific culture built from the code. An empty code, or
		/// one CreateSpecificCulture rejects, falls back to the localized unknown text with the raw
		/// code in parentheses, so an empty code gives the unknown text followed by " ()". langCode
		/// must be non-null, because its Length is read outside the try.
		/// </summary>
		private string GetLanguageStr(string langCode)
		{
			if (langCode.Length > 0)
			{	try
				{	return CultureInfo.CreateSpecificCulture(langCode).EnglishName;	}
				catch { }
			}

			return Loc.GetString("ctlDVDInfo.UnknownLang") +
				String.Format(" ({0})", langCode);
		}

		/// <summary>
		/// With one stream, the lines go straight under parentNode. With more, each stream gets its
		/// own child numbered i+1, which shares the parent's icons, and its lines go there.
		/// </summary>
		private void PopulateAudioInformation(TreeNode parentNode, AudioAttributes audioInfo)
		{
			TreeNode curNode = parentNode;
			for(int i=0; i<audioInfo.StreamCount; i++)
			{
				if (audioInfo.StreamCount > 1)
				{	curNode = new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtAudioStreamNo"), i+1), parentNode.ImageIndex, parentNode.SelectedImageIndex);
					parentNode.Nodes.Add(curNode);
				}

				curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtCodingMode"), audioInfo[i].CodingMode ), 4, 4));
				curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtNumberOfChannels"), audioInfo[i].NumberOfChannels), 4, 4));
				
				// A language line is always added: either the resolved name or the unspecified
				// text.
				if (audioInfo[i].IsLanguageTypeSpecified)
					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtLanguage"), GetLanguageStr(audioInfo[i].LanguageCode)), 4, 4));
				else
					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtLanguage"), Loc.GetString("ctlDVDInfo.fmtLanguageUnspecified")), 4, 4));
				
				// Unspecified and Reserved modes add no line here; the later switch also has no
				// case for them.
				if ((audioInfo[i].ApplicationMode != IfoFileInfo.AudioApplicationMode.Unspecified) && (audioInfo[i].ApplicationMode != IfoFileInfo.AudioApplicationMode.Reserved))
					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtApplicationMode"), audioInfo[i].ApplicationMode), 4, 4));


				// Only MPEG1/MPEG2 show dynamic range compression and only LPCM shows sample
				// quantization; other coding modes add nothing in this switch.
				switch (audioInfo[i].CodingMode)
				{
					case IfoFileInfo.AudioCodingMode.MPEG1:
					case IfoFileInfo.AudioCodingMode.MPEG2:
                        curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtIsDRCOn"), audioInfo[i].IsDRCOn ? ctlDVDInfo.StrYes : ctlDVDInfo.StrNo), 4, 4));                        
                        break;

					case IfoFileInfo.AudioCodingMode.LPCM:
                        curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtLPCMSampleQuantization"), audioInfo[i].LPCMSampleQuantization), 4, 4));
						break;
				}

				// Only a raw rate of zero produces a sample-rate line, fixed at 48000; any other
				// raw value adds none.
				if (audioInfo[i].SampleRateRaw == 0)
    				curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSampleRate"), 48000), 4, 4));

				if (audioInfo[i].CodeExtension != IfoFileInfo.AudioCodeExtension.Unspecified)
					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtCodeExtension"), this.GetSplittedByCapitalsString(audioInfo[i].CodeExtension.ToString())), 4, 4));


				switch (audioInfo[i].ApplicationMode)
				{
					case IfoFileInfo.AudioApplicationMode.Karaoke:
						// Compared by underlying enum value, so members outside the _1_1.._3_2
						// range get no assignment line. Inside it, a name such as "_3_2" loses its
						// leading underscore and the remaining underscores become slashes, giving
						// "3/2".
						if ((audioInfo[i].KaraokeChannelAssignments >= IfoFileInfo.KaraokeChannelAssignments._1_1) && (audioInfo[i].KaraokeChannelAssignments <= IfoFileInfo.KaraokeChannelAssignments._3_2))
						{
							string kn = audioInfo[i].KaraokeChannelAssignments.ToString();
							if (kn.StartsWith("_")) kn = kn.Remove(0, 1);
							if (kn.IndexOf("_") > -1) kn = kn.Replace('_', '/');
							curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtKaraokeChannelAssignments"), kn), 4, 4));
						}

						// Any karaoke mode other than Duet is shown as Solo.
						curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtKaraokeMode"), audioInfo[i].KaraokeMode == IfoFileInfo.KaraokeMode.Duet ? Loc.GetString("ctlDVDInfo.Duet") : Loc.GetString("ctlDVDInfo.Solo")), 4, 4));
						break;

					case IfoFileInfo.AudioApplicationMode.Surround:
						// The Dolby surround flag is shown only for AC3 streams in surround mode.
						if (audioInfo[i].CodingMode == IfoFileInfo.AudioCodingMode.AC3)
							curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtIsDolbySurround"), audioInfo[i].IsDolbySurround ? ctlDVDInfo.StrYes : ctlDVDInfo.StrNo), 4, 4));
						break;
				}
				
				// Added for every stream, regardless of coding or application mode.
				curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtHasMultichannelExtension"), audioInfo[i].HasMultichannelExtension ? ctlDVDInfo.StrYes : ctlDVDInfo.StrNo), 4, 4));
			}			
		}

		/// <summary>
		/// Streams whose language type is unspecified are skipped entirely. With several streams,
		/// labels use parentNode.Nodes.Count + 1 rather than i, so the shown numbers stay
		/// consecutive: if streams 0 and 2 are specified and 1 is not, the labels are 1 and 2. A
		/// lone unspecified stream adds nothing, and callers then remove the empty parent.
		/// </summary>
		private void PopulateSubpicInformation(TreeNode parentNode, SubpictureAttributes subInfo)
		{
			TreeNode curNode = parentNode;
			for(int i=0; i<subInfo.StreamCount; i++)
			{
				if (subInfo[i].IsLanguageTypeSpecified)
				{
					if (subInfo.StreamCount > 1)
					{	curNode = new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSubpictureStreamNo"), parentNode.Nodes.Count + 1), parentNode.ImageIndex, parentNode.SelectedImageIndex);
						parentNode.Nodes.Add(curNode);
					}

					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtLanguage"), GetLanguageStr(subInfo[i].LanguageCode)), 4, 4));
				
					if (subInfo[i].CodeExtension != IfoFileInfo.SubpictureCodeExtension.NotSpecified)
						curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtCodeExtension"), this.GetSplittedByCapitalsString(subInfo[i].CodeExtension.ToString())), 4, 4));
				}
			}
		}

		/// <summary>
		/// Scans the whole title table taken from the VMG and lists only entries whose
		/// VideoTitleSetNumber equals titleSetNubmer, skipping null entries. Passing 0, as SetData
		/// does for the VMG itself, lists the titles recorded against set 0.
		/// </summary>
		private void PopulateTitleInformation(TreeNode parentNode, TableOfTitles titles, int titleSetNubmer)
		{
			for(int i=0; i<titles.NumberOfTitles; i++)
			{
				TableOfTitles.TitleEntry entry = titles[i];
				if ((entry != null) && (entry.VideoTitleSetNumber == titleSetNubmer))
				{
					TreeNode curNode = new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtTitleNumber"), entry.TitleNumber), 4, 4);
					parentNode.Nodes.Add(curNode);

					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtNumberOfAngles"), entry.NumberOfAngles), 4, 4));
					curNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtNumberOfChapters"), entry.NumberOfChapters), 4, 4));
				}
			}
		}

		/// <summary>
		/// Adds the version line first, then takes the VMG or the VTS branch by ifoInfo.IsVMG.
		/// Titles always come from vmgInfo, so the VMG and every VTS read the same table.
		/// </summary>
		private void PopulateIfoInformation(TreeNode parentNode, IfoFileInfo ifoInfo, IfoFileInfo vmgInfo, int titleSetNumber)
		{
			parentNode.Nodes.Add(new TreeNode( string.Format(Loc.GetString("ctlDVDInfo.fmtVersion"), ifoInfo.Version), 4, 4));
			TreeNode curNode = null;
			if (ifoInfo.IsVMG)
			{
				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtNumberOfVolumes"), ifoInfo.NumberOfVolumes), 4, 4));
				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtVolumeNumber"), ifoInfo.VolumeNumber), 4, 4));
				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSideID"), ifoInfo.SideID), 4, 4));
				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtNumberOfTitleSets"), ifoInfo.NumberOfTitleSets), 4, 4));
				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtProviderID"), ifoInfo.ProviderID), 4, 4));

				string strRegions = string.Empty;
				// Masks out bit 7 and tests every other bit; if all are clear, the region-free
				// text is shown. Otherwise each clear bit among the low six adds its 1-based
				// position, so a mask of 0x03 lists "3, 4, 5, 6".
				if ((ifoInfo.VMGRegionMask & 0xFFFFFFFFFFFFFF7F) == 0)
					strRegions = Loc.GetString("ctlDVDInfo.RegionFree");
				else
				{
					ArrayList regions = new ArrayList(6);
					for(int i=0; i<6; i++)
						if ((ifoInfo.VMGRegionMask >> i & 1) == 0)
							regions.Add((i+1).ToString());
					
					// If all low six bits are set while some higher bit is also set, the list is
					// empty and the region text is blank.
					strRegions = string.Join(", ", (string[])regions.ToArray(typeof(string)));
				}

				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtRegionMask"), strRegions), 4, 4));

				// The menu section needs both a menu in the IFO and the configuration flag.
				if (ifoInfo.HasMenu && FilterConfig.Cfg.DisplayIfoMenuInfo)
				{
					TreeNode menuNode = new TreeNode(Loc.GetString("ctlDVDInfo.VMGMenuAttributes"), 4, 4);
					parentNode.Nodes.Add(menuNode);
					
					curNode = new TreeNode(Loc.GetString("ctlDVDInfo.VideoAttributes"), 1, 1);
					menuNode.Nodes.Add(curNode);
					if (ifoInfo.VMGMVideoAttributes != null)
						PopulateVideoInformation(curNode, ifoInfo.VMGMVideoAttributes);
					else
						curNode.Nodes.Add(new TreeNode( Loc.GetString("ctlDVDInfo.None"), 4, 4));

					curNode = new TreeNode(Loc.GetString("ctlDVDInfo.AudioAttributes"), 0, 0);
					menuNode.Nodes.Add(curNode);
					if ((ifoInfo.VMGMAudioAttributes != null) && (ifoInfo.VMGMAudioAttributes.StreamCount > 0))
						PopulateAudioInformation(curNode, ifoInfo.VMGMAudioAttributes);
					else
						curNode.Nodes.Add(new TreeNode(Loc.GetString("ctlDVDInfo.None"), 4, 4));

					// The subpicture node is added only when streams exist, and removed again if
					// none of them had a specified language.
					if ((ifoInfo.VMGMSubpictureAttributes != null) && (ifoInfo.VMGMSubpictureAttributes.StreamCount > 0))
					{	curNode = new TreeNode(Loc.GetString("ctlDVDInfo.SubpicAttributes"), 3, 3);
						menuNode.Nodes.Add(curNode);
						PopulateSubpicInformation(curNode, ifoInfo.VMGMSubpictureAttributes);
						if (curNode.Nodes.Count == 0) menuNode.Nodes.Remove(curNode);
					}
				}
			}
			else
			{
				// The VTS branch adds its own title-set attributes first, then a menu section laid
				// out like the VMG one.
				TreeNode vtsNode = new TreeNode(Loc.GetString("ctlDVDInfo.VTSAttributes"), 4, 4);
				parentNode.Nodes.Add(vtsNode);

				curNode = new TreeNode(Loc.GetString("ctlDVDInfo.VideoAttributes"), 1, 1);
				vtsNode.Nodes.Add(curNode);
				if (ifoInfo.VTSVideoAttributes != null)
					PopulateVideoInformation(curNode, ifoInfo.VTSVideoAttributes);
				else
					curNode.Nodes.Add(new TreeNode( Loc.GetString("ctlDVDInfo.None"), 4, 4));

				curNode = new TreeNode(Loc.GetString("ctlDVDInfo.AudioAttributes"), 0, 0);
				vtsNode.Nodes.Add(curNode);
				if ((ifoInfo.VTSAudioAttributes != null) && (ifoInfo.VTSAudioAttributes.StreamCount > 0))
					PopulateAudioInformation(curNode, ifoInfo.VTSAudioAttributes);
				else
					curNode.Nodes.Add(new TreeNode(Loc.GetString("ctlDVDInfo.None"), 4, 4));

				// Attached to parentNode after the VTS attributes node; it is yes only when
				// VTSCategory equals 1.
				parentNode.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtIsKaraoke"), ifoInfo.VTSCategory == 1 ? ctlDVDInfo.StrYes : ctlDVDInfo.StrNo), 4, 4));

				if ((ifoInfo.VTSSubpictureAttributes != null) && (ifoInfo.VTSSubpictureAttributes.StreamCount > 0))
				{	curNode = new TreeNode(Loc.GetString("ctlDVDInfo.SubpicAttributes"), 3, 3);
					vtsNode.Nodes.Add(curNode);
					PopulateSubpicInformation(curNode, ifoInfo.VTSSubpictureAttributes);
					if (curNode.Nodes.Count == 0) vtsNode.Nodes.Remove(curNode);
				}

				if (ifoInfo.HasMenu && FilterConfig.Cfg.DisplayIfoMenuInfo)
				{
					TreeNode menuNode = new TreeNode(Loc.GetString("ctlDVDInfo.VTSMenuAttributes"), 4, 4);
					parentNode.Nodes.Add(menuNode);
					
					curNode = new TreeNode(Loc.GetString("ctlDVDInfo.VideoAttributes"), 1, 1);
					menuNode.Nodes.Add(curNode);
					if (ifoInfo.VTSMVideoAttributes != null)
						PopulateVideoInformation(curNode, ifoInfo.VTSMVideoAttributes);
					else
						curNode.Nodes.Add(new TreeNode( Loc.GetString("ctlDVDInfo.None"), 4, 4));

					curNode = new TreeNode(Loc.GetString("ctlDVDInfo.AudioAttributes"), 0, 0);
					menuNode.Nodes.Add(curNode);
					if ((ifoInfo.VTSMAudioAttributes != null) && (ifoInfo.VTSMAudioAttributes.StreamCount > 0))
						PopulateAudioInformation(curNode, ifoInfo.VTSMAudioAttributes);
					else
						curNode.Nodes.Add(new TreeNode(Loc.GetString("ctlDVDInfo.None"), 4, 4));

					if ((ifoInfo.VTSMSubpictureAttributes != null) && (ifoInfo.VTSMSubpictureAttributes.StreamCount > 0))
					{	curNode = new TreeNode(Loc.GetString("ctlDVDInfo.SubpicAttributes"), 3, 3);
						menuNode.Nodes.Add(curNode);
						PopulateSubpicInformation(curNode, ifoInfo.VTSMSubpictureAttributes);
						if (curNode.Nodes.Count == 0) menuNode.Nodes.Remove(curNode);
					}
				}
			}

			// vmgInfo must be non-null, since it is read unconditionally. The Titles node is
			// removed again when no title matches titleSetNumber.
			if (vmgInfo.Titles != null)
			{	
				curNode = new TreeNode(Loc.GetString("ctlDVDInfo.Titles"), 4, 4);
				parentNode.Nodes.Add(curNode);
				PopulateTitleInformation(curNode, vmgInfo.Titles, titleSetNumber);
				if (curNode.Nodes.Count == 0) parentNode.Nodes.Remove(curNode);
			}
		}


		/// <summary>
		/// Limits BinaryFormatter to types from VideoDVDInfo's assembly plus a short list of
		/// core-library types. Any other type name aborts deserialization with a
		/// SerializationException, which SetData logs.
		/// </summary>
		private sealed class DVDInfoBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// throwOnError is true, so a name that cannot be resolved throws here rather than
				// returning null.
				Type type = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), true);
				if (!IsAllowed(type))
					throw new SerializationException("Type not allowed: " + typeName);
				return type;
			}

			private static bool IsAllowed(Type type)
			{
				// Array, pointer and by-ref types are judged by their element type. Generic
				// arguments are checked recursively, and the generic type itself must then still
				// pass the assembly tests below.
				if (type.HasElementType)
					return IsAllowed(type.GetElementType());
				if (type.IsGenericType)
					foreach (Type arg in type.GetGenericArguments())
						if (!IsAllowed(arg)) return false;

				if (type.Assembly == typeof(VideoDVDInfo).Assembly)
					return true;
				// Types from any other assembly are rejected, including other framework
				// assemblies.
				if (type.Assembly != typeof(object).Assembly)
					return false;
				return type.IsPrimitive || type.IsEnum || (type == typeof(string)) || (type == typeof(decimal))
					|| (type == typeof(DateTime)) || (type == typeof(TimeSpan)) || (type == typeof(Guid))
					|| ((type.Namespace != null) && type.Namespace.StartsWith("System.Collections"));
			}
		}

		/// <summary>
		/// The bytes must hold a serialized VideoDVDInfo. Null skips everything, including the
		/// expand step. Any failure during deserialization or population is logged, and the nodes
		/// added up to that point stay in place.
		/// </summary>
		private void SetData(byte[] data)
		{
			this.Clear();

			if (data != null)
				try
				{
					IFormatter formatter = new BinaryFormatter();
					formatter.Binder = new DVDInfoBinder();

					// The stream is read-only over the whole array, so deserialization cannot
					// alter the caller's bytes.
					MemoryStream stream = new MemoryStream(data, 0, data.Length, false);
					VideoDVDInfo dvdInfo = null;
					try
					{	dvdInfo = (VideoDVDInfo) formatter.Deserialize(stream);
					}
					finally
					{
						stream.Close();
					}

					if ((dvdInfo != null) && (dvdInfo.VMGIfo != null))
					{
						// The VMG is passed both as the IFO to show and as the title source, with
						// set number 0.
						this.PopulateIfoInformation(this.treeProps.Nodes[0], dvdInfo.VMGIfo, dvdInfo.VMGIfo, 0);
					
						if (dvdInfo.TitleNameCount > 0)
						{
							TreeNode titleNamesNode = new TreeNode(Loc.GetString("ctlDVDInfo.TitleNames"), 4, 4);
							this.treeProps.Nodes[0].Nodes.Add(titleNamesNode);
							
							for(int i=0; i<dvdInfo.TitleNameCount; i++)
								titleNamesNode.Nodes.Add(new TreeNode(dvdInfo.GetTitleName(i), 4, 4));
						}

						// Labels and title matching use the 1-based set number, while GetVTSIfo
						// takes the zero-based index.
						for(int i=0; i<dvdInfo.VMGIfo.NumberOfTitleSets; i++)
						{
							IfoFileInfo vtsInfo = dvdInfo.GetVTSIfo(i);
							TreeNode node = new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtVideoTitleSetNumber"), i+1), 4, 4);
							this.treeProps.Nodes[1].Nodes.Add(node);

							if (vtsInfo != null)
							{
								// Converts the sector span into bytes at 2048 per sector, then
								// into whole megabytes by truncating division. For example,
								// LastSectorOfSegment 1023 and LastSectorOfIfo 0 give 1024
								// sectors, which is 2,097,152 bytes and so 2 MB.
								ulong segmentSizeBytes = (vtsInfo.LastSectorOfSegment + 1u - vtsInfo.LastSectorOfIfo * 2u) * 2048ul;
								int segmentSizeMb = (int)(segmentSizeBytes /1024/1024);
								node.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSegSize"), segmentSizeMb), 4, 4));
								// A segment is detailed when all segments are requested or its
								// size is strictly greater than the minimum; a size equal to the
								// minimum is skipped.
								if (FilterConfig.Cfg.DisplayAllDVDSegments || (segmentSizeMb > FilterConfig.Cfg.DisplayDVDSegmentMinSize))
									this.PopulateIfoInformation(node, vtsInfo, dvdInfo.VMGIfo, i+1);
								else
									node.Nodes.Add(new TreeNode(string.Format(Loc.GetString("ctlDVDInfo.fmtSkippedVTS"), FilterConfig.Cfg.DisplayDVDSegmentMinSize), 4, 4));
							}	
							else
								node.Nodes.Add(new TreeNode(Loc.GetString("ctlDVDInfo.NoInformation"), 4, 4));
						}	
						
					}

				}
				catch (Exception exc)
				{
					// Swallows the exception after logging, so a bad attribute never propagates to
					// the caller.
					FilterConfig.Log.error(exc);
				}
				finally
				{  
					// Runs after both success and logged failure, so even a partly filled tree is
					// shown fully expanded with the first root selected.
					this.treeProps.ExpandAll();
					if (treeProps.Nodes.Count > 0)
						treeProps.SelectedNode = treeProps.Nodes[0];
				}
		}
	}
}
