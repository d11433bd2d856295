using System;
using System.Collections.Generic;
using System.Text;
using System.Reflection;

namespace CommonComponents.Templates.Converters
{
    /// <summary>
    /// Реализует функционал конвертера, который конвертирует строку в тип указанный в описании типа <see cref="TypeInfo"/>.
    /// </summary>
    public class MultilineTextConverter : DefaultConverter
    {
        /// <exclude/>	
        /// <summary>
        /// Инициализирует новый объект класса
        /// <see cref="MultilineTextConverter"/>.
        /// </summary>
        public MultilineTextConverter()
        { }

        #region AbstractConverter Members

        /// <summary>
        /// Конвертирует значение конфигурции <paramref name="text"/> в тип <paramref name="typeName"/>.
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="text">Обрабатываемое значение.</param>
        /// <returns>Представительство.</returns>
        public override Object ConvertFullValue(TypeInfo typeName, IList<String> text)
        {
            // Only an exact String target keeps line breaks. Every other type goes through the
            // base class, which joins lines without separators.
            if (typeName.Type == typeof(String))
            {
                StringBuilder unionLines = new StringBuilder(1024);

                foreach (String line in text)
                    unionLines.AppendLine(line);

                return unionLines.ToString();
            }

            return base.ConvertFullValue(typeName, text);
        }

        /// <summary>
        /// Конвертирует значение конфигурции <paramref name="text"/> в тип <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>.
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="text">Обрабатываемое значение.</param>
        /// <param name="result">Представительство.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public override bool TryConvertFullValue(TypeInfo typeName, IList<String> text, out Object result)
        {
            // As in ConvertFullValue, a String target keeps its line breaks.
            if (typeName.Type == typeof(String))
            {
                result = ConvertFullValue(typeName, text);
                return true;
            }

            return base.TryConvertFullValue(typeName, text, out result);
        }

        #endregion
    }
}
