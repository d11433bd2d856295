// Stand-in for Enterprise Library 3.x Logging's LogEntry (Microsoft.Practices.EnterpriseLibrary.Logging): the entry
// handed to formatters and trace listeners; the process, thread and machine facts are taken when it is created.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    [Serializable]
    public class LogEntry
    {
        private readonly ICollection<string> categories = new List<string>();
        private readonly IDictionary<string, object> extendedProperties = new Dictionary<string, object>();

        public LogEntry()
        {
            TimeStamp = DateTime.UtcNow;
            Priority = -1;
            Severity = TraceEventType.Information;
            Message = string.Empty;
            Title = string.Empty;
            MachineName = Environment.MachineName;
            AppDomainName = AppDomain.CurrentDomain.FriendlyName;
            using (Process process = Process.GetCurrentProcess())
            {
                ProcessId = process.Id.ToString();
                ProcessName = process.ProcessName;
            }
            ManagedThreadName = Thread.CurrentThread.Name;
            Win32ThreadId = AppDomain.GetCurrentThreadId().ToString();
            ActivityId = Trace.CorrelationManager.ActivityId;
        }

        public string Message { get; set; }
        public string Title { get; set; }
        public int EventId { get; set; }
        public int Priority { get; set; }
        public TraceEventType Severity { get; set; }
        public DateTime TimeStamp { get; set; }
        public ICollection<string> Categories { get { return categories; } }
        public IDictionary<string, object> ExtendedProperties { get { return extendedProperties; } }
        public string MachineName { get; set; }
        public string AppDomainName { get; set; }
        public string ProcessId { get; set; }
        public string ProcessName { get; set; }
        public string ManagedThreadName { get; set; }
        public string Win32ThreadId { get; set; }
        public Guid ActivityId { get; set; }
        /// <summary>Errors met while the entry was being logged; none are collected here.</summary>
        public string ErrorMessages { get; private set; }
    }
}

namespace Microsoft.Practices.EnterpriseLibrary.Logging.ExtraInformation
{
    /// <summary>Holds nothing this code uses; the namespace is imported.</summary>
    internal static class NamespaceDoc { }
}
