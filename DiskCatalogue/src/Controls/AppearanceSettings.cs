using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// The colours of the program's editable fields. ApplyAppearance gives them to every enabled,
	/// editable text box, combo box and list box of a control and its children; UserConfig keeps
	/// them in the appearance file.
	/// </summary>
	public class AppearanceSettings
	{
		private static AppearanceSettings settings = new AppearanceSettings();

		private Color editBackColor = SystemColors.Window;
		private Color editForeColor = SystemColors.WindowText;

		public static AppearanceSettings Settings
		{
			get { return settings; }
		}

		public void ApplyAppearance(Control ctrl)
		{
			if (ctrl == null)
				return;
			bool editable = (ctrl is TextBoxBase && !((TextBoxBase)ctrl).ReadOnly) || ctrl is ComboBox || ctrl is ListBox;
			if (editable && ctrl.Enabled)
			{
				ctrl.BackColor = editBackColor;
				ctrl.ForeColor = editForeColor;
			}
			foreach (Control child in ctrl.Controls)
				ApplyAppearance(child);
		}

		public void ReadFrom(Stream stream)
		{
			BinaryReader r = new BinaryReader(stream);
			editBackColor = Color.FromArgb(r.ReadInt32());
			editForeColor = Color.FromArgb(r.ReadInt32());
		}

		public void ReadFrom(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Open, FileAccess.Read))
				ReadFrom(fs);
		}

		public void WriteTo(Stream stream)
		{
			BinaryWriter w = new BinaryWriter(stream);
			w.Write(editBackColor.ToArgb());
			w.Write(editForeColor.ToArgb());
			w.Flush();
		}

		public void WriteTo(string path)
		{
			using (FileStream fs = new FileStream(path, FileMode.Create, FileAccess.Write))
				WriteTo(fs);
		}
	}
}
