using System;
using CommonComponents.Shared;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Контекст, предоставляющий доступ к ленчикам биллиарда для конкретного окна.
    /// </summary>
    public class RibbonVisualizationContext : VisualizationElementBase
    {
        /// <summary>
        /// RibbonToolBarsManager
        /// </summary>
        private ITypedDataContextItem<object> toolBarManagerItem;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Presentation context that contains this context</param>
        public RibbonVisualizationContext(PresentationContext owner)
            : this(owner, System.Guid.NewGuid().ToString())
        { }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="owner">Presentation context that contains this context</param>
        /// <param name="visualizationItemName">Unique visualization element name.</param>
        public RibbonVisualizationContext(PresentationContext owner, string visualizationItemName)
            : base(owner, "InfragisticRibonProvider", visualizationItemName)
        { }

        /// <summary>
        /// Method creates validatable items and invokes then initialization.
        /// It is better for derived class to override this method than the constructor.
        /// This method calls from constructor. All fields are not initialized yet, be careful.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
            // Typed as object so this context does not depend on a specific toolbar manager type;
            // callers cast it to the type they expect.
            this.toolBarManagerItem = new ValidatableDataContextItem<object>("ToolBarManager");
            this.InternalContext.Add(this.toolBarManagerItem);
        }

        /// <summary>
        /// Gets or sets ToolBarManager.
        /// </summary>
        public virtual object ToolBarManager
        {
            get { return this.toolBarManagerItem.ContextItemValue; }
            set { this.toolBarManagerItem.ContextItemValue = value; }
        }
    }
}
