using System;

namespace GARVANEX.Common.DB {
	/// <summary> Работа с <see cref="DBNull"/>-значениями как с пустыми. </summary>
	public static class NVL {
		/// <summary> Возвращает тип <typeparamref name="T"/>, причем <see cref="DBNull"/> значение преобразует в пустое значение. </summary>
		/// <typeparam name="T"> Тип возвращаемого значения. </typeparam>
		/// <param name="value"> Исходное значение. </param>
		/// <returns> Результат приведения. </returns>
		/// <exception cref="InvalidCastException"> Ошибка приведения объекта к указанному типу. </exception>
		/// <remarks><example>
		/// Код:
		/// <code lang="C#">
		/// object value = DBNull.Value;
		/// int? result = NVL.To&lt;int?&gt;(value) ?? 100;
		/// </code>
		/// приведет к сохранению в переменной result значения 100, без ошибок.<br />
		/// Код:
		/// <code lang="C#">
		/// object value = DBNull.Value;
		/// int? result = (int?)value ?? 100;
		/// </code>
		/// приведет к ошибке API CLR, так как объект DBNull.Value нельзя преобразовать в тип Int32. 
		/// </example></remarks>
		public static T To<T>(object value) {
			// Both null and DBNull become default(T), e.g. null for int? and 0 for int.
			if (value == null || value == DBNull.Value) {
				return default(T);
			}

			// No conversion takes place: a boxed int read as long throws InvalidCastException.
			return (T)value;
		}

		/// <summary> Возвращает тип <typeparamref name="T"/>, причем <see cref="DBNull"/> значение преобразует в указанное. </summary>
		/// <typeparam name="T"> Тип возвращаемого значения. </typeparam>
		/// <param name="value"> Исходное значение. </param>
		/// <param name="defaultValue"> Значение, которое возвращается, если исходное находится в состоянии окончательной неопределенности. </param>
		/// <returns> Результат приведения. </returns>
		/// <exception cref="InvalidCastException"> Ошибка приведения объекта к указанному типу. </exception>
		/// <remarks><example>
		/// Код:
		/// <code lang="C#">
		/// object value = DBNull.Value;
		/// int? result = NVL.To&lt;int?&gt;(value, 90);
		/// </code>
		/// приведет к сохранению в переменной result значения 90, без ошибок.<br />
		/// Код:
		/// <code lang="C#">
		/// object value = DBNull.Value;
		/// int? result = (int?)value ?? 100;
		/// </code>
		/// приведет к ошибке API CLR, так как объект DBNull.Value нельзя преобразовать в тип Int32. 
		/// </example></remarks>
		public static T To<T>(object value, T defaultValue) {
			// Both null and DBNull yield defaultValue, e.g. NVL.To<int>(DBNull.Value, 90) returns
			// 90.
			if (value == null || value == DBNull.Value) {
				return defaultValue;
			}

			return (T)value;
		}
	}
}
