// Stand-in for Enterprise Library 3.x Logging's static Logger and its LogWriter
// (Microsoft.Practices.EnterpriseLibrary.Logging): the writer is built once per AppDomain from the
// loggingConfiguration section and sends each entry to the trace listeners of its categories.
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners;

namespace Microsoft.Practices.EnterpriseLibrary.Logging
{
    public static class Logger
    {
        private static readonly object sync = new object();
        private static LogWriter writer;

        /// <summary>Writes the entry to the listeners of its categories (the default category when it has none).</summary>
        public static void Write(LogEntry log)
        {
            lock (sync)
            {
                if (writer == null)
                    writer = new LogWriter(new SystemConfigurationSource());
                writer.Write(log);
            }
        }
    }

    internal sealed class LogWriter
    {
        private readonly string defaultCategory;
        private readonly Dictionary<string, KeyValuePair<SourceSwitch, List<TraceListener>>> sources =
            new Dictionary<string, KeyValuePair<SourceSwitch, List<TraceListener>>>();

        public LogWriter(IConfigurationSource source)
        {
            LoggingSettings settings = (LoggingSettings)source.GetSection(LoggingSettings.SectionName);
            if (settings == null)
                throw new ConfigurationErrorsException("The configuration section '" + LoggingSettings.SectionName + "' is missing.");
            defaultCategory = settings.DefaultCategory;

            Dictionary<string, ILogFormatter> formatters = new Dictionary<string, ILogFormatter>();
            foreach (FormatterData data in settings.Formatters)
                formatters.Add(data.Name, AssemblerBasedObjectFactory<ILogFormatter, FormatterData>.Create(data, source));

            Dictionary<string, TraceListener> listeners = new Dictionary<string, TraceListener>();
            foreach (CustomTraceListenerData data in settings.TraceListeners)
            {
                CustomTraceListener listener = (CustomTraceListener)System.Activator.CreateInstance(data.Type);
                listener.Name = data.Name;
                foreach (string key in data.Attributes)
                    listener.Attributes.Add(key, data.Attributes[key]);
                if (!string.IsNullOrEmpty(data.Formatter))
                    listener.Formatter = formatters[data.Formatter];
                listeners.Add(data.Name, listener);
            }

            foreach (TraceSourceData data in settings.TraceSources)
            {
                List<TraceListener> sourceListeners = new List<TraceListener>();
                foreach (string name in data.Listeners)
                    sourceListeners.Add(listeners[name]);
                sources.Add(data.Name, new KeyValuePair<SourceSwitch, List<TraceListener>>(
                    new SourceSwitch(data.Name) { Level = data.Level }, sourceListeners));
            }
        }

        public void Write(LogEntry log)
        {
            ICollection<string> categories = log.Categories.Count > 0 ? log.Categories : new[] { defaultCategory };
            HashSet<TraceListener> written = new HashSet<TraceListener>();
            foreach (string category in categories)
            {
                KeyValuePair<SourceSwitch, List<TraceListener>> source;
                // A category with no configured source is dropped without notice in this stub;
                // Enterprise Library sends such an entry to its notProcessed special source when
                // one is configured.
                if (category == null || !sources.TryGetValue(category, out source) || !source.Key.ShouldTrace(log.Severity))
                    continue;
                foreach (TraceListener listener in source.Value)
                {
                    if (!written.Add(listener))
                        continue;
                    listener.TraceData(new TraceEventCache(), category, log.Severity, log.EventId, log);
                    listener.Flush();
                }
            }
        }
    }
}
