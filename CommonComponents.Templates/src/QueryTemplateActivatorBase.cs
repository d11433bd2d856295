/*
 * Activates query-template containers by returning the container's Query as its only template.
 * Asking for an activator by template type name is not supported and always throws.
 */
using System.Collections.Generic;
using CommonComponents.Templates.Types;
using CommonComponents.Shared;

namespace CommonComponents.Templates
{
	/// <summary>
	/// Предоставляет активатор контейнеров QueryTemplateContainer.
	/// </summary>
	public class QueryTemplateActivatorBase: 
		TemplateContainerActivatorBase<QueryTemplateContainerType>
	{
		// Summary:
		//     Загружает активированные объекты-шаблоны для контейнера шаблонов.
		protected override IEnumerable<TemplateType> GetTemplates(
			PolicyContainer policyContainer,
			TemplateValidationTransaction validationTransaction,
			ITemplateEngine engine,
			TemplateAddress address,
			TemplateContainerType templateContainer)
		{
			var enumerator = new List<TemplateType>();
			// The cast throws InvalidCastException if the container passed in is not a
			// QueryTemplateContainerType.
			var container = (QueryTemplateContainerType)templateContainer;

			// A container without a Query yields an empty list rather than null, so the result can
			// always be enumerated.
			if (container.Query != null)
			{
				enumerator.Add(container.Query);
			}

			return enumerator;
		}

		public override ITemplateActivator GetTemplateActivator(string templateTypeName)
		{
			throw new System.NotSupportedException();
		}

		// Summary:
		//     Выполняет проверку шаблона.
		public override void ValidateTemplate(
			PolicyContainer policyContainer,
			TemplateValidationTransaction validationTransaction,
			ITemplateEngine engine, ITemplateContainerDepot templateContainerDepot)
		{
		}

	}


}
