using System;
using System.Xml;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace GARVANEX.Instrumentation.Service.Formatters
{
    /// <summary>
    /// Класс - функция для форматирования токенов через key value - {keyvalue(keyName)}.
    /// </summary>
    internal class XmlKeyValueToken : XmlTokenFunction
    {
        public XmlKeyValueToken(int level)
            : base("{keyvalue(", level)
        { }

        /// <summary>
        /// Форматирует токен в зависимости от содержимого словаря <see cref="LogEntry.ExtendedProperties"/>.
        /// </summary>
        /// <param name="tokenTemplate">Имя тега.</param>
        /// <param name="log">Запись журнала.</param>
        /// <returns>Отформатированная строка токена.</returns>
        public override string FormatToken(string tokenTemplate, LogEntry log)
        {
            object propertyValue;
            // Missing keys and null values both yield an empty string, so the token vanishes
            // without an attribute.
            if (!log.ExtendedProperties.TryGetValue(tokenTemplate, out propertyValue))
                return string.Empty;

            if (propertyValue == null)
                return string.Empty;

            // The key becomes the attribute name, so it is encoded with XmlConvert.EncodeName to
            // stay a legal XML name even when it contains spaces or symbols.
            return ConvertValueToXmlAttributeString.ValueToAttribute(XmlConvert.EncodeName(tokenTemplate), propertyValue.ToString(), this._level);
        }

        public override XmlExpressionType ExpressionType
        {
            // Reports Attribute, so "{keyvalue(...)}" stays inside the root start tag and never
            // triggers the element split.
            get { return XmlExpressionType.Attribute; }
        }
    }
}
