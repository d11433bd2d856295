/*
 * Holds QueueOperation items in a list and hands them out oldest first, guarding every list access
 * with one lock object. Add appends, TryGetOperation removes and returns the head, Remove deletes
 * a given operation, and ContainsOperations reports whether any remain.
 */
namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
	using System;
	using System.Collections.Generic;
	using System.Linq;

	using CommonComponents.Uc.Infrastructure.Interface.Contexts;

	/// <summary>
	/// Очередь операций
	/// </summary>
	internal class RefreshOperationsQueue
	{
		#region Свойства

		/// <summary>
		/// Очередь операций
		/// </summary>
		private List<QueueOperation> _operationsQueue;
		#endregion

		#region Вспомогательные методы и функции

		/// <summary>
		/// The list is created on first use; the second null check inside the lock stops two
		/// threads that both saw null from creating two lists.
		/// </summary>
		private List<QueueOperation> Queue
		{
			get
			{
				if (_operationsQueue == null)
				{
					lock (_operationsQueue_lock)
					{
						if (_operationsQueue == null)
						{
							_operationsQueue = new List<QueueOperation>();
						}
					}
				}

				return _operationsQueue;
			}
		}
		#endregion

		#region Методы

		internal void Add(QueueOperation operation)
		{
			if (operation == null)
			{
				throw new ArgumentNullException("Операция должна быть задана: operation");
			}

			lock (_operationsQueue_lock)
			{
				this.Queue.Add(operation);
			}
		}

		internal bool TryGetOperation(out QueueOperation operation)
		{
			operation = null;

			lock (_operationsQueue_lock)
			{
				if (Queue.Count == 0)
				{
					return false;
				}

				operation = Queue[0];
				// Remove takes the same lock again, which works because Monitor locks are
				// reentrant; taking index 0 gives FIFO order, so after adding A then B, A comes
				// out first.
				Remove(Queue[0]);

				if (operation != null)
				{
					return true;
				}
			}

			return false;
		}

		internal void Remove(QueueOperation operation)
		{
			if (operation == null)
			{
				throw new ArgumentNullException("Операция должна быть задана: operation");
			}

			lock (_operationsQueue_lock)
			{
				// Removing an operation that is not queued does nothing.
				if (this.Queue.Contains(operation))
				{
					this.Queue.Remove(operation);
				}
			}
		}

		internal bool ContainsOperations
		{
			get
			{
				bool result;
				lock (_operationsQueue_lock)
				{
					result = Queue.Count > 0;
				}

				return result;
			}
		}
		#endregion

		private object _operationsQueue_lock = new Object();
	}
}
