namespace CommonComponents.GenericHost.Utility.Instrumentation.Adapters
{
	using System;
	using CommonComponents.Instrumentation;
	using CommonComponents.Shared.Services.Internal.Logging;

	/// <summary>
	/// Адаптер для трансляции записи журнала в устаревший формат средства диагностики.
	/// </summary>
	[Serializable]
	public class LogWriterAdapter : ILogWriter
	{
		/// <summary>
		/// Translates legacy ILogWriter calls into LogEntry records for an ILoggerService, stamping
		/// each record with this host name and subsystem id.
		/// </summary>
		private string hostName;
		private short subsystemId;
		private ILoggerService loggerService;

		/// <summary>
		/// Конструктор адаптера.
		/// </summary>
		/// <param name="hostName">Имя хоста.</param>
		/// <param name="subsystemId">Идентификатор подсистемы.</param>
		/// <param name="loggerService">Нижележащий сервис журналов.</param>
		/// <exception cref="ArgumentNullException">
		/// <paramref name="hostName"/> - <c>null</c>.
		/// <para>- или -</para>
		/// <paramref name="loggerService"/> - <c>null</c>.
		/// </exception>
		/// <exception cref="ArgumentException">
		/// <paramref name="subsystemId"/> имеет значение меньше или равное нулю.
		/// </exception>
		public LogWriterAdapter(string hostName, short subsystemId, ILoggerService loggerService)
		{
			// An empty host name is rejected here as well, though the exception type names only
			// null.
			if(string.IsNullOrEmpty(hostName))
				throw new ArgumentNullException("hostName");
			if (subsystemId <= 0)
				throw new ArgumentException(string.Format("Значение идентификатора прикладной системы должно быть больше нуля (полученное значение {0}).", subsystemId));
			if (object.ReferenceEquals(loggerService, null))
				throw new ArgumentNullException("loggerService");

			this.hostName = hostName;
			this.subsystemId = subsystemId;
			this.loggerService = loggerService;
		}

		/// <summary>
		/// Определяет, следует ли записывать журнал данного уровня.
		/// </summary>
		/// <param name="level">Уровень журнала.</param>
		/// <returns><c>true</c> - журнал данного уровня следует записать, иначе - <c>false</c>.</returns>
		public bool ShouldWrite(int level)
		{
			// The legacy integer level goes through the converter, so a level outside 1 to 4
			// throws instead of returning false.
			return loggerService.ShouldLog(InstrumentationLevelConverter.Convert(level));
		}

		/// <summary>
		/// Записывает сообщение протокола.
		/// </summary>
		/// <param name="log">Запись протокола.</param>
		/// <returns>Уникальный идентификатор записи журнала.</returns>
		public long Write(LogWriterEntry log)
		{
			var logEntry = new LogEntry(
				this.subsystemId,
				log.Title,
				log.Message);

			logEntry.HostName = this.hostName;
			logEntry.Level = InstrumentationLevelConverter.Convert(log.Level);

			logEntry.EventId = log.EventId;
			logEntry.Severity = log.Severity;
			logEntry.Title = log.Title;
			logEntry.Message = log.Message;

			// Each extended property is formatted by the logger service itself, so its own
			// formatting rules apply.
			foreach (var property in log.Properties)
			{
				logEntry.ExtendedProperties.Add(loggerService.Format(property.Key, property.Value));
			}

			logEntry.BeginID = log.BeginId;
			logEntry.OrderedID = log.OrderedId;

			// Error text is appended on a new line after the message, for example "Failed" and
			// "Timeout" give "Failed\nTimeout".
			if (!string.IsNullOrEmpty(log.ErrorMessages))
			{
				logEntry.Message = string.Format("{0}\n{1}", logEntry.Message, log.ErrorMessages);
			}

			logEntry.TimeStamp = log.Timestamp;
			logEntry.MethodName = log.MethodName;
			logEntry.ElapsedTime = log.ElapsedTime;

			// The identifier assigned by the logger service is passed back to the legacy caller.
			long result; 
			this.loggerService.Write(logEntry, out result);

			return result;
		}

		/// <summary>
		/// Возвращает устанавленный уровень детализации журнала.
		/// </summary>
		/// <exception cref="NotImplementedException">
		/// Get - возвращается всегда.
		/// </exception>
		public int Level
		{
			get { throw new NotImplementedException(); }
		}
	}
}
