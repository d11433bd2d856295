/*
 * Scans a template from left to right, copying the literal text and replacing each braced token
 * found in a shared, case-insensitive table with text that the token's delegate builds from the
 * log entry. Numbers and the timestamp are formatted with the invariant culture. Each instance
 * holds only its template, so one formatter can format any number of entries.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace CommonComponents.Shared.Services.Internal.Logging.Formatters
{
    /// <summary>
    /// Formats a <see cref="LogWriterEntry"/> by a template whose tokens in braces, such as
    /// {timestamp}, {title}, {message} or {properties}, are replaced with the entry's values.
    /// Text outside the tokens is copied; an unknown token is copied as it is.
    /// </summary>
    public class TextFormatter : ILogFormatter
    {
        /// <summary>
        /// OrdinalIgnoreCase lets {Title}, {TITLE} and {title} all match the same entry.
        /// </summary>
        private static readonly Dictionary<string, Formatter<LogWriterEntry>> tokens =
            new Dictionary<string, Formatter<LogWriterEntry>>(StringComparer.OrdinalIgnoreCase)
            {
                { "timestamp", e => e.Timestamp.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) },
                { "level", e => e.Level.ToString(CultureInfo.InvariantCulture) },
                { "eventid", e => e.EventId.ToString(CultureInfo.InvariantCulture) },
                { "severity", e => e.Severity.ToString() },
                { "priority", e => e.Priority.ToString(CultureInfo.InvariantCulture) },
                { "orderedid", e => e.OrderedId.ToString(CultureInfo.InvariantCulture) },
                { "beginid", e => e.BeginId.ToString(CultureInfo.InvariantCulture) },
                { "elapsed", e => e.ElapsedTime.ToString() },
                { "method", e => e.MethodName },
                { "title", e => e.Title },
                { "message", e => e.Message },
                { "errors", e => e.ErrorMessages },
                { "properties", FormatProperties },
            };

        private readonly string template;

        public TextFormatter(string template)
        {
            if (template == null)
                throw new ArgumentNullException("template");
            this.template = template;
        }

        public string Format(LogWriterEntry log)
        {
            StringBuilder result = new StringBuilder();
            int index = 0;
            while (index < template.Length)
            {
                int open = template.IndexOf('{', index);
                // The closing brace is searched for only after the opening one. If there is no '{'
                // left, or a '{' has no later '}', the rest of the template is copied as it is, so
                // "a{b" stays "a{b".
                int close = open < 0 ? -1 : template.IndexOf('}', open);
                if (close < 0)
                {
                    result.Append(template, index, template.Length - index);
                    break;
                }
                result.Append(template, index, open - index);
                Formatter<LogWriterEntry> formatter;
                // The key is everything between the first '{' and the next '}'. In "{x{title}" the
                // key is "x{title", which is not found, so the whole span is copied as it is. "{}"
                // looks up an empty key.
                if (tokens.TryGetValue(template.Substring(open + 1, close - open - 1), out formatter))
                    result.Append(formatter(log));
                else
                    result.Append(template, open, close - open + 1);
                // Scanning resumes just past the '}', so the tokens do not overlap.
                index = close + 1;
            }
            return result.ToString();
        }

        private static string FormatProperties(LogWriterEntry log)
        {
            StringBuilder result = new StringBuilder();
            foreach (KeyValuePair<string, object> property in log.Properties)
            {
                // Each property gets its own "key = value" line ending in a line break. No
                // properties gives an empty string.
                result.AppendFormat(CultureInfo.InvariantCulture, "{0} = {1}", property.Key, property.Value).AppendLine();
            }
            return result.ToString();
        }
    }
}
