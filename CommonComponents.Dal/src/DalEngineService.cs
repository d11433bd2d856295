/*
 * Executes DAL commands against SQL Server and hands back their results as a records-affected
 * count, rows passed to a reader or callback, a DataTable or a DataSet. Every public Execute
 * overload passes a connection name, or null for the object's default connection, to a private
 * ExecuteInternal. Each ExecuteInternal follows the same steps: look up the command cache, create
 * and bind a SqlCommand, open a connection, run the command, close the connection, then unbind and
 * record the count. The configuration storage and the connector are created once in the
 * constructor and shared by every call. SqlException is wrapped in DalExecuteException and any
 * other failure in DalExecuteSystemException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using CommonComponents.Dal.Configuration;
using CommonComponents.Instrumentation;
using CommonComponents.Dal.ItemConfiguration;
using System.Collections.ObjectModel;
using System.Data;

namespace CommonComponents.Dal
{
	/// <summary>
	/// Реализация сервиса DAL
	/// </summary>
	internal sealed class DalEngineService : IDalEngineService, IDalEngineQueryTmptService, IDalEngineMultyConnService, IDalEngineDataSetService
	{
		/// <summary>
		/// Конструктор по умолчанию
		/// </summary>
		public DalEngineService()
		{
			// Creating the configuration storage and getting the connector both run inside the
			// monitoring scope, so a failure in either is raised within the start-up scope.
			using (new MonitoringScope(DalLoggingEvents.DalServiceStartMessage, "Запуск сервиса DAL"))
			{
				this.configurationStorage = new DalConfigurationStorage();
				// The connector does all command-specific work: it builds, binds, unbinds and
				// reads commands, and it stores the records-affected count on the command.
				this.dalConnector = DalObjectConnectorFactory.DefaultConnector;
			}
		}

		/// <summary>
		/// Holds the configuration of each DAL object. Each execution uses it to find the object's
		/// default and advanced connection strings.
		/// </summary>
		private DalConfigurationStorage configurationStorage;
		/// <summary>
		/// Хранилище конфигурации определенных Dal объектов
		/// </summary>
		public DalConfigurationStorage ConfigurationStorage
		{
			get { return this.configurationStorage; }
		}

		/// <summary>
		/// Выполнение Dal команды
		/// </summary>
		/// <param name="command">Команда Dal вида, не извлекающего результирующие записи</param>
		/// <returns>Кол-во воздействованных записей в БД</returns>
		public int Execute(BaseDalCommand command)
		{
			// A null connection name makes GetPreparedConnection use the object's default
			// connection string instead of searching the advanced connections.
			return this.ExecuteInternal((string)null, command);
		}

		/// <summary>
		/// Выполнение Dal команды
		/// </summary>
		/// <typeparam name="TResultRecord">Тип записей результирующего набора данных наследован от типа CommonComponents.Dal.BaseResultRecord</typeparam>
		/// <param name="command">Команда Dal вида, возвращающего результирующий набор данных</param>
		/// <param name="clReader">Делегат, предназначенный для считывания записей Dal команды</param>
		/// <returns>Кол-во считанных записей (через callback-функцию)</returns>
		public int Execute<TResultRecord>(BaseResultsetDalCommand<TResultRecord> command, CallbackReader<TResultRecord> clReader)
			where TResultRecord : BaseResultRecord
		{
			return this.ExecuteInternal<TResultRecord>((string)null, command, clReader);
		}

		/// <summary>
		/// Выполнение Dal команды
		/// </summary>
		/// <typeparam name="TResultRecord">Тип записей результирующего набора данных наследован от типа CommonComponents.Dal.BaseResultRecord</typeparam>
		/// <param name="command">Команда Dal вида, возвращающего результирующий набор данных</param>
		/// <param name="callback">Делегат, предназначенный для считывания записей Dal команды</param>
		/// <returns>Кол-во считанных записей (через callback-функцию)</returns>
		public int Execute<TResultRecord>(BaseResultsetDalCommand<TResultRecord> command, CallbackReaderHandler<TResultRecord> callback)
			where TResultRecord : BaseResultRecord
		{
			return this.ExecuteInternal<TResultRecord>((string)null, command, callback);
		}

		/// <summary>
		/// Выполнение Dal команды
		/// </summary>
		/// <param name="command">Команда Dal вида, возвращающего результирующий набор данных</param>
		/// <param name="clReader">Объект, предназначенный для считывания записей Dal команды</param>
		/// <returns>Кол-во считанных записей (через callback-функцию)</returns>
		public int Execute(BaseResultsetDalCommand<BaseResultRecord> command, PrimaryResultReader clReader)
		{
			// Overload resolution picks the PrimaryResultReader ExecuteInternal from the type of
			// clReader, so the null needs no cast here.
			return ExecuteInternal(null, command, clReader);
		}

		/// <summary>
		/// Выполнение Dal команды на выбранном соединении
		/// </summary>
		/// <param name="connectionName">Имя соединения, на котором организуется запрос. Параметр не должен быть null</param>
		/// <param name="command">Команда Dal вида, возвращающего результирующий набор данных</param>
		/// <param name="clReader">Объект, предназначенный для считывания записей Dal команды</param>
		/// <returns>Кол-во считанных записей (через callback-функцию)</returns>
		public int Execute(string connectionName, BaseResultsetDalCommand<BaseResultRecord> command, PrimaryResultReader clReader)
		{
			// An empty name is rejected like null. Otherwise GetPreparedConnection would quietly
			// fall back to the default connection.
			if (string.IsNullOrEmpty(connectionName))
				throw new ArgumentNullException("connectionName");

			return this.ExecuteInternal(connectionName, command, clReader);
		}

		/// <summary>
		/// Получить список доступных соединений
		/// </summary>
		/// <param name="objectName">Имя DAL объект</param>
		/// <returns>Список соединений</returns>
		public ReadOnlyCollection<DalItemConnection> GetAdvancedConnections(ReadOnlyDalObjectName objectName)
		{
			// Lists the named advanced connections that the connection-name overloads can select
			// for this object.
			DalItemConfiguration config = this.configurationStorage.GetConfiguration(objectName);
			return config.GetAdvConnections();
		}

		#region IDalEngineMultyConnService Members

		/// <summary>
		/// Выполнение Dal команды на выбранном соединении
		/// </summary>
		/// <param name="connectionName">Имя соединения, на котором организуется запрос. Параметр не должен быть null</param>
		/// <param name="command">Команда Dal вида, не извлекающего результирующие записи</param>
		/// <returns>Кол-во воздействованных записей в БД</returns>
		public int Execute(string connectionName, BaseDalCommand command)
		{
			if (string.IsNullOrEmpty(connectionName))
				throw new ArgumentNullException("connectionName");

			return this.ExecuteInternal(connectionName, command);
		}

		/// <summary>
		/// Выполнение Dal команды на выбранном соединении
		/// </summary>
		/// <typeparam name="TResultRecord">Тип записей результирующего набора данных наследован от типа CommonComponents.Dal.BaseResultRecord</typeparam>
		/// <param name="connectionName">Имя соединения, на котором организуется запрос. Параметр не должен быть null</param>
		/// <param name="command">Команда Dal вида, возвращающего результирующий набор данных</param>
		/// <param name="reader">Делегат, предназначенный для считывания записей Dal команды</param>
		/// <returns>Кол-во считанных записей (через callback-функцию)</returns>
		public int Execute<TResultRecord>(string connectionName, BaseResultsetDalCommand<TResultRecord> command, CallbackReader<TResultRecord> reader)
			where TResultRecord : BaseResultRecord
		{
			if (string.IsNullOrEmpty(connectionName))
				throw new ArgumentNullException("connectionName");

			return this.ExecuteInternal<TResultRecord>(connectionName, command, reader);
		}

		/// <summary>
		/// Выполнение Dal команды на выбранном соединении
		/// </summary>
		/// <typeparam name="TResultRecord">Тип записей результирующего набора данных наследован от типа CommonComponents.Dal.BaseResultRecord</typeparam>
		/// <param name="connectionName">Имя соединения, на котором организуется запрос. Параметр не должен быть null</param>
		/// <param name="command">Команда Dal вида, возвращающего результирующий набор данных</param>
		/// <param name="callback">Делегат, предназначенный для считывания записей Dal команды</param>
		/// <returns>Кол-во считанных записей (через callback-функцию)</returns>
		public int Execute<TResultRecord>(string connectionName, BaseResultsetDalCommand<TResultRecord> command, CallbackReaderHandler<TResultRecord> callback)
			where TResultRecord : BaseResultRecord
		{
			if (string.IsNullOrEmpty(connectionName))
				throw new ArgumentNullException("connectionName");

			return this.ExecuteInternal<TResultRecord>(connectionName, command, callback);
		}

		#endregion


		/// <summary>
		/// Loads the whole result set into a new DataTable named after the command's DAL object,
		/// and returns the records-affected count.
		/// </summary>
		public int Execute(BaseDalCommand command, out DataTable resultTable)
		{
			return this.ExecuteInternal(null, command, out resultTable);
		}

		/// <summary>
		/// Runs the commands one after another, each on its own connection, and collects one
		/// DataTable per command into a single DataSet.
		/// </summary>
		public int Execute(List<BaseDalCommand> commands, out DataSet result)
		{
			return this.ExecuteInternal(null, commands, out result);
		}

		#region Private members

		/// <summary>
		/// Returns an open connection for the object. If connectionName is given, its string is
		/// taken from the advanced connection with exactly that name; otherwise the object's
		/// default ConnectionString is used.
		/// </summary>
		private SqlConnection GetPreparedConnection(DalItemConfiguration configuration, string connectionName)
		{			
			string strConn = null;
			SqlConnection conn = null;
			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceGetConnectionMessage, "Поиск строки соединения", "FormatedName", configuration.GetFormatedName()))
			{				
				try
				{
					if (!string.IsNullOrEmpty(connectionName))
					{
						// The first advanced connection whose name matches exactly wins, and the
						// search stops there.
						foreach (DalItemConnection advConnection in configuration.GetAdvConnections())
						{
							if (advConnection.Name == connectionName)
							{
								strConn = advConnection.ConnectionString;
								break;
							}
						}
						// If no advanced connection has that name, an ArgumentException is thrown
						// instead of falling back to the default connection.
						if (strConn == null)
						{
							throw new ArgumentException(string.Format("Advanced connection with name [{0}] is not finded in Dal Configuration Section.", connectionName));
						}
					}
					else
					{
						strConn = configuration.ConnectionString;
					}
					// The password is removed from a separate builder copy, so only the logged
					// text loses it. The connection is opened with the full string.
					SqlConnectionStringBuilder logBuilder = new SqlConnectionStringBuilder(strConn);
					logBuilder.Remove("Password");
					scope.OutputData.Add("connectionString", logBuilder.ConnectionString);
					conn = new SqlConnection(strConn);
					// The connection is already open when it is returned, so the caller must close
					// it.
					conn.Open();					
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw ex;
				}
			}
			return conn;
		}

		/// <summary>
		/// Resets the command's records-affected count to -1, then asks the connector for a
		/// SqlCommand. Only a SqlException raised during creation is wrapped, as
		/// DalPrepareException with the object name; any other exception passes through unchanged.
		/// </summary>
		private SqlCommand PrepareInternalCommand(BaseDalCommand internalCommand)
		{
			// The command reports -1 until a successful execution stores the real count.
			this.dalConnector.SetRecordsAffectedInternal(internalCommand, -1);

			SqlCommand cmd = null;
			try
			{
				cmd = this.dalConnector.CreateCommandInternal(internalCommand);
			}
			catch (SqlException commandExc)
			{
				throw new DalPrepareException(this.dalConnector.CommandCacheInternal(internalCommand).DalObjectName, commandExc);
			}
			return cmd;
		}

		/// <summary>
		/// Runs a command that returns no rows and returns the ExecuteNonQuery count, which is also
		/// stored on the command.
		/// </summary>
		private int ExecuteInternal(string connectionName, BaseDalCommand command)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceExecuteMessage, "Выполнение команды DAL", "command.Name", command.DalObjectName.GetFullObjectName()))
			{
				// Preparing and binding run before the try block, so their exceptions are not
				// wrapped as execute exceptions and are not set as the scope's exception.
				BaseDalCommandCache cache = this.dalConnector.CommandCacheInternal(command);
				SqlCommand cmd = this.PrepareInternalCommand(command);
				this.dalConnector.BindInternal(command, cmd);
				try
				{
					DalPerformanceCounters.ProcessedCounter.Increment();
					// The connection is chosen by the cached DAL object name, not by the command
					// instance.
					cmd.Connection = GetPreparedConnection(this.configurationStorage.GetConfiguration(cache.DalObjectName), connectionName);
					// Some SQL errors arrive as SqlException and become DalExecuteException; any
					// other non-fatal exception becomes DalExecuteSystemException.
					this.dalConnector.SetRecordsAffectedInternal(command, cmd.ExecuteNonQuery());
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (SqlException e)
				{
					scope.ScopeException = e;
					throw new DalExecuteException(cache.DalObjectName, e);
				}
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw new DalExecuteSystemException(cache.DalObjectName, ex);
				}
				finally
				{
					// Runs on success and on failure, so the connection is released even when
					// execution throws. Setting Connection to null detaches it from the
					// SqlCommand.
					if (cmd != null && cmd.Connection != null)
					{
						cmd.Connection.Close();
						cmd.Connection = null;
					}
				}
				// Unbinding happens only when execution succeeded, because the exception handlers
				// above always rethrow.
				this.dalConnector.UnbindInternal(command, cmd);
				scope.OutputData.Add("RecordsAffected", this.dalConnector.GetRecordsAffectedInternal(command).ToString());
			}
			return this.dalConnector.GetRecordsAffectedInternal(command);
		}

		/// <summary>
		/// Reads the result through the connector's MakeRead with a single record object bound to
		/// the reader.
		/// </summary>
		private int ExecuteInternal<TResultRecord>(string connectionName, BaseResultsetDalCommand<TResultRecord> command, CallbackReader<TResultRecord> clReader)
			 where TResultRecord : BaseResultRecord
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (clReader == null)
				throw new ArgumentNullException("reader");

			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceExecuteMessage, "Выполнение команды DAL", "command.Name", command.DalObjectName.GetFullObjectName()))
			{
				BaseDalCommandCache cache = this.dalConnector.CommandCacheInternal(command);
				SqlCommand cmd = this.PrepareInternalCommand(command);
				this.dalConnector.BindInternal(command, cmd);
				try
				{
					DalPerformanceCounters.ProcessedCounter.Increment();
					cmd.Connection = GetPreparedConnection(this.configurationStorage.GetConfiguration(cache.DalObjectName), connectionName);
					// CloseConnection makes closing the reader close the connection as well. The
					// finally block then closes it again and detaches it.
					SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					using (reader)
					{
						// One record instance is bound to the reader and reused for every row, not
						// a new object per row.
						TResultRecord record = this.dalConnector.CreateResultRecordInternal<TResultRecord>(command);
						record.BindToReader(reader, cache.DalObjectName);
						this.dalConnector.MakeRead<TResultRecord>(clReader, record);
						reader.Close();
						// RecordsAffected is read after Close because that is when its final value
						// is available. For a plain SELECT it is -1.
						this.dalConnector.SetRecordsAffectedInternal(command, reader.RecordsAffected);
					}
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (SqlException e)
				{
					scope.ScopeException = e;
					throw new DalExecuteException(cache.DalObjectName, e);
				}
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw new DalExecuteSystemException(cache.DalObjectName, ex);
				}
				finally
				{
					if (cmd != null && cmd.Connection != null)
					{
						cmd.Connection.Close();
						cmd.Connection = null;
					}
				}
				this.dalConnector.UnbindInternal(command, cmd);
				scope.OutputData.Add("RecordsAffected", this.dalConnector.GetRecordsAffectedInternal(command).ToString());
			}
			return this.dalConnector.GetRecordsAffectedInternal(command);
		}

		/// <summary>
		/// Calls the callback once per row. When the callback returns false, reading stops and the
		/// remaining rows are left unread.
		/// </summary>
		private int ExecuteInternal<TResultRecord>(string connectionName, BaseResultsetDalCommand<TResultRecord> command, CallbackReaderHandler<TResultRecord> callback)
			 where TResultRecord : BaseResultRecord
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (callback == null)
				throw new ArgumentNullException("callback");

			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceExecuteMessage, "Выполнение команды DAL", "command.Name", command.DalObjectName.GetFullObjectName()))
			{
				BaseDalCommandCache cache = this.dalConnector.CommandCacheInternal(command);
				SqlCommand cmd = this.PrepareInternalCommand(command);
				this.dalConnector.BindInternal(command, cmd);
				try
				{
					DalPerformanceCounters.ProcessedCounter.Increment();
					cmd.Connection = GetPreparedConnection(this.configurationStorage.GetConfiguration(cache.DalObjectName), connectionName);
					SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					using (reader)
					{
						TResultRecord record = this.dalConnector.CreateResultRecordInternal<TResultRecord>(command);
						record.BindToReader(reader, cache.DalObjectName);
						while (reader.Read())
						{
							// The same record object is passed each time, now pointing at the
							// current row. A caller that needs the data later must copy it.
							if (!callback(record))
							{
								break;
							}
							// RowNum goes up only after the callback accepts a row. The first row
							// therefore sees the starting value, and it does not go up for the row
							// that stopped the loop.
							record.RowNum++;
						}
						reader.Close();
						this.dalConnector.SetRecordsAffectedInternal(command, reader.RecordsAffected);
					}
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (SqlException e)
				{
					scope.ScopeException = e;
					throw new DalExecuteException(cache.DalObjectName, e);
				}
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw new DalExecuteSystemException(cache.DalObjectName, ex);
				}
				finally
				{
					if (cmd != null && cmd.Connection != null)
					{
						cmd.Connection.Close();
						cmd.Connection = null;
					}
				}
				this.dalConnector.UnbindInternal(command, cmd);
				scope.OutputData.Add("RecordsAffected", this.dalConnector.GetRecordsAffectedInternal(command).ToString());
			}
			return this.dalConnector.GetRecordsAffectedInternal(command);
		}

		private int ExecuteInternal(string connectionName, BaseDalCommand command, out DataTable resultTable)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			// The table is created before execution, so its name is the full object name even
			// though DataTable.Load adds the columns and rows later.
			resultTable = new DataTable(command.DalObjectName.GetFullObjectName());

			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceExecuteMessage, "Выполнение команды DAL", "command.Name", command.DalObjectName.GetFullObjectName()))
			{
				BaseDalCommandCache cache = this.dalConnector.CommandCacheInternal(command);
				SqlCommand cmd = this.PrepareInternalCommand(command);
				this.dalConnector.BindInternal(command, cmd);
				try
				{
					DalPerformanceCounters.ProcessedCounter.Increment();
					cmd.Connection = GetPreparedConnection(this.configurationStorage.GetConfiguration(cache.DalObjectName), connectionName);
					SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					using (reader)
					{
						// DataTable.Load reads every row of the result set into the table.
						resultTable.Load(reader);
						reader.Close();
						this.dalConnector.SetRecordsAffectedInternal(command, reader.RecordsAffected);
					}
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (SqlException e)
				{
					scope.ScopeException = e;
					throw new DalExecuteException(cache.DalObjectName, e);
				}
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw new DalExecuteSystemException(cache.DalObjectName, ex);
				}
				finally
				{
					if (cmd != null && cmd.Connection != null)
					{
						cmd.Connection.Close();
						cmd.Connection = null;
					}
				}
				this.dalConnector.UnbindInternal(command, cmd);
				scope.OutputData.Add("RecordsAffected", this.dalConnector.GetRecordsAffectedInternal(command).ToString());
			}
			return this.dalConnector.GetRecordsAffectedInternal(command);
		}

		/// <summary>
		/// Checks the list first: null throws ArgumentNullException and an empty list throws
		/// ArgumentException. The return value is the sum of every command's records-affected
		/// count.
		/// </summary>
		private int ExecuteInternal(string connectionName, List<BaseDalCommand> commands, out DataSet result)
		{
			if (commands == null)
			{
				throw new ArgumentNullException("commands");
			}
			if (commands.Count == 0)
			{
				throw new ArgumentException("Parameter [commands] can't be empty list.", "commands");
			}

			int recordsSum = 0;

			result = new DataSet("Dal Execute Result");

			DataTable table;
			// Each command opens and closes its own connection through ExecuteInternal. If one
			// command fails, the exception stops the loop and later commands do not run.
			foreach (BaseDalCommand command in commands)
			{
				recordsSum += this.ExecuteInternal(connectionName, command, out table);
				// Table names must be unique in the DataSet, so a suffix from the current table
				// count is added until the name is free. For example, three commands for object X
				// give tables X, then X_1 (count 1), then X_2 (count 2).
				while (result.Tables.Contains(table.TableName))
				{
					table.TableName = table.TableName + "_" + result.Tables.Count;
				}
				result.Tables.Add(table);
			}
			return recordsSum;
		}

		/// <summary>
		/// Same steps as the generic CallbackReader version, fixed to BaseResultRecord and a
		/// PrimaryResultReader.
		/// </summary>
		private int ExecuteInternal(string connectionName, BaseResultsetDalCommand<BaseResultRecord> command, PrimaryResultReader clReader)
		{
			if (command == null)
				throw new ArgumentNullException("command");
			if (clReader == null)
				throw new ArgumentNullException("reader");

			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceExecuteMessage, "Выполнение команды DAL", "command.Name", command.DalObjectName.GetFullObjectName()))
			{
				BaseDalCommandCache cache = this.dalConnector.CommandCacheInternal(command);
				SqlCommand cmd = this.PrepareInternalCommand(command);
				this.dalConnector.BindInternal(command, cmd);
				try
				{
					DalPerformanceCounters.ProcessedCounter.Increment();
					cmd.Connection = GetPreparedConnection(this.configurationStorage.GetConfiguration(cache.DalObjectName), connectionName);
					SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.CloseConnection);
					using (reader)
					{
						BaseResultRecord record = this.dalConnector.CreateResultRecordInternal<BaseResultRecord>(command);
						record.BindToReader(reader, cache.DalObjectName);
						// The connector's MakeRead decides how the reader consumes the rows
						// through the bound record.
						this.dalConnector.MakeRead<BaseResultRecord>(clReader, record);
						reader.Close();
						this.dalConnector.SetRecordsAffectedInternal(command, reader.RecordsAffected);
					}
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (SqlException e)
				{
					scope.ScopeException = e;
					throw new DalExecuteException(cache.DalObjectName, e);
				}
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw new DalExecuteSystemException(cache.DalObjectName, ex);
				}
				finally
				{
					if (cmd != null && cmd.Connection != null)
					{
						cmd.Connection.Close();
						cmd.Connection = null;
					}
				}
				this.dalConnector.UnbindInternal(command, cmd);
				scope.OutputData.Add("RecordsAffected", this.dalConnector.GetRecordsAffectedInternal(command).ToString());
			}
			return this.dalConnector.GetRecordsAffectedInternal(command);
		}

		#endregion

		/// <summary>
		/// Set once in the constructor from DalObjectConnectorFactory.DefaultConnector and used by
		/// every execution path.
		/// </summary>
		private IDalObjectConnector dalConnector;

		#region Adoptation Members

		/// <summary>
		/// Prepares and binds the command, attaches an open connection and returns it without
		/// running it. The caller must execute it and then close the connection, and UnbindInternal
		/// is never called on this path.
		/// </summary>
		internal SqlCommand GetPreparedCommand(string connectionName, BaseDalCommand command)
		{
			if (command == null)
				throw new ArgumentNullException("command");

			using (MonitoringScope scope = new MonitoringScope(DalLoggingEvents.DalServiceExecuteMessage, "Выполнение команды DAL", "command.Name", command.DalObjectName.GetFullObjectName()))
			{
				BaseDalCommandCache cache;
				SqlCommand cmd;
				cache = this.dalConnector.CommandCacheInternal(command);
				cmd = this.PrepareInternalCommand(command);
				this.dalConnector.BindInternal(command, cmd);
				try
				{
					DalPerformanceCounters.ProcessedCounter.Increment();
					cmd.Connection = GetPreparedConnection(this.configurationStorage.GetConfiguration(cache.DalObjectName), connectionName);
					// Returning from inside the using block disposes the monitoring scope, and no
					// RecordsAffected output is added to it.
					return	cmd;
				}
				catch (OutOfMemoryException) { throw; }
				catch (StackOverflowException) { throw; }
				catch (ExecutionEngineException) { throw; }
				catch (SqlException e)
				{
					scope.ScopeException = e;
					throw new DalExecuteException(cache.DalObjectName, e);
				}
				catch (Exception ex)
				{
					scope.ScopeException = ex;
					throw new DalExecuteSystemException(cache.DalObjectName, ex);
				}
			}
		}

		#endregion
	}
}
