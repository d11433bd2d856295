using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace GARVANEX.Configuration.Admin.Extensions
{
	/// <summary>
	/// Расширители для контекста представления окна
	/// </summary>
	static internal class PresentationContextExtensions
	{
		/// <summary>
		/// Заменяет ленточный контекст, связанный с окном, новым ленточным контекстом, созданным на основе данного контекста представления окна.
		/// </summary>
		/// <param name="pc">Контекст представления окна</param>
		/// <returns>Новый ленточный контекст, созданный на основе данного контекста представления окна.</returns>
		static public RibbonVisualizationContext NewRibbonContext(this PresentationContext pc)
		{
			// At most one ribbon context is expected per window, so the search stops at the first
			// match.
			RibbonVisualizationContext result = null;
			foreach (VisualizationElementBase uiElement in pc.UiVisualizationCollection)
			{
				if (uiElement is RibbonVisualizationContext)
				{
					result = (RibbonVisualizationContext)uiElement;
					break;
				}
			}

			// Any old ribbon context is removed before the new one is added, so the collection
			// never holds two of them. On an empty collection, only the new one is added.
			if (result != null)
			{
				pc.UiVisualizationCollection.Remove(result);
			}

			result = new RibbonVisualizationContext(pc);
			pc.UiVisualizationCollection.Add(result);

			return result;
		}
	}
}
