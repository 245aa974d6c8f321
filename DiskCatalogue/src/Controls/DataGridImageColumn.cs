using System;
using System.Drawing;
using System.Windows.Forms;

namespace DiskCatalogue.Controls
{
	/// <summary>
	/// Column that paints one image of ImageList per row; the OnPaintRow handler picks the image
	/// index from the row being painted.
	/// </summary>
	public class DataGridImageColumn : DataGridTextBoxColumn
	{
		public delegate void PaintRowEventHandler(object sender, PaintRowEventArgs e);

		public class PaintRowEventArgs : EventArgs
		{
			private object item;
			private int imageIndex = -1;

			public PaintRowEventArgs(object item)
			{
				this.item = item;
			}

			/// <summary>
			/// The row being painted (a DataRowView for a grid bound to a table).
			/// </summary>
			public object Item
			{
				get { return item; }
			}

			/// <summary>
			/// Index into ImageList; -1 draws no image.
			/// </summary>
			public int ImageIndex
			{
				get { return imageIndex; }
				set { imageIndex = value; }
			}
		}

		public event PaintRowEventHandler OnPaintRow;

		private ImageList imageList = null;

		public ImageList ImageList
		{
			get { return imageList; }
			set { imageList = value; }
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
			if (OnPaintRow == null || imageList == null || rowNum < 0 || rowNum >= source.Count)
				return;
			PaintRowEventArgs e = new PaintRowEventArgs(source.List[rowNum]);
			OnPaintRow(this, e);
			if (e.ImageIndex >= 0 && e.ImageIndex < imageList.Images.Count)
			{
				Size s = imageList.ImageSize;
				int x = bounds.X + Math.Max((bounds.Width - s.Width) / 2, 0);
				int y = bounds.Y + Math.Max((bounds.Height - s.Height) / 2, 0);
				imageList.Draw(g, x, y, e.ImageIndex);
			}
		}
	}
}
