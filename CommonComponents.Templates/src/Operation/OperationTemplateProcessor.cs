/*
 * Prepares and runs operation templates through a template engine. PrepareOperation opens the
 * template at an address, wraps the current depot in an OperationTemplateState that keeps this
 * processor and the validation log, and parses it. ExecuteOperation hands a prepared state's
 * BatchContext the contexts to run against.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation
{
	public sealed class OperationTemplateProcessor : IOperationTemplateProcessor
	{
		ITemplateEngine templateEngine;
		ITemplateValidationLog validationLog;

		public OperationTemplateProcessor(ITemplateEngine templateEngine, ITemplateValidationLog validationLog)
		{
			if (templateEngine == null)
				throw new ArgumentNullException("templateEngine");

			this.templateEngine = templateEngine;
			// validationLog is not checked and may be null; it is passed unchanged to every state
			// created here.
			this.validationLog = validationLog;
		}

		#region IOperationTemplateProcessor Members

		public OperationTemplateState PrepareOperation(PolicyContainer policyContainer, Uri address)
		{
			var container = this.templateEngine.OpenTemplate(policyContainer, address, true);
			OperationTemplateState state = new OperationTemplateState(container.CurrentTemplateDepot, this.validationLog, this);

			// The state is parsed before it is returned, and ExecuteOperation later reads that
			// state's BatchContext.
			state.ParseTemplate(policyContainer, true);
			return state;
		}

		public IDataContext ExecuteOperation(PolicyContainer policyContainer, OperationTemplateState operationTemplateSate, IDataContext optionsContext, IDataContext context)
		{
			// просто запускаем блок операций
			if (operationTemplateSate == null)
				throw new ArgumentNullException("operationTemplateSate");
			if (context == null)
				throw new ArgumentNullException("context");
			if (policyContainer == null)
				throw new ArgumentNullException("policyContainer");
			if (optionsContext == null)
				throw new ArgumentNullException("optionsContext");

			return operationTemplateSate.BatchContext.Execute(policyContainer, optionsContext, context);
		}

		#endregion // IOperationTemplateProcessor Members
	}
}
