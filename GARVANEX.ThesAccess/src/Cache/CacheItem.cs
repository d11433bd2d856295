/*
 * Holds an in-memory set of data items for one named configuration and answers existence and
 * lookup requests against it. At construction it creates one lazily built hash index for each
 * field description flagged Index; each index groups items by that field's value and keeps items
 * with a null value in a separate list. Each request is first validated against the field
 * descriptions. If any filter is an Equal, ContainedIn, Null or NotNull filter on an indexed
 * property, the first such filter narrows the candidates through its index, and the other filters,
 * the sorts and the row limit are applied by a scan; otherwise the whole data set is scanned.
 * Results are CloneSpecial copies limited to the requested fetch fields.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Cache
{
    internal sealed class CacheItem
    {
        /// <summary>
        /// Index names are matched ignoring case under the current culture, so a filter on "code"
        /// finds the index built for "Code"; two indexed property names that differ only by case
        /// would make CreateIndexs throw on Add.
        /// </summary>
        private IDictionary<string, Index> _indexList = new Dictionary<string, Index>(StringComparer.CurrentCultureIgnoreCase);
        /// <summary>
        /// Every Index gets this same collection reference and reads it once, on first use; items
        /// added to it after that are not in any index.
        /// </summary>
        private ICollection<IDataItem> _data;
        private IDictionary<string, FieldDescription> _fieldDesc;
        private string _namedConfig;

        /// <summary>
        /// Groups the shared data items by the value of one property; the grouping is built only
        /// when Keys or NullKeys is first read.
        /// </summary>
        private class Index
        {
            private ICollection<IDataItem> _data;
            private bool _isPrepared;
            /// <summary>
            /// Keys are compared with the Equals and GetHashCode of the values returned by
            /// Utils.GetDataItemValue, so a lookup value must be equal under that comparison, e.g.
            /// a boxed int 5 does not find a boxed long 5.
            /// </summary>
            private Dictionary<object, List<IDataItem>> _keys = new Dictionary<object, List<IDataItem>>();
            private List<IDataItem> _nullKeys = new List<IDataItem>();
            /// <summary>
            /// Guards the one-time build so that concurrent first readers fill the index only once.
            /// </summary>
            private object _objLockFillIndex = new object();

            public Index(ICollection<IDataItem> data, string propertyName, Type propertyType)
            {
                if (data == null)
                {
                    throw new ArgumentNullException("data");
                }
                if (string.IsNullOrEmpty(propertyName))
                {
                    throw new ArgumentNullException("propertyName");
                }
                if (null == propertyType)
                {
                    throw new ArgumentNullException("propertyType");
                }
                _data = data;
                PropertyName = propertyName;
                PropertyType = propertyType;
            }

            public string PropertyName { get; private set; }

            public Type PropertyType { get; private set; }

            /// <summary>
            /// Uses a double check: the unlocked test lets readers skip the lock once the build is
            /// done, and the test inside the lock stops a thread that waited for the lock from
            /// adding every item a second time.
            /// </summary>
            private void FillIndex()
            {
                if (_isPrepared)
                { return; }

                lock(_objLockFillIndex)
                {
                    if (_isPrepared)
                    { return; }

                    object key;
                    List<IDataItem> dataItems;
                    foreach(IDataItem item in _data)
                    {
                        // Items with a null value go to _nullKeys because a Dictionary cannot hold
                        // a null key.
                        key = Utils.GetDataItemValue(item, PropertyName, PropertyType);
                        if(key == null)
                        {
                            _nullKeys.Add(item);
                        }
                        else if(_keys.ContainsKey(key))
                        {
                            _keys[key].Add(item);
                        }
                        else
                        {
                            dataItems = new List<IDataItem>();
                            dataItems.Add(item);
                            _keys.Add(key, dataItems);
                        }
                    }
                    // The flag is set only after the loop, so later calls return at once without
                    // rereading the data.
                    _isPrepared = true;
                }
            }

            /// <summary>
            /// Triggers the build on the first read and returns the live dictionary, so callers
            /// share its lists.
            /// </summary>
            public Dictionary<object, List<IDataItem>> Keys
            {
                get
                {
                    if (_isPrepared)
                    { return _keys; }

                    FillIndex();

                    return _keys;
                }
            }

            public List<IDataItem> NullKeys
            {
                get
                {
                    if (_isPrepared)
                    { return _nullKeys; }

                    FillIndex();

                    return _nullKeys;
                }
            }
        }
        #region constructors

        /// <summary>
        /// data may be null only when no field is indexed; otherwise the Index constructor throws
        /// ArgumentNullException, and with no indexes a scan of null data returns an empty list.
        /// </summary>
        public CacheItem(string namedConfig, IDictionary<string, FieldDescription> fieldDesc, ICollection<IDataItem> data)
        {
            if (string.IsNullOrEmpty(namedConfig))
            {
                throw new ArgumentNullException("namedConfig");
            }
            // A null or empty set of field descriptions is rejected, because validation and index
            // creation both depend on it.
            if (fieldDesc == null || fieldDesc.Count == 0)
            {
                throw new ArgumentNullException("fld");
            }

            _data = data;
            _namedConfig = namedConfig;
            _fieldDesc = fieldDesc;

            // The indexes are created here but are filled only when a query first needs them.
            CreateIndexs();
        }

        #endregion
        #region public methods

        /// <summary>
        /// Passes a row limit of 1, since one match is enough to answer true.
        /// </summary>
        public bool Exist(IRequest request)
        {
            ValidateRequestObject(request);

            if (CanUseIndex(request))
            {
                return FilterDataByIndex(request, 1).Count > 0;
            }
            else
            {
                return FilterDataByScan(_data, request, 1).Count > 0;
            }
        }

        /// <summary>
        /// The request's MaxRecordCount is passed on unchanged as the row limit for whichever path
        /// is chosen.
        /// </summary>
        public ICollection<IDataItem> LookUp(IRequest request)
        {
            ValidateRequestObject(request);

            if (CanUseIndex(request))
            {
                return FilterDataByIndex(request, request.MaxRecordCount);
            }
            else
            {
                return FilterDataByScan(_data, request, request.MaxRecordCount);
            }
        }

        #endregion
        #region private methods

        /// <summary>
        /// Exist and LookUp call this first, so a request the validator rejects stops before any
        /// index or scan work.
        /// </summary>
        private void ValidateRequestObject(IRequest request)
        {
            ValidateRequests.ValidateCacheItemRequest validate = new ValidateRequests.ValidateCacheItemRequest(request, _fieldDesc);
            validate.Validate();
        }

        #endregion
        #region properties

        public string NamedConfig
        {
            get { return _namedConfig; }
            set { _namedConfig = value; }
        }

        /// <summary>
        /// Replacing the descriptions changes validation only; the indexes built in the constructor
        /// stay as they were.
        /// </summary>
        public IDictionary<string, FieldDescription> FieldDesc
        {
            get { return _fieldDesc; }
            set { _fieldDesc = value; }
        }

        #endregion
        #region Index methods

        /// <summary>
        /// Adds one index for each field flagged Index, keyed by its PropertyName.
        /// </summary>
        private void CreateIndexs()
        {
            Index index;
            foreach (FieldDescription field in FieldDesc.Values)
            {
                if (field.Index)
                {
                    index = new Index(_data, field.PropertyName, field.PropertyType);
                    _indexList.Add(field.PropertyName, index);
                }
            }
        }

        /// <summary>
        /// Uses the same test as GetIndex, so FilterDataByIndex is entered only when GetIndex will
        /// find a filter, and its filterUsed is then never null.
        /// </summary>
        private bool CanUseIndex(IRequest request)
        {
            if (!FilterCollectionContainsFilters(request.Filters))
            {
                return false;
            }

            foreach (IFilter filter in request.Filters)
            {
                if (CanUseIndex(filter))
                {
                    return true;
                }
            }
            return false;
        }

        private bool CanUseIndex(IFilter filter)
        {
            return null != GetIndex(filter);
        }

        private Index GetIndex(IRequest request, out IFilter filter)
        {
            return GetIndex(request.Filters, out filter);
        }

        /// <summary>
        /// Returns the first usable filter in request order, e.g. with filters [another condition
        /// on Name, Equal on Code, Equal on Id] and both Code and Id indexed, Code is chosen and Id
        /// is left to the scan.
        /// </summary>
        private Index GetIndex(IEnumerable<IFilter> filterCollection, out IFilter filter)
        {
            filter = null;
            if (!FilterCollectionContainsFilters(filterCollection))
            {
                return null;
            }

            Index selected;
            foreach (IFilter requestFilter in filterCollection)
            {
                selected = GetIndex(requestFilter);
                if (null != selected)
                {
                    filter = requestFilter;
                    return selected;
                }
            }
            return null;
        }



        /// <summary>
        /// Only these four conditions map to exact key sets in an index; any other condition, or an
        /// unindexed property, returns null and is left to the scan.
        /// </summary>
        private Index GetIndex(IFilter filter)
        {
            if (null == filter)
            {
                return null;
            }

            switch (filter.Condition)
            {
                case ConditionType.Equal:
                case ConditionType.ContainedIn:
                case ConditionType.Null:
                case ConditionType.NotNull:
                    if (_indexList.ContainsKey(filter.PropertyName))
                    {
                        return _indexList[filter.PropertyName];
                    }
                    break;
                default:
                    break;
            }
            return null;
        }

        /// <summary>
        /// Narrows the candidates with the chosen filter's index, then passes them to the scan
        /// together with every other filter, the sorts, the fetch fields and the limit.
        /// </summary>
        private ICollection<IDataItem> FilterDataByIndex(IRequest request, int maxrecords)
        {
            IFilter filterUsed;
            List<IDataItem> selected = new List<IDataItem>();

            // get the index by witch we can use
            Index index = GetIndex(request, out filterUsed);

            //получить подходящие элементы
            switch (filterUsed.Condition)
            {
                case ConditionType.ContainedIn:
                    // Each value in the filter's enumerable is looked up as a key; values with no
                    // entry are skipped, and a value listed twice adds its items twice.
                    System.Collections.IEnumerator ie = Utils.GetFilterValue<System.Collections.IEnumerable>(filterUsed).GetEnumerator();
                    while (ie.MoveNext())
                    {
                        if (index.Keys.ContainsKey(ie.Current))
                        {
                            selected.AddRange(index.Keys[ie.Current]);
                        }
                    }
                    break;
                case ConditionType.Null:
                    // ToList takes a copy, so the result is not the index's own list.
                    selected = index.NullKeys.ToList();
                    break;
                case ConditionType.NotNull:
                    // NotNull gathers every item that has a non-null key, which is all items
                    // except those in NullKeys.
                    foreach (KeyValuePair<object, List<IDataItem>> key in index.Keys)
                    {
                        selected.AddRange(key.Value);
                    }
                    break;
                // This branch handles Equal: the filter value is converted with its ValueType and
                // looked up as one key; when there is no match, selected stays empty.
                default:
                    object val = Utils.GetFilterValue(filterUsed.ValueType, filterUsed);
                    if (index.Keys.ContainsKey(val))
                    {
                        selected = index.Keys[val];
                    }
                    break;
            }

            // оставшиеся фильтры
            List<IFilter> filters = request.Filters.Where(
                p => { return p != filterUsed; })
                .ToList();

            // оставшиеся фильтры фильтры по сканированию
            return FilterDataByScan(selected, filters, request.Sorts, request.FetchFields, maxrecords);
        }

        #endregion
        #region scan methods

        /// <summary>
        /// Null data gives an empty list; otherwise ChunkData applies the filters, sorts and limit,
        /// and each item it returns is copied by CloneSpecial with only the fetch fields.
        /// </summary>
        private List<IDataItem> FilterDataByScan(ICollection<IDataItem> data, IEnumerable<IFilter> filters, IEnumerable<ISortOrder> sorts, IEnumerable<string> fetchFields, int maxrecords)
        {
            if (null == data)
            {
                return new List<IDataItem>();
            }

            List<IDataItem> selected = new List<IDataItem>();
            ChunkData chunck = new ChunkData(data, filters, sorts, maxrecords);
            foreach (IDataItem item in chunck.GetData())
            {
                selected.Add(item.CloneSpecial(fetchFields));
            }
            return selected;
        }

        private List<IDataItem> FilterDataByScan(ICollection<IDataItem> data, IRequest request, int maxrecords)
        {
            return FilterDataByScan(data, request.Filters, request.Sorts, request.FetchFields, maxrecords);
        }

        #endregion
        #region private methods

        /// <summary>
        /// Count() enumerates the sequence; a null or empty sequence counts as having no filters.
        /// </summary>
        private bool FilterCollectionContainsFilters(IEnumerable<IFilter> filterCollection)
        {
            return null != filterCollection && filterCollection.Count() > 0;
        }
        #endregion
    }
}
