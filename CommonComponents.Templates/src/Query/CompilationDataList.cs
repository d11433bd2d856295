/*
 * Holds the state of a query compilation and a context that stores query condition descriptions.
 * CompilationData pairs the typed dynamic inputs for each clause (columns, joins, filters,
 * ordering, grouping, having) with the compiled SQL text for those clauses. Most of it is marked
 * for XmlSerializer, so a list of entries can be written and read back through
 * CompilationDataList. QueryConditionContext implements IDataContext by forwarding every interface
 * member to a wrapper around a private DataContext. It keeps the description list as a named item
 * of the inner helper.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using CommonComponents.Templates.Types;
using CommonComponents.Shared;
using System.Collections;

namespace CommonComponents.Templates.Query
{
    /// <summary>
    /// Root object for XML serialization; Data is written as an XML array of CompilationData
    /// entries and stays null until assigned.
    /// </summary>
    public class CompilationDataList
    {
        [XmlArray]
        public List<CompilationData> Data { get; set; }
    }

    /// <summary>
    /// Every list field except dynamicSqlParameters starts as an empty collection, so callers can
    /// add to it without a null check; Select starts unset.
    /// </summary>
    public class CompilationData
    {
        #region private collections

        private List<TemplateParameterCollection> advancedSqlParameters = new List<TemplateParameterCollection>();
        private QuerySelectBaseType select;
        private List<QueryConditionTemplateConditionType> conditions = new List<QueryConditionTemplateConditionType>();
        /// <summary>
        /// Keyed by string; Add with a key already present throws, while the indexer overwrites the
        /// existing value.
        /// </summary>
        private Dictionary<String, String> compiledColumns = new Dictionary<string, string>();
        private List<String> compiledJoinList = new List<String>();
        /// <summary>
        /// This field and dynamicSqlParameters start as null, unlike the other collections, so
        /// readers must check them before use.
        /// </summary>
        private String dynamicSqlCommand = null;
        private List<QuerySqlParameterType> dynamicSqlParameters = null;
        private List<String> compiledWhereList = new List<String>();
        private List<String> compiledOrderList = new List<String>();
        private List<String> compiledGroupList = new List<String>();
        private List<String> compiledHavingList = new List<String>();
        private List<QuerySelectColumnType> dynamicColumns = new List<QuerySelectColumnType>();
        private List<QuerySelectJoinType> dynamicJoin = new List<QuerySelectJoinType>();
        private List<QuerySelectFilterType> dynamicWhere = new List<QuerySelectFilterType>();
        private List<QueryConditionOrderType> dynamicOrder = new List<QueryConditionOrderType>();
        private List<QueryConditionGroupType> dynamicGroup = new List<QueryConditionGroupType>();
        private List<QuerySelectFilterType> dynamicHaving = new List<QuerySelectFilterType>();

        #endregion

        #region Additional Fields

        [XmlElement]
        public Boolean IsDerivedSelect { get; set; }

        [XmlElement]
        public String SingleColumn { get; set; }

        #endregion

        [XmlElement]
        public String DynamicSqlCommand
        {
            get { return this.dynamicSqlCommand; }
            set { this.dynamicSqlCommand = value; }
        }
        #region Lists of dynamic column and table

        [XmlElement]
        public List<QuerySqlParameterType> DynamicSqlParameters
        {
            get { return this.dynamicSqlParameters; }
            set { this.dynamicSqlParameters = value; }
        }
        /// <summary>
        /// Excluded from XML, so after a serialize and deserialize round trip this is the empty
        /// list created by the field initializer.
        /// </summary>
        [XmlIgnore]
        public List<TemplateParameterCollection> AdvancedSqlParameters
        {
            get { return this.advancedSqlParameters; }
            set { this.advancedSqlParameters = value; }
        }

        /// <summary>
        /// Also excluded from XML, since XmlSerializer cannot write a Dictionary; after
        /// deserialization this is again an empty dictionary.
        /// </summary>
        [XmlIgnore]
        public Dictionary<String, String> CompiledColumns
        {
            get { return this.compiledColumns; }
            set { this.compiledColumns = value; }
        }

        /// <summary>
        /// The Compiled lists hold finished SQL text per clause, while the matching Dynamic lists
        /// hold the typed inputs. Being XmlElement lists, their items are written as repeated
        /// elements with no wrapping element.
        /// </summary>
        [XmlElement]
        public List<String> CompiledGroupList
        {
            get { return this.compiledGroupList; }
            set { this.compiledGroupList = value; }
        }

        [XmlElement]
        public List<String> CompiledHavingList
        {
            get { return this.compiledHavingList; }
            set { this.compiledHavingList = value; }
        }

        [XmlElement]
        public List<String> CompiledJoinList
        {
            get { return this.compiledJoinList; }
            set { this.compiledJoinList = value; }
        }

        [XmlElement]
        public List<String> CompiledOrderList
        {
            get { return this.compiledOrderList; }
            set { this.compiledOrderList = value; }
        }

        [XmlElement]
        public List<String> CompiledWhereList
        {
            get { return this.compiledWhereList; }
            set { this.compiledWhereList = value; }
        }

        [XmlElement]
        public List<QuerySelectColumnType> DynamicColumns
        {
            get { return this.dynamicColumns; }
            set { this.dynamicColumns = value; }
        }

        [XmlElement]
        public List<QueryConditionGroupType> DynamicGroup
        {
            get { return this.dynamicGroup; }
            set { this.dynamicGroup = value; }
        }

        [XmlElement]
        public List<QuerySelectFilterType> DynamicHaving
        {
            get { return this.dynamicHaving; }
            set { this.dynamicHaving = value; }
        }

        [XmlElement]
        public List<QuerySelectJoinType> DynamicJoin
        {
            get { return this.dynamicJoin; }
            set { this.dynamicJoin = value; }
        }

        [XmlElement]
        public List<QueryConditionOrderType> DynamicOrder
        {
            get { return this.dynamicOrder; }
            set { this.dynamicOrder = value; }
        }

        [XmlElement]
        public List<QuerySelectFilterType> DynamicWhere
        {
            get { return this.dynamicWhere; }
            set { this.dynamicWhere = value; }
        }

        [XmlElement]
        public QuerySelectBaseType Select
        {
            get { return this.select; }
            set { this.select = value; }
        }

        /// <summary>
        /// Get-only: XmlSerializer adds to the existing list during deserialization instead of
        /// replacing it, and callers change conditions by adding to this list.
        /// </summary>
        [XmlElement]
        public List<QueryConditionTemplateConditionType> Conditions
        {
            get { return this.conditions; }
        }

        #endregion
    }

    /// <summary>
    /// Items reach this context through a wrapper that allows adding items and changing item
    /// values, while the description list lives in the inner helper.
    /// </summary>
    [Serializable]
    public class QueryConditionContext : IDataContext
    {
        /// <summary>
        /// Set to null in the constructor and never reassigned in this class, so the context has no
        /// parent and its name ends in NoParent.
        /// </summary>
        private IDataContext parentContext;
        private DataContextHelper internalContext;
        private DataContextRoWrapper context;

        public QueryConditionContext() {
            this.parentContext = null;
            // For this class the name becomes "Context:
            // CommonComponents.Templates.Query.QueryConditionContext.NoParent"; a subclass puts
            // its own full type name in the middle.
            this.internalContext = new DataContextHelper(new DataContext(
                string.Format("Context: {0}.{1}", this.GetType().FullName, (this.parentContext == null ? "NoParent" : this.parentContext.Name)),
                        this.parentContext, true));
            // Interface calls go through this wrapper rather than the helper; its options allow
            // adding items and changing item values.
            this.context = new DataContextRoWrapper(this.internalContext, new DataContextRoWrapperOptions()
                                                                              {
                                                                                  CanAddItem = true, CanChangeItemValue = true
                                                                              });
            // Stores a new description list under the key "QueryConditionDescriptionListType" so
            // the getter has a value to read right after construction.
            this.InternalContext.Acquire<QueryConditionDescriptionListType>("QueryConditionDescriptionListType").ContextItemValue = new QueryConditionDescriptionListType();
        }

        /// <summary>
        /// Gives derived types direct access to the inner helper instead of going through the
        /// wrapper.
        /// </summary>
        protected DataContextHelper InternalContext
        {
            get
            {
                return this.internalContext;
            }
        }

        public QueryConditionDescriptionListType QueryConditionDiscriptionList
        {
            get
            {
                return this.InternalContext.GetContextItemValue<QueryConditionDescriptionListType>("QueryConditionDescriptionListType");
            }
            set
            {
                // A null assignment is replaced with a new instance rather than stored, and the
                // same key is used as in the constructor and getter.
                this.InternalContext.Acquire<QueryConditionDescriptionListType>("QueryConditionDescriptionListType").ContextItemValue = value ?? new QueryConditionDescriptionListType();
            }
        }
        #region IDataContext Members

        /// <summary>
        /// Every IDataContext member here is implemented explicitly and forwards to the wrapper, so
        /// it is reachable only through an IDataContext reference.
        /// </summary>
        string IDataContext.Name
        {
            get { return this.context.Name; }
        }

        bool IDataContext.HideParentContext
        {
            get { return this.context.HideParentContext; }
        }

        IDataContext IDataContext.ParentContext
        {
            get { return this.context.ParentContext; }
        }

        IDataContext IDataContext.CreateChildContext(string name)
        {
            return this.context.CreateChildContext(name);
        }

        IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
        {
            return this.context.CreateChildContext(name, hideParentContext);
        }

        int IDataContext.Count
        {
            get { return this.context.Count; }
        }

        void IDataContext.Clear()
        {
            this.context.Clear();
        }

        bool IDataContext.IsReadOnly
        {
            get { return this.context.IsReadOnly; }
        }

        void IDataContext.Add(IDataContextItem item)
        {
            this.context.Add(item);
        }

        bool IDataContext.Remove(IDataContextItem item)
        {
            return this.context.Remove(item);
        }

        bool IDataContext.Remove(string name)
        {
            return this.context.Remove(name);
        }

        bool IDataContext.Contains(string name)
        {
            return this.context.Contains(name);
        }

        bool IDataContext.Contains(string name, bool localOnly)
        {
            return this.context.Contains(name, localOnly);
        }

        bool IDataContext.Contains(IDataContextItem item, bool localOnly)
        {
            return this.context.Contains(item, localOnly);
        }

        IDataContextItem IDataContext.GetItem(string name)
        {
            return this.context.GetItem(name);
        }

        IDataContextItem IDataContext.GetItem(string name, bool localOnly)
        {
            return this.context.GetItem(name, localOnly);
        }

        bool IDataContext.TryGetItem(string name, out IDataContextItem item)
        {
            return this.context.TryGetItem(name, out item);
        }

        bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            return this.context.TryGetItem(name, localOnly, out item);
        }

        ICollection<IDataContextItem> IDataContext.Collection
        {
            get { return this.context.Collection; }
        }

        bool IDataContext.IsDisposed
        {
            get { return this.context.IsDisposed; }
        }

        #endregion

        #region IEnumerable<IDataContextItem> Members

        /// <summary>
        /// Both enumerators come from the same wrapper, so generic and non-generic enumeration see
        /// the same items.
        /// </summary>
        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
        {
            return this.context.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.context.GetEnumerator();
        }

        #endregion
    }
}
