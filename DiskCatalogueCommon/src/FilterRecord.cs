namespace DiskCatalogue.Common
{
	/// <summary>
	/// One attribute of a filter plug-in, as registered in the Filters table.
	/// </summary>
	public class FilterRecord
	{
		private string attributeName;
		private string localizedAttributeName;
		private int filterID;

		public FilterRecord(string attributeName, string localizedAttributeName, int filterID)
		{
			this.attributeName = attributeName;
			this.localizedAttributeName = localizedAttributeName;
			this.filterID = filterID;
		}

		public string AttributeName
		{
			get { return attributeName; }
		}

		public string LocalizedAttributeName
		{
			get { return localizedAttributeName; }
		}

		public int FilterID
		{
			get { return filterID; }
		}
	}
}
