using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// Read-only text column: paints the formatted cell value in its own font and never opens an
	/// edit box.
	/// </summary>
	public class DataGridLabelColumn : DataGridTextBoxColumn
	{
		private Font font = null;

		/// <summary>
		/// Font of the cell text; null paints with the grid's font.
		/// </summary>
		public Font Font
		{
			get { return font; }
			set { font = value; }
		}

		/// <summary>
		/// The cell value as text: NullText for a missing value, Format applied to formattable
		/// values.
		/// </summary>
		private string GetCellText(object value)
		{
			if (value == null || value == DBNull.Value)
				return NullText;
			if (Format != null && Format.Length > 0 && value is IFormattable)
				return ((IFormattable)value).ToString(Format, FormatInfo);
			return value.ToString();
		}

		protected override void Edit(CurrencyManager source, int rowNum, Rectangle bounds, bool readOnly, string displayText, bool cellIsVisible)
		{
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, bool alignToRight)
		{
			Paint(g, bounds, source, rowNum, SystemBrushes.Window, SystemBrushes.WindowText, alignToRight);
		}

		protected override void Paint(Graphics g, Rectangle bounds, CurrencyManager source, int rowNum, Brush backBrush, Brush foreBrush, bool alignToRight)
		{
			g.FillRectangle(backBrush, bounds);
			string text = GetCellText(GetColumnValueAtRow(source, rowNum));
			Font f = font;
			if (f == null)
				f = (DataGridTableStyle != null && DataGridTableStyle.DataGrid != null) ? DataGridTableStyle.DataGrid.Font : Control.DefaultFont;
			using (StringFormat sf = new StringFormat(StringFormatFlags.NoWrap))
			{
				sf.Trimming = StringTrimming.EllipsisCharacter;
				sf.LineAlignment = StringAlignment.Center;
				sf.Alignment = Alignment == HorizontalAlignment.Right ? StringAlignment.Far :
					Alignment == HorizontalAlignment.Center ? StringAlignment.Center : StringAlignment.Near;
				Rectangle r = new Rectangle(bounds.X + 2, bounds.Y, Math.Max(bounds.Width - 4, 0), bounds.Height);
				g.DrawString(text, f, foreBrush, r, sf);
			}
		}
	}
}
