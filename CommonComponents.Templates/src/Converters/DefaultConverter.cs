using System;
using System.Collections.Generic;
using System.Text;

namespace CommonComponents.Templates.Converters
{
    /// <summary>
    /// Реализует функционал конвертера, который конвертирует строку в тип указанный в описании типа <see cref="TypeInfo"/>.
    /// </summary>
    public class DefaultConverter : AbstractConverter
    {
        /// <exclude/>	
        /// <summary>
        /// Инициализирует новый объект класса
        /// <see cref="DefaultConverter"/>.
        /// </summary>
        public DefaultConverter()
        { }

        #region AbstractConverter Members

        /// <summary>
        /// Конвертирует значение конфигурации <paramref name="value"/> в тип <paramref name="typeName"/>. 
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="value">Обрабатываемое значение.</param>
        /// <returns>Представительство.</returns>
        public override Object ConvertShortValue(TypeInfo typeName, String value)
        {
            // Convert.ChangeType uses the current culture, so whether "1.5" parses as a double
            // depends on the decimal separator. A null value gives null for reference types and
            // throws InvalidCastException for value types.
            return Convert.ChangeType(value, typeName.Type);
        }

        /// <summary>
        /// Конвертирует значение конфигурции <paramref name="text"/> в тип <paramref name="typeName"/>.
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="text">Обрабатываемое значение.</param>
        /// <returns>Представительство.</returns>
        public override Object ConvertFullValue(TypeInfo typeName, IList<String> text)
        {
            // Lines are joined with no separator: "12" and "34" become "1234". The 1024 is only a
            // starting capacity.
            StringBuilder unionLines = new StringBuilder(1024);

            foreach (String line in text)
                unionLines.Append(line);

            return Convert.ChangeType(unionLines.ToString(), typeName.Type);
        }

        /// <summary>
        /// Конвертирует значение конфигурации <paramref name="value"/> в тип <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>. 
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="value">Обрабатываемое значение.</param>
        /// <param name="result">Представительство, если выполнить конвертирование невозможно, данный параметр устанавливается в <see langword="null"/>.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public override bool TryConvertShortValue(TypeInfo typeName, String value, out Object result)
        {
            try
            {
                // FormatException, InvalidCastException and OverflowException,
                // for example "300" into byte, yield false.
                result = Convert.ChangeType(value, typeName.Type);
                return true;
            }
            catch (FormatException)
            {
                result = null;
                return false;
            }
            catch (InvalidCastException)
            {
                result = null;
                return false;
            }
            catch (OverflowException)
            {
                result = null;
                return false;
            }
        }

        /// <summary>
        /// Конвертирует значение конфигурции <paramref name="text"/> в тип <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>. 
        /// </summary>
        /// <param name="typeName">Тип представительства.</param>
        /// <param name="text">Обрабатываемое значение.</param>
        /// <param name="result">Представительство, если выполнить конвертирование невозможно, данный параметр устанавливается в <see langword="null"/>.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public override bool TryConvertFullValue(TypeInfo typeName, IList<String> text, out Object result)
        {
            // The lines are joined as in ConvertFullValue, outside the try, so a null list throws
            // instead of returning false.
            StringBuilder unionLines = new StringBuilder(1024);

            foreach (String line in text)
                unionLines.Append(line);

            try
            {
                result = Convert.ChangeType(unionLines.ToString(), typeName.Type);
                return true;
            }
            catch (FormatException)
            {
                result = null;
                return false;
            }
            catch (InvalidCastException)
            {
                result = null;
                return false;
            }
            catch (OverflowException)
            {
                result = null;
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Конвертирует обьект <paramref name="value"/> в форматированную строку согласно типу <paramref name="typeName"/>.
        /// </summary>
        /// <param name="typeName">Тип содержащый информацию о форматировании.</param>
        /// <param name="value">Конвертируемое значение.</param>
        /// <returns>Отформатированная строка.</returns>
        public override String ConvertToString(TypeInfo typeName, Object value)
        {
            // Format is a composite format string that receives the value as {0}, for example
            // "{0:N2}". Without a format, Convert.ToString returns an empty string for null.
            return (String.IsNullOrEmpty(typeName.Format)) ? Convert.ToString(value) : String.Format(typeName.Format, value);
        }

        /// <summary>
        /// Конвертирует обьект <paramref name="value"/> в форматированную строку согласно типу <paramref name="typeName"/>,
        /// если невозможно выполнить конвертирование, метод возвращает <see langword="false"/>. 
        /// </summary>
        /// <param name="typeName">Тип содержащый информацию о форматировании.</param>
        /// <param name="value">Конвертируемое значение.</param>
        /// <param name="stringResult">Отформатированная строка, если выполнить конвертирование невозможно, данный параметр устанавливается в <see langword="null"/>.</param>
        /// <returns><see langword="true"/> - если конвертирование завершилось успешно иначе <see langword="false"/>.</returns>
        public override bool TryConvertToString(TypeInfo typeName, Object value, out String stringResult)
        {
            try 
            {
                // A format string that String.Format cannot apply, such as "{1}" with a single
                // argument, yields false instead of throwing.
                stringResult = (String.IsNullOrEmpty(typeName.Format)) ? Convert.ToString(value) : String.Format(typeName.Format, value);
                return true;
            }
            catch (FormatException)
            {
                stringResult = null;
                return false;                
            }
        }
    }
}
