/*
 * Parses an operation template into a batch context and keeps both. ParseTemplate opens a
 * validation transaction over a fresh result and fills a new batch context from the template's
 * batch section. After the transaction is disposed, it decides from the result whether to throw.
 */
using System;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates.Operation
{
	/// <summary>
	/// Holds an operation template depot and the batch parsed from it.
	/// </summary>
	public sealed class OperationTemplateState
	{
		private readonly ITemplateValidationLog validationLog;
		private readonly IOperationTemplateProcessor processor;

		public OperationTemplateState(ITemplateDepot templateDepot, ITemplateValidationLog validationLog, IOperationTemplateProcessor processor)
		{
			if (templateDepot == null)
				throw new ArgumentNullException("templateDepot");
			if (processor == null)
				throw new ArgumentNullException("processor");

			TemplateDepot = templateDepot;
			// Only the depot and the processor are required here; the validation log is passed on
			// to each transaction as given.
			this.validationLog = validationLog;
			this.processor = processor;
		}

		public ITemplateDepot TemplateDepot { get; private set; }

		public OperationType Template
		{
			get { return (OperationType)TemplateDepot.Template; }
		}

		public BatchContext BatchContext { get; private set; }

		/// <summary>
		/// Builds the batch of the template: its options, parameters and statements. With throwIfErrors the errors
		/// found end in a TemplateValidationException.
		/// </summary>
		public void ParseTemplate(PolicyContainer policyContainer, bool throwIfErrors)
		{
			var result = new TemplateValidationResult();
			using (var validationTransaction = TemplateValidationTransaction.Create<TemplateAddress>(result, validationLog, "Разбор шаблона операции", TemplateDepot.Address, "Шаблон операции: " + (Template.Description ?? "<без описания>")))
			{
				// Without a batch section only an error is recorded, and BatchContext keeps
				// whatever an earlier parse left, which is null if there was none.
				if (Template.Batch == null)
					validationTransaction.AddErrorMessage("Шаблон операции не содержит секции Batch.");
				else
				{
					BatchContext = new BatchContext();
					BatchContext.FillContext(policyContainer, validationTransaction, TemplateDepot, processor, Template.Batch);
				}
			}

			// Checked after the using block, so the result is read once the transaction has been
			// disposed; without throwIfErrors the errors stay in the validation log only.
			if (throwIfErrors && !result.IsValid)
				throw new TemplateValidationException(TemplateDepot.Address.MakeUri(), result.ResultMessage);
		}
	}
}
