/*
 * Supplies the template list for operation template containers by copying the container's
 * operations into a new list. Activators by type name are not offered, and validation adds nothing
 * of its own.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	/// <summary>
	/// Returns every operation of the container; an absent list gives an empty one.
	/// </summary>
	public class OperationTemplateActivatorBase : TemplateContainerActivatorBase<OperationTemplateContainerType>
	{
		protected override IEnumerable<TemplateType> GetTemplates(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, TemplateContainerType templateContainer)
		{
			var templates = new List<TemplateType>();
			// The cast relies on the container being the operation container type the base class
			// is closed over; any other type throws InvalidCastException.
			if (((OperationTemplateContainerType)templateContainer).Operation != null)
				templates.AddRange(((OperationTemplateContainerType)templateContainer).Operation);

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
