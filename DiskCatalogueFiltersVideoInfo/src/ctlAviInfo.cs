/*
 * A WinForms control that shows a catalogued AVI file's stored properties as a tree with five
 * resource-defined root groups. Assigning the Attribute property clears the roots' children,
 * deserializes the attribute's byte array into an AviFileInfo through a restricting binder, then
 * adds INFO tags and per-stream details (audio, video, text) under the root found by its image
 * index. The static lookup tables turn tag IDs, wave format tags and FourCC codes into display
 * text. After filling, the tree is expanded and the video root is selected.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Data;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Reflection;

using DiskCatalogue.Common;
using static DiskCatalogue.Common.DisksData;

namespace DiskCatalogue.Filters.VideoInfo
{
	/// <summary>
	/// Has a single constructor that takes the attribute to show; other code sets Attribute again
	/// to reuse the control for another file.
	/// </summary>
	public class ctlAviInfo : System.Windows.Forms.UserControl
	{
		/// <summary>
		/// Its root nodes are never replaced, only their children, so the ImageIndex-based lookups
		/// below keep working.
		/// </summary>
		private System.Windows.Forms.TreeView treeProps;
		private System.Windows.Forms.ImageList imageList1;
		/// <summary> 
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Shared by every instance and applied to root nodes only; child nodes keep the tree's
		/// font.
		/// </summary>
		private static Font	rootNodeFont = new Font(Control.DefaultFont, FontStyle.Underline);
		/// <summary>
		/// These lookup tables are static, so one copy serves all instances; they are read through
		/// their indexers and never changed here.
		/// </summary>
		private static WaveFormatVendors	audioVendors = new WaveFormatVendors();
		private static VideoCodecList		videoCodecs = new VideoCodecList();
		private static AviInfoTagList		infoTagIDs = new AviInfoTagList();


		public ctlAviInfo(FileAttribute attribute)
		{
			// Must run first: the root nodes whose font is set below, and which Attribute fills,
			// are created here.
			InitializeComponent();

			foreach (TreeNode node in treeProps.Nodes)
			{
				node.NodeFont = rootNodeFont;
			}

			// Goes through the property setter, so the tree is filled during construction.
			Attribute = attribute;
		}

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
		/// The five root nodes come from the resource file, each with its own ImageIndex, which
		/// GetNodeByImageIndex later uses to tell them apart.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(ctlAviInfo));
			this.treeProps = new System.Windows.Forms.TreeView();
			this.imageList1 = new System.Windows.Forms.ImageList(this.components);
			this.SuspendLayout();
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
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeProps.Nodes1"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeProps.Nodes2"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeProps.Nodes3"))),
																				  ((System.Windows.Forms.TreeNode)(resources.GetObject("treeProps.Nodes4")))});
			this.treeProps.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("treeProps.RightToLeft")));
			this.treeProps.SelectedImageIndex = ((int)(resources.GetObject("treeProps.SelectedImageIndex")));
			this.treeProps.ShowRootLines = false;
			this.treeProps.Size = ((System.Drawing.Size)(resources.GetObject("treeProps.Size")));
			this.treeProps.TabIndex = ((int)(resources.GetObject("treeProps.TabIndex")));
			this.treeProps.Text = resources.GetString("treeProps.Text");
			this.treeProps.Visible = ((bool)(resources.GetObject("treeProps.Visible")));
			// 
			// imageList1
			// 
			this.imageList1.ImageSize = ((System.Drawing.Size)(resources.GetObject("imageList1.ImageSize")));
			this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
			this.imageList1.TransparentColor = System.Drawing.Color.Lime;
			// 
			// ctlAviInfo
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.Controls.AddRange(new System.Windows.Forms.Control[] {
																		  this.treeProps});
			this.DockPadding.Bottom = 4;
			this.DockPadding.Left = 1;
			this.DockPadding.Right = 1;
			this.DockPadding.Top = 1;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.Name = "ctlAviInfo";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.Size = ((System.Drawing.Size)(resources.GetObject("$this.Size")));
			this.Load += new System.EventHandler(this.ctlAviInfo_Load);
			this.ResumeLayout(false);

		}
		#endregion


		#region Aux process AVI (RIFF) things

		/// <summary>
		/// Searches only the top level and returns the first root with a matching ImageIndex, or
		/// null if none matches. Each group property below rescans on every access.
		/// </summary>
		private TreeNode GetNodeByImageIndex(int imageIndex)
		{
			foreach (TreeNode node in treeProps.Nodes)
			{
				if (imageIndex == node.ImageIndex)
					return node;
			}
			return null;
		}

		private TreeNode AudioNode
		{
			get
			{ return GetNodeByImageIndex(0); }
		}

		private TreeNode VideoNode
		{
			get
			{ return GetNodeByImageIndex(1); }
		}

		private TreeNode MidiNode
		{
			get
			{ return GetNodeByImageIndex(2); }
		}

		private TreeNode TextNode
		{
			get
			{ return GetNodeByImageIndex(3); }
		}

		/// <summary>
		/// Uses image index 5; index 4 is the icon given to every leaf detail node added by
		/// Attribute.
		/// </summary>
		private TreeNode InfosNode
		{
			get
			{ return GetNodeByImageIndex(5); }
		}

		/// <summary>
		/// Removes only the children; the root nodes stay so they can be found again.
		/// </summary>
		private void Clear()
		{
			foreach (TreeNode i in treeProps.Nodes)
				i.Nodes.Clear();
		}

		/// <summary>
		/// Assigned to the BinaryFormatter in Attribute so that only types passing IsAllowed can be
		/// created while the stored bytes are deserialized.
		/// </summary>
		private sealed class AviInfoBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// With throwOnError false, a name that does not resolve yields null, which is then
				// rejected like a disallowed type.
				Type t = Type.GetType(string.Format("{0}, {1}", typeName, assemblyName), false);
				if (t == null || !IsAllowed(t))
					throw new SerializationException(string.Format("Type {0} is not permitted.", typeName));
				return t;
			}

			/// <summary>
			/// Arrays are judged by their element type. For generic types every type argument must
			/// pass before the type's own assembly is checked, so List&lt;string&gt; passes and
			/// List&lt;Stream&gt; does not.
			/// </summary>
			private static bool IsAllowed(Type t)
			{
				if (t.IsArray)
					return IsAllowed(t.GetElementType());
				if (t.IsGenericType)
				{
					foreach (Type a in t.GetGenericArguments())
						if (!IsAllowed(a))
							return false;
				}
				Assembly asm = t.Assembly;
				// Any type from the assemblies holding these four types is accepted outright.
				if (asm == typeof(AviFileInfo).Assembly || asm == typeof(ctlAviInfo).Assembly || asm == typeof(FileAttribute).Assembly || asm == typeof(FourCC).Assembly)
					return true;
				// A type from any other assembly that is not the core library is rejected.
				if (asm != typeof(object).Assembly)
					return false;
				// From the core library only simple value types, string, Nullable<T> and the two
				// collection namespaces pass; for example System.IO.FileInfo is rejected.
				return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime) || t == typeof(TimeSpan) || t == typeof(Guid)
					|| (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(Nullable<>))
					|| t.Namespace == "System.Collections" || t.Namespace == "System.Collections.Generic";
			}
		}
		#endregion


		internal FileAttribute Attribute
		{
			set
			{
				// Runs before the null check, so a null value still leaves the control with empty
				// groups. That early return comes before the try, so the tree is then not expanded
				// and nothing is selected.
				Clear();

				if (value == null || value.AttributeValue == null)
					return;

				try
				{
					// Set when a DV stream is found in a file with no audio streams; checked after
					// all streams are processed.
					bool mixed = false;

					IFormatter formatter = new BinaryFormatter(); 
					formatter.Binder = new AviInfoBinder();
					MemoryStream fs = new MemoryStream(value.AttributeValue);
					AviFileInfo info = null;
					try
					{
						info = (AviFileInfo) formatter.Deserialize(fs);
					}
					finally
					{
						// Closed in a finally so the stream is released even if Deserialize
						// throws; the outer catch then ends filling silently.
						fs.Close();
					}
					if (info != null)
					{
						TreeNode pNode;

						pNode = InfosNode;
						for (int i = 0; i < info.InfoItemCount; i++)
						{
							INFOListItem item = info.GetInfoItem(i);
							if (item != null)
							{
								// Each INFO item becomes one leaf reading "tag name:   value",
								// with the tag ID looked up in infoTagIDs.
								TreeNode node = new TreeNode(string.Format("{0}:   {1}", infoTagIDs[item.tagID], item.tagValue), 4, 4);
								pNode.Nodes.Add(node);
							}
						}				

						for (int i = 0; i < info.StreamCount; i++)
						{
							// The branches below are tried in order: audio, video, text, then
							// MIDI. Streams matching none of them add nothing.
							StreamInfo si = info.GetStreamInfo(i);
							string s;
							TreeNode pStreamNode, node;
			
							if (si.StreamHeader.IsAudioStream)
							{
								pNode = AudioNode;
								s = si.StreamName;
								// An unnamed stream is numbered by how many streams its group
								// already holds, so the second unnamed audio stream gets 2.
								if (s.Length == 0)
									s = Loc.GetString("ctlAviInfo.AudioStreamNo") + (pNode.Nodes.Count + 1);
								pStreamNode = new TreeNode(s, pNode.ImageIndex, pNode.SelectedImageIndex);
								pNode.Nodes.Add(pStreamNode);

								StreamFormatAudio sfa = (StreamFormatAudio) si.StreamFormat;
								// The format tag is passed twice: once through the vendor table
								// for a name, and once as the raw enum value.
								s = string.Format(Loc.GetString("ctlAviInfo.Format"), audioVendors[(WaveFormatEnum) sfa.wFormatTag], (WaveFormatEnum) sfa.wFormatTag);
								node = new TreeNode(s, 4, 4);
								pStreamNode.Nodes.Add(node);
								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioSampRate"), sfa.nSamplesPerSec), 4, 4);
								pStreamNode.Nodes.Add(node);
								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioChannels"), sfa.nChannels), 4, 4);
								pStreamNode.Nodes.Add(node);
								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioSamplePrecision"), sfa.wBitsPerSample), 4, 4);
								pStreamNode.Nodes.Add(node);

                                double duration = 0;
								// Start, duration and preload lines need a nonzero rate to divide
								// by. For example dwLength 441000 at 44100 gives 10 seconds, shown
								// as "0:00:10.00".
								if (si.StreamHeader.SamplesPerSecond > 0)
								{
                                    double start = 1.0 * si.StreamHeader.dwStart / si.StreamHeader.SamplesPerSecond;
                                    DateTime ts = new DateTime(TimeSpan.FromSeconds(start).Ticks);
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioStart"), ts.ToString("H:mm:ss.ff")), 4, 4);
									pStreamNode.Nodes.Add(node);
                                    
									duration = 1.0 * si.StreamHeader.dwLength / si.StreamHeader.SamplesPerSecond;
                                    ts = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioDuration"), ts.ToString("H:mm:ss.ff")), 4, 4);
									pStreamNode.Nodes.Add(node);

									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioPreloadSkew"), 1.0 * si.header.dwInitialFrames * si.header.dwSuggestedBufferSize / si.StreamHeader.SamplesPerSecond * sfa.nBlockAlign), 4, 4);
									pStreamNode.Nodes.Add(node);
								}

								if (si.StreamHeader.dwLength > 0)
								{
                                    // Size is the length times the scale. The kilobyte figure is
                                    // rounded up, so 3000 becomes 3.
                                    long s1 = si.StreamHeader.dwLength*si.StreamHeader.dwScale;
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.AudioSize"), s1, Convert.ToInt64(Math.Ceiling(1.0 * s1/1024.0))), 4, 4);
									pStreamNode.Nodes.Add(node);
								}
							}

							else if (si.StreamHeader.IsVideoStream)
							{
								pNode = VideoNode;
								bool streamMixed = false;

								StreamFormat format = si.StreamFormat;
								StreamFormatVideo sfv = format is StreamFormatVideo ? (StreamFormatVideo) si.StreamFormat : null;
								FourCC decompressor = null;
								// A decompressor FourCC is built from biCompression only when its
								// top byte (mask 0xFF000000) is nonzero.
								if (sfv != null && (sfv.header.biCompression & 0xFF000000) != 0)
								{
									byte[] v = new byte[4];
									MiscFunc.UIntToBytes(sfv.header.biCompression, v, 0);
									decompressor = new FourCC(v);

								}

								FourCC fccHandler = si.StreamHeader.fccHandler;
								string codecName = videoCodecs[fccHandler];
								// The DV type depends on the whole file: with no audio streams it
								// is labelled Type 1 and marks the file as mixed; otherwise it is
								// Type 2.
								if (si.StreamHeader.IsDVStream)
								{
									if (info.AudioStreamCount == 0)
									{
										codecName += " Type 1";
										streamMixed = true;
										mixed = true;
									}
									else
										codecName += " Type 2";
								}
								// A blank handler code falls back to the decompressor's name,
								// which also drops any DV suffix added above.
								if (fccHandler.ToString().Trim().Length == 0 && decompressor != null)
									codecName = videoCodecs[decompressor];

								s = si.StreamName;
								if (s.Length == 0)
									s = string.Format(Loc.GetString("ctlAviInfo.VideoStream"), streamMixed ? Loc.GetString("ctlAviInfo.VideoStreamMixed") : string.Empty, pNode.Nodes.Count + 1);
								pStreamNode = new TreeNode(s, pNode.ImageIndex, pNode.SelectedImageIndex);
								pNode.Nodes.Add(pStreamNode);

								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.Format"), codecName, fccHandler), 4, 4);
								pStreamNode.Nodes.Add(node);

								if (decompressor != null)
								{
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoDecompressor"), videoCodecs[decompressor], decompressor), 4, 4);
									pStreamNode.Nodes.Add(node);
								}

								if (sfv != null)
								{
									// The width and height come from the bitmap header when one is
									// present, with the height made positive by Math.Abs.
									// Otherwise the stream header's frame rectangle is used.
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoFrameSize"), sfv.header.biWidth, Math.Abs(sfv.header.biHeight)), 4, 4);
								}
								else
									node = new TreeNode(string.Format("Frame Size:   {0}x{1}", si.StreamHeader.rcFrame.right - si.StreamHeader.rcFrame.left, Math.Abs(si.StreamHeader.rcFrame.bottom - si.StreamHeader.rcFrame.top)), 4, 4);
								pStreamNode.Nodes.Add(node);
								
								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoFrameRate"), si.StreamHeader.SamplesPerSecond), 4, 4);
								pStreamNode.Nodes.Add(node);

								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoFrameCnt"), si.StreamHeader.dwLength), 4, 4);
								pStreamNode.Nodes.Add(node);

								if (sfv != null)
								{
									// The colour count is 2 raised to the bit depth, so 24 bits
									// shows 16777216.
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoColors"), sfv.header.biBitCount, Math.Pow(2, sfv.header.biBitCount)), 4, 4);
									pStreamNode.Nodes.Add(node);
									if (sfv.header.biClrUsed > 0)
									{
										node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoPalette"), sfv.header.biClrUsed), 4, 4);
										pStreamNode.Nodes.Add(node);
									}
								}

								if (si.StreamHeader.SamplesPerSecond > 0)
								{
                                    double start = 1.0 * si.StreamHeader.dwStart / si.StreamHeader.SamplesPerSecond;
									DateTime ts = new DateTime(TimeSpan.FromSeconds(start).Ticks);
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoStart"), ts.ToString("H:mm:ss.ff")), 4, 4);
									pStreamNode.Nodes.Add(node);
					
									double duration = 1.0 * si.StreamHeader.dwLength / si.StreamHeader.SamplesPerSecond;
									ts = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoDuration"), ts.ToString("H:mm:ss.ff")), 4, 4);
									pStreamNode.Nodes.Add(node);

									// Per-frame time in microseconds. For example 1500 frames at
									// 25 per second gives 60 s, and 1e6 × 60 / 1500 = 40000.
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.VideoFrameDuration"), (1e6 * duration/si.StreamHeader.dwLength), '\x03bc'), 4, 4);
									pStreamNode.Nodes.Add(node);
								}
							}

							else if (si.StreamHeader.IsTextStream)
							{
								pNode = TextNode;
								s = si.StreamName;
								if (s.Length == 0)
									s = Loc.GetString("ctlAviInfo.TextStream") + (pNode.Nodes.Count + 1);
								pStreamNode = new TreeNode(s, pNode.ImageIndex, pNode.SelectedImageIndex);
								pNode.Nodes.Add(pStreamNode);

								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.TextFormat"), si.StreamHeader.fccHandler), 4, 4);
								pStreamNode.Nodes.Add(node);

								// The frame rectangle's four edges are passed in the order left,
								// top, right, bottom.
								node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.TextArea"), si.StreamHeader.rcFrame.left, si.StreamHeader.rcFrame.top, si.StreamHeader.rcFrame.right, si.StreamHeader.rcFrame.bottom), 4, 4);
								pStreamNode.Nodes.Add(node);
								
								if (si.StreamHeader.SamplesPerSecond > 0)
								{
                                    double start = 1.0 * si.StreamHeader.dwStart / si.StreamHeader.SamplesPerSecond;
                                    DateTime ts = new DateTime(TimeSpan.FromSeconds(start).Ticks);
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.TextStart"), ts.ToString("H:mm:ss.ff")), 4, 4);
									pStreamNode.Nodes.Add(node);
                                    
									double duration = 1.0 * si.StreamHeader.dwLength / si.StreamHeader.SamplesPerSecond;
                                    ts = new DateTime(TimeSpan.FromSeconds(duration).Ticks);
									node = new TreeNode(string.Format(Loc.GetString("ctlAviInfo.TextLength"), ts.ToString("H:mm:ss.ff")), 4, 4);
									pStreamNode.Nodes.Add(node);
								}
							}

							else if (si.StreamHeader.IsMidiStream)
							{
								// MIDI streams add nothing, so the MIDI root always stays empty.
								continue;
							}
						}
					}

					// When the audio is carried inside a DV stream, this gives the audio group a
					// single explanatory child instead of leaving it blank.
					if (mixed && AudioNode.Nodes.Count == 0)
					{
						AudioNode.Nodes.Add(Loc.GetString("ctlAviInfo.IsMixed"));
					}
				}
				catch (Exception)
				{
				}

				finally
				{
					// Runs after both success and a caught exception, so whatever was added is
					// expanded and the video root is selected.
					treeProps.ExpandAll();
					treeProps.SelectedNode = VideoNode;
				}
			}
		}

		/// <summary>
		/// Attached to Load by InitializeComponent; it does nothing.
		/// </summary>
		private void ctlAviInfo_Load(object sender, System.EventArgs e)
		{
		}
	}
}
