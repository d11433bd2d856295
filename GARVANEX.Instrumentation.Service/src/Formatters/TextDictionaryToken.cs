using System;
using System.Collections.Generic;
using System.Text;
using Microsoft.Practices.EnterpriseLibrary.Logging;
using Microsoft.Practices.EnterpriseLibrary.Logging.Formatters;
using GARVANEX.Instrumentation.Service.Providers;

namespace GARVANEX.Instrumentation.Service.Formatters
{
  /// <summary>
  /// Представляет обработчик для токена словаря расширенных свойств, 
  /// который подставляет его значения в результирующее сообщение.
  /// </summary>
  class TextDictionaryToken : TokenFunction
  {
    /// <summary>
    /// Placeholders replaced in each copy of the token template; the same template is repeated once
    /// per shown property.
    /// </summary>
    private const string DictionaryKeyToken = "{key}";
    private const string DictionaryValueToken = "{value}";
    
    /// <summary>
    /// Конструктор обработчика для токена словаря расширенных свойств.
    /// </summary>
    public TextDictionaryToken()
      : base("{dictionary(")
    {
    }

    /// <summary>
    /// Обрабатывает шаблон token путем сканирования и последующей подстановкой всех необходимых значений.
    /// </summary>
    /// <param name="tokenTemplate">Шаблон, по которому должна быть отформатированна строка.</param>
    /// <param name="log">Объект сообщения журнала, используемый для извлечения информации.</param>
    /// <returns>Отформатированная строка.</returns>
    public override string FormatToken(string tokenTemplate, LogEntry log)
    {
      StringBuilder stringBuilder = new StringBuilder();

      StringBuilder dictionaryEntry;
      // A null ExtendedProperties collection would throw here; the loop does not check for it.
      foreach (KeyValuePair<string, object> extendedPropertyPair in log.ExtendedProperties)
      {
        // Properties the provider writes as their own columns are skipped here, so they do not
        // appear twice.
        if (EnterpriseLibraryLoggingProvider.IsFieldIntoIntoExtendedProperties(extendedPropertyPair.Key))
        {
          // это поле записано в таблицу как атрибут, пропускаем его во избежании дублирования
          continue;
        }

        // A fresh builder from the template for each pair, so replacements from one pair do not
        // carry into the next.
        dictionaryEntry = new StringBuilder(tokenTemplate);
        string stringKey = "";
        if (extendedPropertyPair.Key != null)
        {
          stringKey = extendedPropertyPair.Key.ToString();
        }
        dictionaryEntry.Replace(DictionaryKeyToken, stringKey);
        // Null keys and null values become empty strings rather than the text "null".
        string stringValue = "";
        if (extendedPropertyPair.Value != null)
        {
          stringValue = extendedPropertyPair.Value.ToString();
        }
        dictionaryEntry.Replace(DictionaryValueToken, stringValue);
        stringBuilder.Append(dictionaryEntry.ToString());
      }

      return stringBuilder.ToString(); 
    }
  }
}
