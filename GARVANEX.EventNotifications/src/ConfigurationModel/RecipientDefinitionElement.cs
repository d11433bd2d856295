/*
 * Maps one recipient-group definition in configuration to read-only properties: a key name, a
 * friendly name, a type and a role. Each one is read from the element's attribute bag and cast to
 * string.
 */
using System;
using System.Configuration;
using GARVANEX.Common.Resources;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    public class RecipientDefinitionElement : ConfigurationElement
    {
        private const string NameAttribute = "name";
        /// <summary>
        /// Name is the collection key that recipient references match through refRecipientName.
        /// </summary>
        [ConfigurationProperty(NameAttribute, IsRequired = true, IsKey = true)]
        public string Name
        {
            get
            {
                return (string)this[NameAttribute];
            }
        }

        private const string FriendlyNameAttribute = "friendlyName";
        [ConfigurationProperty(FriendlyNameAttribute, IsRequired = true, IsKey = false)]
        public string FriendlyName
        {
            get
            {
                return (string)this[FriendlyNameAttribute];
            }
        }

        private const string TypeAttribute = "type";
        private const string TypeAttributeDefaultValue = "sidGroup";
        /// <summary>
        /// Declares "sidGroup" as the default, which is also the only type value the recipient
        /// validator accepts.
        /// </summary>
        [ConfigurationProperty(TypeAttribute, DefaultValue = TypeAttributeDefaultValue, IsRequired = true, IsKey = false)]
        public string Type
        {
            get
            {
                return (string)this[TypeAttribute];
            }
        }

        private const string RoleAttribute = "role";
        [ConfigurationProperty(RoleAttribute, IsRequired = true, IsKey = false)]
        public string Role
        {
            get
            {
                return (string)this[RoleAttribute];
            }
        }  
    }
}
