namespace DiskCatalogue.Filters.AudioCDInfo
{
	partial class ctlDisplayAudioCDInfo
	{
		private System.ComponentModel.Container components = null;
		private System.Windows.Forms.Label lblArtist;
		private System.Windows.Forms.TextBox edtArtist;
		private System.Windows.Forms.Label lblTitle;
		private System.Windows.Forms.TextBox edtTitle;
		private System.Windows.Forms.Label lblYear;
		private System.Windows.Forms.TextBox edtYear;
		private System.Windows.Forms.Label lblGenre;
		private System.Windows.Forms.TextBox edtGenre;
		private System.Windows.Forms.Label lblDiscID;
		private System.Windows.Forms.TextBox edtDiscID;
		private System.Windows.Forms.ListBox lstTracks;

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
				components.Dispose();
			base.Dispose(disposing);
		}

		#region Designer generated code
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ctlDisplayAudioCDInfo));
			this.lblArtist = new System.Windows.Forms.Label();
			this.edtArtist = new System.Windows.Forms.TextBox();
			this.lblTitle = new System.Windows.Forms.Label();
			this.edtTitle = new System.Windows.Forms.TextBox();
			this.lblYear = new System.Windows.Forms.Label();
			this.edtYear = new System.Windows.Forms.TextBox();
			this.lblGenre = new System.Windows.Forms.Label();
			this.edtGenre = new System.Windows.Forms.TextBox();
			this.lblDiscID = new System.Windows.Forms.Label();
			this.edtDiscID = new System.Windows.Forms.TextBox();
			this.lstTracks = new System.Windows.Forms.ListBox();
			this.SuspendLayout();
			// 
			// lblArtist
			// 
			resources.ApplyResources(this.lblArtist, "lblArtist");
			this.lblArtist.Name = "lblArtist";
			// 
			// edtArtist
			// 
			resources.ApplyResources(this.edtArtist, "edtArtist");
			this.edtArtist.ReadOnly = true;
			this.edtArtist.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtArtist.Name = "edtArtist";
			// 
			// lblTitle
			// 
			resources.ApplyResources(this.lblTitle, "lblTitle");
			this.lblTitle.Name = "lblTitle";
			// 
			// edtTitle
			// 
			resources.ApplyResources(this.edtTitle, "edtTitle");
			this.edtTitle.ReadOnly = true;
			this.edtTitle.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtTitle.Name = "edtTitle";
			// 
			// lblYear
			// 
			resources.ApplyResources(this.lblYear, "lblYear");
			this.lblYear.Name = "lblYear";
			// 
			// edtYear
			// 
			resources.ApplyResources(this.edtYear, "edtYear");
			this.edtYear.ReadOnly = true;
			this.edtYear.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtYear.Name = "edtYear";
			// 
			// lblGenre
			// 
			resources.ApplyResources(this.lblGenre, "lblGenre");
			this.lblGenre.Name = "lblGenre";
			// 
			// edtGenre
			// 
			resources.ApplyResources(this.edtGenre, "edtGenre");
			this.edtGenre.ReadOnly = true;
			this.edtGenre.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtGenre.Name = "edtGenre";
			// 
			// lblDiscID
			// 
			resources.ApplyResources(this.lblDiscID, "lblDiscID");
			this.lblDiscID.Name = "lblDiscID";
			// 
			// edtDiscID
			// 
			resources.ApplyResources(this.edtDiscID, "edtDiscID");
			this.edtDiscID.ReadOnly = true;
			this.edtDiscID.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.edtDiscID.Name = "edtDiscID";
			// 
			// lstTracks
			// 
			resources.ApplyResources(this.lstTracks, "lstTracks");
			this.lstTracks.IntegralHeight = false;
			this.lstTracks.Name = "lstTracks";
			// 
			// ctlDisplayAudioCDInfo
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.lblArtist);
			this.Controls.Add(this.edtArtist);
			this.Controls.Add(this.lblTitle);
			this.Controls.Add(this.edtTitle);
			this.Controls.Add(this.lblYear);
			this.Controls.Add(this.edtYear);
			this.Controls.Add(this.lblGenre);
			this.Controls.Add(this.edtGenre);
			this.Controls.Add(this.lblDiscID);
			this.Controls.Add(this.edtDiscID);
			this.Controls.Add(this.lstTracks);
			this.Name = "ctlDisplayAudioCDInfo";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
