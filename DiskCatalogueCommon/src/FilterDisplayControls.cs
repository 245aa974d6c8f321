using System.Collections;
using System.Windows.Forms;

namespace DiskCatalogue.Common
{
	/// <summary>
	/// A display control that a filter plug-in made for one of its attributes.
	/// </summary>
	public class FilterDisplayControl
	{
		public IAttributeFilter filter;
		public Control displayControl;
		public int filterID;

		public FilterDisplayControl(IAttributeFilter filter, Control displayControl, int filterID)
		{
			this.filter = filter;
			this.displayControl = displayControl;
			this.filterID = filterID;
		}
	}

	/// <summary>
	/// The display controls of the filter plug-ins for one kind of item (disk, folder or
	/// file). Entries are never removed, so an index stays valid.
	/// </summary>
	public class FilterDisplayControls : IEnumerable
	{
		private ArrayList items = new ArrayList();

		/// <summary>The entry of the given filter and filter ID, or null.</summary>
		public FilterDisplayControl this[IAttributeFilter filter, int filterID]
		{
			get
			{
				foreach (FilterDisplayControl fdc in items)
					if (fdc.filter == filter && fdc.filterID == filterID)
						return fdc;
				return null;
			}
		}

		public FilterDisplayControl this[int index]
		{
			get { return (FilterDisplayControl)items[index]; }
		}

		/// <summary>
		/// Adds a display control; returns its index, or -1 when there is no control or
		/// the filter ID already has one.
		/// </summary>
		public int Add(IAttributeFilter filter, Control displayControl, int filterID)
		{
			if (filter == null || displayControl == null || this[filter, filterID] != null)
				return -1;
			return items.Add(new FilterDisplayControl(filter, displayControl, filterID));
		}

		public IEnumerator GetEnumerator()
		{
			return items.GetEnumerator();
		}
	}
}
