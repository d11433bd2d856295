/*
 * Ribbon tool context that also carries a Windows Forms Control and a control name as data context
 * items, so both are kept alongside the tool's other settings.
 */
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Shared;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public class UcRibbonControlContainerToolContext : UcRibbonToolContext
    {
        ITypedDataContextItem<string> controlNameItem;
        ITypedDataContextItem<Control> controlItem;

        /// <summary>
        /// Passes null as the command name, which becomes the value of the CommandName item.
        /// </summary>
        public UcRibbonControlContainerToolContext(PresentationContext owner, string visualizationItemName)
            : base(owner, visualizationItemName, null)
        {
        }

        public UcRibbonControlContainerToolContext(PresentationContext owner, string visualizationItemName, string commandName)
            : base(owner, visualizationItemName, commandName)
        {
        }

        /// <summary>
        /// Called from the VisualizationElementBase constructor, so these two items are added
        /// before UcRibbonToolContext's constructor adds its command, image and publisher items.
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();

            controlNameItem = new ValidatableDataContextItem<string>("ControlName");
            controlItem = new ValidatableDataContextItem<Control>("Control");

            InternalContext.Add(controlItem);
            InternalContext.Add(controlNameItem);            
        }

        /// <summary>
        /// Backed by controlItem; assigning a control goes through that item rather than a field.
        /// </summary>
        public Control Control
        {
            get { return controlItem.ContextItemValue; }
            set { controlItem.ContextItemValue = value; }
        }

        public string ControlName
        {
            get { return controlNameItem.ContextItemValue; }
            set { controlNameItem.ContextItemValue = value; }
        }
    }
}
