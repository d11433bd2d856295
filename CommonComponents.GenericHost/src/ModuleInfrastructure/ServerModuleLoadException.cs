using System;
using System.Globalization;

namespace CommonComponents.GenericHost.ModuleInfrastructure
{

    /// <remarks>
    /// Exception thrown from ServerModuleLoaderService.
    /// </remarks>
    [Serializable]
    public class ServerModuleLoadException : HostBaseException
    {
        /// <summary>
        /// Ininitializes a new instance of the <see cref="ServerModuleLoadException"/> class.
        /// </summary>
        public ServerModuleLoadException() : base() { }

        /// <summary>
        /// Ininitializes a new instance of the <see cref="ServerModuleLoadException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        public ServerModuleLoadException(string message) : base(message) { }

        /// <summary>
        /// Ininitializes a new instance of the <see cref="ServerModuleLoadException"/> class.
        /// </summary>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="exception">The exception.</param>
        public ServerModuleLoadException(string message, Exception exception) : base(message, exception) { }

        /// <summary>
        /// Ininitializes a new instance of the <see cref="ServerModuleLoadException"/> class.
        /// </summary>
        /// <param name="moduleAssembly">The module assembly.</param>
        /// <param name="message">Message that describes the error.</param>
        public ServerModuleLoadException(string moduleAssembly, string message)
            : base( string.Format( CultureInfo.CurrentCulture, "Failed to load module from assembly '{0}'. {1}", moduleAssembly, message ) ) { }

        /// <summary>
        /// Ininitializes a new instance of the <see cref="ServerModuleLoadException"/> class.
        /// </summary>
        /// <param name="moduleAssembly">The module assembly.</param>
        /// <param name="message">Message that describes the error.</param>
        /// <param name="innerException">The exception.</param>
        public ServerModuleLoadException(string moduleAssembly, string message, Exception innerException)
            : base( string.Format( CultureInfo.CurrentCulture, "Failed to load module from assembly '{0}'. {1}", moduleAssembly, message ), innerException ) { }

        /// <summary>
        /// Ininitializes a new instance of the <see cref="ServerModuleLoadException"/> class.
        /// </summary>
        /// <param name="info">A <see cref="T:System.Runtime.Serialization.SerializationInfo"/> that holds the serialized object data about the exception being thrown.</param>
        /// <param name="context">A <see cref="T:System.Runtime.Serialization.StreamingContext"/> that contains contextual information about the source or destination.</param>
        protected ServerModuleLoadException(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
