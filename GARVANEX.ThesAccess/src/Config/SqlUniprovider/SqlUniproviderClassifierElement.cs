/*
 * Configuration element describing one classifier served from SQL: its name, its source and source
 * type, an optional connection string alias, an optional permission entry, the required list of
 * property elements used as classifier filters, and optional stored procedure parameters. Each
 * property maps to the XML attribute or child collection of the same name. Collection items are
 * written as property and parameter elements.
 */
using System.Configuration;

namespace GARVANEX.ThesAccess.Config.SqlUniprovider
{
  /// <summary>
  /// Настройки классификаторов, кэшируемых на сервере
  /// </summary>
  public sealed class SqlUniproviderClassifierElement : ConfigurationElement
  {
    /// <summary>
    /// Имя кэшируемого классификатора
    /// </summary>
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
      set { this["name"] = value; }
    }

    /// <summary>
    /// Источник классификатора (временная таблица, таблица, имя SQL-запроса или хранимая процедура)
    /// </summary>
    [ConfigurationProperty("source", IsRequired = true)]
    public string Source
    {
      // Required, and read together with SourceType, so the two must be changed together.
      get { return (string)this["source"]; }
      set { this["source"] = value; }
    }

    /// <summary>
    /// Тип источника классификатора (временная таблица, таблица, SQL-запрос или хранимая процедура)
    /// </summary>
    [ConfigurationProperty("sourceType", IsRequired = true)]
    public SqlProviderClassifierSourceType SourceType
    {
      // Parsed from the attribute text into SqlProviderClassifierSourceType; text that matches no
      // member makes loading the configuration fail.
      get { return (SqlProviderClassifierSourceType)this["sourceType"]; }
      set { this["sourceType"] = value; }
    }

    /// <summary>
    /// Алиас строки подключения в секции connectionStrings
    /// </summary>
    [ConfigurationProperty("connectionAlias", IsRequired = false, DefaultValue = "")]
    public string ConnectionAlias
    {
      // Defaults to an empty string when the attribute is absent, so code reading it gets an empty
      // string rather than null.
      get { return (string)this["connectionAlias"]; }
      set { this["connectionAlias"] = value; }
    }

    /// <summary>
    /// Имя .dll-библиотеки в которой хранится управление параметрами классификатора
    /// </summary>
    [ConfigurationProperty("permission", IsRequired = false)]
    public string Permission
    {
      get { return (string)this["permission"]; }
      set { this["permission"] = value; }
    }

    /// <summary>
    /// Настройки, применяемые для создания свойств экземпляров абстракции GARVANEX.ThesAccess.Contract.IProperty, необходимых для формирования экземляра 
    /// абстракции IClassifier (фильтры классификатора)
    /// </summary>
    [ConfigurationProperty("properties", IsRequired = true, IsDefaultCollection = false)]
    // Класс, реализующий ConfigurationElementCollection, должен быть с атрибутом ConfigurationCollectionAttribute.
    [ConfigurationCollection(typeof(SqlUniproviderClassifierPropertyElementCollection), AddItemName = "property")]
    public SqlUniproviderClassifierPropertyElementCollection ClassifierProperties
    {
      // Marked as required, unlike StoredProcedureParameters, which may be omitted.
      get { return (SqlUniproviderClassifierPropertyElementCollection)this["properties"]; }
      set { this["properties"] = value; }
    }

    /// <summary>
    /// Параметры хранимой процедуры
    /// </summary>
    [ConfigurationProperty("storedProcedureParameters", IsRequired = false, IsDefaultCollection = false, DefaultValue = null)]
    // Класс, реализующий ConfigurationElementCollection, должен быть с атрибутом ConfigurationCollectionAttribute.
    [ConfigurationCollection(typeof(StoredProcedureParameterElementCollection), AddItemName = "parameter")]
    public StoredProcedureParameterElementCollection StoredProcedureParameters
    {
      // Not required; the storedProcedureParameters element may be left out for sources that take
      // no parameters.
      get { return (StoredProcedureParameterElementCollection)this["storedProcedureParameters"]; }
      set { this["storedProcedureParameters"] = value; }
    }
  }
}
