using System;
using System.Windows.Forms;

namespace DiskCatalogue.Filters.MP3FreeDBInfo
{
	/// <summary>
	/// Shows one FreeDB (xmcd) entry as the server sent it.
	/// </summary>
	public partial class frmFreeDBEntry : Form
	{
		public frmFreeDBEntry(XmcdEntry xmcdEntry)
		{
			InitializeComponent();
			lblCategory.Text = String.Format(lblCategory.Text, xmcdEntry.FreeDbCategory, xmcdEntry.DiskID);
			edtBody.Text = xmcdEntry.Body.Replace("\r\n", "\n").Replace("\n", Environment.NewLine);
		}
	}
}
