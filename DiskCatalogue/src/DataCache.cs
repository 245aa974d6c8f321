/*
 * Keeps one shared, lazily created cache of catalogue data sets fetched through the current
 * IDataAccessor, keyed by the data set's Type and wrapped with a creation time and lifetime. Each
 * data property first asks GetCachedItem and, on a miss, loads from the accessor only while it is
 * logged in, storing the result for later calls. Assigning DataAccessor hands the accessor to the
 * FiltersManager and drops every cached entry, so data from one accessor is never served for
 * another. The enabled-filter table is built on first request and rebuilt only after Clear().
 */
using System;
using System.Collections;
using System.Data;
using System.Windows.Forms;
using DiskCatalogue.Common;

namespace DiskCatalogue
{

	public class DataCache
	{
		private DataCache()
		{
		}
		//---------------------
		public static DataCache Cache
		{
			get
			{
				// Created on first access; the constructor is private, so this property is the
				// only way to obtain an instance.
				if (cache == null)
				{
					cache = new DataCache();
				}
				return cache;
			}
		}
		//---------------------
		private static DataCache cache = null;
		private static IDataAccessor accessor = null;
		/// <summary>
		/// Static map from data-set Type to a boxed CacheItem; one entry per type.
		/// </summary>
		private static Hashtable items = new Hashtable();
		private FiltersManager filtersManager = new FiltersManager();
		/// <summary>
		/// Null means "not built yet"; EnabledFilters rebuilds it on demand.
		/// </summary>
		private Hashtable enabledFilters = null;
		//---------------------
		public IDataAccessor DataAccessor
		{
			get { return accessor; }
			set
			{ 
				accessor = value;
				filtersManager.DataAccessor = value;
				// Everything cached came from the previous accessor, so it is discarded together
				// with the filter table.
				Clear();
			}
		}
		//---------------------

		public void Clear()
		{
			items.Clear();
			enabledFilters = null;
		}

		//---------------------

		public void Clear(Type type)
		{
			// Drops only this type's entry; the enabled-filter table stays as it is.
			if (items.ContainsKey(type))
			{
				items.Remove(type);
			}
		}

		//---------------------
		struct CacheItem
		{
			public object data;
			public DateTime createDate;
			/// <summary>
			/// Zero or negative means the entry never expires.
			/// </summary>
			public int ttlMilliseconds;
			public CacheItem(object data, int ttlMilliseconds) 
			{
				this.data = data;
				this.ttlMilliseconds = ttlMilliseconds;
				this.createDate = DateTime.Now;
			}
		}

		/// <summary>
		/// Zero, so entries created with it stay until cleared.
		/// </summary>
		public const int DefaultTTL = 0;

		private object GetCachedItem(Type type)
		{
			if (items.ContainsKey(type))
			{
				CacheItem i = (CacheItem)items[type];
				// Expiry example: ttlMilliseconds 5000 with createDate at time T; read at T+6s,
				// T+5s < T+6s, so the entry is removed and the caller reloads it.
				if (i.ttlMilliseconds > 0 && i.createDate.AddMilliseconds(i.ttlMilliseconds) < DateTime.Now)
				{
					items.Remove(type);
					return null;
				}
				return i.data;
			}
			return null;
		}
		//---------------------
		public CategoriesData Categories
		{
			get
			{
				object o = GetCachedItem(typeof(CategoriesData));
				if (o == null)
				{
					// Without a logged-in accessor nothing is loaded and null is returned; the
					// next read tries again.
					if (DataAccessor != null && DataAccessor.IsLoggedIn)
					{
						CategoriesData data = null;
						ErrorCodes err = DataAccessor.GetCategories(out data);
						// An UnhandledException result is cached as well, so a failed load is not retried
						// until the cache is cleared; so is an empty set (NotFound), which ctlDiskProps lists.
						if (err == ErrorCodes.Success || err == ErrorCodes.NotFound || err == ErrorCodes.UnhandledException)
						{
							items.Add(typeof(CategoriesData), new CacheItem(data, DefaultTTL));
							o = data;
						}
					}
				}
				return ((CategoriesData)o);
			}
		}
		//---------------------
		public RolesData Roles
		{
			get
			{
				object o = GetCachedItem(typeof(RolesData));
				if (o == null)
				{
					if (DataAccessor != null && DataAccessor.IsLoggedIn)
					{
						RolesData data = null;
						ErrorCodes err = DataAccessor.GetRoles(out data);
						// Unlike Categories, NotFound is not cached here, so a missing result is
						// fetched again on the next read.
						if (err == ErrorCodes.Success || err == ErrorCodes.UnhandledException)
						{
							items.Add(typeof(RolesData), new CacheItem(data, DefaultTTL));
							o = data;
						}
					}
				}
				return ((RolesData)o);
			}
		}
		//---------------------
		public FiltersData Filters
		{
			get
			{
				object o = GetCachedItem(typeof(FiltersData));
				if (o == null)
				{
					if (DataAccessor != null  && DataAccessor.IsLoggedIn)
					{
						FiltersData data = null;
						ErrorCodes err = DataAccessor.GetFilters(out data);
						if (err == ErrorCodes.Success || err == ErrorCodes.UnhandledException)
						{
							items.Add(typeof(FiltersData), new CacheItem(data, DefaultTTL));
							o = data;
						}
					}
				}
				return ((FiltersData)o);
			}
		}
		//---------------------
		public ContactsData UserContacts
		{
			get
			{
				object o = GetCachedItem(typeof(ContactsData));
				if (o == null)
				{
					// Needs the logged-in user's ID, which LoggedInUser itself loads through the
					// accessor.
					if (LoggedInUser != null)
					{
						ContactsData data = null;
						ErrorCodes err = DataAccessor.GetUserContacts(LoggedInUser.UserID, out data);
						if (err == ErrorCodes.Success || err == ErrorCodes.UnhandledException)
						{
							// Orders the lend-assignment view by DiskID before caching, so every
							// reader of the cached set sees that order.
							data.LendDiskAssignments.DefaultView.Sort = "DiskID";
							items.Add(typeof(ContactsData), new CacheItem(data, DefaultTTL));
							o = data;
						}
					}
				}
				return ((ContactsData)o);
			}
		}
		//---------------------
		public DiskCategoriesData DiskCategories
		{
			get
			{
				object o = GetCachedItem(typeof(DiskCategoriesData));
				if (o == null)
				{
					if (DataAccessor != null && DataAccessor.IsLoggedIn)
					{
						DiskCategoriesData data = null;
						ErrorCodes err = DataAccessor.GetDiskCategories(out data);
						// An empty set (NotFound) is cached too: the first category of a disk is added to it.
						if (err == ErrorCodes.Success || err == ErrorCodes.NotFound || err == ErrorCodes.UnhandledException)
						{
							items.Add(typeof(DiskCategoriesData), new CacheItem(data, DefaultTTL));
							o = data;
						}
					}
				}
				return ((DiskCategoriesData)o);
			}
		}
		//---------------------
		public DiskCatalogue.Common.UsersData.User LoggedInUser
		{
			get
			{
				object o = GetCachedItem(typeof(UsersData.User));
				if (o == null)
				{
					if (DataAccessor != null && DataAccessor.IsLoggedIn)
					{
						UsersData.User user = MiscFunc.GetLoggedInUser(DataAccessor);
						// A null user is not cached, so the lookup is repeated on the next read.
						if (user != null)
						{
							items.Add(typeof(UsersData.User), new CacheItem(user, DefaultTTL));
							o = user;
						}
					}
				}
				return ((UsersData.User)o);
			}
		}
		//---------------------
		public bool IsLoggedInUser(DiskCatalogue.Common.UsersData.User user)
		{
			if (user != null)
			{
				// Reading LoggedInUser only when an accessor exists keeps the cache from
				// attempting a load without one.
				UsersData.User u = DataAccessor == null ? null : this.LoggedInUser;
				// Matches by UserID alone; returns false once the accessor is logged out, even if
				// a user is still cached.
				return u != null && DataAccessor.IsLoggedIn && u.UserID == user.UserID;
			}
			return false;
		}
		//---------------------
		public static DiskCategoriesData.DiskCategory[] GetDiskCategories(int diskID)
		{
			DiskCategoriesData cats = DataCache.Cache.DiskCategories;
			if (cats != null)
				return (DiskCategoriesData.DiskCategory[])cats.DiskCategories.Select("DiskID=" + diskID);
			// An empty array rather than null when no category data could be loaded.
			return new DiskCategoriesData.DiskCategory[0];
		}
		//-----------------
		private void BuildAvailFilterList()
		{
			enabledFilters = new Hashtable();
			
			for (int i = 0; i < filtersManager.AvailableFilterCount; i++)
			{
				IAttributeFilter f = filtersManager.GetAvailableFilter(i);
				if (f != null)
				{
					FiltersManager.FilterRec rec = filtersManager.GetFilterConfig(f);
					// A filter is listed only when it has a config record, is not disabled and has
					// at least one attribute to process; it maps to that FilterRecord array.
					if (rec != null && !rec.IsDisabled)
					{
						FilterRecord[] filters = filtersManager.GetAttributesToProcess(f);
						if (filters != null && filters.Length > 0)
						{
							enabledFilters.Add(f, filters);
						}
					}
				}
			}

		}
		//---------------------
		public Hashtable EnabledFilters
		{
			get
			{
				if (enabledFilters == null)
				{
					BuildAvailFilterList();
				}
				return enabledFilters;
			}
		}

	}
}
