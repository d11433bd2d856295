/*
 * Renders a log entry as a single XML element named Entry, built from a text template.
 * CreateTemplateBuilder turns the template into an element skeleton. Plain attribute tokens stay
 * inside the start tag. When a dictionary, exception-info or element-type function token appears,
 * the start tag is closed just before the first one, so those tokens become child content. Format
 * then replaces every known token in the builder it is given: attribute text comes from
 * ConvertValueToXmlAttributeString, child elements come from extended properties and exception
 * info, and the registered token functions add their output. Indentation is counted in tabs, with
 * level 1 for content directly under Entry.
 */
using System;
using System.Text;
using System.Diagnostics;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Common.Configuration;
using EntLibLogs = Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using GARVANEX.Instrumentation.Service.Configuration;

namespace GARVANEX.Instrumentation.Service.Formatters
{
    /// <summary>
    /// Класс XmlFormatter позволяет форматировать объект типа LogEntry в xml в соответствии с заданным шаблоном.
    /// </summary>
    [ConfigurationElementType(typeof(XmlFormatterData))]
    public class XmlFormatter : BaseLogFormatter
    {
        /// <summary>This is the name of the root element for xml.</summary>
        private const string rootElement = "Entry";

        //--------------------------------------------------------------------
        #region Attribute names

        private const string timeStampAttributeName = "timestamp";
        private const string messageAttributeName = "message";
        private const string categoryAttributeName = "category";
        private const string priorityAttributeName = "priority";
        private const string eventIdAttributeName = "eventID";
        private const string severityAttributeName = "severity";
        private const string titleAttributeName = "title";
        private const string errorMessagesAttributeName = "errorMessages";
        private const string machineAttributeName = "machine";
        private const string appDomainNameAttributeName = "appDomain";
        private const string processIdAttributeName = "processID";
        private const string processNameAttributeName = "processName";
        private const string threadNameAttributeName = "threadName";
        private const string win32ThreadIdAttributeName = "win32ThreadID";
        private const string activityidAttributeName = "activity";
        private const string contextAttributeName = "context";
        private const string subsystemIdAttributeName = "subsystemID";
        private const string levelAttributeName = "level";
        private const string orderedIdAttributeName = "orderedID";
        private const string beginIdAttributeName = "beginID";
        private const string elapsedFromIdAttributeName = "elapsedFromID";
        private const string timeStampStringAttributeName = "timeStampString";
        private const string methodNameAttributeName = "methodName";
        private const string lineAttributeName = "line";
        private const string elapsedTimeAttributeName = "elapsedTime";
        private const string hostNameAttributeName = "hostName";
        private const string componentNameAttributeName = "componentName";
        /// <summary>
        /// These two names form the extended-properties block written by FormatDictionaryToken,
        /// with one p child per property.
        /// </summary>
        private const string propertiesElementName = "properties";
        private const string propertyElementName = "p";
        #endregion

        //--------------------------------------------------------------------
        #region exception info tag/attribute names
        private const string exceptionInfoRootElementName = "ExceptionInfo";
        /// <summary>
        /// Exception details are read from the ExceptionInfo key and written with these names,
        /// recursing into InnerException and WrapperInfo children.
        /// </summary>
        private const string exceptionInfoInnerExceptionElementName = "InnerException";
        private const string exceptionInfoWrapperInfoElementName = "WrapperInfo";
        private const string exceptionInfoDataElementName = "Data";
        private const string exceptionInfoDataItemElementName = "D";
        private const string exceptionInfoTypeAttributeName = "Type";
        private const string exceptionInfoMessageAttributeName = "Message";
        private const string exceptionInfoUfMessageAttributeName = "UfMessage";
        private const string exceptionInfoPolicyNameAttributeName = "PolicyName";
        private const string exceptionInfoStackTraceAttributeName = "StackTrace";
        private const string exceptionInfoHelpLinkAttributeName = "HelpLink";
        private const string exceptionInfoHandlingAttributeName = "Handling";
        #endregion

        /// <summary>
        /// Indent level of the root Entry element; everything inside it is one level deeper.
        /// </summary>
        private const int baseTextLevel = 0;
        /// <summary>
        /// Token functions applied by Format after the fixed tokens; the constructor fills this
        /// list once.
        /// </summary>
        private List<XmlTokenFunction> _tokenFunctions;

        //--------------------------------------------------------------------
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the class with a template.
        /// </summary>
        /// <param name="template">Template format.</param>
        public XmlFormatter(string template)
        {
            // Null or empty input falls back to the default format from the resources.
            if (string.IsNullOrEmpty(template) == false)
                this._template = template;
            else
                this._template = Properties.Resource.DefaultXmlFormat;

            // The list must exist before any method scans it; ExistInnerElementsInFormat,
            // FindFirstInnerElements and FormatTokenFunctions all enumerate it.
            RegisterTokenFunctions();
        }

        /// <summary>
        /// Initializes a new instance of the class with a default template.
        /// </summary>
        public XmlFormatter()
            : this(Properties.Resource.DefaultXmlFormat)
        { }
        #endregion

        //--------------------------------------------------------------------
        #region BaseLogFormatter implementation
        /// <summary>
        /// Formats the log entry.
        /// </summary>        
        /// <param name="templateBuilder"><see cref="StringBuilder"/> for class, instantiated with template format.</param>
        /// <param name="log">Log entry.</param>        
        /// <returns>Formated log entry.</returns>
        protected override string Format(StringBuilder templateBuilder, EntLibLogs.LogEntry log)
        {
            // Base level for each destinations is 1 because a root element is "Entry".
            int commonLevel = 1;

            // Create xml formatted text.
            templateBuilder.Replace(timeStampToken, ConvertValueToXmlAttributeString.ValueToAttribute(timeStampAttributeName, log.TimeStamp, commonLevel));
            // Each replacement does nothing when the template lacks the token. The converter
            // writes a newline, one tab, then name="value". A null string, Guid.Empty, or
            // DateTime.MinValue/MaxValue yields an empty string, so the token vanishes and no
            // attribute is written.
            templateBuilder.Replace(titleToken, ConvertValueToXmlAttributeString.ValueToAttribute(titleAttributeName, log.Title, commonLevel));
            templateBuilder.Replace(messageToken, ConvertValueToXmlAttributeString.ValueToAttribute(messageAttributeName, log.Message, commonLevel));
            // Integer fields such as an event id of 5 become "5" through XmlConvert and are always
            // written. Values of other types take the object overload and are written by ToString.
            templateBuilder.Replace(eventIdToken, ConvertValueToXmlAttributeString.ValueToAttribute(eventIdAttributeName, log.EventId, commonLevel));
            templateBuilder.Replace(priorityToken, ConvertValueToXmlAttributeString.ValueToAttribute(priorityAttributeName, log.Priority, commonLevel));
            templateBuilder.Replace(severityToken, ConvertValueToXmlAttributeString.ValueToAttribute(severityAttributeName, log.Severity, commonLevel));
            templateBuilder.Replace(errorMessagesToken, ConvertValueToXmlAttributeString.ValueToAttribute(errorMessagesAttributeName, log.ErrorMessages, commonLevel));
            templateBuilder.Replace(machineToken, ConvertValueToXmlAttributeString.ValueToAttribute(machineAttributeName, log.MachineName, commonLevel));
            templateBuilder.Replace(appDomainNameToken, ConvertValueToXmlAttributeString.ValueToAttribute(appDomainNameAttributeName, log.AppDomainName, commonLevel));
            templateBuilder.Replace(processIdToken, ConvertValueToXmlAttributeString.ValueToAttribute(processIdAttributeName, log.ProcessId, commonLevel));
            templateBuilder.Replace(processNameToken, ConvertValueToXmlAttributeString.ValueToAttribute(processNameAttributeName, log.ProcessName, commonLevel));
            templateBuilder.Replace(threadNameToken, ConvertValueToXmlAttributeString.ValueToAttribute(threadNameAttributeName, log.ManagedThreadName, commonLevel));
            templateBuilder.Replace(win32ThreadIdToken, ConvertValueToXmlAttributeString.ValueToAttribute(win32ThreadIdAttributeName, log.Win32ThreadId, commonLevel));
            // The activity id is a Guid, so an empty activity writes no attribute.
            templateBuilder.Replace(activityidToken, ConvertValueToXmlAttributeString.ValueToAttribute(activityidAttributeName, log.ActivityId, commonLevel));
            // Categories are first joined into one string by FormatCategoriesCollection, then
            // escaped like any other string value.
            templateBuilder.Replace(categoryToken, ConvertValueToXmlAttributeString.ValueToAttribute(categoryAttributeName, BaseLogFormatter.FormatCategoriesCollection(log.Categories), commonLevel));
            // These tokens read named entries of ExtendedProperties. A missing key or null value
            // yields no attribute, and the value's runtime type picks its formatting.
            templateBuilder.Replace(ContextToken, ExtendedPropertyToXmlAttribute(contextAttributeName, log, "Context", commonLevel));
            templateBuilder.Replace(SubsystemIdToken, ExtendedPropertyToXmlAttribute(subsystemIdAttributeName, log, "SubsystemId", commonLevel));
            templateBuilder.Replace(LevelToken, ExtendedPropertyToXmlAttribute(levelAttributeName, log, "Level", commonLevel));
            templateBuilder.Replace(OrderedIdToken, ExtendedPropertyToXmlAttribute(orderedIdAttributeName, log, "OrderedID", commonLevel));
            templateBuilder.Replace(BeginIdToken, ExtendedPropertyToXmlAttribute(beginIdAttributeName, log, "BeginID", commonLevel));
            templateBuilder.Replace(ElapsedFromIdToken, ExtendedPropertyToXmlAttribute(elapsedFromIdAttributeName, log, "ElapsedFromID", commonLevel));
            templateBuilder.Replace(TimeStampStringToken, ExtendedPropertyToXmlAttribute(timeStampStringAttributeName, log, "TimeStampString", commonLevel));
            templateBuilder.Replace(MethodNameToken, ExtendedPropertyToXmlAttribute(methodNameAttributeName, log, "MethodName", commonLevel));
            templateBuilder.Replace(LineToken, ExtendedPropertyToXmlAttribute(lineAttributeName, log, "Line", commonLevel));
            templateBuilder.Replace(ElapsedTimeToken, ExtendedPropertyToXmlAttribute(elapsedTimeAttributeName, log, "ElapsedTime", commonLevel));
            templateBuilder.Replace(HostNameToken, ExtendedPropertyToXmlAttribute(hostNameAttributeName, log, "HostName", commonLevel));
            templateBuilder.Replace(ComponentNameToken, ExtendedPropertyToXmlAttribute(componentNameAttributeName, log, "ComponentName", commonLevel));
            // Dictionary and exception-info tokens expand to child elements. They only fit after
            // the start tag is closed, which CreateTemplateBuilder does before the first of them.
            templateBuilder.Replace(dictionaryToken, FormatDictionaryToken(log, commonLevel));
            templateBuilder.Replace(exceptionInfoToken, FormatExceptionInfoToken(log, commonLevel));
            // Token functions run after the fixed tokens. Each scans the builder for its start
            // delimiter and replaces the whole token with its FormatToken result. For example, a
            // keyvalue token naming an extended property becomes that property as an attribute at
            // level 1.
            FormatTokenFunctions(templateBuilder, log);
            // Newline and tab tokens are replaced last, so they also rewrite matching text that
            // arrived inside inserted values.
            templateBuilder.Replace(NewLineToken, Environment.NewLine);

            templateBuilder.Replace(TabToken, "\t");

            return templateBuilder.ToString();
        }

        /// <summary>
        /// Create template <see cref="StringBuilder"/>.
        /// </summary>        
        /// <returns>Template <see cref="StringBuilder"/>.</returns>
        protected override StringBuilder CreateTemplateBuilder()
        {
            int tokenPosition;
            string tokenFoundText;

            // An empty template is replaced by the resource default here as well. Without
            // inner-element tokens, the whole template follows the root name inside a self-closing
            // tag. Generated attributes begin with a newline, which keeps them apart from "Entry".
            string currentTemplate = (this._template == null || this._template.Length > 0) ? this._template : Properties.Resource.DefaultXmlFormat;

            // Check if have inner elements in format text.
            if (ExistInnerElementsInFormat(currentTemplate) == false)
                return new StringBuilder(string.Format("<{0}{1} />", rootElement, currentTemplate));

            // Format template for xml element.
            FindFirstInnerElements(currentTemplate, out tokenFoundText, out tokenPosition);
            StringBuilder templateBuilder = new StringBuilder(currentTemplate);
            // Inserts ">" and a newline just before the first inner-element token to close the
            // start tag. The replacement is limited to that token's range, so later copies are
            // untouched. Example: for template text A followed by a dictionary token T at position
            // 10, the result is "<Entry A>", a newline, T, then "</Entry>".
            templateBuilder.Replace(tokenFoundText, string.Format(">{0}{1}", Environment.NewLine, tokenFoundText), tokenPosition, tokenFoundText.Length);
            // Everything before the inserted ">" becomes attributes of Entry and everything after
            // becomes its content. So an attribute token placed after the first inner-element
            // token lands in element content.
            return new StringBuilder(string.Format("<{0} {1}</{0}>", rootElement, templateBuilder.ToString()));
        }
        #endregion

        //--------------------------------------------------------------------        
        #region Local
        private void FormatTokenFunctions(StringBuilder templateBuilder, EntLibLogs.LogEntry log)
        {
            // The loop variable is typed as the base TokenFunction; every item in the list is an
            // XmlTokenFunction.
            foreach (TokenFunction function in this._tokenFunctions)
                function.Format(templateBuilder, log);

        }

        /// <summary>    
        /// Регистрируем функции токенов.
        /// </summary>
        private void RegisterTokenFunctions()
        {
            _tokenFunctions = new List<XmlTokenFunction>();
            // Only the keyvalue function is registered. Its level of 1 puts its attributes one tab
            // in, directly under Entry like the fixed tokens.
            _tokenFunctions.Add(new XmlKeyValueToken(baseTextLevel + 1));
        }

        /// <summary>
        /// Проверяем есть ли в шаблоне формата вложенные элементы.
        /// </summary>
        /// <param name="currentTemplate">Шаблон формата.</param>        
        /// <returns>Если в шаблоне есть вложенные элементы, то возвращает истину.</returns>
        private bool ExistInnerElementsInFormat(string currentTemplate)
        {
            // Dictionary and exception-info tokens always count as inner elements.
            if ((currentTemplate.IndexOf(dictionaryToken) >= 0) || (currentTemplate.IndexOf(exceptionInfoToken) >= 0))
                return true;            
                        
            foreach (XmlTokenFunction function in _tokenFunctions)
            {
                // Only Element-type functions count here. The single registered keyvalue function
                // reports Attribute, so this loop adds nothing for it.
                if ((function.ExpressionType == XmlExpressionType.Element) && (currentTemplate.IndexOf(function.StartDelimiter) >= 0))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Ищем первое вхождение токена вложенного элемента.
        /// </summary>
        /// <param name="template">Template text.</param>
        /// <param name="foundTokenText">Output found token text.</param>
        /// <param name="startPosition">Output start position of token.</param>
        /// <returns>True - if found, otherwise false.</returns>
        private bool FindFirstInnerElements(string template, out string foundTokenText, out int startPosition)
        {
            // Null text and position -1 mean nothing has been found yet.
            foundTokenText = null;
            startPosition = -1;

            int foundStartPosition = template.IndexOf(dictionaryToken);
            if (foundStartPosition >= 0)
            {
                foundTokenText = dictionaryToken;
                startPosition = foundStartPosition;
            }

            foundStartPosition = template.IndexOf(exceptionInfoToken);
            // Exception info replaces the dictionary choice only when it is strictly earlier.
            // Example: dictionary at 40 and exception info at 12 selects exception info at 12.
            if (foundStartPosition > -1 && (startPosition == -1 || foundStartPosition < startPosition))
            {
                foundTokenText = exceptionInfoToken;
                startPosition = foundStartPosition;
            }
            
            foreach (XmlTokenFunction function in _tokenFunctions)
            {
                if (function.ExpressionType == XmlExpressionType.Attribute)
                    continue;
                
                foundStartPosition = template.IndexOf(function.StartDelimiter);
                // An Element-type function wins only when it is found strictly before the current
                // best position.
                if ((foundStartPosition == -1) || (startPosition != -1 && foundStartPosition >= startPosition))
                    continue;

                foundTokenText = function.StartDelimiter;
                startPosition = foundStartPosition;
            }

            // The caller ignores this result; it only calls after ExistInnerElementsInFormat has
            // confirmed a token exists.
            return (foundTokenText != null);
        }

        /// <summary>
        /// Writes the kept extended properties as a properties element with one p child each. It
        /// returns an empty string when there are no extended properties or every key is skipped,
        /// so no empty wrapper appears.
        /// </summary>
        private string FormatDictionaryToken(EntLibLogs.LogEntry log, int level)
        {
            if (log.ExtendedProperties == null || log.ExtendedProperties.Count == 0)
                return string.Empty;

            string indentTab = ConvertValueToXmlAttributeString.GetIndentString(level);
            string indentTabForAttribute = ConvertValueToXmlAttributeString.GetIndentString(level + 1);
            // Values go three tabs deeper than the wrapper, on their own line below each p.
            int indentLevelForValue = level + 3;

            bool propertiesPresent = false;
            StringBuilder repStr = new StringBuilder();
            foreach (string key in log.ExtendedProperties.Keys)
            {
                if (Providers.EnterpriseLibraryLoggingProvider.IsFieldIntoIntoExtendedProperties(key))
                    continue;  // EntLib information show here "<p name="" value="" />" ignore them.

                // The wrapper start tag is written lazily, on the first key that is kept.
                if (!propertiesPresent)
                {                    
                    repStr.AppendFormat("{0}<{1}>{2}", indentTab, propertiesElementName, Environment.NewLine);
                    propertiesPresent = true;
                }

                // Example at level 1 for key k and value v: two tabs, "<p", a tab and name="k" on
                // the same line, then a newline, four tabs and value="v", then " />" and a
                // newline. The value goes through the object overload, so a null value drops only
                // the value attribute.
                repStr.AppendFormat("{3}<{0}{1}{2} />{4}", propertyElementName, ConvertValueToXmlAttributeString.ValueToAttribute("name", key, 1, false), ConvertValueToXmlAttributeString.ValueToAttribute("value", log.ExtendedProperties[key], indentLevelForValue), indentTabForAttribute, Environment.NewLine);
            }

            if (propertiesPresent)
                repStr.AppendFormat(string.Format("{0}</{1}>{2}", indentTab, propertiesElementName, Environment.NewLine));

            return repStr.ToString();
        }

        /// <summary>
        /// Expects a LogExceptionInfo stored under the ExceptionInfo key. A missing key or a value
        /// of another type yields an empty string.
        /// </summary>
        private string FormatExceptionInfoToken(EntLibLogs.LogEntry log, int level)
        {
            if (log.ExtendedProperties.ContainsKey(exceptionInfoRootElementName) == false)
                return string.Empty;

            CommonComponents.Instrumentation.LogExceptionInfo lei = log.ExtendedProperties[exceptionInfoRootElementName] as CommonComponents.Instrumentation.LogExceptionInfo;
            if (lei == null)
                return string.Empty;

            return FormatLogExceptionInfoObject(exceptionInfoRootElementName, lei, level).ToString();
        }

        /// <summary>
        /// Recursive: inner and wrapper exceptions are written as nested InnerException and
        /// WrapperInfo elements one level deeper, using the same layout.
        /// </summary>
        private StringBuilder FormatLogExceptionInfoObject(string elementName, CommonComponents.Instrumentation.LogExceptionInfo exceptionInfo, int elementLevel)
        {
            int attributeLevel = elementLevel + 1;
            int dataItemLevel = elementLevel + 1;
            string elementIndentString = ConvertValueToXmlAttributeString.GetIndentString(elementLevel);

            // The start tag begins at the element's indent. Each attribute follows on its own line
            // one tab deeper, and a null value adds no attribute.
            StringBuilder xml = new StringBuilder(string.Format("{0}<{1}", elementIndentString, elementName));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoTypeAttributeName, exceptionInfo.Type, attributeLevel));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoMessageAttributeName, exceptionInfo.Message, attributeLevel));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoUfMessageAttributeName, exceptionInfo.UfMessage, attributeLevel));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoPolicyNameAttributeName, exceptionInfo.PolicyName, attributeLevel));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoStackTraceAttributeName, exceptionInfo.StackTrace, attributeLevel));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoHelpLinkAttributeName, exceptionInfo.HelpLink, attributeLevel));
            xml.Append(ConvertValueToXmlAttributeString.ValueToAttribute(exceptionInfoHandlingAttributeName, exceptionInfo.Handling, attributeLevel));
            // Closes the start tag with " >" and a newline so that children start on fresh lines.
            xml.AppendFormat(" >{1}", elementIndentString, Environment.NewLine);

            // Example at level 1: ExceptionInfo at one tab and its attributes at two. The Data,
            // InnerException and WrapperInfo children start at two tabs, and the inner exception's
            // own attributes sit at three.
            if (exceptionInfo.Data != null)
                xml.Append(ExceptionInfoDataFieldToXml(exceptionInfo, dataItemLevel));

            if (exceptionInfo.InnerException != null)
                xml.Append(FormatLogExceptionInfoObject(exceptionInfoInnerExceptionElementName, exceptionInfo.InnerException, dataItemLevel));

            if (exceptionInfo.WrapperInfo != null)
                xml.Append(FormatLogExceptionInfoObject(exceptionInfoWrapperInfoElementName, exceptionInfo.WrapperInfo, dataItemLevel));

            // The end tag reuses the start tag's indent.
            xml.AppendFormat("{0}</{1}>{2}", elementIndentString, elementName, Environment.NewLine);

            return xml;
        }

        /// <summary>
        /// Writes Data as a Data element with one D child per key. A null or empty Data yields
        /// nothing, and a null exceptionInfo throws ArgumentNullException.
        /// </summary>
        private string ExceptionInfoDataFieldToXml(CommonComponents.Instrumentation.LogExceptionInfo exceptionInfo, int elementLevel)
        {
            if (exceptionInfo == null)
                throw new ArgumentNullException("exceptionInfo");

            if (exceptionInfo.Data == null || exceptionInfo.Data.Count == 0)
                return string.Empty;

            // Each name attribute gets one tab and stays on the D line. Each value goes on the
            // next line, three tabs beyond the Data element.
            int attributeLevel = 1;
            int valueLevel = elementLevel + 3;
            string elementIndentString = ConvertValueToXmlAttributeString.GetIndentString(elementLevel);
            string itemIndentString = ConvertValueToXmlAttributeString.GetIndentString(elementLevel + 1);
            
            StringBuilder xml = new StringBuilder(string.Format("{0}<{1}>{2}", elementIndentString, exceptionInfoDataElementName, Environment.NewLine));
            // Example at level 2: Data at two tabs. Each D sits at three tabs with a tab and
            // name="k", a space, then a newline, five tabs and value="v", then " />".
            foreach (string key in exceptionInfo.Data.Keys)
                xml.AppendFormat("{0}<{1}{2} {3} />{4}", itemIndentString, exceptionInfoDataItemElementName, ConvertValueToXmlAttributeString.ValueToAttribute("name", key, attributeLevel, false), ConvertValueToXmlAttributeString.ValueToAttribute("value", exceptionInfo.Data[key], valueLevel), Environment.NewLine);
            xml.Append(string.Format("{0}</{1}>{2}", elementIndentString, exceptionInfoDataElementName, Environment.NewLine));

            return xml.ToString();
        }

        /// <summary>
        /// Writes one named extended property as an attribute. A missing property, null value or
        /// empty dictionary gives an empty string, so the token disappears. The object overload
        /// formats strings, Int32, Guid and DateTime by their runtime type and uses ToString for
        /// anything else.
        /// </summary>
        private string ExtendedPropertyToXmlAttribute(string attributeName, EntLibLogs.LogEntry log, string extendedPropertyName, int level)
        {
            if (log.ExtendedProperties == null || log.ExtendedProperties.Count == 0 || !log.ExtendedProperties.ContainsKey(extendedPropertyName))
                return string.Empty;

            object value = log.ExtendedProperties[extendedPropertyName];
            if (value == null)
                return string.Empty;

            return ConvertValueToXmlAttributeString.ValueToAttribute(attributeName, value, level);
        }
        #endregion
    }
}
