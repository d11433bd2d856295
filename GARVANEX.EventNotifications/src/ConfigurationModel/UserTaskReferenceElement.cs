/*
 * Maps a configuration element that names a user task by refTaskName, which is its key, together
 * with an optional refParamName.
 */
using System.Configuration;
using GARVANEX.Common.Resources;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    public class UserTaskReferenceElement:ConfigurationElement
    {
        private const string RefTaskNameAttribute="refTaskName";
        [ConfigurationProperty(RefTaskNameAttribute, IsRequired=true,IsKey=true)]
        public string RefTaskName
        {
            get
            {
                return (string)this[RefTaskNameAttribute];
            }
        }

        private const string RefParamNameAttribute = "refParamName";
        /// <summary>
        /// Not required, unlike refTaskName, so code that reads it must allow for the attribute
        /// being absent.
        /// </summary>
        [ConfigurationProperty(RefParamNameAttribute, IsRequired = false, IsKey= false)]
        public string RefParamName
        {
            get
            {
                return (string)this[RefParamNameAttribute];
            }
        }
    }
}
