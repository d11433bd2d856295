/*
 * Collection of userTaskDefinition elements, parsed as a BasicMap, so each definition appears
 * directly as a userTaskDefinition child without add, remove or clear wrappers.
 */
using System.Configuration;


namespace GARVANEX.EventNotifications.ConfigurationModel
{
    [ConfigurationCollection(typeof(UserTaskDefinitionElement), CollectionType = ConfigurationElementCollectionType.BasicMap, AddItemName = "userTaskDefinition")]
    public class UserTasksDefinitionElementCollection : ConfigurationElementCollection
    {
        public override ConfigurationElementCollectionType CollectionType
        {
            get { return ConfigurationElementCollectionType.BasicMap; }
        }

        protected override ConfigurationElement CreateNewElement()
        {
            return new UserTaskDefinitionElement();
        }

        /// <summary>
        /// Keying by Name means task definitions are distinguished from one another by name alone.
        /// </summary>
        protected override object GetElementKey(ConfigurationElement element)
        {
            return ((UserTaskDefinitionElement)element).Name;
        }
        

        protected override string ElementName
        {
            get { return "userTaskDefinition"; }
        }
    }
}
