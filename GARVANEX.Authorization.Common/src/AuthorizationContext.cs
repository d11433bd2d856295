using System;
using CommonComponents.Authorization;

namespace GARVANEX.Authorization.Common
{
	/// <summary>
	/// Представляет контекст авторизации (для универсальности
	/// авторизации вместо строкового представления задачи, роли и операции
	/// предлагается использовать экземпляры данного класса)
	/// </summary>
	public class AuthorizationContext
	{
		/// <summary>
		/// Тип объекта прав
		/// </summary>
		public PermissionType PermissionType { get; set; }

		/// <summary>
		/// Подсистема, в зону ответственности которой входит объект прав
		/// </summary>
		public string Subsystem { get; set; }

		/// <summary>
		/// Имя объекта прав
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// Конструктор по объекту прав
		/// </summary>
		/// <param name="permissionObject">Объект прав</param>
		public AuthorizationContext(PermissionObject permissionObject)
		{
			// Throws InvalidOperationException for a PermissionObject that is not a Role, Task or
			// Operation.
			PermissionType = permissionObject.GetPermissionType();
			Subsystem = permissionObject.Subsystem;
			Name = permissionObject.Name;
		}

		/// <summary>
		/// Конструктор инициализации
		/// </summary>
		/// <param name="permissionType">Тип объекта прав</param>
		/// <param name="subsystem">Подсистема, в зону ответственности которой входит объект прав</param>
		/// <param name="objectName">Имя объекта прав</param>
		public AuthorizationContext(PermissionType permissionType, string subsystem, string objectName)
		{
			PermissionType = permissionType;
			Subsystem = subsystem;
			Name = objectName;
		}

		/// <summary>
		/// Разбирает строку, содержащую полное имя контекста вида r|t|o:Subsystem.Name
		/// в контекст авторизации.
		/// </summary>
		public static AuthorizationContext Parse(string context)
		{
			// An empty string is reported as ArgumentNullException too.
			if (string.IsNullOrEmpty(context))
			{
				throw new ArgumentNullException("context");
			}

			// ищем позиции разделителей
			int prefixIndex = context.IndexOf(':');
			// Splitting happens at the first dot after the colon, so the subsystem can't contain
			// dots but the name can. "t:Sales.Orders.Edit" gives subsystem "Sales" and name
			// "Orders.Edit".
			int subsystemIndex = context.IndexOf('.', prefixIndex + 1);

			// делим контекст на префикс, имя подсистемы и имя проитости
			string prefix = context.Substring(0, prefixIndex);
			// With no colon, or no dot after it, an index is -1 and Substring throws
			// ArgumentOutOfRangeException instead of the ArgumentException below.
			string subsystemName = context.Substring(prefixIndex + 1, subsystemIndex - prefixIndex - 1);
			string objectName = context.Substring(subsystemIndex + 1);

			// проверяем контекст на корректность
			if (subsystemName.Length == 0 || objectName.Length == 0)
			{
				throw new ArgumentException("Не удалось разобрать контекст авторизации: " + context, "context");
			}

			// определим тип
			PermissionType permissionType;
			// The prefix letter is matched in either case, so "R:Sales.Admin" is read as a role.
			if (string.Equals(prefix, "r", StringComparison.OrdinalIgnoreCase))
			{
				permissionType = PermissionType.Role;
			}
			else if (string.Equals(prefix, "t", StringComparison.OrdinalIgnoreCase))
			{
				permissionType = PermissionType.Task;
			}
			else if(string.Equals(prefix, "o", StringComparison.OrdinalIgnoreCase))
			{
				permissionType = PermissionType.Operation;
			}
			else
			{
				throw new ArgumentException("Не удалось определить тип контекста авторизации: " + context, "context");
			}

			// сформируем контекст
			return new AuthorizationContext(permissionType, subsystemName, objectName);
		}
	}
}
