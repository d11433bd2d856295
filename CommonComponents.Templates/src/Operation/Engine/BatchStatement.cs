/*
 * Abstract base for batch statements that keeps the option collection given to ApplyOptions and
 * leaves creating contexts and executing to subclasses.
 */
using System;
using CommonComponents.Shared;

namespace CommonComponents.Templates.Operation.Engine
{
    public abstract class BatchStatement : IBatchStatement
    {
        private BatchOptionCollection options;
        protected BatchOptionCollection Options
        {
            get { return options; }
        }

        public virtual void ApplyOptions(BatchOptionCollection options)
        {
            // Null is rejected, so Options is either still unset (null) or holds the last
            // collection passed in.
            if (options == null)
                throw new ArgumentNullException("options");
            this.options = options;
        }

        public abstract BatchStatementExecutionContext CreateContext();

        public abstract void ExecuteInternal(BatchStatementExecutionContext context);
    }
}
