/*
 * Activator for operation tree containers that exposes each entry of the container's OperationTree
 * as a template. It offers no per-type activators and performs no container-level validation.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Shared;
using CommonComponents.Templates.Operation;
using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
	public class OperationTreeTemplateActivatorBase : TemplateContainerActivatorBase<OperationTemplateContainerTreeType>
	{
		protected override IEnumerable<TemplateType> GetTemplates(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address, TemplateContainerType templateContainer)
		{
			// формируем список шаблонов. список шаблонов команд формируется стандартно из любого дерева шаблонов
			var templates = new List<TemplateType>();
			// A missing OperationTree yields an empty list, not null. The cast throws if the
			// container is of another type.
			if (((OperationTemplateContainerTreeType)templateContainer).OperationTree != null)
				((OperationTemplateContainerTreeType)templateContainer).OperationTree.ForEach(i => { templates.Add(i); });

			return templates;
		}

		public override ITemplateActivator GetTemplateActivator(string templateTypeName)
		{
			// Any request for a nested activator fails, whatever the name.
			throw new NotSupportedException();
		}

		public override void ValidateTemplate(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateEngine engine, ITemplateContainerDepot templateContainerDepot)
		{
		}
	}
}
