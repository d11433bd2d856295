/*
 * Keeps the visible state of one UI element (title, description, image, progress, status text,
 * active menu tab, refresh and closing flags and so on) as named items in a DataContext, which may
 * be chained to a parent PresentationContext. The main constructor builds the internal
 * DataContextHelper and adds Id and FeatureContext. PrivateInitialize then creates and adds the
 * standard items, and finally calls the virtual Initialize so subclasses can add their own. Typed
 * properties read and write the stored item objects directly. Outside callers reach the same store
 * through the explicit IDataContext members, which forward to a DataContextRoWrapper. Changed
 * bumps Version; ItemWraper hands Changed to a ChangableDataContextItem wrapper.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using Microsoft.Practices.CompositeUI.SmartParts;
using CommonComponents.Shared;
using System.Drawing;


namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Контекст элемента UI.
    /// </summary>
    [Serializable]
    public class PresentationContext : IDataContext, ISmartPartInfo, IDisposable
    {
        
        /// <summary>
        /// Change counter, starting at 0 for each instance. Only Changed increments it, under
        /// lock(this); the Version getter reads it without a lock.
        /// </summary>
        private ulong version;
        /// <summary>
        /// Этот экземпляр создан только из интерфейса "внешних команд"
        /// </summary>
        /// <param name="id">Id этого контекста</param>
        /// <param name="intersystemParentWindowTicketId">Id родительского окна (Для внешних команд)</param>
        /// <param name="featureContext">Контекст для возможности создания IRawValueInspector где IDataContext не подходит по внутренним соображениям.</param>
        public PresentationContext(Guid id, Guid intersystemParentWindowTicketId, FeatureContextBase featureContext)
            : this(id, null, featureContext)
        {
            // This constructor chains to the main one with a null parent, so the context gets no
            // parent, ParentId returns Guid.Empty and Name ends in "[NoParent]".
            if (intersystemParentWindowTicketId == Guid.Empty)
            {
                throw new ArgumentException("The parameter [intersystemParentWindowTicketId] must be not Guid.Empty.", "externalParentId");
            }
            // Runs after the chained constructor has set the field to Guid.Empty and called
            // Initialize, so during PrivateInitialize and any Initialize override
            // IntersystemParentWindowTicketId still reads Guid.Empty.
            this.intersystemParentWindowTicketId = intersystemParentWindowTicketId;
        }

        // Для всех private и protected методов лок выставляется снаружи.
        // Исключением является функция Changed, в которой выставляется лок.
        public readonly object LockObject = new object();

        /// <summary>
        /// создание экземпляра.
        /// </summary>
        /// <param name="id">Id этого контекста</param>
        /// <param name="parentContext">Родительский контекст</param>
        /// <param name="featureContext">Контекст для возможности создания IRawValueInspector где IDataContext не подходит по внутренним соображениям.</param>
        public PresentationContext(Guid id, PresentationContext parentContext, FeatureContextBase featureContext)
        {
            // An empty id is rejected because Id, ParentId of children and MakeFullUiElementName
            // are all built from it.
            if (id == Guid.Empty)
            {
                throw new ArgumentNullException("id");
            }

            // The default is empty; only the ticket constructor overwrites it, after this body
            // finishes.
            this.intersystemParentWindowTicketId = Guid.Empty;
            // The name nests the parent's name. For a root instance of a subclass it looks like
            // "Context: <runtime type full name>.(<id in P format, in parentheses>)[NoParent]". A
            // child puts the parent's whole name string inside the brackets instead. ItemWraper is
            // passed to the helper as its item wrapper.
            internalContext = new DataContextWrapperHelper(
                new DataContext(
                string.Format("Context: {0}.{1}[{2}]",
                GetType().FullName,
                id.ToString("P"),
                parentContext == null ? "NoParent" : parentContext.Name)
                , parentContext, true), ItemWraper);
            // The IDataContext members use this wrapper, not InternalContext, so outside code
            // works under these options while the class's own code adds items through
            // InternalContext.
            context = new DataContextRoWrapper(InternalContext, new DataContextRoWrapperOptions() { CanAddItem = true, CanChangeItemValue = true }); // запрещает удалять, если это потребуется спрашивать имя контекста как-то в обход.
            // Kept as the concrete type so that ParentId and SetParentNeedRefresh can reach the
            // parent's Id and NeedRefresh.
            this.parentContext = parentContext;
            // Id and FeatureContext are stored as TypedReadOnly views, and their properties have
            // only getters.
            idItem = new TypedDataContextItem<Guid>("Id", id).TypedReadOnly;
            featureContextItem = new TypedDataContextItem<FeatureContextBase>("FeatureContext", featureContext).TypedReadOnly;
            // These are added before PrivateInitialize, so they already exist when a subclass
            // Initialize runs.
            InternalContext.Add(idItem);
            InternalContext.Add(featureContextItem);
            // PrivateInitialize calls the virtual Initialize from within this constructor. In C#
            // an override therefore runs before the subclass constructor body, although subclass
            // field initializers have already run.
            PrivateInitialize();
        }

        /// <summary>
        /// Собственно конструирует контекст.
        /// </summary>
        private void PrivateInitialize()
        {
            // Changed is passed to the item as a callback, and null is the starting value.
            // ValidateIcon leaves the validation data untouched, so it lets any image through.
            taskImageItem = new ValidatableDataContextItem<Image>("TaskImage", null, ValidateIcon, Changed);
            taskImageNameItem = new ValidatableDataContextItem<string>("TaskImageName", null, null, Changed);

            // Progress starts from ProgressBarInfoState.NewState(), and GuardIsNotNull marks null
            // as invalid. Unlike its neighbours, it is given no Changed callback.
            progressBarInfoStateItem = new ValidatableDataContextItem<ProgressBarInfoState>(
                "ProgressBarInfoState",
                ProgressBarInfoState.NewState(),
                GuardIsNotNull);

            // Status, title, description and tooltip start as string.Empty, and GuardIsNotNull
            // marks null as invalid, so clearing one means assigning "" rather than null.
            statusBarInfoItem = new ValidatableDataContextItem<string>("StatusBarInfo", string.Empty, GuardIsNotNull, Changed);

            windowTitleItem = new ValidatableDataContextItem<string>("WindowTitle", string.Empty, GuardIsNotNull, Changed);
            windowDescriptionItem = new ValidatableDataContextItem<string>("WindowDescription", string.Empty, GuardIsNotNull, Changed);
            toolTipTextItem = new ValidatableDataContextItem<string>("ToolTipText", string.Empty, GuardIsNotNull, Changed);
            // This uses the overload that takes only a name and the callback, with no explicit
            // starting value.
            activeMenuTabItem = new ValidatableDataContextItem<string>("ActiveMenuTab", Changed);
            // Starting values: not modified, no refresh needed, refresh interval 0, which the
            // UcEnvironmentRefreshInterval doc reads as disabled.
            isWindowDataModifiedItem = new ValidatableDataContextItem<bool>("IsWindowDataModified", false, Changed);
            needRefreshItem = new ValidatableDataContextItem<bool>("NeedRefresh", false, Changed);
            ucEnvironmentRefreshIntervalItem = new ValidatableDataContextItem<int>("UcEnvironmentRefreshInterval", 0, Changed);
            // Only the read-only view is kept, so the collection created here is the one
            // UiVisualizationCollection returns for the life of the instance; callers change its
            // contents rather than replace it.
            visualizationCollectionItem = new ValidatableDataContextItem<VisualizationElementCollection>("UiVisualizationCollection", new VisualizationElementCollection(), null, Changed).TypedReadOnly;

            // These four items are created with no validator and no Changed callback argument.
            resourceManagerNameItem = new ValidatableDataContextItem<string>("ResourceManagerName");
            windowIsClosingItem = new ValidatableDataContextItem<bool>("WindowIsClosing", false);
            windowGroupNameItem = new ValidatableDataContextItem<string>("WindowGroupName");
            awaitChangeActiveMenuTabItem = new ValidatableDataContextItem<bool>("AwaitChangeActiveMenuTab", false);
            // Starts as null with no validator; the CloseWindowMessageInfo remarks describe what
            // is used while it stays null.
            closeWindowMessageInfoItem = new ValidatableDataContextItem<MessageInfoContext>("CloseWindowMessageInfo", null, null, Changed);

            InternalContext.Add(closeWindowMessageInfoItem);
            InternalContext.Add(awaitChangeActiveMenuTabItem);
            InternalContext.Add(windowGroupNameItem);
            // The context receives the read-only view, while the windowIsClosingItem field keeps
            // the writable item that the WindowIsClosing setter uses.
            InternalContext.Add(windowIsClosingItem.TypedReadOnly);

            InternalContext.Add(resourceManagerNameItem);
            InternalContext.Add(toolTipTextItem);
            InternalContext.Add(activeMenuTabItem);

            InternalContext.Add(taskImageItem);
            InternalContext.Add(taskImageNameItem);

            InternalContext.Add(progressBarInfoStateItem);
            InternalContext.Add(statusBarInfoItem);

            InternalContext.Add(windowTitleItem);
            InternalContext.Add(windowDescriptionItem);
            InternalContext.Add(isWindowDataModifiedItem);
            InternalContext.Add(needRefreshItem);
            InternalContext.Add(ucEnvironmentRefreshIntervalItem);
            InternalContext.Add(visualizationCollectionItem);

            // Runs last, so an override finds every standard item already in InternalContext.
            Initialize();
        }

        /// <summary>
        /// расширение конструктора.
        /// </summary>
        protected virtual void Initialize()
        {
        }


        /// <summary>
        /// Обертка для изменений.
        /// </summary>
        /// <param name="input">рефленсиия</param>
        /// <returns>рефленсия</returns>
        private IDataContextItem ItemWraper(IDataContextItem input)
        {
            // Builds the closed generic type from the item's runtime ItemType; an item of type
            // string becomes a ChangableDataContextItem<string>.
            Type genericType = typeof(ChangableDataContextItem<>);
            Type actualType = genericType.MakeGenericType(input.ItemType);
            // Activator looks for a constructor taking the input item and an
            // Action<IDataContextItem>; if no constructor matches, it throws
            // MissingMethodException.
            return (IDataContextItem)Activator.CreateInstance(
                actualType, input, new Action<IDataContextItem>(this.Changed));
        }

        /// <summary>
        /// Внутригрупные изменения.
        /// </summary>
        /// <param name="item">измененный элемент</param>
        private void Changed(IDataContextItem item)
        {
            // Locks on the instance itself, not on LockObject. The ulong increment runs in the
            // default unchecked context, so it would wrap rather than throw.
            lock (this)
                version++;
        }

        #region validate and fall


        private void ValidateIcon(ValidationData<Image> data)
        {
        }

        /// <summary>
        /// Equals on a boxed value type never sees null, so for bool or int items this guard never
        /// fires. For reference types it stores an ArgumentNullException named after the item in
        /// the validation data instead of throwing it here.
        /// </summary>
        private void GuardIsNotNull<TType>(ValidationData<TType> data)
        {
            if (Equals(data.newValue, null))
            {
                data.throwException = new ArgumentNullException(data.currentItem.Name);
            }
        }

        /// <summary>
        /// проверяет, что значение не Null или Empty
        /// </summary>
        private void GuardIsNotNullAndEmpty(ValidationData<String> data)
        {
            // Treats both null and "" as invalid, stored the same way as in GuardIsNotNull.
            if (String.IsNullOrEmpty(data.newValue))
            {
                data.throwException = new ArgumentNullException(data.currentItem.Name);
            }
        }

        #endregion

        #region properies


        /// <summary>
        /// ссылка на внутренний контекст
        /// </summary>
        protected DataContextHelper InternalContext
        {
            // Gives subclasses direct access to the store, so they can add items without going
            // through the options of the DataContextRoWrapper.
            get { return internalContext; }
        }

        /// <summary>
        /// Не меняется.
        /// </summary>
        public Guid Id
        {
            get { return idItem.ContextItemValue; }
        }

        /// <summary>
        /// не меняется.
        /// </summary>
        public Guid ParentId
        {
            get
            {
                // A root context, and any context built by the ticket constructor, reports
                // Guid.Empty.
                if (parentContext != null)
                {
                    return parentContext.Id;
                }
                else
                {
                    return Guid.Empty;
                }
            }
        }

        /// <summary>
        /// отображаемое имя.
        /// </summary>
        public string Name
        {
            // Returns the formatted name built in the constructor; after Dispose, internalContext
            // is null and this getter throws NullReferenceException.
            get { return internalContext.Name; }
        }

        /// <summary>
        /// Контекст для возможности создания IRawValueInspector где IDataContext не подходит по внутренним соображениям.
        /// </summary>
        public FeatureContextBase FeatureContext
        {
            get
            {
                return featureContextItem.ContextItemValue;
            }
        }

        /// <summary>
        /// версия.
        /// </summary>
        public ulong Version
        {
            // Comparing two reads tells whether Changed ran in between; the read is not
            // synchronised with the increment.
            get { return version; }
        }

        /// <summary>
        /// Id ticket-а для открытия интерсистемных окон, через дипломата
        /// </summary>
        public Guid IntersystemParentWindowTicketId
        {
            // A plain field rather than a context item, so it is not visible through IDataContext
            // and never touches Version.
            get { return intersystemParentWindowTicketId; }
        }

        /// <summary>
        /// имя группы для вкладок, не обязательное.
        /// </summary>
        public string WindowGroupName
        {
            get { return windowGroupNameItem.ContextItemValue; }
            set { windowGroupNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// картинка окна.
        /// </summary>
        public Image TaskImage
        {
            get { return taskImageItem.ContextItemValue; }
            set { taskImageItem.ContextItemValue = value; }
        }

        /// <summary>
        /// состояние прогресса.
        /// </summary>
        public ProgressBarInfoState ProgressBarInfoState
        {
            get { return progressBarInfoStateItem.ContextItemValue; }
            // The setter goes through the item, so GuardIsNotNull checks the new value.
            set { progressBarInfoStateItem.ContextItemValue = value; }
        }

        /// <summary>
        /// строка с статусом.
        /// </summary>
        public string StatusBarInfo
        {
            get { return statusBarInfoItem.ContextItemValue; }
            // A null value is marked invalid by GuardIsNotNull; use "" to clear the status.
            set { statusBarInfoItem.ContextItemValue = value; }
        }

        /// <summary>
        /// заголовок.
        /// </summary>
        public string WindowTitle
        {
            get { return windowTitleItem.ContextItemValue; }
            set { windowTitleItem.ContextItemValue = value; }
        }

        /// <summary>
        /// описание.
        /// </summary>
        public string WindowDescription
        {
            get { return windowDescriptionItem.ContextItemValue; }
            set { windowDescriptionItem.ContextItemValue = value; }
        }

        /// <summary>
        /// имя иконки.
        /// </summary>
        public string TaskImageName
        {
            get { return taskImageNameItem.ContextItemValue; }
            set { taskImageNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// имя активной закладки или "" если нет активной закладки
        /// </summary>
        public string ActiveMenuTab
        {
            get { return activeMenuTabItem.ContextItemValue; }
            set
            {
                // The value is written first and the await flag raised afterwards, so a caller
                // that sees the flag also sees the new tab.
                activeMenuTabItem.ContextItemValue = value;
                AwaitChangeActiveMenuTab = true;
            }
        }

        /// <summary>
        /// Выставляет ActiveMenuTab не взводя флаг AwaitChangeActiveMenuTab
        /// </summary>
        /// <param name="activeMenuTabName"></param>
        public void ApplyActiveMenuTab(string activeMenuTabName)
        {
            // Writes the same item as the ActiveMenuTab setter, but lowers the flag instead of
            // raising it; the two differ only in the flag state they leave behind.
            activeMenuTabItem.ContextItemValue = activeMenuTabName;
            AwaitChangeActiveMenuTab = false;
        }

        /// <summary>
        /// ожидание проставления активной вкладки меню
        /// </summary>
        public bool AwaitChangeActiveMenuTab
        {
            get { return awaitChangeActiveMenuTabItem.ContextItemValue; }
            // The private setter means that, within this class, only ActiveMenuTab and
            // ApplyActiveMenuTab change the flag.
            private set { awaitChangeActiveMenuTabItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Текст подсказки
        /// </summary>
        public string ToolTipText
        {
            get { return toolTipTextItem.ContextItemValue; }
            set { toolTipTextItem.ContextItemValue = value; }
        }

        /// <summary>
        /// выставляется если надо спросить пользователя - сохранить данные или отменить.
        /// </summary>
        public bool IsWindowDataModified
        {
            get { return isWindowDataModifiedItem.ContextItemValue; }
            set { isWindowDataModifiedItem.ContextItemValue = value; }
        }

        /// <summary>
        /// имя менеджера ресурсов текстов для доступа к переменным в этом контексте.
        /// </summary>
        public string ResourceManagerName
        {
            get { return resourceManagerNameItem.ContextItemValue; }
            set { resourceManagerNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// указатель контексту-владельцу, что надо обновить UI
        /// </summary>
        public bool NeedRefresh
        {
            get { return needRefreshItem.ContextItemValue; }
            set { needRefreshItem.ContextItemValue = value; }
        }

        /// <summary>
        /// указатель родительскому контексту, что надо обновить UI
        /// </summary>
        public void SetParentNeedRefresh(bool recursively)
        {
            // Walks up the parent chain. For contexts A <- B <- C, C.SetParentNeedRefresh(true)
            // sets NeedRefresh on B and then A, while false sets it only on B. With no parent
            // nothing happens, and this context's own NeedRefresh is left unchanged.
            if (parentContext != null)
            {
                parentContext.NeedRefresh = true;
                if (recursively)
                {
                    parentContext.SetParentNeedRefresh(recursively);
                }
            }
        }

        /// <summary>
        /// указатель родительскому контексту, что надо обновить UI
        /// </summary>
        public void SetParentNeedRefresh()
        {
            // Defaults to the recursive walk over all ancestors.
            SetParentNeedRefresh(true);
        }

        /// <summary>
        /// признак того что активное окно закрывается
        /// </summary>
        public bool WindowIsClosing
        {
            get { return windowIsClosingItem.ContextItemValue; }
            // Writes through the writable item in the field, even though the context was given
            // only its read-only view.
            set { windowIsClosingItem.ContextItemValue = value; }
        }

        /// <summary>
        /// коллекция Юи-полей.
        /// </summary>
        public VisualizationElementCollection UiVisualizationCollection
        {
            // There is no setter; the collection is the one created in PrivateInitialize.
            get { return visualizationCollectionItem.ContextItemValue; }
        }

        /// <summary>
        /// интервал обновления данных. Если 0 - отключено
        /// </summary>
        public int UcEnvironmentRefreshInterval
        {
            get { return ucEnvironmentRefreshIntervalItem.ContextItemValue; }
            set { ucEnvironmentRefreshIntervalItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Сообщение, показываемое при проверке необходимости закрытия окна
        /// </summary>
        /// <remarks>Когда значение этого свойства не проинициализировано - используется AskUserAboutSaveChangesMessage ресурса текущего контекста</remarks>
        public MessageInfoContext CloseWindowMessageInfo
        {
            get { return closeWindowMessageInfoItem.ContextItemValue; }
            set { closeWindowMessageInfoItem.ContextItemValue = value; }
        }
        #endregion

        #region methods
      
        /// <summary>
        /// Создает полное имя, путем совмещения id и переданного имени
        /// </summary>
        /// <param name="name">Имя, которое хотим прибить</param>
        /// <returns>Полное имя</returns>
        public string MakeFullUiElementName(string name)
        {
            // Guid formats with the default "D" format. For example, name "Save" gives
            // "xxxxxxxx-xxxx-xxxx-xxxx-xxxxxxxxxxxx[Save]", and a null name leaves the brackets
            // empty.
            return string.Format("{0}[{1}]", this.Id, name);
        }
        #endregion

        #region реализация членов интерфейсов
        /// <summary>
        /// Maps to the same item as WindowDescription, so both paths share one value and one null
        /// guard.
        /// </summary>
        string ISmartPartInfo.Description
        {
            get
            {
                return windowDescriptionItem.ContextItemValue;
            }
            set
            {
                windowDescriptionItem.ContextItemValue = value;
            }
        }

        /// <summary>
        /// Maps to the same item as WindowTitle, with the same null guard.
        /// </summary>
        string ISmartPartInfo.Title
        {
            get
            {
                return windowTitleItem.ContextItemValue;
            }
            set
            {
                windowTitleItem.ContextItemValue = value;
            }
        }

        string IDataContext.Name
        {
            get
            {
                return context.Name;
            }
        }

        bool IDataContext.HideParentContext
        {
            get { return context.HideParentContext; }
        }

        IDataContext IDataContext.ParentContext
        {
            get { return context.ParentContext; }
        }

        /// <summary>
        /// Each explicit IDataContext member forwards unchanged to the wrapper, so its options
        /// decide what is allowed. After Dispose, context is null and these members throw
        /// NullReferenceException.
        /// </summary>
        IDataContext IDataContext.CreateChildContext(string name)
        {
            return context.CreateChildContext(name);
        }

        IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext)
        {
            return context.CreateChildContext(name, hideParentContext);
        }

        int IDataContext.Count
        {
            get { return context.Count; }
        }

        /// <summary>
        /// Forwarded to the wrapper; what Clear does under its options is decided there.
        /// </summary>
        void IDataContext.Clear()
        {
            context.Clear();
        }

        bool IDataContext.IsReadOnly
        {
            get { return context.IsReadOnly; }
        }

        /// <summary>
        /// Permitted because the wrapper was created with CanAddItem set.
        /// </summary>
        void IDataContext.Add(IDataContextItem item)
        {
            context.Add(item);
        }

        bool IDataContext.Remove(IDataContextItem item)
        {
            return context.Remove(item);
        }

        bool IDataContext.Remove(string name)
        {
            return context.Remove(name);
        }

        bool IDataContext.Contains(string name)
        {
            return context.Contains(name);
        }

        bool IDataContext.Contains(string name, bool localOnly)
        {
            return context.Contains(name, localOnly);
        }

        bool IDataContext.Contains(IDataContextItem item, bool localOnly)
        {
            return context.Contains(item, localOnly);
        }

        IDataContextItem IDataContext.GetItem(string name)
        {
            return context.GetItem(name);
        }

        IDataContextItem IDataContext.GetItem(string name, bool localOnly)
        {
            return context.GetItem(name, localOnly);
        }

        bool IDataContext.TryGetItem(string name, out IDataContextItem item)
        {
            return context.TryGetItem(name, out item);
        }

        bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            return context.TryGetItem(name, localOnly, out item);
        }

        ICollection<IDataContextItem> IDataContext.Collection
        {
            get { return context.Collection; }
        }

        bool IDataContext.IsDisposed
        {
            get { return context.IsDisposed; }
        }

        /// <summary>
        /// Enumeration also goes through the wrapper, so it yields whatever the wrapper exposes.
        /// </summary>
        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
        {
            return context.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return context.GetEnumerator();
        }

        void IDisposable.Dispose()
        {
            // Only the DataContext inside the helper is disposed, and only if it implements
            // IDisposable. The parent is not disposed; only the reference to it is dropped.
            if (internalContext != null)
            {
                IDisposable disposable = internalContext.InternalContext as IDisposable;
                if (disposable != null)
                {
                    disposable.Dispose();
                }
            }
            // A second call finds internalContext null and just reassigns nulls. The item fields
            // are not cleared, so the typed properties still read their items after Dispose.
            internalContext = null;
            context = null;
            parentContext = null;
        }

     
        #endregion

        #region поля

        /// <summary>
        /// Хранилище пар имя параметра - значение параметра.
        /// </summary>
        private DataContextHelper internalContext;

        /// <summary>
        /// Обертка для того чтобы хранилище запретить конвертировать.
        /// </summary>
        private DataContextRoWrapper context;

        /// <summary>
        /// Для удобства работы.
        /// </summary>
        private PresentationContext parentContext;

        /// <summary>
        /// Read-only view; Id has only a getter.
        /// </summary>
        private ITypedDataContextItem<Guid> idItem;

        /// <summary>
        /// Set only by the ticket constructor and left at Guid.Empty otherwise.
        /// </summary>
        private Guid intersystemParentWindowTicketId;
        /// <summary>
        /// These fields hold the item objects created in PrivateInitialize, which are the same
        /// objects added to the context (windowIsClosingItem excepted), so the properties reach
        /// them without a name lookup.
        /// </summary>
        private ITypedDataContextItem<Image> taskImageItem;
        private ITypedDataContextItem<ProgressBarInfoState> progressBarInfoStateItem;
        private ITypedDataContextItem<string> statusBarInfoItem;
        private ITypedDataContextItem<string> windowTitleItem;
        private ITypedDataContextItem<string> windowDescriptionItem;
        private ITypedDataContextItem<string> taskImageNameItem;
        private ITypedDataContextItem<string> activeMenuTabItem;
        private ITypedDataContextItem<string> toolTipTextItem;
        private ITypedDataContextItem<string> resourceManagerNameItem;
        private ITypedDataContextItem<bool> isWindowDataModifiedItem;
        private ITypedDataContextItem<bool> needRefreshItem;
        private ITypedDataContextItem<int> ucEnvironmentRefreshIntervalItem;
        /// <summary>
        /// Read-only view set in the main constructor and read by FeatureContext.
        /// </summary>
        private ITypedDataContextItem<FeatureContextBase> featureContextItem;
        private ITypedDataContextItem<VisualizationElementCollection> visualizationCollectionItem;
        private ITypedDataContextItem<bool> windowIsClosingItem;
        private ITypedDataContextItem<string> windowGroupNameItem;
        private ITypedDataContextItem<bool> awaitChangeActiveMenuTabItem;
        /// <summary>
        /// Starts as null; the CloseWindowMessageInfo property reads and writes it.
        /// </summary>
        private ITypedDataContextItem<MessageInfoContext> closeWindowMessageInfoItem;
        #endregion
    }
}
