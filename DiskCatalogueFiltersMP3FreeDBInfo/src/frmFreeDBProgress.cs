/*
 * Shows a modal progress dialog while a worker thread talks to a FreeDB server, either to look up
 * a disk or to fetch the server's site list. The nested worker class keeps its inputs and results
 * in fields that the form reads once ShowDialog returns. It reports status lines and a finished
 * flag through events, which the form moves to the UI thread with BeginInvoke. The finished
 * handler closes the dialog by setting DialogResult, and the Cancel button aborts the worker
 * thread. Every worker run opens its own connection, logs in and checks the protocol level before
 * making its one request.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	public class frmFreeDBProgress : System.Windows.Forms.Form
	{
		#region FreeDBQueryThread class
		/// <summary>
		/// One instance serves one worker run: the constructor sets the inputs, and the form reads
		/// the result fields after the dialog closes, by which time the worker has finished writing
		/// them.
		/// </summary>
		protected class FreeDBQueryThread
		{
			public delegate void ThreadFinishedHandler(FreeDBQueryThread sender, bool success);
			public delegate void StatusMessageHandler(FreeDBQueryThread sender, string message);

			public event ThreadFinishedHandler OnThreadFinished = null;
			public event StatusMessageHandler OnStatusMessage = null;
			private delegate void ShowErrorHandler(string errMsg);

			/// <summary>
			/// Passed to the disk query, and null for a site query.
			/// </summary>
			internal FreeDBSupport freeDBSupport = null;
			private Form owner = null;
			/// <summary>
			/// Matches from the last disk query, or null when the query failed or was cancelled.
			/// </summary>
			protected internal FreeDBComms.DiskEntry[] diskEntries = null;
			protected internal FreeDBComms.DiskEntry diskEntry = null;
			/// <summary>
			/// Set by QueryDisk only when exactly one match came back, or by ReadDiskData for a
			/// chosen entry.
			/// </summary>
			protected internal XmcdEntry xmcdEntry = null;
			protected internal FreeDBComms.SiteEntry[] sites = null;

			internal FreeDBQueryThread(FreeDBSupport freeDBSupport, Form owner, FreeDBComms.DiskEntry diskEntry)
			{
				this.freeDBSupport = freeDBSupport;
				this.owner = owner;
				this.diskEntry = diskEntry;
				this.diskEntries = null;
				this.xmcdEntry = null;
			}

			/// <summary>
			/// Because the call is only posted, the worker does not wait for the user to close the
			/// box and goes straight on to raise OnThreadFinished.
			/// </summary>
			private void ShowError(string errMsg)
			{
				// Called on the worker thread: the box is shown on the UI thread.
				if (owner.InvokeRequired)
				{
					owner.BeginInvoke(new ShowErrorHandler(ShowError), new object[] { errMsg });
					return;
				}
				MessageBox.Show(owner, errMsg, Loc.GetString("FreeDBQueryThread.ErrQueryingCaption"), MessageBoxButtons.OK, MessageBoxIcon.Error);
			}

			/// <summary>
			/// Thread entry for the first lookup step. Results are cleared first, so any exception
			/// leaves diskEntries null and the run reports failure. The finally block raises
			/// OnThreadFinished on every path, and exceptions thrown by the handler are swallowed
			/// so the thread still ends.
			/// </summary>
			[STAThread]
			public void ExecuteQueryDisk()
			{
				this.diskEntries = null;
				this.xmcdEntry = null;
				try
				{
					try
					{
						diskEntries = QueryDisk();
					}
					catch (ThreadAbortException)
					{
						// ResetAbort stops the abort from being raised again at the end of this
						// catch, so the thread ends through the finally block like any other
						// failure.
						System.Threading.Thread.ResetAbort();
						diskEntries = null;
						xmcdEntry = null;
					}
					catch (Exception e)
					{
						ShowError(e.Message);
					}
				}
				finally
				{
					if (OnThreadFinished != null)
					{
						try
						{
							// Success needs at least one match: an empty array gives false, which
							// the form turns into DialogResult.Cancel.
							OnThreadFinished(this, (diskEntries != null && diskEntries.Length > 0));
						}
						catch (Exception){}
					}
				}
			}

			/// <summary>
			/// Second step after the user picks an entry, and success means a record was read. With
			/// no chosen entry ReadDiskData returns null, so the run reports failure.
			/// </summary>
			[STAThread]
			public void ExecuteReadDisk()
			{
				this.xmcdEntry = null;
				try
				{
					try
					{
						xmcdEntry = ReadDiskData();
					}
					catch (ThreadAbortException)
					{
						System.Threading.Thread.ResetAbort();
						xmcdEntry = null;
					}
					catch (Exception e)
					{
						ShowError(e.Message);
					}
				}
				finally
				{
					if (OnThreadFinished != null)
					{
						try
						{
							OnThreadFinished(this, (xmcdEntry != null));
						}
						catch (Exception){}
					}
				}
			}

			/// <summary>
			/// Success is judged by sites rather than by ReadSites' return value, and ReadSites
			/// clears sites before connecting, so a failed run always reports false.
			/// </summary>
			[STAThread]
			public void ExecuteQuerySites()
			{
				try
				{
					try
					{
						ReadSites();
					}
					catch (ThreadAbortException)
					{
						System.Threading.Thread.ResetAbort();
					}
					catch (Exception e)
					{
						ShowError(e.Message);
					}
				}
				finally
				{
					if (OnThreadFinished != null)
					{
						try
						{
							OnThreadFinished(this, (sites != null));
						}
						catch (Exception){}
					}
				}
			}

			/// <summary>
			/// Forwards connection status text on the worker thread, with this worker as the
			/// sender.
			/// </summary>
			private void OnFreeDBStatusChange(FreeDBComms sender, string message)
			{
				if (OnStatusMessage != null)
					OnStatusMessage(this, message);
			}

			/// <summary>
			/// Takes timeouts and proxy settings from FilterConfig, then logs in with the user
			/// name, program name and assembly version. Login failure or a protocol level other
			/// than the one requested throws with the connection's LastError. With exactly one
			/// match the record is fetched at once, so the form can skip the selection dialog; with
			/// 3 matches xmcdEntry stays null and all 3 are returned. A null or empty result is
			/// returned without throwing.
			/// </summary>
			private FreeDBComms.DiskEntry[] QueryDisk()
			{
				using (FreeDBComms freeDB = new FreeDBComms())
				{
					freeDB.SendTimeout    = FilterConfig.Cfg.freeDBTimeout;
					freeDB.ReceiveTimeout = FilterConfig.Cfg.freeDBTimeout;
					freeDB.OnStatusChange += new FreeDBComms.StatusChangeHandler(OnFreeDBStatusChange);
					freeDB.SetHttpProxyParams(FilterConfig.Cfg.proxyRequiresAuth, FilterConfig.Cfg.proxyUserName, FilterConfig.Cfg.proxyPassword);
					if (freeDB.Login(FilterConfig.Cfg.freeDBSite, System.Environment.UserName, "DiskCatalogue", typeof(frmFreeDBProgress).Assembly.GetName().Version.ToString()))
					{
						if (freeDB.SetProtoLevel(6) == 6)
						{
							FreeDBComms.DiskEntry[] dsks = freeDB.QueryDisk(freeDBSupport);
							if (dsks != null && dsks.Length == 1)
							{
								xmcdEntry = freeDB.GetDiskData(dsks[0].categ, dsks[0].discid);
							}
							return dsks;
						}
					}
					throw new Exception(freeDB.LastError);
				}
			}

			/// <summary>
			/// Fetches the record by the chosen entry's category and disc id. It does not connect
			/// at all when no entry was given.
			/// </summary>
			private XmcdEntry ReadDiskData()
			{
				if (this.diskEntry != null)
				{
					using (FreeDBComms freeDB = new FreeDBComms())
					{
						freeDB.SendTimeout    = FilterConfig.Cfg.freeDBTimeout;
						freeDB.ReceiveTimeout = FilterConfig.Cfg.freeDBTimeout;
						freeDB.OnStatusChange += new FreeDBComms.StatusChangeHandler(OnFreeDBStatusChange);
						freeDB.SetHttpProxyParams(FilterConfig.Cfg.proxyRequiresAuth, FilterConfig.Cfg.proxyUserName, FilterConfig.Cfg.proxyPassword);
						if (freeDB.Login(FilterConfig.Cfg.freeDBSite, System.Environment.UserName, "DiskCatalogue", typeof(frmFreeDBProgress).Assembly.GetName().Version.ToString()))
						{
							if (freeDB.SetProtoLevel(6) == 6)
							{
								xmcdEntry = freeDB.GetDiskData(this.diskEntry.categ, this.diskEntry.discid);
								return xmcdEntry;
							}
						}
						throw new Exception(freeDB.LastError);
					}
				}
				return null;
			}

			/// <summary>
			/// Returns true once GetSites has been called, even if that call returned null.
			/// </summary>
			private bool ReadSites()
			{
				this.sites = null;
				using (FreeDBComms freeDB = new FreeDBComms())
				{
					freeDB.SendTimeout    = FilterConfig.Cfg.freeDBTimeout;
					freeDB.ReceiveTimeout = FilterConfig.Cfg.freeDBTimeout;
					freeDB.OnStatusChange += new FreeDBComms.StatusChangeHandler(OnFreeDBStatusChange);
					freeDB.SetHttpProxyParams(FilterConfig.Cfg.proxyRequiresAuth, FilterConfig.Cfg.proxyUserName, FilterConfig.Cfg.proxyPassword);
					if (freeDB.Login(FilterConfig.Cfg.freeDBSite, System.Environment.UserName, "DiskCatalogue", typeof(frmFreeDBProgress).Assembly.GetName().Version.ToString()))
					{
						if (freeDB.SetProtoLevel(6) == 6)
						{
							this.sites = freeDB.GetSites();
							return true;
						}
					}
					throw new Exception(freeDB.LastError);
				}
			}
		}
		#endregion

		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.TextBox edtStatus;	
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Replaced for the second lookup step, so the form always reads results from the latest
		/// worker.
		/// </summary>
		private FreeDBQueryThread requestThread = null;
		/// <summary>
		/// The thread running the current worker, and the one the Cancel button aborts.
		/// </summary>
		private Thread thread = null;

		/// <summary>
		/// Set only by GetDiskInfo, so OnVisibleChanged touches it only during disk lookups.
		/// </summary>
		private Form parentForm = null;

		public frmFreeDBProgress()
		{
			InitializeComponent();
			// The worker hands its calls to the UI thread with BeginInvoke, which needs the handle
			// even before ShowDialog.
			CreateHandle();
		}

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

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmFreeDBProgress));
			this.edtStatus = new System.Windows.Forms.TextBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// edtStatus
			// 
			this.edtStatus.AccessibleDescription = resources.GetString("edtStatus.AccessibleDescription");
			this.edtStatus.AccessibleName = resources.GetString("edtStatus.AccessibleName");
			this.edtStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("edtStatus.Anchor")));
			this.edtStatus.AutoSize = ((bool)(resources.GetObject("edtStatus.AutoSize")));
			this.edtStatus.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("edtStatus.BackgroundImage")));
			this.edtStatus.Cursor = System.Windows.Forms.Cursors.Default;
			this.edtStatus.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("edtStatus.Dock")));
			this.edtStatus.Enabled = ((bool)(resources.GetObject("edtStatus.Enabled")));
			this.edtStatus.Font = ((System.Drawing.Font)(resources.GetObject("edtStatus.Font")));
			this.edtStatus.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("edtStatus.ImeMode")));
			this.edtStatus.Location = ((System.Drawing.Point)(resources.GetObject("edtStatus.Location")));
			this.edtStatus.MaxLength = ((int)(resources.GetObject("edtStatus.MaxLength")));
			this.edtStatus.Multiline = ((bool)(resources.GetObject("edtStatus.Multiline")));
			this.edtStatus.Name = "edtStatus";
			this.edtStatus.PasswordChar = ((char)(resources.GetObject("edtStatus.PasswordChar")));
			this.edtStatus.ReadOnly = true;
			this.edtStatus.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("edtStatus.RightToLeft")));
			this.edtStatus.ScrollBars = ((System.Windows.Forms.ScrollBars)(resources.GetObject("edtStatus.ScrollBars")));
			this.edtStatus.Size = ((System.Drawing.Size)(resources.GetObject("edtStatus.Size")));
			this.edtStatus.TabIndex = ((int)(resources.GetObject("edtStatus.TabIndex")));
			this.edtStatus.Text = resources.GetString("edtStatus.Text");
			this.edtStatus.TextAlign = ((System.Windows.Forms.HorizontalAlignment)(resources.GetObject("edtStatus.TextAlign")));
			this.edtStatus.Visible = ((bool)(resources.GetObject("edtStatus.Visible")));
			this.edtStatus.WordWrap = ((bool)(resources.GetObject("edtStatus.WordWrap")));
			// 
			// btnCancel
			// 
			this.btnCancel.AccessibleDescription = resources.GetString("btnCancel.AccessibleDescription");
			this.btnCancel.AccessibleName = resources.GetString("btnCancel.AccessibleName");
			this.btnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)(resources.GetObject("btnCancel.Anchor")));
			this.btnCancel.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("btnCancel.BackgroundImage")));
			this.btnCancel.Cursor = System.Windows.Forms.Cursors.Hand;
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.Dock = ((System.Windows.Forms.DockStyle)(resources.GetObject("btnCancel.Dock")));
			this.btnCancel.Enabled = ((bool)(resources.GetObject("btnCancel.Enabled")));
			this.btnCancel.FlatStyle = ((System.Windows.Forms.FlatStyle)(resources.GetObject("btnCancel.FlatStyle")));
			this.btnCancel.Font = ((System.Drawing.Font)(resources.GetObject("btnCancel.Font")));
			this.btnCancel.Image = ((System.Drawing.Image)(resources.GetObject("btnCancel.Image")));
			this.btnCancel.ImageAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.ImageAlign")));
			this.btnCancel.ImageIndex = ((int)(resources.GetObject("btnCancel.ImageIndex")));
			this.btnCancel.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("btnCancel.ImeMode")));
			this.btnCancel.Location = ((System.Drawing.Point)(resources.GetObject("btnCancel.Location")));
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("btnCancel.RightToLeft")));
			this.btnCancel.Size = ((System.Drawing.Size)(resources.GetObject("btnCancel.Size")));
			this.btnCancel.TabIndex = ((int)(resources.GetObject("btnCancel.TabIndex")));
			this.btnCancel.Text = resources.GetString("btnCancel.Text");
			this.btnCancel.TextAlign = ((System.Drawing.ContentAlignment)(resources.GetObject("btnCancel.TextAlign")));
			this.btnCancel.Visible = ((bool)(resources.GetObject("btnCancel.Visible")));
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// frmFreeDBProgress
			// 
			this.AccessibleDescription = resources.GetString("$this.AccessibleDescription");
			this.AccessibleName = resources.GetString("$this.AccessibleName");
			this.AutoScaleBaseSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScaleBaseSize")));
			this.AutoScroll = ((bool)(resources.GetObject("$this.AutoScroll")));
			this.AutoScrollMargin = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMargin")));
			this.AutoScrollMinSize = ((System.Drawing.Size)(resources.GetObject("$this.AutoScrollMinSize")));
			this.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("$this.BackgroundImage")));
			this.CancelButton = this.btnCancel;
			this.ClientSize = ((System.Drawing.Size)(resources.GetObject("$this.ClientSize")));
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.edtStatus);
			this.Cursor = System.Windows.Forms.Cursors.WaitCursor;
			this.Enabled = ((bool)(resources.GetObject("$this.Enabled")));
			this.Font = ((System.Drawing.Font)(resources.GetObject("$this.Font")));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.ImeMode = ((System.Windows.Forms.ImeMode)(resources.GetObject("$this.ImeMode")));
			this.Location = ((System.Drawing.Point)(resources.GetObject("$this.Location")));
			this.MaximizeBox = false;
			this.MaximumSize = ((System.Drawing.Size)(resources.GetObject("$this.MaximumSize")));
			this.MinimizeBox = false;
			this.MinimumSize = ((System.Drawing.Size)(resources.GetObject("$this.MinimumSize")));
			this.Name = "frmFreeDBProgress";
			this.RightToLeft = ((System.Windows.Forms.RightToLeft)(resources.GetObject("$this.RightToLeft")));
			this.ShowInTaskbar = false;
			this.StartPosition = ((System.Windows.Forms.FormStartPosition)(resources.GetObject("$this.StartPosition")));
			this.Text = resources.GetString("$this.Text");
			this.TopMost = true;
			this.Load += new System.EventHandler(this.frmFreeDBProgress_Load);
			this.ResumeLayout(false);

		}
		#endregion		

		/// <summary>
		/// Keeps the owner form, and its parent control if it has one, disabled exactly while this
		/// dialog is visible. The repaint lets the status box draw before the first messages
		/// arrive.
		/// </summary>
		protected override void OnVisibleChanged(EventArgs e)
		{
			base.OnVisibleChanged(e);
			if (parentForm != null)
			{
				parentForm.Enabled = !this.Visible;
				if (parentForm.Parent != null)
					parentForm.Parent.Enabled = !this.Visible;
			}
			if (this.Visible)
			{
				edtStatus.Refresh();
				this.Refresh();
			}
		}

		/// <summary>
		/// After the abort the worker's catch and finally blocks report failure. The button's own
		/// DialogResult.Cancel also closes the dialog directly.
		/// </summary>
		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			try
			{
				if (this.thread != null)
					this.thread.Abort();
			}
			catch (ThreadAbortException)
			{
				System.Threading.Thread.ResetAbort();
			}
			catch (Exception){}
		}

		private void requestThread_OnStatusMessage(FreeDBQueryThread sender, string message)
		{
			try
			{
				// Raised on the worker thread: the text box is changed on the UI thread.
				if (InvokeRequired)
				{
					BeginInvoke(new FreeDBQueryThread.StatusMessageHandler(requestThread_OnStatusMessage), new object[] { sender, message });
					return;
				}
				// Moving the caret to the end and scrolling keeps the newest line in view.
				edtStatus.Text += (message + Environment.NewLine);
				edtStatus.SelectionStart  = edtStatus.Text.Length;
				edtStatus.SelectionLength = 0;
				edtStatus.ScrollToCaret();
				this.Refresh();
			}
			catch (ThreadAbortException)
			{
				System.Threading.Thread.ResetAbort();
			}
			catch (Exception){}
		}

		private void requestThread_OnThreadFinished(FreeDBQueryThread sender, bool success)
		{
			// Raised on the worker thread, possibly before ShowDialog runs: the posted call sets
			// the result once the dialog is up.
			if (InvokeRequired)
			{
				BeginInvoke(new FreeDBQueryThread.ThreadFinishedHandler(requestThread_OnThreadFinished), new object[] { sender, success });
				return;
			}
			// Setting DialogResult on the shown modal form closes it, and ShowDialog returns this
			// value.
			this.DialogResult = success ? DialogResult.OK : DialogResult.Cancel;
		}

		/// <summary>
		/// Starts the query worker and blocks in ShowDialog until the worker finishes or the user
		/// cancels. With several matches the user picks one, and a second worker reads that record
		/// while the same dialog is shown again. Returns null on failure, on cancel or when nothing
		/// is picked.
		/// </summary>
		internal XmcdEntry GetDiskInfo(Form parentForm, FreeDBSupport freeDBSupport)
		{
			XmcdEntry xmcdEntry = null;
			this.parentForm = parentForm;
			this.requestThread = new FreeDBQueryThread(freeDBSupport, this, null);
			this.requestThread.OnThreadFinished += new frmFreeDBProgress.FreeDBQueryThread.ThreadFinishedHandler(requestThread_OnThreadFinished);
			this.requestThread.OnStatusMessage += new frmFreeDBProgress.FreeDBQueryThread.StatusMessageHandler(requestThread_OnStatusMessage);
			ThreadStart start = new ThreadStart(requestThread.ExecuteQueryDisk);
			this.thread = new System.Threading.Thread(start);
			// The worker takes the caller's UI culture, so culture-dependent resource lookups made
			// on it match the interface.
			this.thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			thread.Start();
			if (this.ShowDialog(parentForm) == DialogResult.OK && requestThread.diskEntries != null)
			{
				// One match skips this branch because QueryDisk already fetched its record. Two or
				// more matches open the selection dialog.
				if (requestThread.diskEntries.Length > 1)
				{
					int index = -1;
					using (frmSelectFreeDBEntry dlg = new frmSelectFreeDBEntry(requestThread.diskEntries))
					{
						if (dlg.ShowDialog(Form.ActiveForm) == DialogResult.OK)
						{
							index = dlg.SelectedDiskIndex;
						}
					}
					// index stays -1 when the selection dialog is cancelled, so no second request
					// is made.
					if (index >= 0 && index < requestThread.diskEntries.Length)
					{
						this.requestThread = new FreeDBQueryThread(freeDBSupport, this, requestThread.diskEntries[index]);
						this.requestThread.OnThreadFinished += new frmFreeDBProgress.FreeDBQueryThread.ThreadFinishedHandler(requestThread_OnThreadFinished);
						this.requestThread.OnStatusMessage += new frmFreeDBProgress.FreeDBQueryThread.StatusMessageHandler(requestThread_OnStatusMessage);
						start = new ThreadStart(requestThread.ExecuteReadDisk);
						this.thread = new System.Threading.Thread(start);
						this.thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
						thread.Start();
						// The new worker's posted status lines are handled only once ShowDialog
						// pumps messages, so this clears just the first step's text.
						edtStatus.Clear();
						if (this.ShowDialog(parentForm) == DialogResult.OK)
						{
							xmcdEntry = requestThread.xmcdEntry;
						}
					}
				}
				else
				{
					xmcdEntry = requestThread.xmcdEntry;
				}
			}
			return xmcdEntry;
		}

		/// <summary>
		/// Same pattern without a selection step. parentForm is not stored here, so it is disabled
		/// directly, and the finally block re-enables it even if ShowDialog throws. Returns null
		/// unless the dialog ends with OK.
		/// </summary>
		public FreeDBComms.SiteEntry[] QuerySites(Form parentForm)
		{
			FreeDBComms.SiteEntry[] sites = null;
			this.requestThread = new FreeDBQueryThread(null, this, null);
			this.requestThread.OnThreadFinished += new frmFreeDBProgress.FreeDBQueryThread.ThreadFinishedHandler(requestThread_OnThreadFinished);
			this.requestThread.OnStatusMessage += new frmFreeDBProgress.FreeDBQueryThread.StatusMessageHandler(requestThread_OnStatusMessage);
			ThreadStart start = new ThreadStart(requestThread.ExecuteQuerySites);
			this.thread = new System.Threading.Thread(start);
			this.thread.CurrentUICulture = System.Threading.Thread.CurrentThread.CurrentUICulture;
			thread.Start();
			if (parentForm != null)
				parentForm.Enabled = false;
			try
			{
				if (this.ShowDialog(parentForm) == DialogResult.OK)
				{
					sites = requestThread.sites;
				}
			}
			finally
			{
				if (parentForm != null)
					parentForm.Enabled = true;
			}
			return sites;
		}

		private void frmFreeDBProgress_Load(object sender, System.EventArgs e)
		{
			// Applies the shared appearance settings to this dialog when it loads.
			DiskCatalogue.Controls.AppearanceSettings.Settings.ApplyAppearance(this);
		} // frmFreeDBProgress_Load
	}
}
