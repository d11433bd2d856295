namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
using System.Resources;

using CommonComponents.Shared;

/// <summary>
/// Целочисленная опция по умолчанию.
/// </summary>
public sealed partial class IntDefaultOptionItem
  : DefaultOptionItem<int>
{
  private const string editor = "CommonComponents.Uc.Infrastructure.Layout.OptionsEditor.ValueEditor, CommonComponents.Uc.Infrastructure.Layout";

  /// <summary>
  /// Создает опцию по умолчанию.
  /// </summary>
  /// <param name="name">Имя опции.</param>
  /// <param name="ufName">Имя опции для отображения пользователю.</param>
  /// <param name="value">Значение опции.</param>
  /// <param name="editorSettings">Настройки редактора.</param>
  public IntDefaultOptionItem(string name, string ufName, string description, int value, OptionEditorSettings editorSettings)
    :this(name, new PolicyContainer(), ufName, description, value, editorSettings, StandartStringValidator, StandartValueValidator)
  {}

  /// <summary>
  /// Создает опцию по умолчанию.
  /// </summary>
  /// <param name="name">Имя опции.</param>
  /// <param name="ufName">Имя опции для отображения пользователю.</param>
  /// <param name="value">Значение опции.</param>
  public IntDefaultOptionItem(string name, string ufName, string description, int value)
    :this(name, new PolicyContainer(), ufName, description, value, null, StandartStringValidator, StandartValueValidator)
  {}

  /// <summary>
  /// Создает опцию по умолчанию.
  /// </summary>
  /// <param name="name">Имя опции.</param>
  /// <param name="policy">Политики для данного элемента.</param>
  /// <param name="ufName">Имя опции для отображения пользователю.</param>
  /// <param name="value">Значение опции.</param>
  public IntDefaultOptionItem(string name, IPolicyContainer policy, string ufName, string description, int value)
    :this(name, policy, ufName, description, value, null, StandartStringValidator, StandartValueValidator)
  {}

  /// <summary>
  /// Стандартная проверка строки, вводимой пользователем.
  /// </summary>
  private static Validator<string> StandartStringValidator = IntStringValidator;

  /// <summary>
  /// Проверка введенного значения - должно быть целое число.
  /// </summary>
  /// <param name="item">Опция настройки.</param>
  /// <param name="input">Строка, вводимая пользователем.</param>
  /// <param name="message">Сообщение об ошибке, если ввод строки не соответствует типу.</param>
  /// <returns>Результат ввода строки пользователем.</returns>
  private static bool IntStringValidator(IDefaultOptionItem item, string input, out string message)
  {
    // The message stays empty on success. int.TryParse uses the current culture and accepts
    // surrounding whitespace and a sign. Null, empty or out-of-range text such as "2147483648"
    // fails.
    message = string.Empty;
    int value;
    if(int.TryParse(input, out value))
      return true;

    // The message quotes the raw input, and the value itself is not kept.
    message = string.Format("Ошибка преобразования [{0}]  в знаковое целое.", input);
    return false;
  }

  /// <summary>
  /// Никаких ограничений на значения нет.
  /// </summary>
  private static Validator<int> StandartValueValidator = IntValueValidator;

  /// <summary>
  /// После записи значения проверим его. Возвращается всегда истина.
  /// </summary>
  /// <param name="item">Объект.</param>
  /// <param name="input">Проверяемое значение.</param>
  /// <param name="message">Заглушка.</param>
  /// <returns>Истина.</returns>
  private static bool IntValueValidator(IDefaultOptionItem item, int input, out string message)
  {
    // Accepts every int, including zero and negatives. The constructors that take no policy pass a
    // new empty container and always use these two validators.
    message = string.Empty;
    return true;
  }
}
}
