namespace CommonComponents.Dal
{
    /// <summary>
    /// Class BaseResultsetDalCommand
    /// </summary>
    /// <typeparam name="TResultRecord"></typeparam>
    public abstract class BaseResultsetDalCommand<TResultRecord> : BaseDalCommand
        where TResultRecord : BaseResultRecord
    {
        /// <summary>
        /// Creates the result record.
        /// </summary>
        /// <returns>TResultRecord.</returns>
        protected abstract TResultRecord CreateResultRecord();

        /// <summary>
        /// Creates the result record internal.
        /// </summary>
        /// <returns>TResultRecord.</returns>
        internal TResultRecord CreateResultRecordInternal()
        {
            // Lets the connector create result records without making the protected factory
            // public.
            return this.CreateResultRecord();
        }
    }
}
