using System.Collections.Generic;
using System.Linq;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// Контекст отображения группы лент
    /// </summary>
    public sealed class UcRibbonGroupContext : Contexts.VisualizationElementBase
    {
        private ITypedDataContextItem<UcRibbonToolSize> preferredToolSizeItem;
        private ITypedDataContextItem<UcRibbonGroupLayoutAlignment> layoutAlignmentItem;
        private ITypedDataContextItem<UcRibbonGroupToolLayoutDirection> layoutDirectionItem;
        private ITypedDataContextItem<string> dialogBoxLaucherKeyItem;
        private ITypedDataContextItem<List<UcRibbonToolInstanceSettings>> toolListItem;
        private ITypedDataContextItem<string> keyTipItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Presentation context that contains this context</param>
        /// <param name="visualizationItemName">Unique visualization element name.</param>
        public UcRibbonGroupContext(Contexts.PresentationContext owner, string visualizationItemName)
            : base(owner, "InfragisticRibonTabGroupProvider", visualizationItemName)
        { }

        /// <summary>
        /// Method creates validatable items and invokes then initialization.
        /// It is better for derived class to override this method than the constructor.
        /// This method calls from constructor. All fields are not initialized yet, be careful.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            // The tool list starts as an empty list and only a read-only item wrapper is kept, so
            // callers change the list's contents through ToolList but cannot replace the list
            // itself.
            this.toolListItem = new ValidatableDataContextItem<List<UcRibbonToolInstanceSettings>>("ToolList", new List<UcRibbonToolInstanceSettings>()).TypedReadOnly;
            // Items without a default start at the type default: null for strings, the zero member
            // for the enums.
            this.dialogBoxLaucherKeyItem = new ValidatableDataContextItem<string>("DialogBoxLaucherKey");
            this.layoutAlignmentItem = new ValidatableDataContextItem<UcRibbonGroupLayoutAlignment>("LayoutAlignment");
            this.layoutDirectionItem = new ValidatableDataContextItem<UcRibbonGroupToolLayoutDirection>("LayoutDirection");
            this.preferredToolSizeItem = new ValidatableDataContextItem<UcRibbonToolSize>("PreferredToolSize");
            this.keyTipItem = new ValidatableDataContextItem<string>("KeyTip");

            // Each item must be added to InternalContext to be visible through the context; a
            // field created but not added is only reachable through its property.
            this.InternalContext.Add(this.keyTipItem);
            this.InternalContext.Add(this.preferredToolSizeItem);            
            this.InternalContext.Add(this.layoutDirectionItem);
            this.InternalContext.Add(this.layoutAlignmentItem);
            this.InternalContext.Add(this.dialogBoxLaucherKeyItem);
            this.InternalContext.Add(this.toolListItem);
        }

        #region Public properties
        /// <summary>
        /// Gets or sets LayoutDirection
        /// </summary>
        public UcRibbonGroupToolLayoutDirection LayoutDirection
        {
            get { return this.layoutDirectionItem.ContextItemValue; }
            set { this.layoutDirectionItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Gets or sets LayoutAlignment
        /// </summary>
        public UcRibbonGroupLayoutAlignment LayoutAlignment
        {
            get { return this.layoutAlignmentItem.ContextItemValue; }
            set { this.layoutAlignmentItem.ContextItemValue = value; }
        }
        /// <summary>
        /// gets or sets PreferredToolSize
        /// </summary>
        public UcRibbonToolSize PreferredToolSize
        {
            get { return this.preferredToolSizeItem.ContextItemValue; }
            set { this.preferredToolSizeItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Gets or sets DialogBoxLaucherKey
        /// </summary>
        public string DialogBoxLaucherKey
        {
            get { return this.dialogBoxLaucherKeyItem.ContextItemValue; }
            set { this.dialogBoxLaucherKeyItem.ContextItemValue = value; }
        }
        /// <summary>
        /// Gets ToolList
        /// </summary>
        public List<UcRibbonToolInstanceSettings> ToolList
        {
            // No setter: the list instance is fixed at initialization, and callers edit it in
            // place.
            get { return this.toolListItem.ContextItemValue; }
        }
        /// <summary>
        /// Gets or sets KeyTip
        /// </summary>
        public string KeyTip
        {
            get { return this.keyTipItem.ContextItemValue; }
            set { this.keyTipItem.ContextItemValue = value; }
        }
        #endregion
    }
}
