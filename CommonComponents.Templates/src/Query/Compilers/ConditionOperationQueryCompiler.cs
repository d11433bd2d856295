/*
 * Compiles a sub-query operand into inline SQL. It checks the sub-query's condition description
 * and template address, then builds settings for a child execution context whose only condition is
 * that description. The processor prepares the inner query inside a nested validation transaction.
 * The code then picks the select, marks its compilation data as a derived single-column select and
 * compiles it. It renames the SQL parameters used in the result with a per-state prefix, hands
 * them to the root state and appends the SQL text as the argument. Every failure records a message
 * and returns false.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Query.Compilers
{
    public class ConditionOperationQueryCompiler : ConditionOperationArgumentCompilerBase
	{
		public override bool Commpile(ExternalServicesBase services, CommpileArgumentArgs arguments, QueryConditionOperandType operand)
		{
			QueryConditionQueryType subQuery = (QueryConditionQueryType)operand;

			if (subQuery.ConditionDescription == null)
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Не задан [ConditionDescription].");
				return false;
			}

			if (string.IsNullOrEmpty(subQuery.ConditionDescription.queryTemplateAddress))
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Не задан адрес шаблона запроса в [ConditionDescription].", subQuery.ConditionDescription.queryTemplateAddress);
				return false;
			}

			TemplateAddress address;
			// TryParse receives the executing state's own template address as its second argument;
			// a string it cannot parse yields an error message rather than an exception.
			if (!TemplateAddress.TryParse(subQuery.ConditionDescription.queryTemplateAddress, arguments.ExecutingState.QueryTemplateAddress, out address))
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Не верная структура адреса: [{0}] шаблона запроса в [ConditionDescription].", subQuery.ConditionDescription.queryTemplateAddress);
				return false;
			}

			// The child execution context is named after the pattern, and the pattern names the column
			// to bind, so a condition without a pattern (one of the template itself) takes no query.
			if (arguments.Pattern == null)
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Операция: [{0}] в качестве операнда использован запрос. Запрос можно использовать только в условиях, заданных по шаблону.", arguments.OperationCompiler.Name);
				return false;
			}

			// The child context is named after the pattern, which is why Pattern had to be checked
			// for null just above.
			RacSettings settings = new RacSettings(address.MakeUri(), arguments.ExecutingState.InternalExecutionContext.CreateChildContext(arguments.Pattern.name));

			// The sub-query's condition description is wrapped in a new one-item list, so the
			// inner query is filtered by exactly that condition.
			QueryConditionDescriptionListType discriptionList = new QueryConditionDescriptionListType();
			discriptionList.Items = new List<QueryConditionDescriptionBaseType>();
			discriptionList.Items.Add(subQuery.ConditionDescription);
			settings.ConditionContext.QueryConditionDiscriptionList = discriptionList;

			// Считываем подставляемый запрос (Основная информация)
			if (arguments.Pattern.Where == null || arguments.Pattern.Where.Items == null || arguments.Pattern.Where.Items.Count == 0)
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Шаблон [{0}] использованный в условии не поддерживает в качестве аргумента запрос.", arguments.Pattern.name);
				return false;
			}

			// Only the first item of the pattern's Where list is examined, and it must be a
			// value-template item, because its columnName names the column the inner query
			// returns.
			QueryConditionTemplateValueTemplateType usedTemplate = arguments.Pattern.Where.Items[0] as QueryConditionTemplateValueTemplateType;
			if (usedTemplate == null)
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Шаблон [{0}] использованный в условии не поддерживает в качестве аргумента запрос.", arguments.Pattern.name);
				return false;
			}

			if (string.IsNullOrEmpty(usedTemplate.columnName))
			{
				arguments.WhereValidationTransaction.AddErrorMessage("Шаблон [{0}] использованный в условии не декларирует колонку для связывания.", arguments.Pattern.name);
				return false;
			}

			// Select name precedence is the pattern's selectName, else the first SelectReference
			// of the description, else the inner template's defaultSelect. For example, with an
			// empty selectName and references "ByOwner", "ByDate", the name is "ByOwner".
			string queryName = usedTemplate.selectName;
			if (String.IsNullOrEmpty(queryName) && subQuery.ConditionDescription.SelectReference.Count > 0)
			{
				queryName = subQuery.ConditionDescription.SelectReference[0].name;
			}

			// Errors from the inner query go into a child of the where transaction, so they nest
			// under this condition's messages.
			using (TemplateValidationTransaction innerTransaction = arguments.WhereValidationTransaction.CreateChild<string>("Компиляция вложенного запроса", address.ToString(), "[No Description]"))
			{
				// Declared outside the inner using so the SQL text outlives the disposed inner
				// state.
				string sqlCommand;
				using (ExecutingState innerState = arguments.Processor.PrepareQuery((ExternalServices)services, arguments.ExecutingState.PolicyContainer, innerTransaction, settings, arguments.ExecutingState))
				{
					if (string.IsNullOrEmpty(queryName))
					{
						// The default select is only known once the inner template has been
						// prepared, so this last fallback sits inside the using.
						queryName = innerState.QueryTemplateState.QueryTemplate.defaultSelect;
					}

					if (!innerState.QueryTemplateState.QueryTemplate.Items.Exists(
										si => si.name == queryName))
					{
						arguments.WhereValidationTransaction.AddErrorMessage("Шаблон [{0}] использованный в условии ссылается на шаблон запроса [{1}] который не содержит запроса с именем [{2}].", arguments.Pattern.name, innerState.QueryTemplateAddress, queryName);
						return false;
					}

					// Preparation errors have already been written into innerTransaction; this
					// only stops before compiling.
					if (innerTransaction.ValidationScope.IsValid == false)
					{
						return false;
					}

					QuerySelectBaseType innerSelectItem = innerState.QueryTemplateState.QueryTemplate.Items.Find(si => si.name == queryName);
					// Compilation data is acquired by the select's DynamicSelectId, and both flags
					// are set on it before RefreshParameters and CompileQuery run on innerState.
					CompilationData compilationData = innerState.Acquire(innerSelectItem.DynamicSelectId);
					compilationData.IsDerivedSelect = true;
					compilationData.SingleColumn = usedTemplate.columnName;

					arguments.Processor.RefreshParameters(services, innerState);
					arguments.Processor.CompileQuery(services, innerState);

					if (innerState.QueryTemplateState.QueryTemplate.Items.Count == 0)
					{
						innerTransaction.AddErrorMessage("Не удалось скомпилировать не одного запроса.");
						return false;
					}

					sqlCommand = compilationData.DynamicSqlCommand;
					if (String.IsNullOrEmpty(compilationData.DynamicSqlCommand))
					{
						innerState.RootValidationTransaction.AddErrorMessage("Внутрення ошибка инфраструктуры исполнения запросов. При компиляции запроса: [{0}] из шаблона с именем: [{1}], не найден подготовленный запрос. дальнейшая компиляция будет прервана.", innerSelectItem.name, innerState.QueryTemplateAddress);
						return false;
					}
					
					// When compilation left no parameter list, the select's declared SqlParameter
					// items become the list to scan.
					if(compilationData.DynamicSqlParameters == null)
					{
						compilationData.DynamicSqlParameters = new List<QuerySqlParameterType>(innerSelectItem.SqlParameter);
					}

					// Collects only the parameters that actually appear in the SQL; unused ones
					// are neither renamed nor passed on.
					List<QuerySqlParameterType> moveableParameter = new List<QuerySqlParameterType>();
					
					foreach (var param in compilationData.DynamicSqlParameters)
					{
						// The name is matched whole, declared with or without its "@", so "@id" is not
						// found inside "@idx".
						string oldName = param.name.TrimStart('@');
						Regex usage = new Regex("@" + Regex.Escape(oldName) + @"(?![\w@#$])");
						if (usage.IsMatch(sqlCommand))
						{
							// The prefix pads StateId to three digits, so with StateId 7, "@id"
							// becomes "@Dq_007_id"; an id of 1234 prints in full. The parameter
							// object itself is renamed, and every matching use in the SQL is
							// rewritten.
							param.name = string.Format("Dq_{1:000}_{0}", oldName, innerState.StateId);
							moveableParameter.Add(param);

							sqlCommand = usage.Replace(sqlCommand, '@' + param.name);
						}
					}
					
					// The renamed parameters are prepared against the inner state and added to the
					// root state's AdvancedSqlParameters, so the inlined SQL's parameters travel
					// with the outermost command.
					innerState.Root.CurrentData.AdvancedSqlParameters.Add(QueryTemplatedCommand.PrepareParameters(innerState, moveableParameter, innerTransaction));
				}

				// Added after the inner state has been disposed, using the rewritten text kept in
				// sqlCommand.
				arguments.Arguments.Arguments.Add(sqlCommand);
				// Returns true after it has added the SQL.
				return true;
			}
		}
	}
}
