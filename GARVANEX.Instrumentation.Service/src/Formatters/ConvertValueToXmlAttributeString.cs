using System;
using System.Xml;
using System.Text;
namespace GARVANEX.Instrumentation.Service.Formatters
{
    /// <summary>
    /// Класс для получения строкового представления значения атрибута в xml. 
    /// </summary>    
    internal static class ConvertValueToXmlAttributeString
    {
        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, string value, int level)
        {
            return ValueToAttribute(attributeName, value, level, true);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <param name="newLine">True - запись начинается с новой строки.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, string value, int level, bool newLine)
        {
            // A null string means no attribute at all, not an empty one.
            if (value == null)
                return string.Empty;

            return CreateXmlAtribute(attributeName, ServiceCharsToAlias(value), level, newLine);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, int value, int level)
        {
            return ValueToAttribute(attributeName, value, level, true);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <param name="newLine">True - запись начинается с новой строки.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, int value, int level, bool newLine)
        {
            // XmlConvert produces culture-invariant text, so numbers do not depend on the thread
            // culture.
            return CreateXmlAtribute(attributeName, XmlConvert.ToString(value), level, newLine);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, Guid value, int level)
        {
            return ValueToAttribute(attributeName, value, level, true);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <param name="newLine">True - запись начинается с новой строки.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, Guid value, int level, bool newLine)
        {
            // Guid.Empty is treated as missing, so an empty activity ID writes nothing.
            if (value == Guid.Empty)
                return string.Empty;

            return CreateXmlAtribute(attributeName, XmlConvert.ToString(value), level, newLine);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, DateTime value, int level)
        {
            return ValueToAttribute(attributeName, value, level, true);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <param name="newLine">True - запись начинается с новой строки.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, DateTime value, int level, bool newLine)
        {
            // MinValue and MaxValue are treated as unset and left out.
            if (value == DateTime.MinValue || value == DateTime.MaxValue)
                return string.Empty;

            // Written in ISO 8601 with the local offset, for example 2010-05-01T10:00:00+04:00.
            return CreateXmlAtribute(attributeName, XmlConvert.ToString(value, XmlDateTimeSerializationMode.Local), level, newLine);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, object value, int level)
        {
            return ValueToAttribute(attributeName, value, level, true);
        }

        /// <summary>
        /// Получить строковое представление значения атрибута в xml.
        /// </summary>
        /// <param name="attributeName">Имя атрибута.</param>
        /// <param name="value">значение атрибута.</param>
        /// <param name="level">Уровень отступа.</param>
        /// <param name="newLine">True - запись начинается с новой строки.</param>
        /// <returns>Строковое представление значения атрибута xml.</returns>
        public static string ValueToAttribute(string attributeName, object value, int level, bool newLine)
        {
            if (value == null)
                return string.Empty;

            // Boxed values are dispatched to the typed overloads, so null, empty Guid and sentinel
            // dates get the same filtering as typed calls.
            if (value is String)
                return ValueToAttribute(attributeName, (String)value, level, newLine);
            
            if (value is Int32)
                return ValueToAttribute(attributeName, (Int32)value, level, newLine);

            if (value is Guid)
                return ValueToAttribute(attributeName, (Guid)value, level, newLine);

            if (value is DateTime)
                return ValueToAttribute(attributeName, (DateTime)value, level, newLine);           
            
            // Any other type falls back to ToString, which depends on culture, and goes through
            // the string path with escaping.
            return ValueToAttribute(attributeName, value.ToString(), level, newLine);
        }

        /// <summary>
        /// Change service xml chars (in FrameWork 2.0 on MSCore exists such function - static EscapeString(string) in SecurityElement Class).
        /// </summary>
        /// <param name="text">Text string.</param>
        /// <returns>Text with escaped service chars.</returns>
        private static string ServiceCharsToAlias(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;

            StringBuilder sb = new StringBuilder(text);
            // The ampersand must be replaced first, otherwise the "&" in the entities added later
            // would be escaped again.
            sb.Replace("&", "&amp;");
            sb.Replace("<", "&lt;");
            sb.Replace(">", "&gt;");
            sb.Replace("\"", "&quot;");
            sb.Replace("'", "&apos;");

            return sb.ToString();
        }

        /// <summary>
        /// Get xml atribute in basic implementation.
        /// </summary>
        /// <param name="attributeName">Name.</param>
        /// <param name="value">Value.</param>
        /// <param name="level">Level for indent.</param>
        /// <param name="newLine">True - start new line xml text.</param>
        /// <returns>Xml atribute.</returns>
        private static string CreateXmlAtribute(string attributeName, string value, int level, bool newLine)
        {
            // Values are placed inside double quotes, which is why the double quote is escaped in
            // ServiceCharsToAlias.
            return string.Format("{0}{1}{2}=\"{3}\"", newLine ? Environment.NewLine : string.Empty, GetIndentString(level), attributeName, value);
        }

        /// <summary>
        /// Get string with indented tabs.
        /// </summary>
        /// <param name="level">Tabs count.</param>
        /// <returns>Just tabs string.</returns>
        public static string GetIndentString(int level)
        {
            // Level is the tab count; a negative level makes PadLeft throw
            // ArgumentOutOfRangeException.
            return "".PadLeft(level, '\t');
        }
    }
}
