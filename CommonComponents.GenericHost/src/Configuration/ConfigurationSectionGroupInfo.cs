/*
 * Wraps a System.Configuration section group and gives cached views of it: its sections grouped by
 * section type, and its child groups keyed by name. Prepare builds the section index the first
 * time GetSectionsByType or GetSections runs. GroupsDictionary builds the child-group wrappers the
 * first time it is read, and later reads reuse them.
 */
using System;
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
  public sealed class ConfigurationSectionGroupInfo
  {
    #region Fields

    private ConfigurationSectionGroup group;
    System.Collections.Generic.Dictionary<Type, System.Collections.Generic.List<ConfigurationSectionInfo>> sectionsByType;
    System.Collections.Generic.Dictionary<string, ConfigurationSectionGroupInfo> groups;

    #endregion

    #region Constructor

    public ConfigurationSectionGroupInfo(ConfigurationSectionGroup group)
    {
      this.group = group;
    }

    /// <summary>
    /// The null check makes every call after the first do nothing, so the index reflects the
    /// sections as they were on first use. Sections of the same type share one list, in the order
    /// group.Sections yields them.
    /// </summary>
    private void Prepare()
    {
      if (sectionsByType != null)
        return;

      sectionsByType = new System.Collections.Generic.Dictionary<Type, System.Collections.Generic.List<ConfigurationSectionInfo>>();
      ConfigurationSectionInfo si;
      System.Collections.Generic.List<ConfigurationSectionInfo> items;

      foreach (ConfigurationSection cs in group.Sections)
      {
        si = new ConfigurationSectionInfo(cs);
        items = null;
        if (!sectionsByType.TryGetValue(si.SectionType, out items))
        {
          items = new System.Collections.Generic.List<ConfigurationSectionInfo>();

          sectionsByType.Add(si.SectionType, items);
        }

        items.Add(si);
      }
    }
    #endregion

    #region Properties
    public string GroupName
    {
      get { return group.SectionGroupName; }
    }

    public string Name
    {
      get { return group.Name; }
    }

    public Type GroupType
    {
      get { return group.GetType(); }
    }

    public System.Collections.Generic.Dictionary<string, ConfigurationSectionGroupInfo> GroupsDictionary
    {
      get
      {
        if (groups == null)
        {
          groups = new System.Collections.Generic.Dictionary<string, ConfigurationSectionGroupInfo>(group.SectionGroups.Count);
          foreach (ConfigurationSectionGroup csg in group.SectionGroups)
            groups.Add(csg.SectionGroupName, new ConfigurationSectionGroupInfo(csg));
        }
        return groups;
      }
    }

    public System.Collections.Generic.IEnumerable<ConfigurationSectionGroupInfo> Groups
    {
      get { return this.GroupsDictionary.Values; }
    }
    #endregion

    #region Methods

    public System.Collections.Generic.IEnumerable<ConfigurationSectionInfo> GetSectionsByType(Type type)
    {
      this.Prepare();
      System.Collections.Generic.List<ConfigurationSectionInfo> list = null;
      // A type with no sections gets a new empty list rather than null, so callers can enumerate
      // without checking. A known type returns the cached list itself.
      if (!sectionsByType.TryGetValue(type, out list))
        list = new System.Collections.Generic.List<ConfigurationSectionInfo>();
      return list;
    }

    public System.Collections.Generic.IEnumerable<ConfigurationSectionInfo> GetSections()
    {
      this.Prepare();
      // Because this is an iterator, Prepare runs only when enumeration starts. Sections come out
      // bucket by bucket, so those of one type are adjacent.
      foreach (System.Collections.Generic.List<ConfigurationSectionInfo> sl in this.sectionsByType.Values)
        foreach (ConfigurationSectionInfo si in sl)
          yield return si;
    }
    #endregion
  }
}
