namespace GARVANEX.ThesAccess.Controls {
  /// <summary>
  /// Источник для заполнения подписи поля
  /// </summary>
  public enum CaptionSource {
    /// <summary>
    /// Manual means the caption is typed in; Config means it comes from the configuration.
    /// </summary>
    Manual,
    Config,
  }
}
