using System;
using System.Collections.Generic;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;

namespace GARVANEX.Instrumentation.Service.Formatters
{
    /// <summary>
    /// Ситанксис токена.
    /// </summary>
    /// <remarks>
    /// <para>Attribute - токен формата начало <code>{...}</code> конец <code>{/...}</code>.</para>
    /// <para>Element - токен формата начало <code>{...(level)}</code> конец <code>{/...}</code>.</para>
    /// <para>Property - токен формату начало конец <code>{prop(...)}</code>.</para>
    /// <para>Dictionary - токен формату начало конец <code>{dictionary}</code>.</para>
    /// </remarks>
    internal enum XmlExpressionType
    {
        /// <summary>
        /// FindFirstInnerElements ignores Attribute functions, and ExistInnerElementsInFormat
        /// counts only Element ones, when deciding where the root start tag closes.
        /// </summary>
        Attribute,
        Element,
        Property,
        Dictionary,
    }


    /// <summary>
    /// Класс базовый класс функции токен по умолчанию.
    /// </summary>
    internal abstract class XmlTokenFunction : TokenFunction
    {
        //--------------------------------------------------------------------
        /// <summary/>
        protected string _startDelimiter;
        /// <summary/>
        protected int _level;

        //--------------------------------------------------------------------        
        /// <summary/>
        public abstract XmlExpressionType ExpressionType
        {
            get;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Конструктор новой функции токен.
        /// </summary>
        /// <param name="startDelimiter">Разделитель начала токена.</param>
        /// <param name="level">Уровень отступа.</param>
        public XmlTokenFunction(string startDelimiter, int level)
            : base(startDelimiter)
        {
            // The delimiter is also passed to the base class; StartDelimiter exposes it for the
            // template scans in XmlFormatter.
            _startDelimiter = startDelimiter;
            _level = level;
        }

        //--------------------------------------------------------------------
        /// <summary>
        /// Разделить начала токена.
        /// </summary>
        public string StartDelimiter
        {
            get { return _startDelimiter; }
        }
    }
}
