/*
 * Supplies the instrumentation level from the LoggingLevel app setting of the host's configuration
 * profile, with the error-state level as the default when the section, the key or an integer value
 * is missing. Level calls through a delegate field. The first delegate loads the value under a
 * lock with a double-checked flag, then replaces itself with one that just returns the cached
 * level.
 */
using System;
using System.Configuration;
using CommonComponents.GenericHost;
using CommonComponents.Configuration;
using CommonComponents.Instrumentation;

namespace GARVANEX.Instrumentation.Service.Providers
{
  /// <summary>
  /// Провайдер загрузки уровня инструментирования из конфигурационного файла.
  /// </summary>
  public class ConfigInstrumentationLevelProvider : IInstrumentationLevelProvider
  {
    // Получение уровня инструментирования из конфигурации. Если в конфигурационном файле не указан уровень инструментирования то считаем по умолчанию, что установлен уровень инструментирования «Сообщения первого уровня».
    delegate InstrumentationLevel InstrumentationLevelFunction();
    private InstrumentationLevel _level;
    private bool _level_loaded;
    private InstrumentationLevelFunction _get_level_function;
    object _level_lock = new object();

    /// <summary>
    /// Создает экземпляр класса  <see cref="ConfigInstrumentationLevelProvider"/>
    /// </summary>
    public ConfigInstrumentationLevelProvider()
    {
      _get_level_function = delegate()
      {
        if (!_level_loaded)
        {
          lock (_level_lock)
          {
            if (!_level_loaded)
            {
              _level = InstrumentationLevel._1_ErrorState;
              IConfigurationService configurationService;
              if (!Host.Services.TryGet<IConfigurationService>(out configurationService))
              {
                // If no configuration service is registered, this throws before _level_loaded is
                // set, so the next Level call tries the load again.
                throw new InvalidOperationException("Невозможно получить сервис конфигурации IConfigurationService");
              }
              AppSettingsSection settingsSection;
              if (configurationService.GetProfile().TryGetSection<AppSettingsSection>(out settingsSection))
              {
                KeyValueConfigurationElement levelElement;
                if ((levelElement = settingsSection.Settings["LoggingLevel"]) != null)
                {
                  string svalue = levelElement.Value;
                  int ivalue;
                  // A value of "2" maps to the important level, while any other integer outside 1
                  // to 3, such as "7", maps to the alert level; non-numeric text keeps the
                  // default.
                  if (!String.IsNullOrEmpty(svalue) && int.TryParse(svalue, out ivalue))
                  {
                    _level = GARVANEX.Instrumentation.Shared.Formater.ConvertIntToInstrumentationLevels(ivalue);
                  }
                }
              }
              _get_level_function = delegate()
              {
                return _level;
              };
              // The flag is set last, so it becomes true only after _level and the replacement
              // delegate are in place.
              _level_loaded = true;
            }
          }
        }
        return _level;
      };
    }

    /// <summary>
    /// Получает текущий уровень инструментирования.
    /// </summary>
    public InstrumentationLevel Level
    {
      get
      {
        return _get_level_function();
      }
    }

  }
}
