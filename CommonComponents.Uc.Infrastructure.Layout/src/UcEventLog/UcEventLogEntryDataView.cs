/*
 * Wraps one serializable event-log entry for display, and every plain property reads straight
 * through to that entry, so the view keeps no copies of its values. The computed properties join
 * several fields into display strings. UnifiedLoginInfo builds a nested object that formats the
 * login time and OS user name, and sorts by login time with the newest first.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace CommonComponents.Uc.Infrastructure.Layout.UcEventLog
{
    using CommonComponents.Uc.Infrastructure.Interface.Services;

    public sealed class UcEventLogEntryDataView
    {
        #region Поля и свойства
        /// <summary>
        /// Запись журнала событий
        /// </summary>
        private UcEventLogEntrySerializableData entry;

        #endregion

        /// <summary>
        /// Конструктор
        /// </summary>
        public UcEventLogEntryDataView(UcEventLogEntrySerializableData entry)
        {
            // The reference is kept without a null check, so a null entry makes every pass-through
            // property throw a NullReferenceException when first read.
            this.entry = entry;
        }

        #region Вычисляемые свойства

        public DateTime _LoginTime
        {
            get { return entry._LoginTime; }
        }

        public DateTime _EntryTime
        {
            get { return entry._EntryTime; }
        }

        public string _SubsystemUfName
        {
            get { return entry._SubsystemUfName; }
        }

        public string _SubsystemVersion
        {
            get { return entry._SubsystemVersion; }
        }

        public string _ProcessUserName
        {
            get { return entry._ProcessUserName; }
        }

        public string _SubsystemUserName
        {
            get { return entry._SubsystemUserName; }
        }

        public string _ActiveWindowName
        {
            get { return entry._ActiveWindowName; }
        }

        public string WindowName
        {
            get { return entry.WindowName; }
        }

        public string ApplicationInstance
        {
            get { return entry.ApplicationInstance; }
        }

        public string ApplicationFunction
        {
            get { return entry.ApplicationFunction; }
        }

        public string DataSource
        {
            get { return entry.DataSource; }
        }

        public EventLogEntryType EntryType
        {
            get { return entry.EntryType; }
        }

        public EventLogEntryLevel EntryLevel
        {
            get { return entry.EntryLevel; }
        }

        public string Category
        {
            get { return entry.Category; }
        }

        public string Description
        {
            get { return entry.Description; }
        }

        public List<UcEventLogEntryParameter> Parameters
        {
            get { return entry.Parameters; }
        }

        /// <summary>
        /// Информация о входе в ОС пользователя
        /// </summary>
        public UnifiedLoginInfoView UnifiedLoginInfo
        {
            get
            {
                // A new instance is made on every read. It holds this view rather than the values,
                // so it reads the login time and user through the view when ToString or CompareTo
                // runs.
                return new UnifiedLoginInfoView(this);
            }
        }

        /// <summary>
        /// Информация о подсистеме и пользователе подсистемы.
        /// </summary>
        public string UnifiedSubsystemInfo
        {
            get
            {
                // Example: name "Ucx", version "2.1", user "u1" gives Ucx[2.1]; Пользователь:
                // "u1"; with two trailing spaces. A null or empty version drops the brackets,
                // giving Ucx; Пользователь: "u1";.
                return
                    string.Format(
                                    "{0}{1}; Пользователь: \"{2}\";  ",

                                    _SubsystemUfName,
                                    string.IsNullOrEmpty(_SubsystemVersion) ? "" : "[" + _SubsystemVersion + "]",
                                    _SubsystemUserName
                                 );
            }
        }

        /// <summary>
        /// Объединеннная информация о содеожимом Запись журнала событий.
        /// </summary>
        public string UnifiedEntryType
        {
            get
            {
                // The "{0}" format gives the enum member name, such as "Error". An undefined
                // numeric value prints as its number.
                return
                    string.Format(
                                    "{0}",
                                    EntryType
                                 );
            }

        }
        #endregion

        /// <summary>
        /// Объединеннная информация связанная с входом в ОС пользователя.
        /// </summary>
        public class UnifiedLoginInfoView : IComparable<UnifiedLoginInfoView>, IComparable
        {

            private UcEventLogEntryDataView item;

            /// <summary>
            /// Конструктор
            /// </summary>
            public UnifiedLoginInfoView(UcEventLogEntryDataView item)
            {
                this.item = item;
            }

            public override string ToString()
            {
                // The month name comes from the current culture. Two spaces separate the date from
                // the time, and the time includes milliseconds.
                return
                    string.Format(
                                    "[{0:dd MMMM yyyy  HH:mm:ss.fff}]; Пользователь OC: \"{1}\";  ",
                                    item._LoginTime,
                                    item._ProcessUserName
                                 );
            }

            #region IComparable<UnifiedLoginInfoView> Members

            public int CompareTo(UnifiedLoginInfoView other)
            {
                // A null argument counts as equal, not as smaller, so nulls keep no fixed place
                // when sorted.
                if (other == null) { return 0; }
                // The negation reverses the order so that later logins sort first. For example,
                // with this login at 10:00 and the other at 09:00, DateTime.CompareTo returns 1,
                // which becomes -1, so this one comes first.
                return -item._LoginTime.CompareTo(other.item._LoginTime);
            }

            #endregion

            #region IComparable Members

            public int CompareTo(object obj)
            {
                // Null, or an object of any other type, becomes null through the as cast, so it
                // compares as equal instead of throwing.
                var other = obj as UnifiedLoginInfoView;
                return CompareTo(other);
            }

            #endregion
        }

    }
}
