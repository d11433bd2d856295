/*
 * Declares the configuration elements of the SQL provider: a named configuration with its
 * classifiers, plus the property and stored procedure parameter elements and their collections
 * keyed by name. Every value is read through the ConfigurationElement indexer under the attribute
 * name its ConfigurationProperty declares, so the two strings must stay identical.
 */
using System.Configuration;

namespace GARVANEX.ThesAccess.Config.SqlUniprovider
{
  /// <summary>
  /// Именованная конфигурация SQL провайдера: классификаторы и их источники
  /// </summary>
  public sealed class SqlUniproviderNamedConfigElement : ConfigurationElement
  {
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
    }

    /// <summary>
    /// AddItemName makes the child tags of classifiers read "classifier" instead of the default
    /// "add".
    /// </summary>
    [ConfigurationProperty("classifiers", IsDefaultCollection = false)]
    [ConfigurationCollection(typeof(SqlUniproviderClassifierElementCollection), AddItemName = "classifier")]
    public SqlUniproviderClassifierElementCollection Classifiers
    {
      get { return (SqlUniproviderClassifierElementCollection)this["classifiers"]; }
    }
  }

  public sealed class SqlUniproviderClassifierElementCollection : Config.NamedElementCollection<SqlUniproviderClassifierElement>
  {
  }

  /// <summary>
  /// Свойство классификатора: имя столбца источника и его тип
  /// </summary>
  public sealed class SqlUniproviderClassifierPropertyElement : ConfigurationElement
  {
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
    }

    /// <summary>
    /// Required. The type text is returned exactly as written, with no conversion to a Type here.
    /// </summary>
    [ConfigurationProperty("type", IsRequired = true)]
    public string Type
    {
      get { return (string)this["type"]; }
    }
  }

  public sealed class SqlUniproviderClassifierPropertyElementCollection : Config.NamedElementCollection<SqlUniproviderClassifierPropertyElement>
  {
  }

  /// <summary>
  /// Параметр хранимой процедуры
  /// </summary>
  public sealed class StoredProcedureParameterElement : ConfigurationElement
  {
    /// <summary>
    /// The name is this parameter's key in its collection, and loading fails without it.
    /// </summary>
    [ConfigurationProperty("name", IsRequired = true, IsKey = true)]
    public string Name
    {
      get { return (string)this["name"]; }
    }

    [ConfigurationProperty("value")]
    public string Value
    {
      get { return (string)this["value"]; }
    }
  }

  public sealed class StoredProcedureParameterElementCollection : Config.NamedElementCollection<StoredProcedureParameterElement>
  {
  }
}
