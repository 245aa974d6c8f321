using System;
using System.Windows.Forms;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Lets the user choose one of several discs a FreeDB query matched.
	/// </summary>
	public partial class frmSelectFreeDBEntry : Form
	{
		public frmSelectFreeDBEntry(FreeDBComms.DiskEntry[] diskEntries)
		{
			InitializeComponent();
			foreach (FreeDBComms.DiskEntry entry in diskEntries)
				lstEntries.Items.Add(String.Format("{0} ({1}, {2})", entry.dtitle, entry.categ, entry.discid));
			if (lstEntries.Items.Count > 0)
				lstEntries.SelectedIndex = 0;
		}

		/// <summary>
		/// Index of the chosen disc in the array given to the constructor, -1 when none.
		/// </summary>
		public int SelectedDiskIndex
		{
			get { return lstEntries.SelectedIndex; }
		}

		private void lstEntries_DoubleClick(object sender, EventArgs e)
		{
			if (lstEntries.SelectedIndex >= 0)
				DialogResult = DialogResult.OK;
		}
	}
}
