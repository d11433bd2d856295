/*
 * Activator for query condition template containers that exposes the container's ConditionTemplate
 * as the only template. When a KeepOnlyContractPolicy is present and enabled, it also clears
 * Condition on every select reference of that template, changing the container in place. It offers
 * no nested activators and no container validation.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.TemplateEngine.Policies;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	public class QueryConditionTemplateActivatorBase : TemplateContainerActivatorBase<QueryConditionTemplateContainerType>
	{
		protected override IEnumerable<TemplateType> GetTemplates(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, TemplateContainerType templateContainer)
		{
			var templates = new List<TemplateType>();

			// получаем основной шаблон
			if (((QueryConditionTemplateContainerType)templateContainer).ConditionTemplate != null)
				templates.Add(((QueryConditionTemplateContainerType)templateContainer).ConditionTemplate);

			// фильтруем контракты условий для редактора шаблонов
			var optionPolicies = policyContainer.Acquire<IOptionPolicy>();
			IOptionPolicy optionPolicy;
			// The template was already added to the list, so the returned object is the same one
			// whose conditions are cleared here.
			if (optionPolicies.TryGet(typeof(KeepOnlyContractPolicy), out optionPolicy) && optionPolicy.Enabled)
			{
				var ct = (QueryConditionTemplateContainerType)templateContainer;
				if (ct.ConditionTemplate != null && ct.ConditionTemplate.SelectReference != null)
					foreach (var reference in ct.ConditionTemplate.SelectReference)
						reference.Condition = null;
			}

			return templates;
		}

		public override ITemplateActivator GetTemplateActivator(string templateTypeName)
		{
			throw new NotSupportedException();
		}

		public override void ValidateTemplate(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, ITemplateContainerDepot templateContainerDepot)
		{
		}
	}
}
