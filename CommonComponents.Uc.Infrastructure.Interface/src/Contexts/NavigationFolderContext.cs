/*
 * Navigation folder holding a name and a list of child folders; the name lives in the data context
 * helper handed to Initialize, the children in an ordinary list.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	[Serializable]
	public class NavigationFolderContext: NavigationNodeContext
	{
		public NavigationFolderContext()
			: this(null, false)
		{	
		}

		public NavigationFolderContext(IDataContext parentContext, bool hideParentContext)
			: base(parentContext, hideParentContext)
		{
			 folders = new List<NavigationFolderContext>();
		}

		DataContextHelper context;

		/// <summary>
		/// FolderName works only after this has stored the helper; until then the field is null.
		/// </summary>
		protected override void Initialize(DataContextHelper context)
		{
			this.context = context;
		}

		/// <summary>
		/// Virtual so derived folders can create children of their own type; the default child has
		/// no parent context.
		/// </summary>
		public virtual NavigationFolderContext  ChildFolderFactory()
		{
			return new NavigationFolderContext();
		}                    

        // Имя папки (уникально в пределах родительского контекста)
        public string FolderName    
        {
			get { return context.Acquire<string>("FolderName").ContextItemValue; }
			protected set { context.Acquire<string>("FolderName").ContextItemValue = value; }
		}

		List<NavigationFolderContext> folders;

		public List<NavigationFolderContext> Folders
		{
			get { return folders; }  
		}
	}
}
