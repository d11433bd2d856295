/*
 * Copies a navigation tree read from XML into folder contexts: XmlSerializer fills each node's
 * attributes and its nested Folder elements, and FillDataContextWithChilds then walks the tree
 * depth-first. Each node first writes its own values into its context through FillData, then
 * builds one child context per nested folder, fills it recursively and only after that adds it to
 * the parent's Folders, so Folders keeps the XML order and holds filled contexts. The two
 * overloads differ only in where a child context comes from: the parent context's
 * ChildFolderFactory, or a caller-supplied factory that receives the child's XML node.
 */
namespace CommonComponents.Uc.Infrastructure.Library.Contexts.Serialization
{
    using System;
    using System.Xml.Serialization;
    using System.Diagnostics;
    using System.ComponentModel;

    using CommonComponents.Shared;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;

    /// <summary>
    /// Контекст класса папки в структуре файла xml 
    /// </summary>
    [XmlType(Namespace = "CommonComponents.Uc.Infrastructure.Interface.Contexts")]
    [DebuggerStepThrough]
    [DesignerCategory("code")]
    [Serializable]
    public class NavigationTreeFolderType
    {
        /// <summary>
        /// Stays null when the element has no nested Folder elements; both fill methods check for
        /// null before iterating.
        /// </summary>
        private NavigationTreeFolderType[] folderField;
        private string folderNameField;
        private string ufNameField;
        private byte orderIdField;
        private string descriptionField;
        private string imageKeyField;
        private string rmNameField;
        private bool expandedField;

        /// <summary>
        /// These defaults apply whenever the matching attribute is absent from the XML: a folder
        /// without orderId gets 255 and a folder without expanded counts as expanded.
        /// </summary>
        public NavigationTreeFolderType()
        {
            this.expandedField = true;
            this.orderIdField = byte.MaxValue;
        }

        /// <summary>
        /// Вложенные папки.
        /// </summary>
        [XmlElement("Folder")]
        public NavigationTreeFolderType[] Folder
        {
            // Each nested Folder element becomes one array item, in document order, and each item
            // carries its own nested array.
            get
            {
                return this.folderField;
            }

            set
            {
                this.folderField = value;
            }
        }

        /// <summary>
        /// Имя папки.
        /// </summary>
        [XmlAttribute]
        public string folderName
        {
            get
            {
                return this.folderNameField;
            }

            set
            {
                this.folderNameField = value;
            }
        }

        /// <summary>
        /// Текст заголовка папки.
        /// </summary>
        [XmlAttribute]
        public string ufName
        {
            get
            {
                return this.ufNameField;
            }

            set
            {
                this.ufNameField = value;
            }
        }

        /// <summary>
        /// Порядковый номер.
        /// </summary>
        [XmlAttribute]
        public byte orderId
        {
            get
            {
                return this.orderIdField;
            }

            set
            {
                this.orderIdField = value;
            }
        }

        /// <summary>
        /// Комментарии.
        /// </summary>
        [XmlAttribute]
        public string description
        {
            get
            {
                return this.descriptionField;
            }

            set
            {
                this.descriptionField = value;
            }
        }

        /// <summary>
        /// Связь с изображением папки в ResourceManager.
        /// </summary>
        [XmlAttribute]
        public string imageKey
        {
            get
            {
                return this.imageKeyField;
            }

            set
            {
                this.imageKeyField = value;
            }
        }

        /// <summary>
        /// Имя ResourceManager.
        /// </summary>
        [XmlAttribute]
        public string rmName
        {
            get
            {
                return this.rmNameField;
            }

            set
            {
                this.rmNameField = value;
            }
        }

        /// <summary>
        /// Развернута ли папка.
        /// </summary>
        [XmlAttribute]
        [DefaultValue(true)]
        public bool expanded
        {
            // DefaultValue(true) together with the constructor default means a missing attribute
            // reads as true, and XmlSerializer leaves the attribute out when writing a true value.
            get
            {
                return this.expandedField;
            }

            set
            {
                this.expandedField = value;
            }
        }

        /// <summary>
        /// Добавить папке вложенные папки.
        /// </summary>
        /// <param name="context">Папка содержащая вложенные папки.</param>
        public virtual void FillDataContextWithChilds(NavigationFolderContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The parent is filled before its children are touched, so its values are already set
            // when child contexts are created from it.
            this.FillData(context);

            if (this.Folder != null)
            {
                foreach (var folder in this.Folder)
                {
                    // The parent context creates the child context; the child XML node then fills
                    // it and its whole subtree before it is added.
                    var folderContext = context.ChildFolderFactory();
                    folder.FillDataContextWithChilds(folderContext);
                    context.Folders.Add(folderContext);
                }
            }
        }

        /// <summary>
        /// Добавить папке вложенные папки используя фабрику.
        /// </summary>
        /// <param name="context">Папка содержащая вложенные папки.</param>
        /// <param name="factory">Фабрика для создания папок.</param>
        public virtual void FillDataContextWithChilds(NavigationFolderContext context, ParameterizedFactoryHandler<NavigationFolderContext, NavigationTreeFolderType> factory)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            if (factory == null)
            {
                throw new ArgumentNullException("factory");
            }

            this.FillData(context);

            if (this.Folder != null)
            {
                foreach (var folder in this.Folder)
                {
                    // The factory receives the XML node, so the caller can pick the context per
                    // node; the same factory is passed down to every level.
                    var folderContext = factory(folder);
                    folder.FillDataContextWithChilds(folderContext, factory);
                    context.Folders.Add(folderContext);
                }
            }
        }

        /// <summary>
        /// Заполнить контекст папки данными текущей папки.
        /// </summary>
        /// <param name="context">Контекст папки.</param>
        public virtual void FillData(NavigationFolderContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // Writes seven values under fixed key names; code that reads the folder context must
            // use these same keys.
            DataContextHelper contextHelper = new DataContextHelper(context);
            contextHelper.Acquire<string>("FolderName").ContextItemValue = this.folderName;
            // The byte widens to int without loss, so the default orderId is stored as 255.
            contextHelper.Acquire<int>("OrderId").ContextItemValue = this.orderId;
            contextHelper.Acquire<string>("UfName").ContextItemValue = this.ufName;
            contextHelper.Acquire<string>("ImageKey").ContextItemValue = this.imageKey;
            contextHelper.Acquire<string>("ResourceManagerName").ContextItemValue = this.rmName;
            contextHelper.Acquire<string>("Description").ContextItemValue = this.description;
            contextHelper.Acquire<bool>("IsExpanded").ContextItemValue = this.expanded;
        }
    }
}
