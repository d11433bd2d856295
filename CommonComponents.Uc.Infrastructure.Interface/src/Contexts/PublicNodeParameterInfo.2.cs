/*
 * Two types are defined here. PublicNodeParameterInfoCollection copies the given parameters into a
 * read-only list, and its hidden mutators throw, so callers can only test membership, count, copy
 * and enumerate. WindowCloseContextBase holds the state of a window close request as named data
 * context items: the close reason and originator (a fixed primary pair and an overwritable current
 * pair), a user message, a confirm flag and a feature context attached once. Its constructor
 * creates the items and then calls the virtual Initialize, while every IDataContext member
 * forwards to a wrapper around the same internal context.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    #region Collections
    /// <summary>
    /// Коллекция ссылок Pubic параметров
    /// </summary>
    [Serializable]
    public class PublicNodeParameterInfoCollection : ICollection<PublicNodeParameterInfo>
    {
        /// <summary>
        /// Коллекция
        /// </summary>
        private ICollection<PublicNodeParameterInfo> internalCollection = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public PublicNodeParameterInfoCollection()
        {
            // With no arguments the collection is empty, so Count is 0 and enumeration yields
            // nothing.
            this.internalCollection = new List<PublicNodeParameterInfo>(0).AsReadOnly();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="enumerable">Параметры из которых создается коллекция ссылок</param>
        public PublicNodeParameterInfoCollection(IEnumerable<PublicNodeParameterInfo> enumerable)
        {
            // The items are copied into a new list here, so later changes to the source sequence
            // are not seen. A null enumerable makes the List constructor throw
            // ArgumentNullException.
            this.internalCollection = new List<PublicNodeParameterInfo>(enumerable).AsReadOnly();
        }
        #region ICollection<PublicNodeParameterInfo> Members

        /// <summary>
        /// Add, Clear and Remove are explicit implementations, so they do not appear on the class
        /// itself and can be called only through an ICollection reference.
        /// </summary>
        void ICollection<PublicNodeParameterInfo>.Add(PublicNodeParameterInfo item)
        {
            // The exception is thrown before the inner collection is touched, so the caller sees
            // UnauthorizedAccessException and not the exception the read-only wrapper would raise.
            throw new UnauthorizedAccessException();
        }

        void ICollection<PublicNodeParameterInfo>.Clear()
        {
            throw new UnauthorizedAccessException();
        }

        bool ICollection<PublicNodeParameterInfo>.Remove(PublicNodeParameterInfo item)
        {
            throw new UnauthorizedAccessException();
        }

        /// <summary>
        /// This reports true to match the three mutators above, which always throw.
        /// </summary>
        bool ICollection<PublicNodeParameterInfo>.IsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Проверка наличия элемента в коллекции
        /// </summary>
        /// <param name="item">Элемент</param>
        /// <returns>Наличие</returns>
        public bool Contains(PublicNodeParameterInfo item)
        {
            // The check is left to the inner list, which compares items with the default equality
            // comparer of PublicNodeParameterInfo.
            return this.internalCollection.Contains(item);
        }

        /// <summary>
        /// Копирование элементов
        /// </summary>
        /// <param name="array">Массив, в который копируется коллекция</param>
        /// <param name="arrayIndex">Индекс для начала копирования</param>
        public void CopyTo(PublicNodeParameterInfo[] array, int arrayIndex)
        {
            // A null array, a negative index or too little room in the array makes the inner list
            // throw.
            this.internalCollection.CopyTo(array, arrayIndex);
        }

        /// <summary>
        /// Количество элементов в коллекции
        /// </summary>
        public int Count
        {
            get { return this.internalCollection.Count; }
        }

        #endregion

        #region IEnumerable<PublicNodeParameterInfo> Members

        /// <summary>
        /// Возвращает перечислитель
        /// </summary>
        /// <returns>Перечислитель</returns>
        public IEnumerator<PublicNodeParameterInfo> GetEnumerator()
        {
            // The enumerator comes from the read-only inner collection, so items cannot be changed
            // through it.
            return this.internalCollection.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.internalCollection.GetEnumerator();
        }

        #endregion
    }
    #endregion

    /// <summary>
    /// Контекст завершения работы окна
    /// </summary>
    [Serializable]
    public class WindowCloseContextBase : CommonComponents.Shared.IDataContext
    {
        /// <summary>
        /// Outside code reaches the context through this wrapper, while this class and derived
        /// classes write through internalContext (exposed as InternalContext).
        /// </summary>
        private IDataContext context;
        /// <summary>
        /// Internal helper context.
        /// </summary>
        private DataContextHelper internalContext;
        /// <summary>
        /// Параметры сообщения пользователю
        /// </summary>		
        private ITypedDataContextItem<MessageInfoContext> userMessageInfoItem;
        /// <summary>
        /// Контекст, отвечающий за открытие ЭФ\РК\ДЛ
        /// </summary>
        private ITypedDataContextItem<FeatureContextBase> featureContextItem;
        /// <summary>
        /// Необходимо ли вывести сообщения о закрытии окна?
        /// </summary>
        private ITypedDataContextItem<bool> userMustConfirmCloseItem;

        /// <summary>
        /// The primary items keep the values passed to the constructor, because this class gives
        /// them no setter. The current items can be overwritten. Example: built with reason R and
        /// originator O, both pairs start at R and O; setting CurrentCloseReason to R2 leaves
        /// PrimaryCloseReason at R.
        /// </summary>
        private ITypedDataContextItem<WindowCloseReason> _PrimaryCloseReasonItem;
        private ITypedDataContextItem<WindowCloseReason> _CurrentCloseReasonItem;
        private ITypedDataContextItem<WindowCloseOriginator> _PrimaryCloseOriginatorItem;
        private ITypedDataContextItem<WindowCloseOriginator> _CurrentCloseOriginatorItem;

        #region SharedPart
        /***********************************************SHARED PART*************************************************/
        #region Constructor
        /// <summary>
        /// Создает экземляр.
        /// </summary>
        public WindowCloseContextBase(WindowCloseReason reason, WindowCloseOriginator originator):this((CommonComponents.Shared.IDataContext)null, reason, originator)
        { 
        }
        /// <summary>
        /// Создает экземляр.
        /// </summary>
        public WindowCloseContextBase(CommonComponents.Shared.IDataContext parentContext, WindowCloseReason reason, WindowCloseOriginator originator)
        {
            // The context name comes from the runtime type and the parent name, for example
            // "Context: <full type name>[NoParent]" when parentContext is null.
            this.internalContext = new DataContextHelper(new CommonComponents.Shared.DataContext(string.Format("Context: {0}[{1}]", this.GetType().FullName, parentContext == null ? "NoParent" : parentContext.Name), parentContext, true));
            // The wrapper is built with CanAddItem = true, so code holding this object as an
            // IDataContext can still add items through it.
            this.context = new DataContextRoWrapper(this.internalContext, new DataContextRoWrapperOptions { CanAddItem = true });
            // The feature context starts as null, and AttachFeatureContext treats null as meaning
            // that none is attached yet.
            this.featureContextItem = new TypedDataContextItem<FeatureContextBase>("FeatureContext", null);
            // UserMustConfirmClose starts false. The user message item is created without a
            // starting value.
            this.userMustConfirmCloseItem = new ValidatableDataContextItem<bool>("UserMustConfirmClose", false);
            this.userMessageInfoItem = new ValidatableDataContextItem<MessageInfoContext>("UserMessageInfo");
            this._PrimaryCloseReasonItem = new ValidatableDataContextItem<WindowCloseReason>("PrimaryCloseReason", reason);
            this._CurrentCloseReasonItem = new ValidatableDataContextItem<WindowCloseReason>("CurrentCloseReason", reason);
            this._PrimaryCloseOriginatorItem = new ValidatableDataContextItem<WindowCloseOriginator>("PrimaryCloseOriginator", originator);
            this._CurrentCloseOriginatorItem = new ValidatableDataContextItem<WindowCloseOriginator>("CurrentCloseOriginator", originator);
            // All items of this class are registered before Initialize runs at the end, so
            // overrides can read them and add their own items through InternalContext. The
            // constructor bodies of derived classes have not run yet at that point.
            this.InternalContext.Add(this._CurrentCloseOriginatorItem);
            this.InternalContext.Add(this._PrimaryCloseOriginatorItem);
            this.InternalContext.Add(this._CurrentCloseReasonItem);
            this.InternalContext.Add(this._PrimaryCloseReasonItem);
            this.internalContext.Add(this.userMessageInfoItem);
            this.internalContext.Add(this.userMustConfirmCloseItem);
            // The TypedReadOnly view of the feature item is what goes into the context, while the
            // field keeps the item that AttachFeatureContext writes to.
            this.internalContext.Add(this.featureContextItem.TypedReadOnly);
            this.Initialize();
        }

        /// <summary>
        /// Method creates validatable items and invokes then initialization.
        /// It is better for derived class to override this method than the constructor.
        /// This method calls from constructor. All fields are not initialized yet, be careful.
        /// </summary>
        protected virtual void Initialize()
        {
        }

        /// <summary>
        /// Gets internal context.
        /// </summary>
        protected DataContextHelper InternalContext
        {
            // This is the writable helper that derived classes use in Initialize to register their
            // own items, as the ribbon and presentation contexts do.
            get { return this.internalContext; }
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// A feature context can be attached only once. A null argument throws
        /// ArgumentNullException, and a second call throws InvalidOperationException because the
        /// item is no longer null. This class has no way to detach it.
        /// </summary>
        public void AttachFeatureContext(FeatureContextBase featureContext)
        {
            if (featureContext == null)
            {
                throw new ArgumentNullException("featureContext");
            }
            if (this.featureContextItem.ContextItemValue != null)
            {
                throw new InvalidOperationException("A Feature context already attached.");
            }
            this.featureContextItem.ContextItemValue = featureContext;
        }
        /// <summary>
        /// This returns null until AttachFeatureContext has been called.
        /// </summary>
        public FeatureContextBase FeatureContext
        {
            get { return this.featureContextItem.ContextItemValue; }
        }
        /// <summary>
        /// Источник завершения последней операции закрытия окна
        /// </summary>
        public WindowCloseOriginator CurrentCloseOriginator
        {
            get { return this._CurrentCloseOriginatorItem.ContextItemValue; }
            // Writing here changes only the current originator. PrimaryCloseOriginator keeps the
            // value given to the constructor.
            set { this._CurrentCloseOriginatorItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Источник завершения запроса на закрытие окна
        /// </summary>
        public WindowCloseOriginator PrimaryCloseOriginator
        {
            // This is read-only, so the originator of the first close request stays available
            // after later close attempts change CurrentCloseOriginator.
            get { return this._PrimaryCloseOriginatorItem.ContextItemValue; }
        }
        /// <summary>
        /// Причина последнего закрытия окна
        /// </summary>
        public WindowCloseReason CurrentCloseReason
        {
            get { return this._CurrentCloseReasonItem.ContextItemValue; }
            // Writing here changes only the current reason. PrimaryCloseReason keeps the value
            // given to the constructor.
            set { this._CurrentCloseReasonItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Причина запроса на закрытие окна
        /// </summary>
        public WindowCloseReason PrimaryCloseReason
        {
            get { return this._PrimaryCloseReasonItem.ContextItemValue; }
        }
        /// <summary>
        /// This reads and writes the UserMustConfirmClose item, which starts as false.
        /// </summary>
        public bool UserMustConfirmClose
        {
            get { return this.userMustConfirmCloseItem.ContextItemValue; }
            set { this.userMustConfirmCloseItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Сообщение пользователю
        /// </summary>
        public MessageInfoContext UserMessageInfo
        {
            get { return this.userMessageInfoItem.ContextItemValue; }
            // The message is stored in the context item, so anyone reading that item by name sees
            // the same value as this property.
            set { this.userMessageInfoItem.ContextItemValue = value; }
        }
        #endregion
        /***********************************************END SHARED PART*************************************************/
        #endregion

        #region IDataContext Members
        string CommonComponents.Shared.IDataContext.Name 
        {
            // The IDataContext members are explicit and all forward to the wrapper, so outside
            // callers get the wrapper's rules and not direct access to internalContext.
            get { return this.context.Name; }
        }

        bool CommonComponents.Shared.IDataContext.HideParentContext
        {
            get { return this.context.HideParentContext; }
        }

        CommonComponents.Shared.IDataContext CommonComponents.Shared.IDataContext.ParentContext 
        {
            get { return this.context.ParentContext; }
        }

        CommonComponents.Shared.IDataContext CommonComponents.Shared.IDataContext.CreateChildContext(string name)
        {
            return this.context.CreateChildContext(name);
        }

        CommonComponents.Shared.IDataContext CommonComponents.Shared.IDataContext.CreateChildContext(string name, bool hideParentContext)
        {
            return this.context.CreateChildContext(name, hideParentContext);
        }

        int CommonComponents.Shared.IDataContext.Count 
        {
            get { return this.context.Count; }
        }

        /// <summary>
        /// Clear and Remove go through the wrapper, so whether they succeed depends on its options,
        /// not on this class.
        /// </summary>
        void CommonComponents.Shared.IDataContext.Clear()
        {
            this.context.Clear();
        }

        bool CommonComponents.Shared.IDataContext.IsReadOnly
        {
            get { return this.context.IsReadOnly; }
        }

        /// <summary>
        /// Items added here go through the wrapper into the same internal context that holds the
        /// close items, so they appear next to them in lookups and enumeration.
        /// </summary>
        void CommonComponents.Shared.IDataContext.Add(CommonComponents.Shared.IDataContextItem item)
        {
            this.context.Add(item);
        }

        bool CommonComponents.Shared.IDataContext.Remove(CommonComponents.Shared.IDataContextItem item)
        {
            return this.context.Remove(item);
        }

        bool CommonComponents.Shared.IDataContext.Remove(string name)
        {
            return this.context.Remove(name);
        }

        bool CommonComponents.Shared.IDataContext.Contains(string name)
        {
            return this.context.Contains(name);
        }

        /// <summary>
        /// The localOnly overloads pass the flag on unchanged, so it is the wrapper that decides
        /// whether the parent context is searched.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.Contains(string name, bool localOnly)
        {
            return this.context.Contains(name, localOnly);
        }

        bool CommonComponents.Shared.IDataContext.Contains(CommonComponents.Shared.IDataContextItem item, bool localOnly)
        {
            return this.context.Contains(item, localOnly);
        }

        CommonComponents.Shared.IDataContextItem CommonComponents.Shared.IDataContext.GetItem(string name)
        {
            return this.context.GetItem(name);
        }

         CommonComponents.Shared.IDataContextItem CommonComponents.Shared.IDataContext.GetItem(string name, bool localOnly)
        {
            return this.context.GetItem(name, localOnly);
        }

        bool CommonComponents.Shared.IDataContext.TryGetItem(string name, out CommonComponents.Shared.IDataContextItem item)
        {
            return this.context.TryGetItem(name, out item);
        }

        bool CommonComponents.Shared.IDataContext.TryGetItem(string name, bool localOnly, out CommonComponents.Shared.IDataContextItem item)
        {
            return this.context.TryGetItem(name, localOnly, out item);
        }

        ICollection<CommonComponents.Shared.IDataContextItem> CommonComponents.Shared.IDataContext.Collection 
        {
            get { return this.context.Collection; }
        }

        bool CommonComponents.Shared.IDataContext.IsDisposed
        {
            get { return this.context.IsDisposed; }
        }

        #endregion

        #region IEnumerable<IDataContextItem> Members

        /// <summary>
        /// Enumeration is also taken from the wrapper, so it lists whatever the wrapper exposes
        /// from the internal context.
        /// </summary>
        IEnumerator<CommonComponents.Shared.IDataContextItem> IEnumerable<CommonComponents.Shared.IDataContextItem>.GetEnumerator()
        {
            return this.context.GetEnumerator();
        }

        #endregion

        #region IEnumerable Members

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return this.context.GetEnumerator();
        }

        #endregion
    }
}
