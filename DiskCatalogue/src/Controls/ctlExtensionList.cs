using System;
using System.Collections;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// Editor of a list of file name extensions (".ext"), as the options pages of the plug-ins
	/// use it.
	/// </summary>
	public partial class ctlExtensionList : UserControl
	{
		public ctlExtensionList()
		{
			InitializeComponent();
		}

		/// <summary>
		/// A copy of the listed extensions; setting it replaces the list.
		/// </summary>
		public ArrayList ExtensionList
		{
			get { return new ArrayList(lbxExtensions.Items); }
			set
			{
				lbxExtensions.Items.Clear();
				if (value != null)
					foreach (string ext in value)
						AddExtension(ext);
			}
		}

		/// <summary>
		/// Adds ext with a leading dot unless the list already holds it (in any case).
		/// </summary>
		private void AddExtension(string ext)
		{
			ext = ext.Trim();
			if (ext.Length == 0 || ext == ".")
				return;
			if (!ext.StartsWith("."))
				ext = "." + ext;
			foreach (string s in lbxExtensions.Items)
				if (String.Compare(s, ext, true) == 0)
					return;
			lbxExtensions.Items.Add(ext);
		}

		private void btnAdd_Click(object sender, EventArgs e)
		{
			AddExtension(edtExtension.Text);
			edtExtension.Text = String.Empty;
			edtExtension.Focus();
		}

		private void btnRemove_Click(object sender, EventArgs e)
		{
			for (int i = lbxExtensions.SelectedIndices.Count - 1; i >= 0; i--)
				lbxExtensions.Items.RemoveAt(lbxExtensions.SelectedIndices[i]);
		}

		private void edtExtension_KeyDown(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Enter)
				btnAdd_Click(sender, e);
		}
	}
}
