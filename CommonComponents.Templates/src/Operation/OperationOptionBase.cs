/*
 * Base class for operation options, made of virtual hooks around a batch and around each named
 * statement in it, with one more hook for a statement's exception. Every hook body here is empty,
 * so a subclass overrides only the hooks it needs and the others do nothing.
 */
using CommonComponents.Templates.Types;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation
{
    public class OperationOptionBase
    {
        internal void InitializeInternal(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, TemplateAddress templateAddress, OperationOptionType option)
        {
        }

        protected virtual void Initialize(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, TemplateAddress templateAddress, OperationOptionType option)
        {
        }

        /// <summary>
        /// The batch-level hooks get the options, execution and parameter contexts, but no
        /// statement name and no per-statement execution context.
        /// </summary>
        protected internal virtual void BeforeBatchExecute(PolicyContainer policyContainer, IDataContext optionsContext, IDataContext executionContext
            , IDataContext parametersContext)
        {
        }

        /// <summary>
        /// The statement-level hooks also get the statement name, its
        /// BatchStatementExecutionContext and the batch's data context.
        /// </summary>
        protected internal virtual void BeforeStatementExecute(PolicyContainer policyContainer, IDataContext optionsContext
            , string statementName, BatchStatementExecutionContext executionContext
            , IDataContext batchContext, IDataContext parametersContext)
        {
        }

        /// <summary>
        /// Also gets an exception context. The base version ignores it, so it neither handles nor
        /// rethrows anything itself.
        /// </summary>
        protected internal virtual void StatementExceptionHandler(PolicyContainer policyContainer, IDataContext optionsContext
            , string statementName, BatchStatementExecutionContext executionContext
            , Engine.BatchStatementExceptionContext exceptionContext
            , IDataContext batchContext, IDataContext parametersContext)
        {

        }
        protected internal virtual void AfterStatementExecute(PolicyContainer policyContainer, IDataContext optionsContext
            , string statementName, BatchStatementExecutionContext executionContext
            , IDataContext batchContext, IDataContext parametersContext)
        {
        }

        protected internal virtual void AfterBatchExecute(PolicyContainer policyContainer, IDataContext optionsContext, IDataContext executionContext
            , IDataContext parametersContext)
        {
        }
    }
}
