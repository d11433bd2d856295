using System;

namespace GARVANEX.Common.Generics {
	///<summary>Фабрика для создания экземпляров обобщенных классов.</summary>
	public class GenericFactory {
		///<summary>Construct a Type object for the given generic Type and 
		///inner type.
		///</summary>
		public static Type CreateGenericType(Type generic, Type innerType) {
			// MakeGenericType throws if generic is not a generic type definition or innerType
			// breaks its constraints.
			return generic.MakeGenericType(innerType);
		}
		
		///<summary>Creates a generic instance given the generic type,
		///the inner type, and the constructor arguments.
		///</summary>
		public static object CreateGeneric(Type generic, Type innerType, params object[] args) {
			Type specificType = CreateGenericType(generic, innerType);
			// args must match a constructor of the constructed type, otherwise Activator throws.
			return Activator.CreateInstance(specificType, args);
		}
	}
}
