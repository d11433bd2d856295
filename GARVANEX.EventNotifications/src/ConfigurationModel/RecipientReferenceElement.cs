/*
 * Maps a configuration element that refers to a recipient group by name. It also carries that
 * reference's filter and emergency-rule collections and an expiration timeout.
 */
using System;
using System.Configuration;
using GARVANEX.Common.Resources;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    public class RecipientReferenceElement : ConfigurationElement
    {
        private const string NameAttribute = "refRecipientName";
        [ConfigurationProperty(NameAttribute, IsRequired = true, IsKey = true)]
        public string RefRecipientName
        {
            get
            {
                return (string)this[NameAttribute];
            }
        }

        /// <summary>
        /// Filters form the default collection, so their items sit directly inside this element
        /// with no recipientFilters wrapper tag.
        /// </summary>
        [ConfigurationProperty("recipientFilters", IsDefaultCollection = true)]
        public RecipientFilterElementCollection RecipientFilters
        {
            get
            {
                return (RecipientFilterElementCollection)this["recipientFilters"];
            }
        }

        /// <summary>
        /// Emergency rules, by contrast, need their own emergencyRules wrapper element.
        /// </summary>
        [ConfigurationProperty("emergencyRules", IsDefaultCollection = false, IsRequired = false)]
        public EmergencyRuleElementCollection EmergencyRules
        {
            get
            {
                return (EmergencyRuleElementCollection)this["emergencyRules"];
            }
        }

        private const string TimeoutAttribute = "expirationTimeout";
        [ConfigurationProperty(TimeoutAttribute, IsRequired=true)]
        public TimeSpan ExpirationTimeout
        { 
            get
            {
                // Any failure while reading or casting the value yields TimeSpan.Zero instead of
                // an exception.
                try
                {
                    return (TimeSpan)this[TimeoutAttribute];
                }
                catch
                {
                    return TimeSpan.Zero;
                }
            }
        }
        
    }
}
