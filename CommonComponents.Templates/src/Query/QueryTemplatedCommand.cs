using System;
using System.Collections.Generic;
using CommonComponents.Templates.Types;
using System.Data.SqlClient;
using System.Data;
using CommonComponents.Dal;
using CommonComponents.Shared;
using System.Reflection;


namespace CommonComponents.Templates.Query
{
	/// <summary>
	/// Предоставляет реализацию исполнения inline-sql.
	/// </summary>
	internal class QueryTemplatedCommand: BaseResultsetDalCommand<BaseResultRecord>
	{
		BaseDalCommandCache baseDalCommandCache;
		private QuerySelectBaseType select;

		ResultSettings waitResult;
		private ExecutingState executingState;
		private CompilationData compilationData;

		TemplateParameterCollection parameters;

		public QueryTemplatedCommand(
			ExecutingState executingState,
			TemplateValidationTransaction validationTransaction,
			QuerySelectBaseType select,
			ResultSettings waitResult)
		{
			if (validationTransaction == null) throw new ArgumentNullException("validationTransaction");
			if (executingState == null) throw new ArgumentNullException("executingState");
			if (waitResult == null) throw new ArgumentNullException("waitResult");
			// The reported name differs from the parameter name select.
			if (select == null) throw new ArgumentNullException("inlineSelect");

			// Compiled SQL is looked up by the select's dynamic id; an empty command text is
			// rejected right after.
			compilationData = executingState.Acquire(select.DynamicSelectId);

			if (String.IsNullOrEmpty(compilationData.DynamicSqlCommand)) 
				throw new ArgumentNullException("compilationData.DynamicSqlCommand");

			this.select = select;
			this.waitResult = waitResult;
			this.executingState = executingState;

			// Parameters are copied from the select only once; later commands for the same
			// compilation data reuse that list.
			if (compilationData.DynamicSqlParameters == null)
				compilationData.DynamicSqlParameters = new List<QuerySqlParameterType>(this.select.SqlParameter);

			// создание команды
			MakeDalCommand(validationTransaction);

			// загружаем SQL-параметры
			parameters = PrepareParameters(executingState, compilationData.DynamicSqlParameters, validationTransaction);
		}

		/// <summary>
		/// Создает команду БД.
		/// </summary>
		private void MakeDalCommand(TemplateValidationTransaction validationTransaction)
		{
			// Naming for the command cache: when the select sets any one of module, scheme or
			// object, the select's values win and each missing one falls back to the container's
			// value, then to a default.
			var containerModel = executingState.QueryTemplateState.QueryTemplateContainer;
			string dalModule;
			string dalObject;
			string dalScheme;

			if (!String.IsNullOrEmpty(select.dalModule)
				|| !String.IsNullOrEmpty(select.dalScheme)
				|| !String.IsNullOrEmpty(select.dalObject))
			{
				// если на уровне элемента есть хотя один элемент, то используем его
				dalModule = select.dalModule ?? containerModel.dalModule ?? typeof(QueryTemplateContainerType).Name;
				dalScheme = select.dalScheme ?? containerModel.dalScheme ?? containerModel.name;
				dalObject = select.dalObject ?? containerModel.dalObject ?? executingState.QueryTemplateState.TemplateDepot.Template.name;
			}
			else
			{
				// иначе используем аттрибуты контейнера
				dalModule = containerModel.dalModule ?? typeof(QueryTemplateContainerType).Name;
				dalScheme = containerModel.dalScheme ?? containerModel.name;
				dalObject = containerModel.dalObject ?? executingState.QueryTemplateState.TemplateDepot.Template.name;
			}

			// The second argument is passed as null.
			baseDalCommandCache = new BaseDalCommandCache(dalModule, null, dalScheme, dalObject);
		}

		/// <summary>
		/// Подготавливает коллекцию параметров с учетом переключателей и значений по умолчанию.
		/// </summary>
		public static TemplateParameterCollection PrepareParameters(
			ExecutingState executingState,
			List<QuerySqlParameterType> dynamicSqlParameters,
			TemplateValidationTransaction validationTransaction)
		{
			using (var catchTransaction = validationTransaction.CreateChild<string>(
				"Подготовка параметров шаблона",
				MethodBase.GetCurrentMethod().Name,
				"<без описания>"))
			{
				// Parameters are loaded against the template depot under the name "select".
				var parameters = TemplateParameterCollection.LoadParameters<SqlParameterBase, QuerySqlParameterType>(
					executingState.PolicyContainer,
					catchTransaction,
					executingState.QueryTemplateState.TemplateDepot,
					dynamicSqlParameters,
					"select");

				// вычисление для приостановившихся
				foreach (var kvp in parameters)
				{
					// Suspended parameters are evaluated here, at preparation time, against the
					// execution context.
					if (kvp.Value.SuspendedCalculation)
						kvp.Value.ParameterValue = kvp.Value.SuspendedCalculateValue(executingState.InternalExecutionContext);
				}

				return parameters;
			}
		}


		// Summary:
		//     Предоставляет этим потомкам информацию об исполняемом шаге.
		protected override BaseDalCommandCache GetCommandCache()
		{
			return baseDalCommandCache;
		}

		/// <summary>
		/// Создание команды.
		/// </summary>
		protected override SqlCommand CreateCommand()
		{
			var command = new SqlCommand(compilationData.DynamicSqlCommand);

			command.CommandType = CommandType.Text;

			// A timeout of zero is skipped, so the command keeps its default timeout.
			if (select.timeoutSpecified && select.timeout != 0)
			{
				command.CommandTimeout = select.timeout;
			}

			return command;
		}

		private static void BindParameter(SqlCommand command, KeyValuePair<string, TemplateParameterBase> item)
		{
			// The cast requires every bound parameter to be a SqlParameterBase.
			var parameterItem = (SqlParameterBase)item.Value;
			var sqlParameter = new SqlParameter(parameterItem.Name, parameterItem.SqlDbType);

			// Size, scale and precision are set only when the template specified them; otherwise
			// the SqlParameter defaults stay.
			if (parameterItem.SizeSpecified)
				sqlParameter.Size = parameterItem.Size;

			if (parameterItem.ScaleSpecified)
				sqlParameter.Scale = parameterItem.Scale;

			if (parameterItem.PrecisionSpecified)
				sqlParameter.Precision = parameterItem.Precision;

			sqlParameter.Direction = parameterItem.Direction;
			sqlParameter.Value = parameterItem.ParameterValue;

			command.Parameters.Add(sqlParameter);
		}

		/// <summary>
		/// Выполняет привязку команды к параметрам.
		/// Вызывается непосредственно перед исполнением.
		/// </summary>
		protected override void Bind(SqlCommand command)
		{
			// Parameters are connected to the context before binding and disconnected in Unbind,
			// so every Bind must be paired with Unbind.
			this.BeforeBind(command);

			parameters.TryConnect(executingState.InternalExecutionContext);

			foreach (var item in parameters)
			{
				BindParameter(command, item);
			}

			// Advanced parameters are bound after the template parameters, so they are added to
			// the command after them.
			foreach (var sqlParameters in compilationData.AdvancedSqlParameters)
			{
				foreach (var item in sqlParameters)
				{
					BindParameter(command, item);
				}
			}

			this.AfterBind(command);
		}

		/// <summary>
		/// Выполняет расвязку команды от параметров.
		/// Вызывается непосредственно после исполнения.
		/// </summary>
		protected override void Unbind(SqlCommand command)
		{
			this.BeforeUnBind(command);

			parameters.Disconnect();

			this.AfterUnBind(command);
		}


		/// <summary>
		/// Создает экземпляр строки.
		/// </summary>
		protected override BaseResultRecord CreateResultRecord()
		{
			return new BaseResultRecord();
		}




		/// <summary>
		/// Возвращает настройки разбора результатов.
		/// </summary>
		public ResultSettings WaitResult
		{
			get
			{
				return waitResult;
			}
		}


	}
}
