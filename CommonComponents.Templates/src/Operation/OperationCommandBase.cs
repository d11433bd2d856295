using CommonComponents.Templates.Operation.Engine;

namespace CommonComponents.Templates.Operation
{
	/// <summary>
	/// Предоставляет базовую коллекцию команд для дефолтной операции.
	/// </summary>
	public abstract class OperationCommandBase<TContext>: BatchStatement
		where TContext: BatchStatementExecutionContext, new()
	{
		/// <summary>
		/// Выполняет вычисления на основе команды, определенные в package.xml и данных, собранных через комманды.
		/// </summary>
		public abstract void Execute(TContext context);

		/// <summary>
		/// Создает контекст данного BatchStatement в рамках операции.
		/// </summary>
		/// <returns> Контекст.</returns>
		public sealed override BatchStatementExecutionContext CreateContext()
		{
			// The new() constraint lets each command make its own typed context.
			return new TContext();
		}

		/// <summary>
		/// Исполняет этот BatchStatement и возвращает контроль над операций батч-стейтментам.
		/// </summary>
		/// <param name="context">Контекст данного BatchStatement.</param>
		public sealed override void ExecuteInternal(BatchStatementExecutionContext context)
		{
			// The cast assumes the context came from CreateContext; a context of another type
			// throws InvalidCastException.
			Execute((TContext)context);
		}
		
	}


}
