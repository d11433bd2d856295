using System;

using GARVANEX.Common.Utils;

using CommonComponents.Authorization;

namespace GARVANEX.Authorization.Common
{
	/// <summary>
	/// Методы-расширения.
	/// </summary>
	public static class Extensions
	{
		/// <summary>
		/// Получить тип объекта прав
		/// </summary>
		/// <param name="permission">Объект прав</param>
		/// <returns>Тип объекта прав</returns>
		public static PermissionType GetPermissionType(this PermissionObject permission)
		{
			// A Role is assignable to Task, so it must be tested before Task; reordering these
			// checks would report every role as a task.
			Check.Assert(permission != null, () => new ArgumentNullException("permission"));

			if (permission is Role) return PermissionType.Role;
			if (permission is Task) return PermissionType.Task;
			if (permission is Operation) return PermissionType.Operation;

			// Reached for any other PermissionObject subtype, or for a subtype of Operation.
			throw new InvalidOperationException();
		}

		/// <summary>
		/// Получить префикс объекта прав
		/// </summary>
		/// <param name="permission">Объект прав</param>
		/// <returns>Префикс объекта прав</returns>
		public static char GetPrefix(this PermissionObject permission)
		{
			Check.Assert(permission != null, () => new ArgumentNullException("permission"));

			// Role precedes Task for the same reason as in GetPermissionType. These letters must
			// match the ones Parse accepts.
			if (permission is Role) return 'r';
			if (permission is Task) return 't';
			if (permission is Operation) return 'o';

			throw new InvalidOperationException();
		}

		/// <summary>
		/// Получить префикс объекта прав из контекста авторизации
		/// </summary>
		/// <param name="context">Контекст авторизации</param>
		/// <returns>Префикс объекта прав</returns>
		public static char GetPrefix(this AuthorizationContext context)
		{
			Check.Assert(context != null, () => new ArgumentNullException("context"));

			// Uses the same letters as the PermissionObject overload, so both GetFullName
			// overloads agree for equal objects.
			switch (context.PermissionType)
			{
				case PermissionType.Role:
					return 'r';
				case PermissionType.Task:
					return 't';
				case PermissionType.Operation:
					return 'o';
				default:
					// Thrown for None and for any combined flag value, such as Role | Task.
					throw new InvalidOperationException();
			}
		}

		/// <summary>
		/// Сравнивает объект прав на соответствие контексту авторизации
		/// </summary>
		/// <param name="permission">Объект прав</param>
		/// <param name="context">Контекст авторизации</param>
		public static bool CompareTo(this PermissionObject permission, AuthorizationContext context)
		{
			// Subsystem and Name are compared ordinally and case-sensitively, while Parse accepts
			// the prefix letter in either case. A null permission throws ArgumentNullException; a
			// null context throws NullReferenceException.
			return (permission.GetPermissionType() == context.PermissionType &&
				permission.Subsystem == context.Subsystem && permission.Name == context.Name);
		}

		/// <summary>
		/// Получение полного имени контекста, включая префикс для задачи, роли или операции
		/// </summary>
		/// <param name="context">Контекст авторизации</param>
		/// <returns>Полное имя контекста, включая префикс</returns>
		public static string GetFullName(this AuthorizationContext context)
		{
			// Example: a Role context with Subsystem "Sales" and Name "Admin" gives
			// "r:Sales.Admin", which Parse turns back into an equal context.
			return string.Format("{0}:{1}.{2}", context.GetPrefix(), context.Subsystem, context.Name);
		}

		/// <summary>
		/// Получение полного имени объекта прав
		/// </summary>
		/// <param name="permission">Объект прав</param>
		/// <returns>Полное имя объекта прав</returns>
		public static string GetFullName(this PermissionObject permission)
		{
			return string.Format("{0}:{1}.{2}", permission.GetPrefix(), permission.Subsystem, permission.Name);
		}

	}
}
