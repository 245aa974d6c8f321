/*
 * Finds attribute-filter plugins in the Plugins folder next to the application, matches them with
 * the filter table read through a data accessor, and exposes the filters the client can use. The
 * constructor loads one instance of each exported IAttributeFilter type that has a public
 * parameterless constructor into installedFilters. Setting DataAccessor then reads the database
 * table, adds rows for installed attributes it lacks, commits them, and rebuilds availableFilters.
 * That table maps each filter instance to FilterRecords holding localized names and database
 * FilterIDs. Per-user disabled state comes from UserConfig through the nested FilterRec.
 */
using System;
using System.IO;
using System.Data;
using System.Security.Cryptography;
using System.Reflection;
using System.Collections;
using DiskCatalogue.Common;
using Microsoft.Win32;

namespace DiskCatalogue
{
    public class FiltersManager
    {
        /// <summary>
        /// The plugin path is built by plain concatenation with BaseDirectory, so no separator is
        /// inserted between them here.
        /// </summary>
        public const string FILTERS_FOLDER = "Plugins";
        public static Logger Log { get { return UserConfig.Log; } }
        public static UserConfig Cfg { get { return UserConfig.Cfg; } }
        
        // **** constructor & init ****

        public FiltersManager()
        {
            // Only the plugin scan happens here; the database is not touched until DataAccessor is
            // assigned, so availableFilters stays empty until then.
            ReadInstalledFilters();
        }
        
        private IDataAccessor accessor = null;
        public IDataAccessor DataAccessor
        {
            get { return accessor; }
            set
            {
                accessor = value;
                // Every assignment reloads, even of the same accessor. Assigning null leaves
                // databaseFilters null but keeps availableFilters from the previous load.
                GetDatabaseFilters();
            }
        }

        /// <summary>
        /// Holds FilterRec objects, one per plugin class instantiated, in folder enumeration order.
        /// </summary>
        private ArrayList installedFilters = new ArrayList();
        /// <summary>
        /// Null until a load succeeds; GetDatabaseFilters resets it to null first, so a failed read
        /// never leaves an older table here.
        /// </summary>
        private FiltersData databaseFilters = null;
        /// <summary>
        /// Key is the plugin instance and value is its FilterRecord array. Only filters with at
        /// least one database row for their assembly and class get an entry.
        /// </summary>
        private Hashtable availableFilters = new Hashtable();
        

        private void ReadInstalledFilters()
        {
            Log.enter("FiltersManager.ReadInstalledFilters()");
            installedFilters.Clear();

            string pluginsPath =
                AppDomain.CurrentDomain.BaseDirectory +
                FILTERS_FOLDER;
            Log.trace("Filters folder is: `{0}`", pluginsPath);

            if (Directory.Exists(pluginsPath))
            {
                MiscFunc.AppendPrivatePath(pluginsPath);
                DirectoryInfo di = new DirectoryInfo(pluginsPath);
                FileInfo[] files = di.GetFiles("*.dll");
                Log.trace("Processing filter files...");
                if (files != null)
                {
                    foreach (FileInfo file in files)
                    {
                        // The assembly is located by its file path through CodeBase rather than by
                        // display name.
                        AssemblyName asmName = new AssemblyName();
                        asmName.CodeBase = file.FullName;
                        Log.trace("Processing `{0}`", asmName.CodeBase);

                        // Each file has its own try block, so a DLL that fails to load or
                        // instantiate is logged and the scan moves on to the next file.
                        try
                        {
                            // Read in the Assembly to search.
                            Assembly asm = AppDomain.CurrentDomain.Load(asmName);
                            Type[] asmTypes = asm.GetExportedTypes();
                            foreach (Type asmType in asmTypes)
                            {
                                // The interface is matched by its full name with case ignored,
                                // which also matches types reached through an inherited interface.
                                Type asmIFace =
                                    asmType.GetInterface(
                                    typeof(IAttributeFilter).ToString(), true);
                                if (asmIFace != null)
                                {
                                    // For a type without a public parameterless constructor, cit
                                    // is null and Invoke throws. The catch below absorbs that,
                                    // which also ends the scan of the remaining types in that
                                    // assembly.
                                    ConstructorInfo cit =
                                        asmType.GetConstructor(new Type[] { });
                                    IAttributeFilter fi =
                                        cit.Invoke(new object[] { }) as IAttributeFilter;
                                    if (fi != null)
                                    {
                                        Log.trace("Adding filter class: `{0}`", asmType);
                                        FilterRec filterRec = new FilterRec(fi);
                                        // The stored per-user configuration string is pushed into
                                        // the new instance before it is registered.
                                        filterRec.Filter.SetConfigString(filterRec.FilterConfig.ConfigString);
                                        installedFilters.Add(filterRec);
                                    }
                                }
                            }
                        }
                        catch (Exception e)
                        {
                            Log.error(e);
                        }
                    }
                }
            }
            Log.leave("FiltersManager.ReadInstalledFilters(), {0} installed filters", installedFilters.Count);
        }


        /// <summary>
        /// list of filters existing in database
        /// </summary>
        private FiltersData DatabaseFilters
        {
            get
            {
                // The load is retried on each access while the table is null, for example while no
                // accessor is set or it is not logged in.
                if (databaseFilters == null)
                {
                    GetDatabaseFilters();
                }
                return databaseFilters;
            }
        }


        /// <summary>
        /// retrieves available list of filters from database
        /// and iteratively invokes UpdateAvailableFilters()
        /// </summary>
        private void GetDatabaseFilters()
        {
            Log.enter("FiltersManager.GetDatabaseFilters()");
            databaseFilters = null;
            if (DataAccessor != null)
            {
                if (DataAccessor.IsLoggedIn)
                {
                    try
                    {
                        ErrorCodes err =
                            DataAccessor.GetFilters(out databaseFilters);
                        if (err != ErrorCodes.Success)
                        {
                            Log.warn("GetFilters() = {0}", err);
                        }

                        switch (err)
                        {
                            // NotFound still proceeds, so an empty catalogue gets every
                            // installed filter registered; any other error leaves availableFilters
                            // as it was.
                            case ErrorCodes.Success:
                            case ErrorCodes.NotFound:
                                UpdateAvailableFilters();
                                break;
                        }
                    }
                    catch (Exception e)
                    {
                        Log.error(e);
                    }
                }
            }
            // Reports 0 when no table was obtained.
            Log.leave("FiltersManager.GetDatabaseFilters(), {0} filters in database",
                (databaseFilters != null) ? databaseFilters.Filters.Rows.Count : 0);
        }


        /// <summary>
        /// retrieves available list of filters
        ///   1. checks which filters are missing in database
        ///      and adds these filters
        ///   2. checks which filters are installed and builds a list
        ///      of available filters which also contains AttributeAppliedTo
        ///      information from database
        /// </summary>
        private void UpdateAvailableFilters()
        {
            Log.enter("FiltersManager.UpdateAvailableFilters()");
            availableFilters.Clear();

            // The sort order sets the key order for dv.Find below: attribute name, then assembly
            // name, then class name.
            DataView dv = new DataView(
                databaseFilters.Filters,
                String.Empty,
                "AttributeName, AsmName, ClassName",
                DataViewRowState.CurrentRows);

            // insert any installed filter into table
            // which does not exist there yet
            foreach (FiltersManager.FilterRec fr in installedFilters)
            {
                IAttributeFilter fi = fr.Filter;
                // Database rows are keyed by the assembly's simple name, without path or
                // extension, plus the full type name. A filter exposing two attribute names
                // therefore needs two rows.
                string asm = fi.GetType().Assembly.GetName().Name;
                string cls = fi.GetType().ToString();
                string[] attrs = fi.AttributeNames;
                foreach (string attr in attrs)
                {
                    int foundIndex =
                        dv.Find(new object[]
                        {
                            attr, asm, cls
                        });
                    // Find returns -1 when no row has this key, so only missing combinations are
                    // added. Repeated scans never duplicate rows.
                    if (foundIndex < 0)
                    {
                        databaseFilters.Filters.AddFilter(attr, asm, cls);
                    }
                }
            }

            // now check if tble has been changed
            // and commit to database
            if (databaseFilters.HasChanges())
            {
                // The dataset goes through a local because the accessor takes it by ref. The
                // returned set replaces the local one only when the accessor is a remote object.
                FiltersData ds = databaseFilters;
                ErrorCodes err = DataAccessor.UpdateFilters(ref ds);
                if (err != ErrorCodes.Success)
                {
                    // On failure the rows added above are discarded, so the mapping built below
                    // sees only rows that already existed.
                    databaseFilters.RejectChanges();
                }
                else
                {
                    if (RemotingRoutines.IsRemoteObject(DataAccessor))
                    {
                        databaseFilters = ds;
                    }
                }
                // Cached FiltersData is cleared after any commit attempt, whether it succeeded or
                // failed.
                DataCache.Cache.Clear(typeof(FiltersData));
            }

            // check which attributes are monitored by available filters
            foreach (FiltersManager.FilterRec fr in installedFilters)
            {
                IAttributeFilter fi = fr.Filter;
                FilterRecord[] localDefined = null;
                string asm = fi.GetType().Assembly.GetName().Name;
                string cls = fi.GetType().ToString();

                // get locaized attribute list
                FiltersData.Filter[] appliedTo =
                    (FiltersData.Filter[])
                    databaseFilters.Filters.Select(
                        String.Format(
                            "AsmName = '{0}' and ClassName = '{1}'",
                            asm.Replace("'", "''"), cls.Replace("'", "''")));

                // appliedTo holds every row for this assembly and class. Single quotes in the
                // names are doubled so the Select expression stays well formed.
                if (appliedTo.Length > 0)
                {
                    localDefined = new FilterRecord[appliedTo.Length];
                    Hashtable localized = new Hashtable();
                    string[] attrNames = fi.AttributeNames;
                    string[] localAttrNames = fi.LocalizedAttributeNames;
                    // Names are paired by position up to the shorter array, and a null array skips
                    // pairing. A repeated attribute name makes Add throw, which ends this rebuild
                    // in the catch of GetDatabaseFilters.
                    for (int i = 0; (
                        attrNames != null &&
                        localAttrNames != null &&
                        i < Math.Min(attrNames.Length, localAttrNames.Length)
                        ); i++)
                    {
                        localized.Add(attrNames[i], localAttrNames[i]);
                    }

                    for (int i = 0; i < appliedTo.Length; i++)
                    {
                        // Example: AttributeNames {"A","B","C"} with LocalizedAttributeNames
                        // {"Alpha",""}. A maps to Alpha, B maps to empty and falls back to B
                        // below, and C is unpaired, so it stays C.
                        string localizedName =
                            (localized.ContainsKey(appliedTo[i].AttributeName)) ?
                                (string)localized[appliedTo[i].AttributeName] :
                                appliedTo[i].AttributeName;
                        if (localizedName.Length == 0)
                        {
                            localizedName = appliedTo[i].AttributeName;
                        }
                        // Each record carries the row's FilterID, which is how the later lookups
                        // by ID find the filter and its localized name.
                        localDefined[i] = new FilterRecord(
                            appliedTo[i].AttributeName,
                            localizedName,
                            appliedTo[i].FilterID);
                    }
                }
                // Filters without database rows are left out, so AvailableFilterCount can be
                // smaller than InstalledFilterCount.
                if (localDefined != null)
                {
                    availableFilters.Add(fi, localDefined);
                }
            }
            Log.leave("FiltersManager.UpdateAvailableFilters(), {0} filters available", AvailableFilterCount);
        }


        /// <summary>
        /// count of filters available for client
        /// </summary>
        public int AvailableFilterCount
        {
            get
            {
                return (availableFilters != null) ? availableFilters.Count : 0;
            }
        }


        /// <summary>
        /// enumerates filters available for client
        /// </summary>
        /// <param name="index">[0, FilterCount)</param>
        /// <returns>IAttributeFilter interface</returns>
        public IAttributeFilter GetAvailableFilter(int index)
        {
            // Indexes follow Hashtable enumeration order, not insertion order. They are stable
            // only until the table is rebuilt, and an index outside the range returns null.
            int i = 0;
            foreach (IAttributeFilter filter in availableFilters.Keys)
            {
                if (i == index)
                {
                    return filter;
                }
                i++;
            }
            return null;
        }


        /// <summary>
        /// count of filters installed in 'Plugins' directory
        /// </summary>
        public int InstalledFilterCount
        {
            get
            {
                return (installedFilters != null) ? installedFilters.Count : 0;
            }
        }


        /// <summary>
        /// enumerates installed filters
        /// </summary>
        /// <param name="index">[0, InstalledFilterCount)</param>
        /// <returns>Filter</returns>
        public FilterRec GetInstalledFilter(int index)
        {
            // A linear walk in scan order; a negative or too-large index returns null.
            int i = 0;
            foreach (FilterRec filter in installedFilters)
            {
                if (i == index)
                {
                    return filter;
                }
                i++;
            }
            return null;
        }


        public FilterRec GetFilterConfig(IAttributeFilter filter)
        {
            foreach (FilterRec filterRec in installedFilters)
            {
                // Matching is by reference, so only the instance created by this manager's scan is
                // found.
                if (filter == filterRec.Filter)
                {
                    return filterRec;
                }
            }
            return null;
        }


        /// <summary>
        /// retrieves names of attributes defined as FilterRecords
        /// </summary>
        /// <param name="filter"></param>
        /// <returns>names of attributes defined as FilterRecords</returns>
        public FilterRecord[] GetAttributesToProcess(IAttributeFilter filter)
        {
            // Returns null when the filter is not available or has no FilterRec, and an empty
            // array when every attribute is disabled.
            FilterRecord[] ret = null;
            if (availableFilters.Contains(filter))
            {
                ArrayList localDefined =
                    new ArrayList(
                        (FilterRecord[])availableFilters[filter]);
                if (localDefined.Count > 0)
                {
                    FilterRec filterRec =
                        GetFilterConfig(filter);
                    if (filterRec != null)
                    {
                        ArrayList attrListToReturn =
                            new ArrayList(localDefined.Count);
                        foreach (FilterRecord fr in localDefined)
                        {
                            // GetAttributeConfig adds a user configuration entry for any attribute
                            // not yet recorded, so this check can grow the configuration.
                            if (!filterRec.GetAttributeConfig(fr.AttributeName).IsDisabled)
                            {
                                attrListToReturn.Add(fr);
                            }
                        }

                        ret = (FilterRecord[])
                            attrListToReturn.ToArray(typeof(FilterRecord));
                    }
                }
            }
            return ret;
        }


        /// <summary>
        /// gets the IAttributeFilter available which has specified filterID
        /// </summary>
        /// <param name="filterID">FilterID we are looking for</param>
        /// <returns>IAttributeFilter with filterID provided or null</returns>
        public IAttributeFilter GetAvailableFilterByFilterID(int filterID)
        {
            // The first filter in Hashtable order with a record carrying this ID is returned.
            foreach (IAttributeFilter filter in availableFilters.Keys)
            {
                FilterRecord[] fra =
                    (FilterRecord[])availableFilters[filter];
                foreach (FilterRecord fr in fra)
                {
                    if (fr.FilterID == filterID)
                    {
                        return filter;
                    }
                }
            }
            return null;
        }


        /// <summary>
        /// gets Filter from database by its FilterID
        /// </summary>
        /// <param name="filterID">FilterID we are looking for</param>
        /// <returns>Filter from database</returns>
        public FiltersData.Filter GetDatabaseFilter(int filterID)
        {
            // Goes through the lazy property, so this call may itself try to load the table.
            if (DatabaseFilters != null)
            {
                return DatabaseFilters.Filters.FindByFilterID(filterID);
            }
            return null;
        }


        /// <summary>
        /// gets localized name of attribute by its FilterID
        /// </summary>
        /// <param name="filterID">FilterID we are looking for</param>
        /// <returns>Localized name or empty string</returns>
        public string GetLocalizedAttrName(int filterID)
        {
            // Returns String.Empty when no available filter has a record with this ID.
            IAttributeFilter filter = GetAvailableFilterByFilterID(filterID);
            if ((filter != null) && availableFilters.ContainsKey(filter))
            {
                FilterRecord[] fra = (FilterRecord[])availableFilters[filter];
                foreach (FilterRecord fr in fra)
                {
                    if (fr.FilterID == filterID)
                    {
                        return fr.LocalizedAttributeName;
                    }
                }
            }
            return String.Empty;
        }

        /// <summary>
        /// Only filters in availableFilters are disposed; installed filters without database rows
        /// are not. Exceptions are swallowed so every remaining filter still gets Dispose, and the
        /// tables are left as they are.
        /// </summary>
        public void DoneFilters()
        {
            foreach (IAttributeFilter filter in availableFilters.Keys)
            {
                try
                {
                    filter.Dispose();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>
        /// Pairs a plugin instance with its per-user settings, which are keyed by the assembly file
        /// name and the full class name.
        /// </summary>
        public class FilterRec
        {
            private IAttributeFilter filter = null;
            private bool isDisabled = false;
            internal FilterRec(IAttributeFilter filter)
            {
                this.filter = filter;
                // The disabled flag is cached once from the configuration; the IsDisabled setter
                // below keeps the cache and the configuration in step.
                this.isDisabled = FilterConfig.IsDisabled;
            }

            public string AsmName
            {
                get
                {
                    // This is the CodeBase file name, for example a name ending in .dll. It is not
                    // the simple assembly name that database rows use.
                    return Path.GetFileName(Filter.GetType().Assembly.CodeBase);
                }
            }

            public string ClassName
            {
                get
                {
                    return Filter.GetType().ToString();
                }
            }

            public IAttributeFilter Filter
            {
                get
                {
                    return filter;
                }
            }

            public bool IsDisabled
            {
                get
                {
                    return isDisabled;
                }
                set
                {
                    // The configuration is written only when the value actually changes.
                    if (isDisabled != value)
                    {
                        isDisabled = value;
                        FilterConfig.IsDisabled = value;
                    }
                }
            }

            /// <summary>
            /// Looked up again in the user configuration on every access rather than cached.
            /// </summary>
            public UserConfig.FilterRecord FilterConfig
            {
                get
                {
                    return FiltersManager.Cfg.GetFilterConfig(
                        AsmName, ClassName);
                }
            }

            public UserConfig.FilterRecord.FilterAttributeRecord GetAttributeConfig(string attrName)
            {
                UserConfig.FilterRecord.FilterAttributeRecord ret = null;

                ArrayList filterAttributes = FilterConfig.FilterAttributes;
                foreach (UserConfig.FilterRecord.FilterAttributeRecord a in filterAttributes)
                {
                    if (a.AttrName == attrName)
                    {
                        ret = a;
                        break;
                    }
                }

                // An attribute with no stored entry is appended. AddFilterAttribute's return value
                // serves as the index to fetch the new record, so callers always get a non-null
                // result.
                if (ret == null)
                {
                    ret =
                        FilterConfig.FilterAttributes[
                        FilterConfig.AddFilterAttribute(attrName)] as UserConfig.FilterRecord.FilterAttributeRecord;
                }
                return ret;
            }
        }
    }
}
