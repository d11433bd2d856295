namespace CommonComponents.Dal
{
	using System;
	using System.Data.SqlTypes;

	/// <summary>
	/// Represents a globally unique identifier.
	/// </summary>
	public sealed class DalGuid : IDalType, INullable
	{
		private string name;
		private int maxSize;
		private SqlGuid raw_value;
		private bool isInitialized;

		/// <summary>
		/// Creates a new instance of the <see cref="DalGuid"/> class.
		/// </summary>
		/// <param name="maxSize">Max size of the value.</param>
		/// <param name="name">Name of the value.</param>
		public DalGuid(int maxSize, string name)
		{
			this.maxSize = maxSize;
			this.name = name;
			this.raw_value = SqlGuid.Null;
			this.isInitialized = false;
		}

		/// <summary>
		/// Gets the name of the value.
		/// </summary>
		public string Name
		{
			get
			{
				return this.name;
			}
		}

		/// <summary>
		/// Gets the max allowed size of the value.
		/// </summary>
		public int MaxSize
		{
			get
			{
				return this.maxSize;
			}
		}

		/// <summary>
		/// Gets or sets value.
		/// </summary>
		public SqlGuid Raw_value
		{
			get
			{
				return this.raw_value;
			}
			set 
			{
				this.isInitialized = true;
				this.raw_value = value;
			}
		}
		/// <summary>
		/// Unlike Raw_value, this getter throws SqlNullValueException when the value is null,
		/// including the default state set by the constructor.
		/// </summary>
		public Guid Value
		{
			get
			{
				return this.raw_value.Value;
			}
			set 
			{
				this.isInitialized = true;
				this.raw_value = new SqlGuid(value);
			}
		}

		/// <summary>
		/// Gets/sets whether the value is default.
		/// </summary>
		public bool IsDefault
		{
			get
			{
				return !this.isInitialized;
			}
			set
			{
				// Resetting to default also clears the stored value, so IsDefault = false leaves
				// an initialized SQL null rather than the old value.
				this.raw_value = SqlGuid.Null;
				this.isInitialized = !value;
			}
		}

		/// <summary>
		/// Gets/sets whether the value is null.
		/// </summary>
		public bool IsNull
		{
			get
			{
				return this.raw_value.IsNull;
			}
			set
			{
				// Setting IsNull marks the value initialized whether true or false is assigned, so
				// it can never make the value default again.
				this.isInitialized = true;
				this.raw_value = SqlGuid.Null;
			}
		}

		/// <summary>
		/// Gets/sets the SqlDbType value. Empty if <see cref="IsDefault"/> flag is true.
		/// </summary>
		public object BindValue
		{
			get
			{
				if (!this.IsDefault)
				{
					return this.raw_value;
				}
				return null;
			}
			set
			{
				// Assigning null returns the value to default but keeps the previous raw value; a
				// non-null object must be a SqlGuid or the cast throws.
				this.isInitialized = value != null;
				if (this.isInitialized)
				{
					this.raw_value = (SqlGuid)value;
				}
			}
		}
	}
}
