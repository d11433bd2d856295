/*
 * The configuration element classes use these strings as tag and attribute names in their
 * ConfigurationProperty and ConfigurationCollection attributes, which is why they must be
 * compile-time constants. Some values are shared by several constants:
 * RecipientReferenceElementCollection and RecipientElementsCollection are both "recipients",
 * ParameterElement and ParameterReferenceElement are both "parameter", and
 * ParameterElementsCollection and ParameterReferenceElementCollection are both "parameters".
 * Changing one constant renames only the tags that refer to that constant.
 */
namespace GARVANEX.EventNotifications.ConfigurationModel
{
    internal static class SectionNames
    {
        public const string RecipientDefinitionElementCollection = "recipientsDefinition";
        public const string RecipientDefinitionElement = "recipientDefinition";
        public const string RecipientReferenceElement = "recipient";
        /// <summary>
        /// Same value as RecipientElementsCollection below; NotificationTypeElement binds its
        /// RecipientReferences property to this name.
        /// </summary>
        public const string RecipientReferenceElementCollection = "recipients";

        public const string BusinessProcessElement = "businessProcess";

        public const string RecipientElementsCollection = "recipients";
        public const string SenderElementsCollection = "senders";
        public const string SenderElement = "sender";

        public const string ParameterElement = "parameter";
        public const string ParameterElementsCollection = "parameters";

        public const string NotificationTypeElement = "notificationType";
        public const string NotificationTypeElementsCollection = "notificationTypes";

        public const string RecipientFilterElement = "recipientFilter";
        public const string RecipientFilterElementCollection = "recipientFilters";

        public const string ParameterReferenceElement = "parameter";
        public const string ParameterReferenceElementCollection = "parameters";

        public const string UserTaskDefinitionElement = "userTaskDefinition";
        public const string UserTasksDefinitionElementCollection = "userTasksDefinition";

        public const string UserTaskReferenceElement = "userTask";
        public const string UserTaskReferenceElementCollection = "userTasks";
        
        public const string EmergencyRuleElement = "emergencyRule";
        public const string EmergencyRuleElementCollection = "emergencyRules";

        /// <summary>
        /// Bounds named for the length of a name property: 1 to 256.
        /// </summary>
        public const int NamePropertyMinLenght = 1;
        public const int NamePropertyMaxLenght = 256;
    }
}
