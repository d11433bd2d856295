// Stand-in for Enterprise Library 3.x Logging's CustomTraceListener (Microsoft.Practices.EnterpriseLibrary.Logging.
// TraceListeners): a trace listener built from configuration, which hands it its formatter and its attributes.
using System.Diagnostics;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.TraceListeners
{
    public abstract class CustomTraceListener : TraceListener
    {
        public ILogFormatter Formatter { get; set; }
    }
}
