using System.Data.SqlClient;

namespace CommonComponents.Dal
{
	/// <summary>
	/// Class BaseDalCommandCache
	/// </summary>
    public class BaseDalCommandCache
    {
        /// <summary>
        /// The name object is wrapped read-only on every read of DalObjectName, so callers cannot
        /// change the module, schema or object name after construction.
        /// </summary>
        private DalObjectName dalObjectName;

        private string connectionName;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDalCommandCache"/> class.
        /// </summary>
        /// <param name="modulName">Name of the modul.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="objectName">Name of the object.</param>
        public BaseDalCommandCache(string modulName, string schemaName, string objectName)
        {
            dalObjectName = new DalObjectName(modulName, schemaName, objectName);
            // With this constructor the connection is chosen by the module name; use the
            // four-argument overload when the module and the connection differ.
            connectionName = modulName;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseDalCommandCache"/> class.
        /// </summary>
        /// <param name="modulName">Name of the modul.</param>
        /// <param name="connectionName">Name of the connection.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="objectName">Name of the object.</param>
        public BaseDalCommandCache(string modulName, string connectionName, string schemaName, string objectName)
        {
            // The module still goes into the object name; only the connection name comes from the
            // separate argument.
            dalObjectName = new DalObjectName(modulName, schemaName,objectName);
            this.connectionName = connectionName;
        }

        /// <summary>
        /// Gets the Dal object name.
        /// </summary>
        /// <value>The Dal object name.</value>
        public ReadOnlyDalObjectName DalObjectName
        {
            get
            {
                return dalObjectName.GetReadOnlyDalObjectName();
            }
        }
    }
}
