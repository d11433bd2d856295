/*
 * Holds TemplateSettings elements read from configuration, keyed by each element's Key, so callers
 * can look one up by name.
 */
namespace CommonComponents.Templates.Configuration {
	using System;
	using System.Configuration;

    [ConfigurationCollection(typeof(TemplateSettings))]
	public sealed class TemplateSettingsCollection : ConfigurationElementCollection {

		/// <summary>
		/// Keys are compared ordinally and ignoring case, so "Foo" and "foo" name the same element.
		/// </summary>
		public TemplateSettingsCollection() : base(StringComparer.OrdinalIgnoreCase) {}

        protected override ConfigurationElement CreateNewElement() {
            return new TemplateSettings();
        }

        protected override object GetElementKey(ConfigurationElement element) {
            return ((TemplateSettings) element).Key;
        }

        public new TemplateSettings this[string name] {
            get { return (TemplateSettings) BaseGet(name); }
        }
    }
}
