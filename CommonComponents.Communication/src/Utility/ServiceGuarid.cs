/*
 * Argument checks for service calls. A failure raises a CommunicationFaultException that carries
 * an ArgumentNullFault with the argument name, not an ArgumentNullException.
 */
using CommonComponents.Communication.Properties;

namespace CommonComponents.Communication.Utility
{
    /// <summary>
    /// Проверки правильности аргументов служб.
    /// </summary>
    public static class ServiceGuarid
    {
        public static void ArgumentNotNull(object value, string name)
        {
            if (object.ReferenceEquals(value, null))
            {
                throw new CommunicationFaultException<ArgumentNullFault>(new ArgumentNullFault(Resources.EM_ServiceArgumentNotNull, name));
            }
        }
        /// <summary>
        /// Unlike the object overload, this one also rejects an empty string. String arguments bind
        /// to it at compile time because it is the more specific match.
        /// </summary>
        public static void ArgumentNotNull(string value, string name)
        {
            if (string.IsNullOrEmpty(value))
            {
                throw new CommunicationFaultException<ArgumentNullFault>(new ArgumentNullFault(Resources.EM_ServiceArgumentNotNull, name));
            }
        }
    }
}
