namespace CommonComponents.Shared
{
  using System;

  /// <summary>
  /// Класс который содежит данные для режима поверки
  /// о конкретных значениях из конкретных обработчиков
  /// </summary>
  /// <typeparam name="TItem"></typeparam>
  public class ValidationData<TItem>
  {
    /// <summary>
    /// Значение, которое необходимо проверить.
    /// </summary>
    public TItem newValue;
    /// <summary>
    /// Наше внутреннее значение, которое храним в ходе обработок
    /// </summary>
    public ValidatableDataContextItem<TItem> currentItem;
    /// <summary>
    /// Версия проверки.
    /// </summary>
    public ulong version;
    /// <summary>
    /// При проверке для отката мы "пробрасываем" исключение. Это исключение надо хранить.
    /// </summary>
    public Exception throwException;
  }
}
