/*
 * Describes the window-title section of the configuration file: an applicationName attribute plus,
 * as the section's default collection, a list of fragment elements, each with a required integer
 * id from 0 to 100 and optional context, item and format strings. Both classes create their
 * ConfigurationProperty objects in static constructors and hand them to the configuration system
 * through the overridden Properties, and every property reads and writes through the indexer with
 * those objects. When the section comes from ConfigurationManager.GetSection, GetRuntimeObject
 * marks it read-only and returns the same instance, so values read at startup cannot be changed
 * afterwards.
 */
using System.Configuration;

namespace CommonComponents.Uc.Configuration
{
    public sealed class WindowTitleSection : ConfigurationSection
    {
        /// <summary>
        /// One collection is shared by all instances; the static constructor fills it and the
        /// Properties override hands it to the configuration system.
        /// </summary>
        static private ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();
        static private readonly ConfigurationProperty _propTitleFormat;
        static private readonly ConfigurationProperty _propApplicationName;
        static private readonly ConfigurationProperty _propWindowTitleFragmentSettings;

        static private readonly ConfigurationProperty _propLogName;
        static private readonly ConfigurationProperty _propMaxLogSize;
        static private readonly ConfigurationProperty _propMaxLogDays;

        /// <summary>
        /// The empty name makes this the default collection, so fragment elements sit directly
        /// inside the section element with no wrapping element of their own.
        /// </summary>
        [ConfigurationProperty("", Options = ConfigurationPropertyOptions.IsDefaultCollection)]
        public WindowTitleFragmentSettingsCollection WindowTitleFragmentSettings
        {
            get
            {
                // The lookup goes through the static property object, not through the attribute on
                // this member.
                return (WindowTitleFragmentSettingsCollection)base[_propWindowTitleFragmentSettings];
            }
        }

        [ConfigurationProperty("applicationName")]
        public string ApplicationName {
            get { return (string)base[_propApplicationName]; }
            set { base[_propApplicationName] = value; }
        }

        static WindowTitleSection()
        {
            // A null name together with IsDefaultCollection is what puts the fragments straight
            // under the section element.
            _propWindowTitleFragmentSettings = new ConfigurationProperty(
                null,
                typeof(WindowTitleFragmentSettingsCollection),
                null,
                ConfigurationPropertyOptions.IsDefaultCollection);

            // The default is an empty string, so ApplicationName gives "" rather than null when
            // the attribute is absent.
            _propApplicationName = new ConfigurationProperty(
               "applicationName",
               typeof(string),
               "",
               ConfigurationPropertyOptions.None);
            _properties.Add(_propApplicationName);

            _properties.Add(_propWindowTitleFragmentSettings);
        }

        /// <summary>
        /// GetSection returns whatever this method returns, so after SetReadOnly, assigning
        /// ApplicationName on that object throws ConfigurationErrorsException.
        /// </summary>
        protected override object GetRuntimeObject()
        {
            // lock section from changes
            SetReadOnly();
            // return this instance as runtime object
            return this;
        } // GetRuntimeObject

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }
        
        /// <summary>
        /// The configuration system creates the section through this parameterless constructor;
        /// SmartClientApplication also uses it for a default section when the file has none.
        /// </summary>
        public WindowTitleSection()
        {
        }
    }


    public sealed class WindowTitleFragmentSettings : ConfigurationElement
    {
        static private ConfigurationPropertyCollection _properties = new ConfigurationPropertyCollection();

        static private readonly ConfigurationProperty _propId;
        static private readonly ConfigurationProperty _propContext;
        static private readonly ConfigurationProperty _propItem;
        static private readonly ConfigurationProperty _propFormat;

        /// <summary>
        /// This is the string form of Id: id 7 gives "7", and two fragments with the same id give
        /// the same key.
        /// </summary>
        internal string Key
        {
            get { return Id.ToString(); }
        }
        [ConfigurationProperty("id", IsKey = true, IsRequired = true)]
        public int Id
        {
            get { return (int)this[_propId]; }
            set { this[_propId] = value; }
        }

        [ConfigurationProperty("context")]
        public string Context
        {
            get { return (string)this[_propContext]; }
            set { this[_propContext] = value; }
        }
        [ConfigurationProperty("item")]
        public string Item
        {
            get { return (string)this[_propItem]; }
            set { this[_propItem] = value; }
        }
        [ConfigurationProperty("format")]
        public string Format
        {
            get { return (string)this[_propFormat]; }
            set { this[_propFormat] = value; }
        }

        static WindowTitleFragmentSettings()
        {
            // The id is a required key that IntegerValidator keeps between 0 and 100 inclusive: id
            // 100 passes, while 101 fails with a configuration error when the file is read.
            _propId = new ConfigurationProperty(
                "id",
                typeof(int),
                null,
                null,
                new IntegerValidator(0,100),
                ConfigurationPropertyOptions.IsKey | ConfigurationPropertyOptions.IsRequired);

            // Context, item and format all default to an empty string when the attribute is left
            // out.
            _propContext = new ConfigurationProperty(
                "context",
                typeof(string),
                "",
                ConfigurationPropertyOptions.None);

            _propItem = new ConfigurationProperty(
                "item",
                typeof(string),
                "",
                ConfigurationPropertyOptions.None);

            _propFormat = new ConfigurationProperty(
                "format",
                typeof(string),
                "",
                ConfigurationPropertyOptions.None);

            _properties = new ConfigurationPropertyCollection();
            _properties.Add(_propId);
            _properties.Add(_propContext);
            _properties.Add(_propItem);
            _properties.Add(_propFormat);
        }

        protected override ConfigurationPropertyCollection Properties
        {
            get { return _properties; }
        }
    }
}
