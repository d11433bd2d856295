using System.Configuration;

namespace GARVANEX.EventNotifications.ConfigurationModel
{
    /// <summary>
    /// Элемент конфигурации, описывающий правило рассылки аварийных уведомлений.
    /// </summary>
    public class EmergencyRuleElement : ConfigurationElement
    {
        /// <summary>
        /// Criterion is required, so the configuration file must give it explicitly even though a
        /// default is declared.
        /// </summary>
        private const string CriterionAttribute = "criterion";
        private const string CriterionAttributeDefaultValue = "Nobody";

        /// <summary>
        /// Возвращает критерий получателей аварийных уведомлений типа, к которому применяется данное правило.
        /// </summary>
        [ConfigurationProperty(CriterionAttribute, DefaultValue = CriterionAttributeDefaultValue, IsRequired = true, IsKey = false)]
        public string Criterion
        {
            // Returned as a raw string; this property does no check of the value.
            get { return (string)this[CriterionAttribute]; }
        }

        /// <summary>
        /// Возвращает группы получателей для данного правила.
        /// </summary>
        [ConfigurationProperty("recipients", IsDefaultCollection = true, IsRequired = true)]
        public RecipientReferenceElementCollection RecipientGroups
        {
            // Default collection, so recipient references sit directly inside the rule element;
            // the section is required.
            get { return (RecipientReferenceElementCollection)this["recipients"]; }
        }
    }
}
