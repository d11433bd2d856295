using System;
using System.Diagnostics.CodeAnalysis;

namespace CommonComponents.Templates.Operation.Engine
{
	/// <summary>
	/// Атрибут используемый для связи свойства объекта и поименованного параметра.
	/// </summary>
	[AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
	public sealed class OperationParameterAttribute : Attribute
	{
		/// <summary>
		/// Имя параметра в операции. Если параметр не будет задан, то в фильтр будут попадать все параметры операции.
		/// </summary>
		string name;

		/// <summary>
		/// Without a name the parameter filter takes all operation parameters.
		/// </summary>
		public OperationParameterAttribute()
			: base()
		{
		}

		public OperationParameterAttribute(string name)
			: base()
		{
			this.name = name;
		}

		public string Name
		{
			get { return this.name; }
			set { this.name = value; }
		}
	}
}
