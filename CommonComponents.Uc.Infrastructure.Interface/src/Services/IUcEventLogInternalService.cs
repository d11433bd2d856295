using System;
using System.Collections.Generic;
using System.IO;
using CommonComponents.Uc.Cab.Extension;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Internal service of the event log
    /// </summary>
    [LocalOnly]
    public interface IUcEventLogInternalService
    {
        /// <summary>
        /// Register an entry of the subsystem
        /// </summary>
        /// <param name="privateSubsystemId">Subsystem identifier</param>
        /// <param name="logEntry">Log entry</param>
        void RegisterEntry(Guid privateSubsystemId, UcEventLogEntry logEntry);

        /// <summary>
        /// Truncate the log
        /// </summary>
        /// <returns>Removed entries</returns>
        List<UcEventLogEntrySerializableData> Truncate();

        /// <summary>
        /// Clear the log
        /// </summary>
        /// <returns>Removed entries</returns>
        IEnumerable<UcEventLogEntrySerializableData> Clear();

        /// <summary>
        /// Get all entries
        /// </summary>
        /// <returns>Log entries</returns>
        IEnumerable<UcEventLogEntrySerializableData> GetEntries();

        /// <summary>
        /// Read entries from a stream
        /// </summary>
        /// <param name="stream">Source stream</param>
        /// <returns>Log entries</returns>
        IEnumerable<UcEventLogEntrySerializableData> ReadEntriesFromStream(StreamReader stream);

        /// <summary>
        /// Write entries to a stream
        /// </summary>
        /// <param name="entries">Log entries</param>
        /// <param name="stream">Target stream</param>
        void WriteEntriesToStream(IEnumerable<UcEventLogEntrySerializableData> entries, StreamWriter stream);
    }
}
