using System;
using System.Xml.Serialization;
using System.Diagnostics;
using System.Collections.Generic;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Представляет сообщение, записываемое в Microsoft Operational Log.
    /// В зависимости от состояния среды сообщение доходит до журнала или перенаправляется.
    /// </summary>
    [XmlRoot("Entry")]
    public sealed class UcEventLogEntrySerializableData
    {
        /// <summary>
        /// Время входа в подсистему
        /// </summary>
        [XmlAttribute("loginTime")]
        public DateTime _LoginTime { get; set; }

        /// <summary>
        /// Время регистрации сообщения в подсистеме
        /// </summary>
        [XmlAttribute("entryTime")]
        public DateTime _EntryTime { get; set; }

        /// <summary>
        /// Имя подсистемы
        /// </summary>
        [XmlAttribute("subsystem")]
        public string _SubsystemUfName { get; set; }

        /// <summary>
        /// Версия подсистемы
        /// </summary>
        [XmlAttribute("version")]
        public string _SubsystemVersion { get; set; }

        /// <summary>
        /// Имя пользователя, под которым создан процесс
        /// </summary>
        [XmlAttribute("pUserName")]
        public string _ProcessUserName { get; set; }

        /// <summary>
        /// Имя пользователя подсистемы
        /// </summary>
        [XmlAttribute("sUserName")]
        public string _SubsystemUserName { get; set; }

        /// <summary>
        /// Имя активного окна (плоское приложени)
        /// </summary>
        [XmlAttribute("activeWindowName")]
        public string _ActiveWindowName { get; set; }

        /// <summary>
        /// Имя окна в котором возникло сообщение (UC)
        /// </summary>
        [XmlAttribute("windowName")]
        public string WindowName { get; set; }

        /// <summary>
        /// Инстанция приложения
        /// </summary>
        [XmlAttribute("instance")]
        public string ApplicationInstance { get; set; }

        /// <summary>
        /// Функция в приложении, в которой возникло сообщение
        /// </summary>
        [XmlAttribute("function")]
        public string ApplicationFunction { get; set; }

        /// <summary>
        /// Источник информации
        /// </summary>
        [XmlAttribute("dataSource")]
        public string DataSource { get; set; }

        /// <summary>
        /// Тип сообщения
        /// </summary>
        [XmlAttribute("entryType")]
        public EventLogEntryType EntryType { get; set; }

        /// <summary>
        /// Вид сообщения
        /// </summary>
        [XmlAttribute("entryLevel")]
        public EventLogEntryLevel EntryLevel { get; set; }

        /// <summary>
        /// Категория сообщения
        /// </summary>
        [XmlAttribute("category")]
        public string Category { get; set; }

        /// <summary>
        /// Сообщение
        /// </summary>
        [XmlAttribute("description")]
        public string Description { get; set; }

        /// <summary>
        /// Реквизиты события
        /// </summary>
        [XmlArrayItem("P")]
        public List<UcEventLogEntryParameter> Parameters { get; set; }
    }
}
