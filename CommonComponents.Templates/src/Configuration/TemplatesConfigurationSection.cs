/*
 * Maps a configuration section that holds a default collection of template settings under
 * "schemas" and a "defaultSchema" element whose name attribute picks one entry from that
 * collection. Static constructors build each property descriptor once per type, and the property
 * getters read values through those descriptors. DefaultSettings joins the two by indexing Schemas
 * with the default schema's name.
 */
using System.Configuration;

namespace CommonComponents.Templates.Configuration
{
    public sealed class TemplatesConfigurationSection : ConfigurationSection
    {
        #region Members

        public const string SectionName = "templatesSettings";
        private class DefaultSchemaElement : ConfigurationElement
        {
            private static ConfigurationPropertyCollection _properties;
            private static readonly ConfigurationProperty _propName;

            static DefaultSchemaElement()
            {
                _properties = new ConfigurationPropertyCollection();
                _propName = new ConfigurationProperty("name", typeof(string));
                _properties.Add(_propName);
            }

            [ConfigurationProperty("name", Options = ConfigurationPropertyOptions.None)]
            public string Name
            {
                get { return (string)base[_propName]; }
                set { base[_propName] = value; }
            }
        }
        private static ConfigurationPropertyCollection _properties;
        private static readonly ConfigurationProperty _propDefaultSchema;
        private static readonly ConfigurationProperty _propSettingsCollection;

        static TemplatesConfigurationSection()
        {
            // IsDefaultCollection lets schema entries appear directly inside the section element,
            // with no "schemas" wrapper element.
            _propSettingsCollection = new ConfigurationProperty("schemas", typeof(TemplateSettingsCollection), null, ConfigurationPropertyOptions.IsDefaultCollection);
            _propDefaultSchema = new ConfigurationProperty("defaultSchema", typeof(DefaultSchemaElement), null, ConfigurationPropertyOptions.None);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propSettingsCollection);
            _properties.Add(_propDefaultSchema);
        }
        #endregion

        protected override object GetRuntimeObject()
        {
            // The object handed to callers at runtime is locked, so later code cannot change the
            // loaded settings.
            SetReadOnly();

            return this;
        }

        [ConfigurationProperty("schemas", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public TemplateSettingsCollection Schemas
        {
            get { return (TemplateSettingsCollection)base[_propSettingsCollection]; }
        }
        [ConfigurationProperty("defaultSchema")]
        private DefaultSchemaElement DefaultSchema
        {
            get { return (DefaultSchemaElement)base[_propDefaultSchema]; }
        }
        public TemplateSettings DefaultSettings
        {
            // The lookup key is the name attribute of defaultSchema. What comes back for a missing
            // or unknown name is up to the TemplateSettingsCollection indexer.
            get { return this.Schemas[this.DefaultSchema.Name]; }
        }
    }
}
