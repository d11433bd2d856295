/*
 * Turns one parameter declared in a template into a typed value held in a data-context item.
 * ValidateAndParse runs a fixed chain of virtual checks (name, type, in/out detection, value form,
 * evaluator) and stops at the first that fails. It then fills the value from an expression, a
 * short value or text, or leaves it to arrive later from a data context. TryConnect and
 * Disconnect, reached through IDataContextConnected, pull an input value from a context by InName,
 * and SuspendedCalculateValue evaluates expressions whose evaluator defers work until a context is
 * given. Subclasses change behaviour by overriding the protected steps and the in/out properties.
 */
using System;

using CommonComponents.Instrumentation.Contract;
using CommonComponents.Shared;
using CommonComponents.Templates.Converters;
using CommonComponents.Templates.Evaluators;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	[Serializable]
	public class TemplateParameterBase
							: IDataContextConnected
	{
		#region Инициирующие
		public TemplateParameterBase(TemplateSimpleParameterType templateParameter)
		{
			if (templateParameter == null)
			    throw new ArgumentNullException("templateParameter");
			this.templateParameter = templateParameter;
		}

		/// <summary>
		/// State flags: isInitialized turns true only once a value is assigned; canToConnect says
		/// whether TryConnect may read a value from a context; waitToConnect says a value is still
		/// missing, so a context lacking the item makes TryConnect fail.
		/// </summary>
		private bool isInitialized = false;
		private bool isConnectedToContext = false;
		private bool waitToConnect = false;
		private bool canToConnect = false;
		private TemplateSimpleParameterType templateParameter;
		/// <summary>
		/// Not serialized, so after binary deserialization it is null; SuspendedCalculation then
		/// reports false and CalculateValue throws for an expression.
		/// </summary>
		[NonSerialized] private AbstractEvaluator evaluator;
		private TypeInfo typeInfo;
		private IDataContextItem parameterContextItem;
		#endregion /Инициирующие

		#region Свойства... доступные в потомках
		protected TemplateSimpleParameterType TemplateParameter { get { return this.templateParameter; } }
		/// <summary>
		/// Reads typeInfo, which is set only after ValidateParameterType succeeds inside
		/// ValidateAndParse; before that this property cannot be used.
		/// </summary>
		protected AbstractConverter Converter          { get { return this.typeInfo.Converter; } }
		protected AbstractEvaluator Evaluator { get { return this.evaluator; } }
		#endregion /Свойства... доступные в потомках

		#region общее
		/// <summary>
		/// The context item is created in ValidateAndParse, so ValueType and ParameterValue need
		/// that call to have got past the type check.
		/// </summary>
		public Type ValueType { get { return this.parameterContextItem.ItemType; } }

		public virtual String Name { get { return this.templateParameter.name; } }
		public virtual String InName { get { return this.Name; } }
		public virtual String OutName { get { return this.Name; } }
		public virtual Boolean IsOut { get { return false; } }
		public virtual Boolean IsIn { get { return false; } }
		public virtual Boolean IsInitialized { get { return this.isInitialized; } }
		protected virtual Boolean Connectable { get { return true; } }

		/// <summary>
		/// Publishes this parameter's own item, named by Name rather than InName, into the given
		/// container; the item exists only after ValidateAndParse.
		/// </summary>
		internal void AttachToParametersDataContext(IDataContext parametersContainer)
		{
			parametersContainer.Add(this.parameterContextItem);
		}

		protected virtual void SetParameterValue(Object value)
		{
			// Null is refused for non-nullable value types so a missing source value surfaces as an
			// InvalidCastException, which TryConnect rewraps with both names and types.
			if (Object.ReferenceEquals(value, null) && this.parameterContextItem.ItemType.IsValueType
				&& Nullable.GetUnderlyingType(this.parameterContextItem.ItemType) == null)
				throw new InvalidCastException("Null could not be converted to type " + this.parameterContextItem.ItemType.FullName);
			// The ParameterValue setter and TryConnect both come here, so an override sees every
			// assignment.
			this.parameterContextItem.ItemValue = value;
			this.isInitialized = true;
		}

		public Object ParameterValue {
			get { return this.parameterContextItem.ItemValue; }
			set { this.SetParameterValue(value); }
		}
		#region Проверки при создании
		/// <summary>
		/// Order matters: the context item must exist before values are stored,
		/// ValidateAndDetectFrom must set the in/out flags before FillValueContainer reads IsIn,
		/// and the evaluator must be created before CanCalculateValue queries it. Any step
		/// returning false ends parsing and leaves the later fields unset.
		/// </summary>
		public virtual void ValidateAndParse(PolicyContainer policyContainer, TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
			if (transaction == null)
				throw new ArgumentNullException("transaction");
			if (templateState == null)
				throw new ArgumentNullException("templateState");

			if (!ValidateParameterName(transaction, templateState))
				return;

			TypeInfo typeInfo;
			if (!this.ValidateParameterType(policyContainer, transaction, templateState, out typeInfo))
				return;
			this.typeInfo = typeInfo;
			this.parameterContextItem = DataContextItemFactory.CreateItem(this.Name, typeInfo.Type);

			if (!this.ValidateAndDetectFrom(transaction, templateState))
				return;
			if (!this.ValidateParameterValue(transaction, templateState))
				return;
			Type evaluatorType;
			if (!this.ValidateAndDetectEvaluator(transaction, templateState, out evaluatorType))
				return;
			// With no evaluator name, the result of the default lookup is not checked; if it
			// yields null, DefaultEvaluator is used.
			this.evaluator = (AbstractEvaluator)Activator.CreateInstance(evaluatorType ?? typeof(DefaultEvaluator));         
			// FillValueContainer returns false only after TryCalculateValue has recorded a
			// detailed error, so this general message comes in addition to it.
			if (!this.FillValueContainer(transaction, templateState))
			    transaction.AddErrorMessage("Ошибка при определении значения параметра. Имя параметра: [{0}]; Имя типа шаблона: [{1}]. ", templateParameter.name, templateState.Template.GetType().Name);
		}

		protected virtual Boolean ValidateParameterName(TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
			if (String.IsNullOrEmpty(this.templateParameter.name))
			{
				transaction.AddErrorMessage("Имя параметра отсутствует или пустое.");
				return false;
			}
			return true;
		}

		protected virtual Boolean ValidateParameterType(PolicyContainer policyContainer, TemplateValidationTransaction transaction, ITemplateDepot templateState, out TypeInfo valueTypeName)
		{
			// A missing type becomes "string" and is written back into the template object, so
			// later error messages report that type.
			if (String.IsNullOrEmpty(this.templateParameter.type))
			    this.templateParameter.type = "string";
			return Utilities.TryParseValueType(policyContainer, transaction,
																		templateState.TypesResolver,
																		this.templateParameter.type, this.templateParameter.converter,
																		out valueTypeName);
		}

		protected virtual Boolean ValidateParameterValue(TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
			// A shortValue together with non-empty Text is rejected; a shortValue with an empty
			// Text list is allowed.
			if ((this.templateParameter.shortValue != null) && (this.templateParameter.Text != null) && (this.templateParameter.Text.Count > 0))
			{
				transaction.AddErrorMessage("Ошибка значения параметра. Одновременное указание и значения shortValue и текста параметра недопустимо. Имя параметра: [{0}];", this.templateParameter.name);
				return false;
			}
			return true;
		}

		protected virtual Boolean ValidateAndDetectFrom(TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
			return true;
		}

		protected virtual Boolean ValidateAndDetectEvaluator(
														TemplateValidationTransaction transaction, 
														ITemplateDepot templateState,
														out Type evaluatorType)
		{
			evaluatorType = null;
			const String baseTypeName = "AnyTemplate";
			const String elementName = "EvaluatorType";
			// An empty evaluator name asks the resolver for a default. A named evaluator must
			// resolve and derive from AbstractEvaluator; otherwise an error is recorded and
			// parsing stops.
			if (String.IsNullOrEmpty(this.templateParameter.evaluator))
			{
				templateState.TypesResolver.TryResolveType(baseTypeName, "DefaultParameterEvaluator", "DefaultEvaluator", out evaluatorType);
			}
			else
			{
                if (!templateState.TypesResolver.TryResolveType(baseTypeName, elementName, this.templateParameter.evaluator, out evaluatorType))
				{
					transaction.AddErrorMessage("Ошибка при определении типа исполнителя выражений."
																			+ "Имя параметра: [{0}]; Имя типа шаблона: [{1}]; Имя тега: [{2}]; Имя типа заданного в параметре: [{3}];",
																			this.templateParameter.name, baseTypeName, elementName, this.templateParameter.evaluator);
					return false;
				}
				if (!typeof(AbstractEvaluator).IsAssignableFrom(evaluatorType))
				{
					transaction.AddErrorMessage("Ошибка при определении типа исполнителя выражений."
																			+ "Имя параметра: [{0}]; Имя типа шаблона: [{1}]; Имя тега: [{2}]; Имя типа заданного в параметре: [{3}];"
																			+ "Тип определенный через LocalTypeResolver.TryResolveType: [{4}] не может быть приведен к AbstractEvaluator.",
																			this.templateParameter.name, baseTypeName, elementName, this.templateParameter.evaluator, evaluatorType.FullName);
					return false;
				}
			}
			return true;
		}

		protected virtual bool FillValueContainer(TemplateValidationTransaction transaction, ITemplateDepot templateState)
		{
		    // Both flags start from IsIn. A connectable parameter with nothing to calculate, and
		    // no deferred expression, waits for a context and succeeds without a value. Otherwise
		    // a value is calculated now and waiting ends, yet canToConnect stays IsIn. For
		    // example, an input parameter with shortValue "5" gets its converted value now; a
		    // later context item with its in name overwrites it, while the absence of that item is
		    // not an error.
		    this.waitToConnect = this.IsIn;
			this.canToConnect = this.IsIn;
			if ((this.Connectable)
					&& (!this.CanCalculateValue())
					&& (!this.SuspendedCalculation))
			{
				this.waitToConnect = true;
				this.canToConnect = true;
				return true;
			}
			Object value = null;
			if (!this.TryCalculateValue(transaction, templateState, out value))
			    return false;
			this.ParameterValue = value;
			this.waitToConnect = false;
			return true;
		}

		public virtual Boolean CanCalculateValue()
		{
			// Returns true when a non-deferred expression exists; otherwise a converter is
			// required together with a shortValue or non-empty Text. Example: no expression,
			// shortValue null and Text empty gives false. Reaching the evaluator check needs the
			// evaluator already created.
			if (this.templateParameter.expression == null || this.evaluator.IsSuspendedEvaluate(this.templateParameter))
			{
				if ((this.templateParameter.shortValue == null) || (this.Converter == null))
				    return (this.templateParameter.Text != null) && (this.templateParameter.Text.Count > 0) && (this.Converter != null);
			}
			return true;
		}

		/// <summary>
		/// Any exception from CalculateValue is recorded with the parameter name, published name,
		/// template type, declared type, converter and the exception itself, and is turned into
		/// false.
		/// </summary>
		protected Boolean TryCalculateValue(TemplateValidationTransaction transaction, ITemplateDepot templateState, out Object value)
		{
			value = null;
			try
			{
				value = this.CalculateValue();
				return true;
			}
			catch (Exception ex)
			{
				transaction.AddErrorMessage("Ошибка при определении значения параметра. Ошибка возникла при преобразовании параметра к заданному типу."
																		+ " Имя параметра: [{0}]; Публикуемое имя: [{1}]; Имя типа шаблона: [{2}]. "
                                            + "Тип заданный атрибутом [type]=[{3}]. Конвертер [{4}]."
                                            + "{5} Сообщение об ошибке: {5} {6}",
					templateParameter.name, OutName, templateState.Template.GetType().Name,
					templateParameter.type, Converter == null ? null : Converter.GetType().FullName, Environment.NewLine, ex);
				return false;
			}
		}

		protected virtual Object CalculateValue()
		{
			Object result = null;
			// Sources are tried in order: a non-deferred expression, then shortValue, then Text; a
			// non-null but empty Text still goes to ConvertFullValue. With none of them, it
			// throws.
			if (templateParameter.expression != null && !this.SuspendedCalculation)
			{
				if (this.evaluator == null)
				    throw new InvalidOperationException("Конвертер из выражения в значение параметра не задан. Рассчитать значение невозможно.");
				result = this.evaluator.Evaluate(templateParameter, parameterContextItem.ItemType);
				return result;
			}
			if (templateParameter.shortValue != null)
			{
				if (this.Converter == null)
				    throw new InvalidOperationException("Конвертер из строкового значения в значение параметра не задан. Рассчитать значение невозможно.");
				result = this.Converter.ConvertShortValue(this.typeInfo, this.templateParameter.shortValue);
				return result;
			}
			if (templateParameter.Text != null)
			{
				if (this.Converter == null)
				    throw new InvalidOperationException("Конвертер из строкового значения в значение параметра не задан. Рассчитать значение невозможно.");
				result = this.Converter.ConvertFullValue(this.typeInfo, this.templateParameter.Text);
				return result;
			}
			throw new InvalidOperationException("Не удалось вычислить значение параметра, т.к. не один из алгортмов не подошел.");
		} 
		#endregion /Проверки при создании
		#endregion /общее

		#region Отложенное вычисление параметра
		/// <summary>
		/// A deferred expression is evaluated against the supplied context; otherwise the context
		/// is ignored and CalculateValue runs again. The result is returned, not stored in the
		/// parameter.
		/// </summary>
		public virtual Object SuspendedCalculateValue(IDataContext context)
		{
			Object result = null;
			if (this.SuspendedCalculation)
			{
				if (this.evaluator == null)
				    throw new InvalidOperationException("Конвертер из выражения в значение параметра не задан. Рассчитать значение невозможно.");
				result = this.evaluator.SuspendedEvaluate(this.templateParameter, this.parameterContextItem.ItemType, context);
			}
			else
			    result = this.CalculateValue();
			return result;
		}
		/// <summary>
		/// Stays false until the evaluator has been created in ValidateAndParse.
		/// </summary>
		public Boolean SuspendedCalculation { get { return this.evaluator != null && this.evaluator.IsSuspendedEvaluate(this.templateParameter); } }
		#endregion Отложенное вычисление параметра

		#region Доступ к свойствам шаблона
		public TypeInfo TypeName { get { return this.typeInfo; } }
		#endregion /Доступ к свойствам шаблона

		#region Шаблон ↔ контекст данных (Setter и Getter)
		public Boolean CanConnect { get { return this.canToConnect; } }
		public Boolean IsConnected { get { return this.isConnectedToContext; } }
		public Boolean WaitConnect { get { return this.waitToConnect; } }
		
		
		Boolean IDataContextConnected.TryConnect(IDataContext context)
		{
			if (context == null)
			    throw new ArgumentNullException("context");
			// A parameter that cannot connect succeeds without touching its value.
			if (this.canToConnect)
			{
				IDataContextItem item = null;
				// Looked up by InName, so a subclass can read from a differently named context
				// item. A missing item fails only while the parameter still waits for a value;
				// otherwise it counts as done and stops waiting.
				if (!context.TryGetItem(this.InName, out item))
				{
					if (this.waitToConnect)
						return false;
					this.isConnectedToContext = false;
					this.waitToConnect = false;
					return true;
				}
				try
				{
					this.SetParameterValue(item.ItemValue);
				}
				catch (InvalidCastException ex)
				{
					throw new InvalidOperationException(
						String.Format("Ошибка приведения типа."
		+ " Возникла при попытке присоединить элемент с именем [{0}] и типом [{1}] из контекста данных с именем [{2}],"
		+ " к параметру с именем [{3}] и ожидаемым типом [{4}].",
						item.Name, item.ItemType, context.Name,
						parameterContextItem.Name, parameterContextItem.ItemType), ex);
				}
				catch (Exception ex)
				{
					// Other exceptions from SetParameterValue are wrapped with names only; a
					// failure leaves the connection flags unchanged.
					throw new InvalidOperationException(
						String.Format("Ошибка. При попытке присоединить элемента"
							+ " с именем [{0}] из контекста данных с именем [{1}]"
							+ " к параметру с именем [{2}].",
							item.Name, context.Name,
							parameterContextItem.Name),
						ex);
				}
				// Success marks the parameter connected and no longer waiting; SetParameterValue
				// has already set isInitialized.
				this.isConnectedToContext = true;
				this.waitToConnect = false;
				return true;
			}
			return true;
		}

		void IDataContextConnected.Disconnect()
		{
			// Only the connected flag is cleared; the value, isInitialized and the waiting state
			// stay as they were.
			this.isConnectedToContext = false;
		}
		#endregion /Шаблон ↔ контекст данных (Setter и Getter)
	}
}
