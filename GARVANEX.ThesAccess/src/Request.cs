/*
 * Builds a serializable query request whose classifier name, fetch fields and sort orders are read
 * from attributes on the type argument T. Callers can then add filters, more sorts and more fetch
 * fields, and set MaxRecordCount, before passing it on as an IRequest.
 */
using System;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess
{
    [Serializable]
    public class Request<T> : IRequest
    {
        private string _classifierName;
        private int _maxRecordCount;

        private System.Collections.Generic.List<IFilter> _filters = new System.Collections.Generic.List<IFilter>();
        private System.Collections.Generic.List<ISortOrder> _sorts = new System.Collections.Generic.List<ISortOrder>();
        private System.Collections.Generic.List<string> _fetchFields = new System.Collections.Generic.List<string>();

        #region constructors

        /// <summary>
        /// Конструктор, который заполняет основные атрибуты запроса
        /// теми значениями из свойств атрибутов, которые указаны в классе T
        /// </summary>
        public Request()
        {
            // The classifier attribute is searched with inherit true, so one on a base class also
            // counts, and only the first one found is used; if there is none, an
            // InvalidOperationException with a message formatted from a resource string is thrown.
            object[] objs = typeof(T).GetCustomAttributes(typeof(ClassifierNameAttribute), true);
            if(objs.Length == 0)
            {
                throw new InvalidOperationException(
                    string.Format(ThesAccess.Properties.Resource.AttributeNotFound, "ClassifierNameAttribure", typeof(T).Name)
                );
            }
            _classifierName = ((ClassifierNameAttribute)objs[0]).Name;


            // Fetch and sort attributes are read with inherit false, so only those declared
            // directly on T are used.
            FetchFieldAttribute[] fields = (FetchFieldAttribute[])typeof(T).GetCustomAttributes(typeof(FetchFieldAttribute), false);

            foreach (FetchFieldAttribute fld in fields)
            {
                _fetchFields.Add(fld.FieldName);
            }

            SortFieldAttribute[] sort_arrts = (SortFieldAttribute[])typeof(T).GetCustomAttributes(typeof(SortFieldAttribute), false);
            foreach (SortFieldAttribute sort in sort_arrts)
            {
                _sorts.Add(new CommonComponents.ThesAccess.SortOrder(sort.FieldName, sort.SortDirection));
            }

            // The row limit starts at zero until a caller sets it.
            _maxRecordCount = 0;
        }

        #endregion
        #region properties

        public string ClassifierName
        {
            get { return _classifierName; }
            set { _classifierName = value; }
        }

        /// <summary>
        /// CacheItem.LookUp uses this value as its row limit.
        /// </summary>
        public int MaxRecordCount
        {
            get { return _maxRecordCount; }
            set { _maxRecordCount = value; }
        }



        /// <summary>
        /// The three lists are exposed only as IEnumerable, so they can grow only through the Add
        /// methods.
        /// </summary>
        public System.Collections.Generic.IEnumerable<IFilter> Filters
        {
            get { return _filters; }
        }

        public System.Collections.Generic.IEnumerable<ISortOrder> Sorts
        {
            get { return _sorts; }
        }

        public System.Collections.Generic.IEnumerable<string> FetchFields
        {
            get { return _fetchFields; }
        }

        public void AddFilter(IFilter item)
        {
            _filters.Add(item);
        }

        public void AddSort(ISortOrder item)
        {
            _sorts.Add(item);
        }

        /// <summary>
        /// Appends to the fields taken from attributes; a name that is already present is added
        /// again.
        /// </summary>
        public void AddFetchFields(System.Collections.Generic.IEnumerable<string> fields)
        {
            foreach (string item in fields)
            {
                _fetchFields.Add(item);
            }
        }
        #endregion
    }
}
