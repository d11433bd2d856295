namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
	using System;
	using CommonComponents.Uc.Infrastructure.Interface.Contexts;

	/// <summary>
	/// Операция в очереди операций
	/// </summary>
	internal class QueueOperation
	{
		/// <summary>
		/// Возвращает узел
		/// </summary>
		internal NavigationNodeContext Node { get; private set; }

		/// <summary>
		/// Возвращает момент добавления операции в очередь
		/// </summary>
		internal DateTime RegistrationDateTime { get; private set; }

		/// <summary>
		/// Инициализирует объект со значениями по умолчанию
		/// </summary>
		/// <param name="node">Узел для обработки</param>
		internal QueueOperation(NavigationNodeContext node)
		{
			// The node is mandatory; every queued operation therefore has a node to refresh.
			if (node == null)
			{
				throw new ArgumentNullException("node должен быть задан");
			}

			Node = node;
			// Local time is recorded at construction, not when the operation is added to the
			// queue.
			RegistrationDateTime = DateTime.Now;
		}
	}
}
