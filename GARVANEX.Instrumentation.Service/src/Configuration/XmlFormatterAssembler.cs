using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration.ObjectBuilder;
using Microsoft.Practices.EnterpriseLibrary.Logging.Configuration;
using Microsoft.Practices.EnterpriseLibrary.Logging.ExtraInformation;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using Microsoft.Practices.ObjectBuilder;

using GARVANEX.Instrumentation.Service.Formatters;

namespace GARVANEX.Instrumentation.Service.Configuration
{
    /// <summary>
    /// Создает <see cref="XmlFormatter"/> по данным конфигурации.
    /// </summary>
    public class XmlFormatterAssembler : IAssembler<ILogFormatter, FormatterData>
    {
        /// <summary>
        /// Создает форматтер по данным конфигурации.
        /// </summary>
        /// <param name="context">Контекст построения.</param>
        /// <param name="objectConfiguration">Данные конфигурации форматтера.</param>
        /// <param name="configurationSource">Источник конфигурации.</param>
        /// <param name="reflectionCache">Кэш отражения конфигурации.</param>
        /// <returns>Созданный форматтер.</returns>
        public ILogFormatter Assemble(IBuilderContext context, FormatterData objectConfiguration, IConfigurationSource configurationSource, ConfigurationReflectionCache reflectionCache)
        {
            // The cast throws InvalidCastException if the configuration object is any
            // FormatterData other than XmlFormatterData.
            XmlFormatterData tfConfigurationData = (XmlFormatterData)objectConfiguration;
            // A null or empty Template falls back to the default format in the XmlFormatter
            // constructor.
            ILogFormatter formatter = new XmlFormatter(tfConfigurationData.Template);
            return formatter;
        }

    }
}
