using System.Xml.Serialization;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Параметр события
    /// </summary>
    public sealed class UcEventLogEntryParameter
    {
        /// <summary>
        /// Имя свойства
        /// </summary>
        [XmlAttribute("name")]
        public string Name { get; set; }

        /// <summary>
        /// Значение свойства
        /// </summary>
        [XmlAttribute("value")]
        public string Value { get; set; }
    }
}
