#pragma warning disable 1591
using System;
using System.Collections.Generic;
using System.Reflection;
using CommonComponents.Shared;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Значение, описывающее информацию о данных загруженнного модуля.
	/// </summary>
	public sealed class LoadedServerModuleInfo
	{
		private Assembly assembly;
		private List<Type> moduleTypes;

		/// <summary>
		/// Создает экземпляр класса.
		/// </summary>
		public LoadedServerModuleInfo(Assembly assembly, IEnumerable<Type> moduleTypes)
		{
			this.assembly = assembly;
			// A null sequence gives an empty type list rather than an exception; the list is
			// always a private copy, so later changes to the caller's sequence do not reach it.
			this.moduleTypes = new List<Type>();
			if (moduleTypes != null)
				this.moduleTypes.AddRange(moduleTypes);
		}

		/// <summary>
		/// Создает копию существующего экземпляра класса.
		/// </summary>
		public LoadedServerModuleInfo(LoadedServerModuleInfo toCopy)
		{
			this.assembly = toCopy.assembly;
			// Copies the type list so the two instances never share it; the assembly reference
			// itself is shared.
			this.moduleTypes = new List<Type>(toCopy.moduleTypes);
		}

		/// <summary>
		/// Возвращает загруженную сборку.
		/// </summary>
		public Assembly Assembly { get { return assembly; } }
		/// <summary>
		/// Возвращает типы, организованные в модулях.
		/// </summary>
		public IList<Type> ModuleTypes { get { return moduleTypes.AsReadOnly(); } }
	}
}
