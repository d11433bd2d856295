#pragma warning disable 1591
using System;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Аннотация публикуемого сервиса.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false)]
	public sealed class HostServiceAttribute : Attribute
	{
		/// <summary>
		/// Stays null when the parameterless constructor is used.
		/// </summary>
		private Type registerAs;
		/// <summary>
		/// False unless set through the named property in the attribute usage.
		/// </summary>
		private bool addOnDemand;

		/// <summary>
		/// Создает экземпляр класса.
		/// </summary>
		public HostServiceAttribute() { }

		/// <summary>
		/// Создает экземпляр класса.
		/// </summary>
		/// <param name="registerAs">Тип, под которым необходимо регистрировать сервис.</param>
		public HostServiceAttribute(Type registerAs)
		{
			// Null is accepted here and is kept as is.
			this.registerAs = registerAs;
		}

		/// <summary>
		/// Возвращает тип, под которым необходимо регистрировать сервис.
		/// </summary>
		public Type RegisterAs { get { return registerAs; } }
		/// <summary>
		/// Возвращает или задает признак необходимости добавления сервиса в контейнер по требованию.
		/// </summary>
		public bool AddOnDemand { get { return addOnDemand; } set { addOnDemand = value; } }
	}
}
