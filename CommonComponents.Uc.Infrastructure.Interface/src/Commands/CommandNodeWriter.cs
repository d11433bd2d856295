using System;

using CommonComponents.Shared;
using CommonComponents.Instrumentation;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
	/// <summary>
	/// Writer для работы с CommandNode. Обеспечивает расширенный доступ к контексту
	/// </summary>
	public class CommandNodeWriter: CommandNode
	{   
		/// <summary>
		/// Создать новый объект на основе контекста команды.
		/// </summary>
		public CommandNodeWriter(IDataContext context):base(context)
		{
			// The base constructor has already received context before this check runs.
			if (context == null)
				throw new ArgumentNullException("context");
			
			// The helper writes into the same context the base CommandNode was built on, so values
			// written here are seen through the node.
			this.context = new DataContextHelper(context);
		}


        /// <summary>
        /// Доступ к внутреннему контексту команды. На его основе создается CommandNode
        /// </summary>
        public IDataContext InternalContext
        {  
            get { return context.InternalContext; }    
        }

		/// <summary>
		/// Имя команды. Отображается клиенту
		/// </summary>
		public string Name
		{
			// Setters only: this type writes command data; reading goes through CommandNode.
			set { context.Acquire<string>("Name").ContextItemValue = value; }
		}

		/// <summary>
		/// Длинное имя команды. Содержит всю цепочку команд
		/// </summary>
		public string FullName
		{
			set { context.Acquire<string>("FullName").ContextItemValue = value; }
		}

        /// <summary>
        /// true, если доступно выполнение команды. Часто меняется динамически.
        /// </summary>
        public bool Enabled
        {
            set { context.Acquire<bool>("Enabled").ContextItemValue = value; }
        }

		/// <summary>
		/// Возможность показывать пользователю.
		/// </summary>
		public bool Visible
        {
			set { context.Acquire<bool>("Visible").ContextItemValue = value; }
		}

		/// <summary>
		/// Получить подготовленный внутренний объект
		/// </summary>
		public CommandNode CommandNode
        {
			// Before AddPreparedNode has been called, this reads through Acquire on a missing
			// item.
			get { return context.Acquire<CommandNode>("PreparedNode").ContextItemValue; }
		}

		/// <summary>
		/// Добавить подготовленную команду
		/// </summary>
		public void AddPreparedNode()
        {
			// Add is used rather than Acquire, so the prepared node is meant to be added only
			// once; the node wraps the shared context with CanAddItem set.
			context.Add(new TypedDataContextItem<CommandNode>(
				"PreparedNode", new CommandNode(new DataContextRoWrapper(context.InternalContext, new DataContextRoWrapperOptions() { CanAddItem = true }))));
		}

		private DataContextHelper context;
	}
}
