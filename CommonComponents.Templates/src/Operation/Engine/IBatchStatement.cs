/*
 * Declares a batch statement that takes option settings, creates an execution context, and
 * executes against such a context.
 */
using CommonComponents.Shared;
using CommonComponents.Templates;

namespace CommonComponents.Templates.Operation.Engine
{
    public interface IBatchStatement
    {
        void ApplyOptions(BatchOptionCollection options);
        BatchStatementExecutionContext CreateContext();

        void ExecuteInternal(BatchStatementExecutionContext context);
    }
}
