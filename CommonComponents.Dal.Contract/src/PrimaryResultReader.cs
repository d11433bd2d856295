using System;
using System.Data;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class PrimaryResultReader
    /// </summary>
    public sealed class PrimaryResultReader : IDalReader<BaseResultRecord>, IDalReaderBase
    {
        /// <summary>
        /// Never null after construction; the constructor rejects a null loader.
        /// </summary>
        private Action<IDataReader> loader;

        /// <summary>
        /// Initializes a new instance of the <see cref="PrimaryResultReader"/> class.
        /// </summary>
        /// <param name="loader">The loader.</param>
        public PrimaryResultReader( Action<IDataReader> loader)
        {
            if(loader==null)
                throw new ArgumentNullException("loader");
            this.loader=loader;
        }
        #region IDalReader<BaseResultRecord> Members

        void IDalReader<BaseResultRecord>.MakeRead(BaseResultRecord recordView)
        {
            // Only the loader is passed on; the record does the actual reading.
            recordView.LoadFullReader(loader);
        }

        #endregion
    }
}
