using System.Data.SqlTypes;

namespace CommonComponents.Dal
{
	/// <summary>
	/// Class DalDecimal
	/// </summary>
    public sealed class DalDecimal : IDalType, INullable
	{
		private string name;
        private int maxSize;
		/// <summary>
		/// Starts as SqlDecimal.Null with isInitialized false, the unset state.
		/// </summary>
		private System.Data.SqlTypes.SqlDecimal raw_value;
		private bool isInitialized;
		/// <summary>
		/// Initializes a new instance of the <see cref="DalDecimal"/> class.
		/// </summary>
		/// <param name="maxSize">Size of the max.</param>
		/// <param name="name">The name.</param>
		public DalDecimal(int maxSize, string name)
		{
            this.maxSize=maxSize;
			this.name = name;
            this.raw_value = SqlDecimal.Null;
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
        public System.Data.SqlTypes.SqlDecimal Raw_value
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
                // Throws SqlNullValueException when the value is null.
                return raw_value.Value;
            }
            set
            {
                this.isInitialized = true;
                // Precision and scale come from the decimal itself, for example 12.50m gives scale
                // 2, not from the parameter definition.
                this.raw_value = new SqlDecimal(value);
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
                this.raw_value = SqlDecimal.Null;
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
                this.raw_value = SqlDecimal.Null;
            }
        }

        /// <summary>
        /// Gets the bin data.
        /// </summary>
        /// <value>The bin data.</value>
        public byte[] BinData
        {
            get
            {
                // BinData, Data, IsPositive, Precision and Scale pass straight through to
                // SqlDecimal; some of them throw when the value is null.
                return raw_value.BinData;
            }
        }

        /// <summary>
        /// Gets the data.
        /// </summary>
        /// <value>The data.</value>
        public int[] Data
        {
            get
            {
                return raw_value.Data;
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is positive.
        /// </summary>
        /// <value><c>true</c> if this instance is positive; otherwise, <c>false</c>.</value>
        public bool IsPositive
        {
            get
            {
                return raw_value.IsPositive;
            }
        }

        /// <summary>
        /// Gets the precision.
        /// </summary>
        /// <value>The precision.</value>
        public byte Precision
        {
            get
            {
                return raw_value.Precision;
            }
        }

        /// <summary>
        /// Gets the scale.
        /// </summary>
        /// <value>The scale.</value>
        public byte Scale
        {
            get
            {
                return raw_value.Scale;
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
                // Unset binds as null, while an explicit null binds as SqlDecimal.Null.
                if(!this.IsDefault)
                    return this.raw_value;
                return null;
            }
            set
            {
                // Any value other than null must be a SqlDecimal, or the cast throws.
                this.isInitialized = (value != null);
                if(this.isInitialized)
                    this.raw_value=(SqlDecimal)value;
            }
        }
    }
}
