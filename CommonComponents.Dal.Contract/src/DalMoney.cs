using System.Data.SqlTypes;

namespace CommonComponents.Dal
{
    /// <summary>
    /// Class DalMoney
    /// </summary>
    public sealed class DalMoney : IDalType, INullable
    {
        private string name;

        private int maxSize;

        /// <summary>
        /// Starts as SqlMoney.Null with isInitialized false, the unset state that binds as a null
        /// parameter value.
        /// </summary>
        private SqlMoney raw_value;

        private bool isInitialized;

        /// <summary>
        /// Initializes a new instance of the <see cref="DalMoney"/> class.
        /// </summary>
        /// <param name="maxSize">Size of the max.</param>
        /// <param name="name">The name.</param>
        public DalMoney(int maxSize, string name)
        {
            this.maxSize=maxSize;
            this.name = name;
            this.raw_value = SqlMoney.Null;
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
        public System.Data.SqlTypes.SqlMoney Raw_value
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
        public decimal Value
        {
            get
            {
                // Throws SqlNullValueException when the value is null, so check IsNull first.
                return raw_value.Value;
            }
            set
            {
                this.isInitialized = true;
                // SqlMoney throws OverflowException for decimals outside the money range.
                this.raw_value = new SqlMoney(value);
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
                this.raw_value = SqlMoney.Null;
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
                // Assigning any value, even false, marks the field as an explicit null, not unset.
                this.isInitialized = true;
                this.raw_value = SqlMoney.Null;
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
                // Unset returns null, while an explicit null returns SqlMoney.Null, so the two
                // states stay distinct when bound.
                if(!this.IsDefault)
                    return this.raw_value;
                return null;
            }
            set
            {
                // A null value means unset; any other value must be a SqlMoney or the cast throws
                // InvalidCastException.
                this.isInitialized = (value != null);
                if(this.isInitialized)
                    this.raw_value=(SqlMoney)value;
            }
        }
    }
}
