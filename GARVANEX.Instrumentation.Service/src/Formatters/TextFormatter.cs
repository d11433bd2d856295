/*
 * Declares the log formatter that configuration builds through TextFormatterData and its assembler
 * from the configured template. All formatting comes from the base text formatter.
 */
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace GARVANEX.Instrumentation.Service.Formatters
{
  /// <summary>
  /// Форматтер для записи в Trace Listener
  /// </summary>
   [ConfigurationElementType(typeof(Configuration.TextFormatterData))]
   class TextFormatter : Microsoft.Practices.EnterpriseLibrary.Logging.Formatters.TextFormatter
   {
    /// <summary>
    /// The template is passed unchanged to the base constructor; this class adds no behaviour of
    /// its own.
    /// </summary>
    public TextFormatter(string template)
      : base (template)
    {
    }
   }
}
