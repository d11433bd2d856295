/*
 * Holds an event log entry together with an XML string passed alongside it; both are set only by
 * the constructor and can't be changed from outside.
 */
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    internal class UcEventLogEntrySerialized
    {
        /// <summary>
        /// Stores both arguments as given, with no null check, so either property may be null.
        /// </summary>
        public UcEventLogEntrySerialized(UcEventLogEntrySerializableData entry, string xml)
        {
            Entry = entry;
            XmlText = xml;
        }

        public UcEventLogEntrySerializableData Entry { get; private set; }

        public string XmlText { get; private set;}
    }
}
