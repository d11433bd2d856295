// Stand-in for Enterprise Library 3.x Logging's formatters (Microsoft.Practices.EnterpriseLibrary.Logging.Formatters):
// the formatter contract, the token functions "{name(argument)}" and the template text formatter.
using System.Globalization;
using System.Text;

namespace Microsoft.Practices.EnterpriseLibrary.Logging.Formatters
{
    public interface ILogFormatter
    {
        string Format(LogEntry log);
    }

    /// <summary>Replaces each "startDelimiter argument )}" of a message with what FormatToken makes of the argument.</summary>
    public abstract class TokenFunction
    {
        private const string endDelimiter = ")}";
        private readonly string startDelimiter;

        protected TokenFunction(string tokenStartDelimiter)
        {
            startDelimiter = tokenStartDelimiter;
        }

        public virtual void Format(StringBuilder messageBuilder, LogEntry log)
        {
            string message = messageBuilder.ToString();
            int start = message.IndexOf(startDelimiter);
            while (start >= 0)
            {
                int end = message.IndexOf(endDelimiter, start + startDelimiter.Length);
                if (end < 0)
                    break;
                string value = FormatToken(message.Substring(start + startDelimiter.Length, end - start - startDelimiter.Length), log);
                message = message.Substring(0, start) + value + message.Substring(end + endDelimiter.Length);
                start = message.IndexOf(startDelimiter, start + value.Length);
            }
            messageBuilder.Length = 0;
            messageBuilder.Append(message);
        }

        public abstract string FormatToken(string tokenTemplate, LogEntry log);
    }

    /// <summary>Fills a text template: {timestamp} {message} {title} {eventid} {priority} {severity} {category} {machine}
    /// {appDomain} {processId} {processName} {threadName} {win32ThreadId} {activity} {errorMessages} {newline} {tab}
    /// and {keyvalue(extended property name)}.</summary>
    public class TextFormatter : ILogFormatter
    {
        private readonly string template;

        public TextFormatter(string template)
        {
            this.template = template;
        }

        public virtual string Format(LogEntry log)
        {
            StringBuilder text = new StringBuilder(template);
            text.Replace("{timestamp}", log.TimeStamp.ToString(CultureInfo.CurrentCulture))
                .Replace("{message}", log.Message)
                .Replace("{title}", log.Title)
                .Replace("{eventid}", log.EventId.ToString(CultureInfo.InvariantCulture))
                .Replace("{priority}", log.Priority.ToString(CultureInfo.InvariantCulture))
                .Replace("{severity}", log.Severity.ToString())
                .Replace("{category}", string.Join(", ", log.Categories))
                .Replace("{machine}", log.MachineName)
                .Replace("{appDomain}", log.AppDomainName)
                .Replace("{processId}", log.ProcessId)
                .Replace("{processName}", log.ProcessName)
                .Replace("{threadName}", log.ManagedThreadName)
                .Replace("{win32ThreadId}", log.Win32ThreadId)
                .Replace("{activity}", log.ActivityId.ToString())
                .Replace("{errorMessages}", log.ErrorMessages);
            // Only the {keyvalue(...)} token function is filled in this stub; Enterprise Library's
            // text formatter also fills {timestamp(format)}, {dictionary(...)} and {property(...)}
            // tokens.
            new KeyValueToken().Format(text, log);
            return text.Replace("{newline}", "\r\n").Replace("{tab}", "\t").ToString();
        }

        private sealed class KeyValueToken : TokenFunction
        {
            public KeyValueToken()
                : base("{keyvalue(")
            {
            }

            public override string FormatToken(string tokenTemplate, LogEntry log)
            {
                object value;
                return log.ExtendedProperties.TryGetValue(tokenTemplate, out value) && value != null ? value.ToString() : string.Empty;
            }
        }
    }
}
