/*
 * Describes a record with an ID and named properties, cloneable whole or for chosen fields only.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.ThesAccess
{
	public interface IDataItem : ICloneable
	{
		long ID {get; set;}
		IDictionary<string, IProperty> PropertyLists {get; set;}

		T GetValue<T>(string name);
		object GetValue(string name);

		IDataItem CloneSpecial(IEnumerable<string> clonableFields);
	}
}
