using System.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;

namespace GARVANEX.Instrumentation.Service.Configuration
{
    /// <summary>
    /// Данные конфигурации <see cref="Formatters.XmlFormatter"/>: атрибут «template» (необязательный).
    /// </summary>
    [Assembler(typeof(XmlFormatterAssembler))]
    public class XmlFormatterData : FormatterData
    {
        private const string templateProperty = "template";

        /// <summary>
        /// The same constant names the attribute and indexes its value, so the two cannot drift
        /// apart.
        /// </summary>
        [ConfigurationProperty(templateProperty)]
        public string Template
        {
            get { return (string)this[templateProperty]; }
            set { this[templateProperty] = value; }
        }
    }
}
