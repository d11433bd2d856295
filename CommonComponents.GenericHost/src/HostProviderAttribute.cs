/*
 * Marks a class, at most once and not inherited by subclasses, with a contract type, a string key
 * and a default flag, each kept in a private field behind a settable property.
 */
#pragma warning disable 1591
using System;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Аннотация публикуемого провайдера.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
	public class HostProviderAttribute : Attribute
	{
		private Type contract;
		private string key;
		private bool byDefault;

		/// <summary>
		/// Создает экземпляр класса.
		/// </summary>
		public HostProviderAttribute() { }

		/// <summary>
		/// The only constructor sets nothing, so a property left unset reads null for Contract and
		/// Key and false for ByDefault.
		/// </summary>
		public Type Contract { get { return contract; } set { contract = value; } }
		public string Key { get { return key; } set { key = value; } }
		public bool ByDefault { get { return byDefault; } set { byDefault = value; } }
	}
}
