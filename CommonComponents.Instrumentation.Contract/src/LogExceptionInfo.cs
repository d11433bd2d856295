/*
 * A serializable record of an exception, held as strings: type, messages, stack trace, help link
 * and data entries, plus how it was handled. InnerException and WrapperInfo hold further records
 * of the same kind, so several exceptions can be linked in one chain.
 */
using System;
using System.Collections.Generic;

namespace CommonComponents.Instrumentation {
    [Serializable]
    public sealed class LogExceptionInfo {
        public string Type {
            get;
            set;
        }

        public string Message {
            get;
            set;
        }

        public string UfMessage {
            get;
            set;
        }

        public string PolicyName {
            get;
            set;
        }

        public string StackTrace {
            get;
            set;
        }

        public string HelpLink {
            get;
            set;
        }
        /// <summary>
        /// Starts as an empty dictionary; the setter replaces it with whatever is given, null
        /// included.
        /// </summary>
        IDictionary<string, string> _data = new Dictionary<string, string>();
        public IDictionary<string, string> Data {
            get { return _data; }
            set { _data = value; }
        }

        /// <summary>
        /// Defaults to Hide, the enum's zero value.
        /// </summary>
        public HandlingResults Handling {
            get;
            set;
        }

        public LogExceptionInfo InnerException {
            get;
            set;
        }

        public LogExceptionInfo WrapperInfo {
            get;
            set;
        }
    }
}
