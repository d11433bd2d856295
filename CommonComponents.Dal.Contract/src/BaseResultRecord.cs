namespace CommonComponents.Dal
{
	using System;
	using System.Data.SqlClient;
	using System.Data;

	/// <summary>
	/// Class that represents the record of the row of query recordset.
	/// This class holds the ordinal number of row, its name and the table column's name, this class is the base one for
	/// performing access to the recordset's data.
	/// </summary>
	public class BaseResultRecord
	{
		#region Constructors and Destructor

		/// <summary>
		/// Default constructor.
		/// </summary>
		public BaseResultRecord()
		{
			// Starts with no columns and row zero so a record is usable before InitColumns or
			// BindToReader runs.
			this.columns = new ColumnOrderInfo[0];
			this.rowNum = 0;
		}
		public BaseResultRecord(ColumnOrderInfo[] columns)
			: this()
		{
			// Runs after the default constructor, so a null array still leaves an empty column
			// list.
			InitColumns(columns);
		}

		#endregion //Constructors and Destructor

		#region Private Fields

		private SqlDataReader internalReader;
		private ReadOnlyDalObjectName dalOwnerObjectName;
		private ColumnOrderInfo[] columns;
		private long rowNum;

		#endregion //Private Fields

		#region Accesors

		/// <summary>
		/// Binds the <see cref="BaseResultRecord"/> object to the reader.
		/// </summary>
		/// <param name="reader">The reader object.</param>
		/// <param name="dalOwnerObjectName">Name of the owner object.</param>
		public void BindToReader(SqlDataReader reader, ReadOnlyDalObjectName dalOwnerObjectName)
		{
			this.dalOwnerObjectName = dalOwnerObjectName;
			this.internalReader = reader;
			// A null reader is accepted and only skips column binding; GetSqlValue will then fail
			// until a real reader is bound.
			if (this.internalReader != null)
			{
				BindColumns();
			}
		}

		/// <summary>
		/// Returns internal stored data reader.
		/// </summary>
		internal SqlDataReader InternalReader
		{
			get
			{
				return this.internalReader;
			}
		}

		/// <summary>
		/// Make full reading by load delegate action.
		/// </summary>
		/// <param name="loader">The loader action.</param>
		internal void LoadFullReader(Action<IDataReader> loader)
		{
			if (loader == null)
			{
				throw new ArgumentNullException("loader");
			}
			// The loader receives the raw reader even when it is null; any null handling is left
			// to the loader.
			loader(this.internalReader);
		}

		/// <summary>
		/// For internal use needed.
		/// </summary>
		public ReadOnlyDalObjectName DalOwnerObjectName
		{
			get
			{
				return this.dalOwnerObjectName;
			}
		}
		
		/// <summary>
		/// Returns the value by index in table (sort order).
		/// </summary>
		/// <param name="index">Index of the need column in the result row (sort order)</param>
		public object GetSqlValue(int index)
		{
			try
			{
				// The index selects a declared column, and its Order must already hold the reader
				// ordinal, so BindColumns has to run first.
				return this.internalReader.GetSqlValue(this.columns[index].Order);
			}
			catch (SqlException e)
			{
				throw new DalReadException(this.dalOwnerObjectName, e);
			}
		}

		/// <summary>
		/// Returns internal array of column order info.
		/// </summary>
		protected ColumnOrderInfo[] GetColumnsOrderInfo()
		{
			// Returns a copy so callers cannot reorder or replace the bound columns.
			return (ColumnOrderInfo[])this.columns.Clone();
		}

		/// <summary>
		/// Bind columns by its name.
		/// </summary>
		public void BindColumns()
		{
			if (this.internalReader == null)
			{
				throw new ArgumentNullException("this.InternalReader");
			}

			// Kept outside the loop so the catch can report which column name was missing.
			string colName = String.Empty;
			try
			{
				for (int i = 0; i < this.columns.Length; i++)
				{
					colName = this.columns[i].Name;
					// Replaces each entry with the reader's actual ordinal, so a column's position
					// in the result set may differ from its declared position.
					this.columns[i] = new ColumnOrderInfo(this.internalReader.GetOrdinal(colName), colName);
				}
			}
			catch (System.IndexOutOfRangeException ex)
			{
				// GetOrdinal throws IndexOutOfRangeException for an unknown name; it is translated
				// so callers see the missing column and owning object.
				throw new DalColumnNotFoundException(this.dalOwnerObjectName, colName, ex);
			}
		}
		
		/// <summary>
		/// Initializes the columns order info.
		/// </summary>
		/// <param name="columns">The columns order info.</param>
		public void InitColumns(ColumnOrderInfo[] columns)
		{
			// Null is normalised to an empty array so binding and cloning never meet a null array.
			this.columns = columns != null ? columns : new ColumnOrderInfo[0];
		}

		/// <summary>
		/// Gets or sets the row number in the query result table.
		/// </summary>
		public long RowNum
		{
			get
			{
				return this.rowNum;
			}
			set
			{
				this.rowNum = value;
			}
		}
		#endregion //Accesors
	}

	#region Inherited Classes and Interfaces

	/// <summary>
	/// This class is needed for callback reader obligatory parent class.
	/// </summary>
	/// <typeparam name="TTypedRecord">Type of the record for reading.</typeparam>
	public abstract class CallbackReader<TTypedRecord> : IDalReader<TTypedRecord>
		where TTypedRecord : BaseResultRecord
	{
		/// <summary>
		/// Reads rows until the reader is exhausted or ReadRecord returns false; RowNum counts rows
		/// handled and starts from the record's current value.
		/// </summary>
		void IDalReader<TTypedRecord>.MakeRead(TTypedRecord recordView)
		{
			while (recordView.InternalReader.Read())
			{
				if (!this.ReadRecord(recordView))
				{
					// Stopping early leaves the remaining rows unread and RowNum not incremented
					// for the row that stopped the loop.
					return;
				}
				recordView.RowNum++;
			}
		}
		/// <summary>
		/// Returns true to continue with the next row, false to stop reading.
		/// </summary>
		protected abstract bool ReadRecord(TTypedRecord recordView);
	}
	
	#endregion //Inherited Classes and Interfaces
}
