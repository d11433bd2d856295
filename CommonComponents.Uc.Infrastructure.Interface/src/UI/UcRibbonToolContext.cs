using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using System.Windows.Forms;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    /// <summary>
    /// Represents base class for ribbon tool contexts.
    /// </summary>
    public abstract class UcRibbonToolContext : VisualizationElementBase
    {
        private ITypedDataContextItem<string> commandNameItem;
        private ITypedDataContextItem<string> imageNameItem;
        private ITypedDataContextItem<string> largeImageNameItem;
        private ITypedDataContextItem<string> smallImageNameItem;
        private ITypedDataContextItem<string> largeBackgroundImageNameItem;
        private ITypedDataContextItem<string> smallBackgroundImageNameItem;
        private ITypedDataContextItem<bool> showInQuickToolBarItem;
        private ITypedDataContextItem<List<UcRibbonToolPublisher>> toolPublisherListItem;
        private ITypedDataContextItem<string> largeAppearanceNameItem;
        private ITypedDataContextItem<string> smallAppearanceNameItem;
        private ITypedDataContextItem<UcRibbonToolFrame> toolFrameItem;
        private ITypedDataContextItem<string> keyTipItem;
        ITypedDataContextItem<Shortcut> shortcutItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="UcRibbonToolContext"/> class.
        /// </summary>
        /// <param name="owner">The owner of a ribbon tool.</param>
        /// <param name="visualizationItemName">The name of a ribbon tool.</param>
        /// <param name="commandName">The command name associated with ribbon tool.</param>
        protected UcRibbonToolContext(PresentationContext owner, string visualizationItemName, string commandName)
            : base(owner, "InfragisticRibonButtonProvider", visualizationItemName)
        {
            // This runs after Initialize has already been called from the base constructor. An
            // Initialize override in a subclass therefore cannot read these items.
            InitializeCommandItem(commandName);
        }

        private void InitializeCommandItem(string commandName)
        {
            // CommandName is read-only once created, so it can be set only through the constructor
            // and may be null.
            commandNameItem = new ValidatableDataContextItem<string>("CommandName", commandName).TypedReadOnly;
            imageNameItem = new ValidatableDataContextItem<string>("ImageName");
            largeImageNameItem = new ValidatableDataContextItem<string>("LargeImageName");
            smallImageNameItem = new ValidatableDataContextItem<string>("SmallImageName");
            largeBackgroundImageNameItem = new ValidatableDataContextItem<string>("LargeBackgroundImageName");
            smallBackgroundImageNameItem = new ValidatableDataContextItem<string>("SmallBackgroundImageName");
            showInQuickToolBarItem = new ValidatableDataContextItem<bool>("ShowInQuickToolBar", false);
            // The publisher list is a read-only item, so the list instance itself never changes.
            // That lets it serve as the lock object for every publisher operation below.
            toolPublisherListItem = new ValidatableDataContextItem<List<UcRibbonToolPublisher>>(
                "ToolPublisherList", new List<UcRibbonToolPublisher>()).TypedReadOnly;
            largeAppearanceNameItem = new ValidatableDataContextItem<string>("LargeAppearanceName");
            smallAppearanceNameItem = new ValidatableDataContextItem<string>("SmallAppearanceName");
            toolFrameItem = new ValidatableDataContextItem<UcRibbonToolFrame>("ToolFrame", 
              UcRibbonToolFrame.NoFrame);
            keyTipItem = new ValidatableDataContextItem<string>("KeyTip");
            shortcutItem = new ValidatableDataContextItem<Shortcut>("Shortcut", Shortcut.None);

            InternalContext.Add(shortcutItem);
            InternalContext.Add(keyTipItem);
            InternalContext.Add(toolFrameItem);
            InternalContext.Add(smallAppearanceNameItem);
            InternalContext.Add(largeAppearanceNameItem);
            InternalContext.Add(toolPublisherListItem);
            InternalContext.Add(showInQuickToolBarItem);
            InternalContext.Add(commandNameItem);
            InternalContext.Add(imageNameItem);
            InternalContext.Add(largeImageNameItem);
            InternalContext.Add(smallImageNameItem);
            InternalContext.Add(largeBackgroundImageNameItem);
            InternalContext.Add(smallBackgroundImageNameItem);
        }

        /// <summary>
        /// Called from inside constructor used to add any additional member intialization code
        /// </summary>
        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Gets the command name which gets invoked when ribbon tool is clicked.
        /// </summary>
        public string CommandName
        {
            get { return commandNameItem.ContextItemValue; }
        }

        /// <summary>
        /// Gets or sets the name of the image to be shown on the tool.
        /// </summary>
        public string ImageName
        {
            get { return imageNameItem.ContextItemValue; }
            set { imageNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the name of the image to be shown on the ribbon tool when it is
        /// rendered as large.
        /// </summary>
        public string LargeImageName
        {
            get { return largeImageNameItem.ContextItemValue; }
            set { largeImageNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the name of the image to be shown on the tool when it is
        /// rendered as small.
        /// </summary>
        public string SmallImageName
        {
            get { return smallImageNameItem.ContextItemValue; }
            set { smallImageNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the value that indicates when the tool's frame should appear.
        /// </summary>
        public UcRibbonToolFrame ToolFrame
        {
            get { return toolFrameItem.ContextItemValue; }
            set { toolFrameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the name of the background image to be shown on the tool when it is
        /// rendered as large.
        /// </summary>
        public string LargeBackgroundImageName
        {
            get { return largeBackgroundImageNameItem.ContextItemValue; }
            set { largeBackgroundImageNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the name of the background image to be shown on the tool when it is
        /// rendered as small.
        /// </summary>
        public string SmallBackgroundImageName
        {
            get { return smallBackgroundImageNameItem.ContextItemValue; }
            set { smallBackgroundImageNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the name of the appearance.
        /// </summary>
        public string LargeAppearanceName
        {
            get { return largeAppearanceNameItem.ContextItemValue; }
            set { largeAppearanceNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the name of the appearance for small tools.
        /// </summary>
        public string SmallAppearanceName
        {
            get { return smallAppearanceNameItem.ContextItemValue; }
            set { smallAppearanceNameItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a string used as a keyboard shortcut for Ribbon activation.
        /// </summary>
        public string KeyTip
        {
            get { return keyTipItem.ContextItemValue; }
            set { keyTipItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a keyboard shortcut that can be used to invoke the button directly.
        /// </summary>
        public Shortcut Shortcut
        {
            get { return shortcutItem.ContextItemValue; }
            set { shortcutItem.ContextItemValue = value; }
        }

        /// <summary>
        /// Publishes this tool in a tool container. This operation registers the tool in a
        /// framework.
        /// </summary>
        /// <param name="toolsContainerName">The container name in which the tool should be published.</param>
        /// <returns>
        /// <see cref="UcRibbonToolInstanceSettings"/> through which instance specific properties
        /// can be set.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// The exception is thrown when <paramref name="toolsContainerName"/> is <see langword="null"/>
        /// or <see cref="string.Empty"/>.
        /// </exception>
        /// <exception cref="InvalidOperationException">
        /// The exception is thrown when this tool has already been published in this container.
        /// </exception>
        public UcRibbonToolInstanceSettings Publish(string toolsContainerName)
        {
            if (string.IsNullOrEmpty(toolsContainerName))
            {
                throw new ArgumentNullException("toolsContainerName");
            }

            UcRibbonToolInstanceSettings settings;

            // The duplicate check and the add share one lock, so two concurrent publishes to the
            // same container cannot both succeed.
            lock (toolPublisherListItem.ContextItemValue)
            {
                // Container names are compared with ordinal, case-sensitive string equality.
                // "Main" and "main" count as different containers.
                if (toolPublisherListItem.ContextItemValue.Exists(i => i.ToolsContainerName == toolsContainerName))
                {
                    throw new InvalidOperationException(
                        string.Format("The tool [{0}] already published in container with name [{1}].",
                                      ItemName, toolsContainerName));
                }

                settings = new UcRibbonToolInstanceSettings(this);
                var publisher = new UcRibbonToolPublisher(toolsContainerName, settings);

                // ContainerName is set before the publisher becomes visible in the list. Anyone
                // reading the list therefore always sees settings that already carry their
                // container.
                settings.ContainerName = toolsContainerName;
                
                toolPublisherListItem.ContextItemValue.Add(publisher);
            }

            return settings;
        }

        /// <summary>
        /// Removes tool "container" settings publishers.
        /// </summary>
        /// <param name="toolsContainerName">The container name in which the tool should be published.</param>
        /// <returns>Number of removed settings.</returns>
        public int RemovePublishers(string toolsContainerName)
        {
            // A null or unknown container name removes nothing and returns 0. Each removed
            // publisher is marked for deletion before it leaves the list.
            lock (toolPublisherListItem.ContextItemValue)
            {
                return toolPublisherListItem.ContextItemValue.RemoveAll(item =>
                  {
                      if (item.ToolsContainerName == toolsContainerName)
                      {
                          item.MarkToDelete();
                          return true;
                      }
                      return false;
                  });
            }
        }

        /// <summary>
        /// Clears all publishers.
        /// </summary>
        public void ClearPublishers()
        {
            // Every publisher is marked for deletion, not just dropped, so holders of a publisher
            // can see that it is gone.
            lock (toolPublisherListItem.ContextItemValue)
            {
                toolPublisherListItem.ContextItemValue.RemoveAll(item =>
                  {
                      item.MarkToDelete();
                      return true;
                  });
            }
        }

        /// <summary>
        /// Returns collection of the tool publishers.
        /// </summary>
        public IEnumerable<UcRibbonToolPublisher> GetAllPublishers()
        {
            lock(toolPublisherListItem.ContextItemValue)
            {
                // This returns a copy taken under the lock. Callers can enumerate it while other
                // threads publish or remove.
                var list = new List<UcRibbonToolPublisher>(toolPublisherListItem.ContextItemValue);
                return list;
            }
        }
    }
}
