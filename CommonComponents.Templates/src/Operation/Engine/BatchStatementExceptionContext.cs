/*
 * Carries an exception raised while executing a batch statement, with an optional replacement
 * exception and a flag that handlers set once they have dealt with it.
 */
using System;

namespace CommonComponents.Templates.Operation.Engine
{
    public sealed class BatchStatementExceptionContext
    {
        public BatchStatementExceptionContext(Exception ex)
        {
            if (ex == null)
            {
                throw new ArgumentNullException("ex");
            }

            this.ExecutionException = ex;
        }

        public Exception ExecutionException { get; private set; }

        public Exception WrappingException { get; set; }

        public Boolean Handled { get; set; }
    }
}
