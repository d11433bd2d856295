using System;
using System.Collections.Generic;
using System.Linq;
using CommonComponents.Authorization;

namespace GARVANEX.Authorization.Common
{
	/// <summary>
	/// Набор общих функций, полезных для подсистем и клиентов, но которые не
	/// могут быть включены ни в CommonComponents, ни в GARVANEX.Authorization.Model,
	/// потому что, либо требуют доступ к их внутреннему состоянию, или, если бы
	/// они туда были включены, они вызовут циклических зависимостей.
	/// </summary>
	public static class CommonFunctions
	{
		/// <summary>
		/// Отфильтровывает объекты прав заданных
		/// типов и создает копию всех этих
		/// объектов. Если задача ссылается на
		/// задачи и операции, также создает копии
		/// и для этих объектов. При этом в скопированной
		/// задаче или операции не будет ссылок на исходный
		/// список объектов.
		/// </summary>
		/// <param name="permissions">Список объектов</param>
		/// <param name="permissionTypes">Типы объектов, которые необходимо оставить</param>
		/// <param name="makeCopy">Создавать ли копии объектов</param>
		/// <returns>Список объектов прав, относящихся к подсистеме, или их копий</returns>
		public static IList<PermissionObject> FilterSubsystemPermissionsByType(
			IEnumerable<PermissionObject> permissions, PermissionType permissionTypes, bool makeCopy)
		{
			// With no type flag set, the result is an empty list even if permissions is empty or
			// full.
			if (permissionTypes == PermissionType.None)
			{
				return new List<PermissionObject>();
			}

			// Roles and tasks share one dictionary keyed by Name only, so a role and a task with
			// the same name, or any repeated name, make Add throw ArgumentException.
			var taskAndRoles = new Dictionary<string, Task>();
			var operations = new Dictionary<string, Operation>();

			if ((permissionTypes & PermissionType.Role) != 0)
			{
				// The exact type is matched, so subclasses of Role, Task or Operation are never
				// selected.
				foreach (Task task in permissions.Where(p => p.GetType() == typeof(Role)))
				{
					taskAndRoles.Add(task.Name, task);
				}
			}

			if ((permissionTypes & PermissionType.Task) != 0)
			{
				foreach (Task task in permissions.Where(p => p.GetType() == typeof(Task)))
				{
					taskAndRoles.Add(task.Name, task);
				}
			}

			if ((permissionTypes & PermissionType.Operation) != 0)
			{
				foreach (Operation operation in
					permissions.Where(p => p.GetType() == typeof(Operation)))
				{
					operations.Add(operation.Name, operation);
				}
			}

			// В этом случае видов объектов не фильтруем и создаем копии для них,
			// если это необходимо
			Dictionary<string, Task> newTaskAndRoles = null;
			Dictionary<string, Operation> newOperations = null;
			// Without a copy, the relinking below overwrites the link lists of the original
			// objects.
			if (!makeCopy)
			{
				newTaskAndRoles = taskAndRoles;
				newOperations = operations;
			}
			else
			{
				newTaskAndRoles = new Dictionary<string, Task>();
				newOperations = new Dictionary<string, Operation>();

				foreach (Task task in taskAndRoles.Values)
				{
					Task newTask;
					// Keeps the concrete type, because GetPermissionType and GetPrefix tell roles
					// from tasks by type.
					if (task.GetType() == typeof(Role))
					{
						newTask = new Role();
					}
					else
					{
						newTask = new Task();
					}

					newTask.Subsystem = task.Subsystem;
					newTask.Name = task.Name;
					newTask.Description = task.Description;

					// The copy gets only these three fields. Its links are set in the loop below,
					// once every copy exists.
					newTaskAndRoles.Add(newTask.Name, newTask);
				}

				foreach (Operation operation in operations.Values)
				{
					var newOperation = new Operation();
					newOperation.Subsystem = operation.Subsystem;
					newOperation.Name = operation.Name;
					newOperation.Description = operation.Description;

					newOperations.Add(newOperation.Name, newOperation);
				}
			}

			// Незабудем поменять ссылки в задачах и операциях на новые ссылки,
			// чтобы новые задачи не ссылались в копиях на старые задачи и операции
			Func<string, Operation> newOperationSelector = operationName =>
			{
				Operation o;
				// Returns null for names outside the filtered set. Links to such objects are
				// dropped from the result.
				newOperations.TryGetValue(operationName, out o);
				return o;
			};
			Func<string, Task> newTaskOrRoleSelector = taskOrRoleName =>
			{
				Task o;
				newTaskAndRoles.TryGetValue(taskOrRoleName, out o);
				return o;
			};

			// Copies must all be created before this loop, or lookups would miss objects not yet
			// copied.
			foreach (Task oldTask in taskAndRoles.Values)
			{
				//  чтобы C# в Func не перепутал замыкание объектов на Permission
				Task currOldTask = oldTask;
				Task newTask = newTaskAndRoles[oldTask.Name];

				List<Operation> oldOperations = currOldTask.Operations;
				// Example: if a task links operations A and B but only A was selected, the new
				// task links only A.
				newTask.Operations = oldOperations.Select(o => newOperationSelector(o.Name))
					.Where(o => o != null).ToList();

				List<Task> oldChildTasks = currOldTask.ChildTasks;
				newTask.ChildTasks = oldChildTasks.Select(t => newTaskOrRoleSelector(t.Name))
					.Where(t => t != null).ToList();

				List<Task> oldParentTasks = currOldTask.ParentTasks;
				newTask.ParentTasks = oldParentTasks.Select(t => newTaskOrRoleSelector(t.Name))
					.Where(t => t != null).ToList();
			}

			// Relinks in the same way as the task loop, but only the Tasks list of each operation.
			foreach (Operation oldOperation in operations.Values)
			{
				//  чтобы C# в Func не перепутал замыкание объектов на Permission
				Operation currOldOperation = oldOperation;
				Operation newOperation = newOperations[oldOperation.Name];

				List<Task> oldTasks = currOldOperation.Tasks;
				newOperation.Tasks = oldTasks.Select(t => newTaskOrRoleSelector(t.Name))
					.Where(t => t != null).ToList();
			}

			// вернется объединение списков с объектами нужных типов
			return newTaskAndRoles.Values.Cast<PermissionObject>()
				.Union(newOperations.Values.Cast<PermissionObject>()).ToList();
		}
	}
}
