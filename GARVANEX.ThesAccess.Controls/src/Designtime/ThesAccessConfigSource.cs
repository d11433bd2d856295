namespace GARVANEX.ThesAccess.Controls.Designtime {
  /// <summary>
  /// Настройки источника данных - параметров для подключения и выборки
  /// </summary>
  internal enum ThesAccessConfigSource {
    /// <summary>
    /// Сохраненная конфигурация
    /// </summary>
    NamedConfig,
    /// <summary>
    /// Ручной способ указания параметров
    /// </summary>
    Classifier,
  }
}
