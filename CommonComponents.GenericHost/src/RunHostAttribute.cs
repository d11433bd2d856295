#pragma warning disable 1591
using System;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Аннотация запускаемого метода.
	/// </summary>
	[AttributeUsage(AttributeTargets.Method, AllowMultiple = false, Inherited = false)]
	public class RunHostAttribute : Attribute
	{
		/// <summary>
		/// Создает экземпляр класса.
		/// </summary>
		public RunHostAttribute()
		{
		}
	}
}
