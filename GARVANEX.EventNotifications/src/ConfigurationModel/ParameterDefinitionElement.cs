/*
 * Read-only configuration element describing one parameter by name and type, with an optional
 * required flag and maximum size. The name is the element's key within its collection.
 */
using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    public class ParameterDefinitionElement : ConfigurationElement
    {
        private const string NameAttribute = "name";
        private const string TypeAttribute = "type";
        private const string RequiredAttribute = "required";
        private const string MaxSizeAttribute = "maxSize";

        /// <summary>
        /// With int.MaxValue as the default, an omitted maxSize attribute sets practically no size
        /// limit.
        /// </summary>
        private const int MaxSizeDefaultValue = int.MaxValue;


        /// <summary>
        /// Name and type are both mandatory, and loading fails if either attribute is absent.
        /// </summary>
        [ConfigurationProperty(NameAttribute, IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                return (string)base[NameAttribute];
            }
        }
        
        [ConfigurationProperty(TypeAttribute, IsRequired = true, IsKey = false)]
        public string Type
        {
            get
            {
                return (string)base[TypeAttribute];
            }
        }

        /// <summary>
        /// An omitted required attribute reads as false.
        /// </summary>
        [ConfigurationProperty(RequiredAttribute, IsRequired = false, IsKey = false, DefaultValue = false)]
        public bool Required
        {
            get
            {
                return (bool)base[RequiredAttribute];
            }
        }

        [ConfigurationProperty(MaxSizeAttribute, DefaultValue = MaxSizeDefaultValue, IsRequired = false, IsKey = false)]
        public int MaxSize
        {
            get
            {
                return (int)base[MaxSizeAttribute];
            }
        }
    }
}
