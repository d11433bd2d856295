/*
 * Configuration element for one recipient filter, keyed by the mandatory refParamName attribute,
 * which is exposed under the property name RefRecipientName.
 */
namespace GARVANEX.EventNotifications.ConfigurationModel
{
    using System.Configuration;

    
    public class RecipientFilterElement : ConfigurationElement
    {
        private const string RefParamNameAttribute = "refParamName";


        [ConfigurationProperty(RefParamNameAttribute, IsRequired = true, IsKey = true)]
        public string RefRecipientName
        {
            get
            {
                return (string)base[RefParamNameAttribute];
            }
        }
    }
}
