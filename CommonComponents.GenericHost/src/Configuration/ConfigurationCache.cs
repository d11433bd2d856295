/*
 * Wraps a System.Configuration.Configuration and exposes its section groups as
 * ConfigurationSectionGroupInfo objects. The root group is wrapped at construction. The top-level
 * groups are wrapped on the first read of GroupsDictionary or Groups, keyed by section group name,
 * and that dictionary is reused after that, so groups added to the configuration later are not
 * reflected.
 */
using System;
using System.Collections.Generic;
using System.Configuration;

namespace CommonComponents.GenericHost.Configuration
{
    public sealed class ConfigurationCache
    {
        private ConfigurationSectionGroupInfo rootGroup;
        private System.Configuration.Configuration configuration;
        private Dictionary<string, ConfigurationSectionGroupInfo> groups;

        public ConfigurationCache(System.Configuration.Configuration configuration)
        {
            this.configuration = configuration;
            // Requires a non-null configuration, since RootSectionGroup is read immediately.
            rootGroup = new ConfigurationSectionGroupInfo(this.configuration.RootSectionGroup);
        }

        public Dictionary<string, ConfigurationSectionGroupInfo> GroupsDictionary
        {
            get
            {
                if (groups == null)
                {
                    // The capacity is preset to the group count at the time of the first read.
                    groups = new Dictionary<string, ConfigurationSectionGroupInfo>(configuration.SectionGroups.Count);
                    foreach (ConfigurationSectionGroup group in configuration.SectionGroups)
                    {
                        // Dictionary.Add throws if two groups report the same SectionGroupName.
                        groups.Add(group.SectionGroupName, new ConfigurationSectionGroupInfo(group));
                    }
                }
                return groups;
            }
        }

        public IEnumerable<ConfigurationSectionGroupInfo> Groups
        {
            get { return GroupsDictionary.Values; }
        }

        public ConfigurationSectionGroupInfo RootGroup
        {
            get { return rootGroup; }
        }
    }
}
