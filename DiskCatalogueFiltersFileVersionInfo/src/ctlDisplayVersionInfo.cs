using System;
using System.Text;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue.Filters.FileVersionInfo
{
	/// <summary>
	/// Shows the version information that FileVersionInfoFilter stores: 18 UTF-8 fields, each
	/// ending in \x01, named in the order of the "ctlDisplayVersionInfo.Fields" string.
	/// </summary>
	public partial class ctlDisplayVersionInfo : UserControl
	{
		private DisksData.FileAttribute attribute = null;

		public ctlDisplayVersionInfo(DisksData.FileAttribute attribute)
		{
			InitializeComponent();
			Attribute = attribute;
		}

		/// <summary>The attribute shown; null clears the list.</summary>
		public DisksData.FileAttribute Attribute
		{
			get { return attribute; }
			set
			{
				attribute = value;
				lvInfo.Items.Clear();
				if (value == null || value.IsAttributeValueNull())
					return;
				string[] names = Loc.GetString("ctlDisplayVersionInfo.Fields").Split('^');
				string[] values = Encoding.UTF8.GetString(value.AttributeValue).Split('\x01');
				for (int i = 0; i < names.Length && i < values.Length; i++)
					lvInfo.Items.Add(new ListViewItem(new string[] { names[i], values[i] }));
			}
		}
	}
}
