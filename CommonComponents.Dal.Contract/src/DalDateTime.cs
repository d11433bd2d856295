namespace CommonComponents.Dal
{
	using System;
	using System.Data.SqlTypes;

	/// <summary>
	/// Represents a date and time value.
	/// </summary>
	public sealed class DalDateTime : IDalType, INullable
	{
		private string name;
		private int maxSize;
		private SqlDateTime raw_value;
		private bool isInitialized;

		/// <summary>
		/// Creates a new instance of the <see cref="DalDateTime"/> class.
		/// </summary>
		/// <param name="maxSize">Max size of the value.</param>
		/// <param name="name">Name of the value.</param>
		public DalDateTime(int maxSize, string name)
		{
			this.maxSize = maxSize;
			this.name = name;
			this.raw_value = SqlDateTime.Null;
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
		public SqlDateTime Raw_value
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
		/// Reading this throws SqlNullValueException while the raw value is null, which is the
		/// state right after construction.
		/// </summary>
		public DateTime Value
		{
			get
			{
				return this.raw_value.Value;
			}
			set 
			{
				this.isInitialized = true;
				this.raw_value = new SqlDateTime(value);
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
				// Both directions clear the stored date, so IsDefault = false yields an
				// initialized SQL null, not the previous value.
				this.raw_value = SqlDateTime.Null;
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
				// Any assignment, even false, marks the value initialized and null; only IsDefault
				// or a null BindValue makes it default again.
				this.isInitialized = true;
				this.raw_value = SqlDateTime.Null;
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
				// A null object only makes the value default and leaves the old raw value in
				// place; anything else must be a SqlDateTime or the cast throws.
				this.isInitialized = value != null;
				if (this.isInitialized)
				{
					this.raw_value = (SqlDateTime)value;
				}
			}
		}
	}
}
