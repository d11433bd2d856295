using System;
using System.Configuration;

namespace GARVANEX.ThesAccess.Config
{
  /// <summary>
  /// Коллекция элементов конфигурации, ключ которых -- атрибут «name» (без учета регистра)
  /// </summary>
  public abstract class NamedElementCollection<TElement> : ConfigurationElementCollection
    where TElement : ConfigurationElement, new()
  {
    protected NamedElementCollection() : base(StringComparer.CurrentCultureIgnoreCase)
    {
    }

    protected override ConfigurationElement CreateNewElement()
    {
      return new TElement();
    }

    protected override object GetElementKey(ConfigurationElement element)
    {
      return element.ElementInformation.Properties["name"].Value;
    }

    public TElement this[int index]
    {
      get { return (TElement)BaseGet(index); }
    }

    /// <summary>
    /// Элемент с указанным именем или null
    /// </summary>
    public new TElement this[string name]
    {
      get { return (TElement)BaseGet(name); }
    }
  }
}
