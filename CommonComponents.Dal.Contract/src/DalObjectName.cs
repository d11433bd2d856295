using System;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalObjectName
    /// </summary>
    public sealed class DalObjectName
    {
        private string moduleName;

        private string schemaName;

        private string objectName;

        /// <summary>
        /// Initializes a new instance of the <see cref="DalObjectName"/> class.
        /// </summary>
        /// <param name="moduleName">Name of the module.</param>
        /// <param name="schemaName">Name of the schema.</param>
        /// <param name="objectName">Name of the object.</param>
        public DalObjectName(string moduleName, string schemaName, string objectName)
        {
            this.moduleName = moduleName;
            this.schemaName = schemaName;
            this.objectName = objectName;
        }

        /// <summary>
        /// Parses the Dal object name.
        /// </summary>
        /// <param name="fullName">The full name.</param>
        /// <returns>DalObjectName.</returns>
        public static DalObjectName Parse(string fullName)
        {
            return Parse(fullName, false);
        }/// <summary>
         /// Parses the Dal object name.
         /// </summary>
         /// <param name="fullName">The full name.</param>
         /// <param name="modulPrimary">if set to <c>true</c> [modul primary].</param>
         /// <returns>DalObjectName.</returns>
        public static DalObjectName Parse(string fullName, bool modulPrimary)
        {
            // A null fullName throws NullReferenceException here; the later items null checks
            // never fail, because Split never returns null.
            string[] items = fullName.Split(new char[] { '.' });
            string module = null;
            string schema = null;
            string objname = null;
            int count = items.Length;
            // Module-first reading: "a.b" gives module a and schema b, with no object name.
            if (modulPrimary)
            {
                if ((items != null) && (count > 2))
                {
                    objname = items[2];
                }
                if ((items != null) && (count > 1))
                {
                    schema = items[1];
                }
                if ((items != null) && (count > 0))
                {
                    module = items[0];
                }
            }
            else
            {
                if ((items != null) && (count > 0))
                {
                    // Right-to-left reading: "dbo.Proc" gives schema dbo and object Proc, with a
                    // null module, and a single part is only the object name.
                    objname = items[--count];
                }
                if ((items != null) && (count > 0))
                {
                    schema = items[--count];
                }
                if ((items != null) && (count > 0))
                {
                    module = items[--count];
                }

            }
            // Brackets are stripped from every part, so "[m].[s].[o]" and "m.s.o" parse the same.
            // Dots inside brackets still split the name.
            if (!String.IsNullOrEmpty(objname))
                objname = objname.Replace("[", "").Replace("]", "");
            if (!String.IsNullOrEmpty(schema))
                schema = schema.Replace("[", "").Replace("]", "");
            if (!String.IsNullOrEmpty(module))
                module = module.Replace("[", "").Replace("]", "");
            // Parts beyond three are ignored: right-to-left keeps the last three, module-first
            // keeps the first three.
            return new DalObjectName(module, schema, objname);
        }

        /// <summary>
        /// Gets the name of the modul.
        /// </summary>
        /// <value>The name of the modul.</value>
        public string ModuleName
        {
            get
            {
                return moduleName;
            }
            set
            {
                moduleName = value;
            }
        }

        /// <summary>
        /// Gets the name of the schema.
        /// </summary>
        /// <value>The name of the schema.</value>
        public string SchemaName
        {
            get
            {
                return schemaName;
            }
            set
            {
                schemaName = value;
            }
        }


        /// <summary>
        /// Gets the name of the object.
        /// </summary>
        /// <value>The name of the object.</value>
        public string ObjectName
        {
            get
            {
                return objectName;
            }
            set
            {
                objectName = value;
            }
        }

        /// <summary>
        /// Gets the full name of the Dal object.
        /// </summary>
        /// <returns>System.String.</returns>
        public string GetFullObjectName()
        {
            // Always bracketed; a null part gives empty brackets, for example "[].[dbo].[Proc]".
            return "[" + moduleName + "].[" + schemaName + "].[" + objectName + "]";
        }

        /// <summary>
        /// Factory method. Gets the read only shared property.
        /// </summary>
        /// <returns>ReadOnlyDalObjectName.</returns>
        public ReadOnlyDalObjectName GetReadOnlyDalObjectName()
        {
            // A new wrapper on every call, built over this instance.
            return new ReadOnlyDalObjectName(this);
        }

    }
}
