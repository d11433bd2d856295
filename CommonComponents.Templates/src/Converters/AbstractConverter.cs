using System;
using System.Collections.Generic;

namespace CommonComponents.Templates.Converters
{
    /// <summary>
    /// Базовый класс для всех конвертеров.
    /// </summary>
    public abstract class AbstractConverter
    {
        /// <summary>
        /// Конвертирует значение конфигурации <paramref name="value"/> в тип <paramref name="typeName"/>. 
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="value">Обрабатываемое значение.</param>
        /// <returns>Представительство.</returns>
        public abstract Object ConvertShortValue( TypeInfo typeName, String value );

        /// <summary>
        /// Конвертирует значение конфигурции <paramref name="text"/> в тип <paramref name="typeName"/>.
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="text">Обрабатываемое значение.</param>
        /// <returns>Представительство.</returns>
        public abstract Object ConvertFullValue( TypeInfo typeName, IList<String> text );

        #region TryConvert...

        /// <summary>
        /// Конвертирует значение конфигурации <paramref name="value"/> в тип <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>. 
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="value">Обрабатываемое значение.</param>
        /// <param name="result">Представительство, если выполнить конвертирование невозможно, данный параметр устанавливается в <see langword="null"/>.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public abstract bool TryConvertShortValue( TypeInfo typeName, String value, out Object result );

        /// <summary>
        /// Конвертирует значение конфигурции <paramref name="text"/> в тип <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>. 
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="text">Обрабатываемое значение.</param>
        /// <param name="result">Представительство, если выполнить конвертирование невозможно, данный параметр устанавливается в <see langword="null"/>.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public abstract bool TryConvertFullValue( TypeInfo typeName, IList<String> text, out Object result );

        #endregion

        /// <summary>
        /// Конвертирует обьект <paramref name="value"/> в форматированную строку согласно типу <paramref name="typeName"/>.
        /// </summary>
        /// <param name="typeName">Тип содержащый информацию о форматировании.</param>
        /// <param name="value">Конвертируемое значение.</param>
        /// <returns>Отформатированная строка.</returns>
        public abstract String ConvertToString( TypeInfo typeName, Object value );

        /// <summary>
        /// Конвертирует обьект <paramref name="value"/> в форматированную строку согласно типу <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>. 
        /// </summary>
        /// <param name="typeName">Тип содержащый информацию о форматировании.</param>
        /// <param name="value">Конвертируемое значение.</param>
        /// <param name="stringResult">Отформатированная строка, если выполнить конвертирование невозможно, данный параметр устанавливается в <see langword="null"/>.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public abstract bool TryConvertToString( TypeInfo typeName, Object value, out String stringResult );
    }
}
