using System;
using System.Runtime.Serialization;

namespace CommonComponents.Shared
{
    /// <summary>
    /// Thrown when a provider collection is asked for without being created.
    /// </summary>
    [Serializable]
    public class ProviderCollectionDoesNotExistException : InvalidOperationException
    {
        public ProviderCollectionDoesNotExistException()
        {
        }

        protected ProviderCollectionDoesNotExistException(SerializationInfo info, StreamingContext context)
            : base(info, context)
        {
        }
    }
}
