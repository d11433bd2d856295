/*
 * Holds the parsed form of an operation batch and runs it. FillContext must run first: it records
 * the template's address, then loads the options, the parameters and the statement list from the
 * batch definition, and finally lets the options extend the statements. Execute uses the same
 * fields in a fixed order. It connects the parameters to the caller's context and runs the
 * options' before-hook. It then runs the statements against the parameters' local context,
 * disconnects, publishes parameter values back and runs the after-hook. Before FillContext the
 * fields are null, so Execute on an unfilled context throws.
 */
using System;
using System.CodeDom.Compiler;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation
{
	public sealed class BatchContext
	{
		private TemplateParameterCollection parameters;
		private BatchOptionCollection options;
		private BatchStatementCollection statements;
		/// <summary>
		/// Parsed from the depot's address URI during FillContext and later handed to the
		/// statements when options are applied.
		/// </summary>
		private TemplateAddress templateAddress;

		#region public properties

		public TemplateParameterCollection Parameters
		{
			get { return parameters; }
		}

		public BatchOptionCollection Options
		{
			get { return options; }
		}

		#endregion (public properties)

		#region parse methods

		public BatchContext()
		{
		}

		public void FillContext(
			PolicyContainer policyContainer,
			TemplateValidationTransaction validationTransaction,
			ITemplateDepot templateState,
			IOperationTemplateProcessor processor,
			Types.OperationBatchType templateBatch)
		{
			// проверка аргументов
			if (templateState == null)
				throw new ArgumentNullException("templateState");
			if (validationTransaction == null)
				throw new ArgumentNullException("validationTransaction");
			if (templateBatch == null)
				throw new ArgumentNullException("templateBatch");
			if (processor == null)
				throw new ArgumentNullException("processor");
			if (policyContainer == null)
				throw new ArgumentNullException("policyContainer");

			// запоминаем адрес
			this.templateAddress = new TemplateAddress();
			// Built from the URI form of the depot address; the resulting object is what
			// ApplyOptions receives at the end of FillContext.
			this.templateAddress.Parse(templateState.Address.MakeUri());

			// проверяем блок опций
			this.options = BatchOptionCollection.LoadOptions(policyContainer, validationTransaction, templateState, templateBatch.Options);

			// проверяем блок параметров
			this.parameters = TemplateParameterCollection.LoadParameters<OperationParameterBase, Types.OperationParameterType>(policyContainer, validationTransaction, templateState, templateBatch.Parameters, "Batch");

			// формируем блок действий
			this.statements = new BatchStatementCollection();
			// Options are loaded before this point because the next step, ApplyOptions, consumes
			// them together with the filled statement list.
			this.statements.FillCollection(policyContainer, validationTransaction, templateState, processor, templateBatch.Call);

			// добавляем к действиям блок обработки после исполнения действий и обработки ошибок
			this.statements.ApplyOptions(this.options, this.templateAddress);
		}

		#endregion (parse methods)

		#region execution methods

		/// <summary>
		/// Returns the same context instance it was given, after parameter values have been
		/// published into it. The statements run on the parameters' LocalContext, not on context
		/// itself. Publishing happens after Disconnect, so the after-hook runs with values already
		/// written back into context.
		/// </summary>
		public IDataContext Execute(PolicyContainer policyContainer, IDataContext optionsContext, IDataContext context)
		{
			if (policyContainer == null)
				throw new ArgumentNullException("policyContainer");

			if (optionsContext == null)
				throw new ArgumentNullException("optionsContext");

			if (context == null)
				throw new ArgumentNullException("context");

			// подключаем локальный контекст пакета операций
			this.parameters.TryConnect(context);

			// выполняем действия перед запуском пакета операций
			this.options.BeforeBatchExecute(policyContainer, optionsContext, context, this.parameters.LocalContext);

			// исполняем, серию операций или обработку ошибок
			this.statements.Execute(policyContainer, optionsContext, this.parameters.LocalContext, this.options);

			// отключаем локальный контекст пакета операций
			this.parameters.Disconnect();

			// публикуем все переменные параметров в контекст данных
			this.parameters.Publish(context);

			// выполняем действия после исполнения пакета операций
			this.options.AfterBatchExecute(policyContainer, optionsContext, context, this.parameters.LocalContext);

			return context;
		}

		#endregion (execution methods)
    }
}
