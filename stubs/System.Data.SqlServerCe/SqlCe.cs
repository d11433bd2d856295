// Stand-in for SQL Server Compact (System.Data.SqlServerCe): the members the notification cache (GARVANEX.EventNotifications) calls, handing
// the work on to SQLite through Mono.Data.Sqlite. A database file (.sdf) is a SQLite file; SQL CE's
// INFORMATION_SCHEMA.TABLES is given as an attached in-memory table filled with the file's table names at each Open.
using System;
using System.Collections.Generic;
using System.Data;
using Mono.Data.Sqlite;

namespace System.Data.SqlServerCe
{
	public sealed class SqlCeConnection : IDisposable
	{
		internal readonly SqliteConnection Inner = new SqliteConnection();
		readonly List<SqlCeDataReader> readers = new List<SqlCeDataReader>();

		public string ConnectionString
		{
			get { return Inner.ConnectionString; }
			set { Inner.ConnectionString = value; }
		}

		public ConnectionState State
		{
			get { return Inner.State; }
		}

		public void Open()
		{
			Inner.Open();
			using (SqliteCommand command = Inner.CreateCommand())
			{
				// The table is filled once at Open and holds only TABLE_NAME, so a table created
				// later on the same connection is not listed until the next Open, unlike SQL CE's
				// INFORMATION_SCHEMA.TABLES, which always shows the current tables.
				command.CommandText = "ATTACH ':memory:' AS INFORMATION_SCHEMA; CREATE TABLE INFORMATION_SCHEMA.TABLES (TABLE_NAME nvarchar(128)); " +
					"INSERT INTO INFORMATION_SCHEMA.TABLES SELECT name FROM main.sqlite_master WHERE type = 'table'";
				command.ExecuteNonQuery();
			}
		}

		// SQL CE closes a connection whose readers were never disposed; SQLite refuses to, so they are closed first.
		public void Close()
		{
			foreach (SqlCeDataReader reader in readers)
				reader.Dispose();
			readers.Clear();
			Inner.Close();
		}

		public SqlCeCommand CreateCommand()
		{
			return new SqlCeCommand(this);
		}

		public SqlCeTransaction BeginTransaction()
		{
			return new SqlCeTransaction(Inner.BeginTransaction());
		}

		internal SqlCeDataReader Track(SqlCeDataReader reader)
		{
			readers.Add(reader);
			return reader;
		}

		public void Dispose()
		{
			Close();
			Inner.Dispose();
		}
	}

	// SQLite transactions belong to the connection, so commands run inside it whether or not they are given the transaction.
	public sealed class SqlCeTransaction
	{
		readonly SqliteTransaction inner;

		internal SqlCeTransaction(SqliteTransaction inner)
		{
			this.inner = inner;
		}

		public void Commit()
		{
			inner.Commit();
		}

		public void Rollback()
		{
			inner.Rollback();
		}
	}

	public sealed class SqlCeCommand : IDisposable
	{
		readonly SqlCeConnection connection;
		readonly SqlCeParameterCollection parameters = new SqlCeParameterCollection();

		internal SqlCeCommand(SqlCeConnection connection)
		{
			this.connection = connection;
		}

		public string CommandText { get; set; }

		public SqlCeTransaction Transaction { get; set; }

		public SqlCeParameterCollection Parameters
		{
			get { return parameters; }
		}

		public int ExecuteNonQuery()
		{
			using (SqliteCommand command = Create())
				return command.ExecuteNonQuery();
		}

		public object ExecuteScalar()
		{
			using (SqliteCommand command = Create())
				return command.ExecuteScalar();
		}

		public SqlCeDataReader ExecuteReader()
		{
			SqliteCommand command = Create();
			return connection.Track(new SqlCeDataReader(command, command.ExecuteReader()));
		}

		internal SqliteCommand Create()
		{
			SqliteCommand command = connection.Inner.CreateCommand();
			command.CommandText = CommandText;
			foreach (SqlCeParameter parameter in parameters.Items)
				command.Parameters.Add(parameter.ToSqlite());
			return command;
		}

		public void Dispose()
		{
		}
	}

	public sealed class SqlCeDataReader : IDisposable
	{
		readonly SqliteCommand command;
		readonly SqliteDataReader inner;

		internal SqlCeDataReader(SqliteCommand command, SqliteDataReader inner)
		{
			this.command = command;
			this.inner = inner;
		}

		public bool Read()
		{
			return inner.Read();
		}

		public string GetString(int ordinal)
		{
			return inner.GetString(ordinal);
		}

		public int GetInt32(int ordinal)
		{
			return inner.GetInt32(ordinal);
		}

		public Guid GetGuid(int ordinal)
		{
			return inner.GetGuid(ordinal);
		}

		public DateTime GetDateTime(int ordinal)
		{
			return inner.GetDateTime(ordinal);
		}

		public void Dispose()
		{
			if (!inner.IsClosed)
				inner.Close();
			command.Dispose();
		}
	}

	public sealed class SqlCeParameter
	{
		readonly string name;
		readonly DbType? type;

		public SqlCeParameter(string parameterName, object value)
		{
			name = parameterName;
			Value = value;
		}

		public SqlCeParameter(string parameterName, SqlDbType dbType)
		{
			name = parameterName;
			// Every type other than TinyInt and Image is bound as String in this stub, unlike SQL
			// CE, which binds the parameter as the SqlDbType it is given.
			type = dbType == SqlDbType.TinyInt ? DbType.Byte : dbType == SqlDbType.Image ? DbType.Binary : DbType.String;
		}

		internal string ParameterName
		{
			get { return name; }
		}

		public object Value { get; set; }

		// Enums are stored as their numbers and booleans as 1/0, as SQL CE's int and tinyint columns hold them.
		internal SqliteParameter ToSqlite()
		{
			object value = Value is Enum ? Convert.ToInt32(Value) : Value is bool ? ((bool)Value ? 1 : 0) : Value;
			SqliteParameter parameter = new SqliteParameter(name.StartsWith("@") ? name : "@" + name, value ?? DBNull.Value);
			if (type.HasValue)
				parameter.DbType = type.Value;
			return parameter;
		}
	}

	public sealed class SqlCeParameterCollection
	{
		internal readonly List<SqlCeParameter> Items = new List<SqlCeParameter>();

		public SqlCeParameter this[string parameterName]
		{
			// A name that is not in the collection gives null in this stub, unlike SQL CE, which
			// throws IndexOutOfRangeException.
			get { return Items.Find(p => p.ParameterName == parameterName); }
		}

		public SqlCeParameter Add(SqlCeParameter value)
		{
			Items.Add(value);
			return value;
		}

		public void Clear()
		{
			Items.Clear();
		}
	}

	public sealed class SqlCeDataAdapter : IDisposable
	{
		readonly SqlCeCommand selectCommand;

		public SqlCeDataAdapter(SqlCeCommand selectCommand)
		{
			this.selectCommand = selectCommand;
		}

		public int Fill(DataTable dataTable)
		{
			using (SqliteCommand command = selectCommand.Create())
			using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
				return adapter.Fill(dataTable);
		}

		public void Dispose()
		{
		}
	}
}
