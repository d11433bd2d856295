/*
 * Runs the operation held in the shared OperationTemplateState as one statement of a batch, and
 * stores the data context that the operation returns on a per-run execution context.
 * ExecuteInternal casts its argument to the nested context type, so it needs a context made by
 * this class's CreateContext; any other context fails the cast.
 */
using CommonComponents.Templates.Operation;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation.Commands
{
    /// <summary>
    /// Команда выполнения связанной операции
    /// </summary>
    internal sealed class ReferencedOperationCommandBase : BatchStatement
    {
        private OperationTemplateState state;

        public ReferencedOperationCommandBase(OperationTemplateState state)
        {
            this.state = state;
        }

        public override BatchStatementExecutionContext CreateContext()
        {
            return new ReferencedOperationBatchStatementExecutionContext();
        }

        public override void ExecuteInternal(BatchStatementExecutionContext context)
        {
            var executionContext = (ReferencedOperationBatchStatementExecutionContext)context;
            // The stored DataContext is passed in and then replaced by the result, so running
            // again on the same context feeds the earlier result back in. The field starts as
            // null, so the first run passes null.
            executionContext.DataContext = state.BatchContext.Execute(context.PolicyContainer, context.OptionsContext, executionContext.DataContext);
        }


        public class ReferencedOperationBatchStatementExecutionContext : BatchStatementExecutionContext
        {
            private IDataContext dataContext;
            public IDataContext DataContext
            {
                get { return dataContext; }
                set { dataContext = value; }
            }
        }
    }
}
