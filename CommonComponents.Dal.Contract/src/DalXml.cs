using System.Data.SqlTypes;
using System.Xml;
using System.IO;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalXml
    /// </summary>
    public sealed class DalXml : IDalType, INullable
    {
        private string name;

        private int maxSize;

        /// <summary>
        /// Starts as SqlXml.Null with isInitialized false, the unset state.
        /// </summary>
        private SqlXml raw_value;

        private bool isInitialized;

        /// <summary>
        /// Initializes a new instance of the <see cref="DalXml"/> class.
        /// </summary>
        /// <param name="maxSize">Size of the max.</param>
        /// <param name="name">The name.</param>
        public DalXml(int maxSize, string name)
        {
            this.maxSize=maxSize;
            this.name = name;
            this.raw_value = SqlXml.Null;
            isInitialized = false;
        }

        /// <summary>
        /// Gets the name.
        /// </summary>
        /// <value>The name.</value>
        public string Name
        {
            get
            {
                return name;
            }
        }

        /// <summary>
        /// Gets the size of the max.
        /// </summary>
        /// <value>The size of the max.</value>
        public int MaxSize
        {
            get
            {
                return maxSize;
            }
        }

        /// <summary>
        /// Gets or sets the raw_value.
        /// </summary>
        /// <value>The raw_value.</value>
        public System.Data.SqlTypes.SqlXml Raw_value
        {
            get
            {
                return raw_value;
            }
            set
            {
                this.isInitialized = true;
                this.raw_value = value;
            }
        }

         /// <summary>
        /// Gets or sets the value.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                // Throws SqlNullValueException when the XML is null.
                return raw_value.Value;
            }
            set
            {
                // The flag is set before parsing, so invalid XML or a null string throws here yet
                // still leaves the field marked as set.
                this.isInitialized = true;
                XmlTextReader reader = new XmlTextReader(new StringReader(value));
                // A null resolver stops the reader from fetching external entities or DTDs while
                // the text is read.
                reader.XmlResolver = null;
                raw_value = new SqlXml(reader);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is default.
        /// </summary>
        /// <value><c>true</c> if this instance is default; otherwise, <c>false</c>.</value>
        public bool IsDefault
        {
            get
            {
                return !isInitialized;
            }
            set
            {
                // Setting either true or false clears the XML; false means explicit null, true
                // means unset.
                this.raw_value = SqlXml.Null;
                this.isInitialized = !value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is null.
        /// </summary>
        /// <value><c>true</c> if this instance is null; otherwise, <c>false</c>.</value>
        public bool IsNull
        {
            get
            {
                return raw_value.IsNull;
            }
            set
            {
                this.isInitialized = true;
                this.raw_value = SqlXml.Null;
            }
        }
        
        /// <summary>
        /// Gets or sets the bind value.
        /// </summary>
        /// <value>The bind value.</value>
        public object BindValue
        {
            get
            {
                // Unset binds as null, while an explicit null binds as SqlXml.Null.
                if(!this.IsDefault)
                    return this.raw_value;
                return null;
            }
            set
            {
                // Any value other than null must be a SqlXml, or the cast throws.
                this.isInitialized = (value != null);
                if(this.isInitialized)
                    this.raw_value=(SqlXml)value;
            }
        }
    }
}
