/*
 * Helpers for query templates. CreateReader chooses, by a parameter's select format, how a
 * command's result set is turned into the value stored in its WaitResult.ResultSlot. CheckValue
 * turns a value string into SQL text by parsing it to the declared type and printing it back,
 * quoting strings. TryLookupTSqlOperationCompiler walks three resolver tables to find the compiler
 * for a condition operation on a type. CheckValue and the lookup report problems to the validation
 * transaction and return false instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Data;
using CommonComponents.Shared;
using CommonComponents.Dal;
using CommonComponents.Instrumentation;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.Query.Compilers;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	static class QtpUtilities
	{
		/// <summary>
		/// Each format returns a PrimaryResultReader whose callback fills the slot. single stores
		/// column 0 of the first row, and leaves the slot untouched when there are no rows. row
		/// stores the first row as a list, column stores column 0 of every row, and table loads the
		/// reader into a DataTable named after the select. Comparisons are exact and
		/// case-sensitive, so any other format, including null, throws.
		/// </summary>
		public static IDalReaderBase CreateReader(QueryParameterBase parameter, QueryTemplatedCommand command)
		{
			var format = parameter.SelectFormat;
			if (format == "single")
			{
				return new PrimaryResultReader(dataReader =>
					{
						// считываем первое значение результата
						if (dataReader.Read())
							command.WaitResult.ResultSlot = dataReader.GetValue(0);

						// закрываем ридер
						dataReader.Close();
					});
			}
			// The array is sized before reading, so with no rows the list still has FieldCount
			// entries, all null; three columns give [null, null, null].
			if (format == "row")
			{
				return new PrimaryResultReader(dataReader =>
					{
						// считываем первую строку результата
						var rowResult = new object[dataReader.FieldCount];
						if (dataReader.Read())
							dataReader.GetValues(rowResult);

						// закрываем ридер
						dataReader.Close();

						// генерируем результат
						command.WaitResult.ResultSlot = new List<object>(rowResult);
					});
			}
			if (format == "column")
			{
				return new PrimaryResultReader(dataReader =>
					{
						// считываем все записи в список объектов
						var listResult = new List<object>();
						// Only column 0 is read; further columns are ignored, and no rows gives an
						// empty list.
						while (dataReader.Read())
							listResult.Add(dataReader.GetValue(0));

						// закрываем ридер
						dataReader.Close();

						// генерируем результат
						command.WaitResult.ResultSlot = listResult;
					});
			}
			if (format == "table")
			{
				return new PrimaryResultReader(dataReader =>
					{
						// загружаем данные в единственную матрицу
						var dt = new DataTable(command.WaitResult.SelectName);
						dt.Load(dataReader, LoadOption.OverwriteChanges);

						// генерируем результат
						command.WaitResult.ResultSlot = dt;
					});
			}
			throw new InvalidOperationException(string.Format("Unknown format name [{0}]", parameter.SelectFormat));
		}

		/// <summary>
		/// The value makes a round trip: the type string is resolved to a TypeInfo, the text is
		/// parsed by that type's converter and then printed back by the same converter. For string
		/// types the result is wrapped in single quotes with each inner quote doubled, so O'Neil
		/// becomes 'O''Neil'. A null valueString throws, while an empty one is passed to the
		/// converter. If the type or the parse fails, resultString stays empty.
		/// </summary>
		public static bool CheckValue(ExecutingState executingState, TemplateValidationTransaction validationTransaction, QueryConditionTemplatePatternType pattern, string type, string valueString, out string resultString)
		{
			if (valueString == null)
				throw new ArgumentException("valueString is null.", "valueString");

			resultString = string.Empty;

			// загружаем тип
			TypeInfo ti;
			if (false == Utilities.TryParseValueType(executingState.PolicyContainer, validationTransaction, executingState.QueryTemplateState.TemplateDepot.TypesResolver, type, null, out ti))
			{
				validationTransaction.AddErrorMessage("Формат строки типа: [{0}] не поддерживается", type);
				return false;
			}

			// читаем значение строки описанным способом
			object objectValue;
			if (false == ti.Converter.TryConvertShortValue(ti, valueString, out objectValue))
			{
				validationTransaction.AddErrorMessage("Не удалось преобразовать строку: [{0}] в тип: [{1}] при помощи преобразователя: [{2}].", valueString, type, ti.Converter.GetType());
				return false;
			}

			// пишем данные в соответствии с SQL шаблоном
			if (false == ti.Converter.TryConvertToString(ti, objectValue, out resultString))
			{
				validationTransaction.AddErrorMessage("Не удалось преобразовать значение: [{0}] типа: [{1}] в строку при помощи преобразователя: [{2}].", objectValue, type, ti.Converter.GetType());
				return false;
			}

			// превращение строк в правильный SQL
			if (ti.Type == typeof(string))
				resultString = string.Format("'{0}'", resultString.Replace("'", "''"));

			return true;
		}

		public static bool TryLookupTSqlOperationCompiler(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, TemplateTypesResolver typeResolver, string name, TypeInfo operationTypeInfo, out ConditionOperationCompiler operationCompiler)
		{
			// Stays null on every failure path, so callers must check the return value before
			// using it.
			operationCompiler = null;

			// проверяем доступность операций и формируем список операций доступных для данного типа
			IParameterContainer typeOperationsBinding;
			// First table, type-operations-binding: its keys are the operations allowed for this
			// type, and the name must be one of them.
			var parameterResolvingResult = typeResolver.TryResolveParameterContainer("QueryConditionTemplate", "type-operations-binding", operationTypeInfo.Name, out typeOperationsBinding);
			if ((TypeResolvingResult.Ok != parameterResolvingResult) || (null == typeOperationsBinding.TypedValue))
			{
				validationTransaction.AddErrorMessage("Для типа: [{0}] не найдена привязка к операциям. Код ошибки: [{1}]", operationTypeInfo.Name, parameterResolvingResult);
				return false;
			}
			// The typed value is cast directly; a binding of another shape throws instead of
			// returning false.
			var supportedOperations = (Dictionary<string, string>)typeOperationsBinding.TypedValue;
			if (false == supportedOperations.ContainsKey(name))
			{
				validationTransaction.AddErrorMessage("Для типа: [{0}] операция: [{1}] не допустима. ", operationTypeInfo.Name, name);
				return false;
			}

			// формируем привязку операций к T-SQL компилятору
			parameterResolvingResult = typeResolver.TryResolveParameterContainer("QueryConditionTemplate", "type-T-SQL:operations-binding", operationTypeInfo.Name, out typeOperationsBinding);
			// Second table, type-T-SQL:operations-binding: maps each operation name to a compiler
			// name, which is looked up next.
			if ((TypeResolvingResult.Ok != parameterResolvingResult) || (null == typeOperationsBinding.TypedValue))
			{
				validationTransaction.AddErrorMessage("Для типа: [{0}] не найдена привязка к операциям T-SQL. Код ошибки: [{1}]", operationTypeInfo.Name, parameterResolvingResult);
				return false;
			}
			var opsMap = (Dictionary<string, string>)typeOperationsBinding.TypedValue;

			// получаем привязанное имя T-SQL компилятора
			string compilerName = "none";
			if (false == opsMap.TryGetValue(name, out compilerName))
			{
				validationTransaction.AddErrorMessage("Для типа: [{0}] не найдена привязка операции: [{1}] к операции T-SQL. Код ошибки: [{2}]", operationTypeInfo.Name, name, parameterResolvingResult);
				return false;
			}

			// получаем компилятор
			parameterResolvingResult = typeResolver.TryResolveParameterContainer("QueryConditionTemplate", "T-SQL:operations", compilerName, out typeOperationsBinding);
			// Third table, T-SQL:operations: holds the compiler under that name. The cast below
			// throws rather than returning false if the value is of another type.
			if ((TypeResolvingResult.Ok != parameterResolvingResult) || (null == typeOperationsBinding.TypedValue))
			{
				validationTransaction.AddErrorMessage("Для типа: [{0}] не найден компилятор операции T-SQL с именем: [{1}]. Код ошибки: [{2}]", operationTypeInfo.Name, compilerName, parameterResolvingResult);
				return false;
			}
			operationCompiler = (ConditionOperationCompiler)typeOperationsBinding.TypedValue;
			return true;
		}
	}
}
