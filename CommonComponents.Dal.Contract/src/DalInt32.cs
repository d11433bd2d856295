using System.Data.SqlTypes;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalInt32
    /// </summary>
    public sealed class DalInt32 : IDalType, INullable
    {
        private string name;

        private int maxSize;

        /// <summary>
        /// Starts as SqlInt32.Null with isInitialized false, the unset state.
        /// </summary>
        private SqlInt32 raw_value;

        private bool isInitialized;

        /// <summary>
        /// Initializes a new instance of the <see cref="DalInt32"/> class.
        /// </summary>
        /// <param name="maxSize">Size of the max.</param>
        /// <param name="name">The name.</param>
        public DalInt32(int maxSize, string name)
        {
            this.maxSize=maxSize;
            this.name = name;
            this.raw_value = SqlInt32.Null;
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
        public System.Data.SqlTypes.SqlInt32 Raw_value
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
        public int Value
        {
            get
            {
                // Throws SqlNullValueException when the value is null.
                return raw_value.Value;
            }
            set
            {
                this.isInitialized = true;
                this.raw_value = new SqlInt32(value);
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
                // Setting either true or false clears the value; false leaves an explicit null,
                // true leaves the unset state.
                this.raw_value = SqlInt32.Null;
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
                // Any assignment marks an explicit null.
                this.isInitialized = true;
                this.raw_value = SqlInt32.Null;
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
                // Unset binds as null, while an explicit null binds as SqlInt32.Null.
                if(!this.IsDefault)
                    return this.raw_value;
                return null;
            }
            set
            {
                // Any value other than null must be a SqlInt32; a boxed int throws on the cast.
                this.isInitialized = (value != null);
                if(this.isInitialized)
                    this.raw_value=(SqlInt32)value;
            }
        }
    }
}
