using System.Data.SqlTypes;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalDouble
    /// </summary>
    public sealed class DalDouble : IDalType, INullable
    {
        private string name;

        private int maxSize;

        /// <summary>
        /// Starts as SqlDouble.Null with isInitialized false, the unset state.
        /// </summary>
        private SqlDouble raw_value;

        private bool isInitialized;

        /// <summary>
        /// Initializes a new instance of the <see cref="DalDouble"/> class.
        /// </summary>
        /// <param name="maxSize">Size of the max.</param>
        /// <param name="name">The name.</param>
        public DalDouble(int maxSize, string name)
        {
            this.maxSize=maxSize;
            this.name = name;
            this.raw_value = SqlDouble.Null;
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
        public System.Data.SqlTypes.SqlDouble Raw_value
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
        public double Value
        {
            get
            {
                // Throws SqlNullValueException when the value is null.
                return raw_value.Value;
            }
            set
            {
                this.isInitialized = true;
                // SqlDouble throws OverflowException for NaN or infinity.
                this.raw_value = new SqlDouble(value);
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
                this.raw_value = SqlDouble.Null;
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
                this.raw_value = SqlDouble.Null;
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
                // Unset binds as null, while an explicit null binds as SqlDouble.Null.
                if(!this.IsDefault)
                    return this.raw_value;
                return null;
            }
            set
            {
                // Any value other than null must be a SqlDouble, or the cast throws.
                this.isInitialized = (value != null);
                if(this.isInitialized)
                    this.raw_value=(SqlDouble)value;
            }
        }
    }
}
