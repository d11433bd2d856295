using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Query
{
	/// <summary>
	/// Describes a condition operation with its caption, icons, allowed operand names and argument
	/// count range.
	/// </summary>
	[Serializable]
	public class OperationInfo
	{
		#region static list

		public readonly static OperationInfo NoneOperation =
			new OperationInfo("none", "(без условий)", string.Empty, null, null, 0, 0);

		#endregion (static list)

		public OperationInfo(string id, string caption, string support, string smallImageKey, string largeImageKey, int minOccursArguments, int maxOccursArguments)
		{
			if (string.IsNullOrEmpty(id))
				throw new ArgumentException("id is null or empty.", "id");
			if (string.IsNullOrEmpty(caption))
				throw new ArgumentException("caption is null or empty.", "caption");

			Id = id;
			Caption = caption;
			// A null or empty support string gives one empty operand entry, not an empty
			// collection; "a;b" gives "a" and "b".
			SupportedOperands = new ReadOnlyCollection<string>(new List<string>((support ?? string.Empty).Split(';')));
			LargeImageKey = largeImageKey;
			SmallImageKey = smallImageKey;
			MinOccursArguments = minOccursArguments;
			MaxOccursArguments = maxOccursArguments;
		}

		#region properties

		/// <summary>
		///  Идентификатор операции.
		/// </summary>
		public string Id { get; private set; }
		/// <summary>
		/// Заголовок операции.
		/// </summary>
		public string Caption { get; private set; }
		/// <summary>
		/// Ключ маленькой иконки.
		/// </summary>
		public string SmallImageKey { get; private set; }
		/// <summary>
		/// Ключ большой иконки.
		/// </summary>
		public string LargeImageKey { get; private set; }
		/// <summary>
		/// Минимальное количество аргументов операции.
		/// </summary>
		public int MinOccursArguments { get; private set; }
		/// <summary>
		/// Максимальное количество аргументов операции.
		/// </summary>
		public int MaxOccursArguments { get; private set; }
		/// <summary>
		/// Перечень поддерживаемых аргументов операции.
		/// </summary>
		public ICollection<string> SupportedOperands { get; private set; }

		#endregion (properties)

		#region equality

		/// <summary>
		/// Equality uses only Id and Caption.
		/// </summary>
		public override bool Equals(object obj)
		{
			if (base.Equals(obj))
				return true;

			var other = obj as OperationInfo;
			if (other == null)
				return false;

			return other.Id == Id && other.Caption == Caption;
		}

		public override int GetHashCode()
		{
			// Uses the same fields as Equals so equal instances share a hash code.
			return (Id + Caption).GetHashCode();
		}

		#endregion (equality)
	}
}
