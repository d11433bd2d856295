using System;
using System.Xml.Serialization;

namespace CommonComponents.Templates
{
	/// <summary>
	/// Предоставляет функции-утилиты для обработки контейнеров.
	/// </summary>
	public class TemplateContainerUtilities
	{
		/// <summary>
		/// Создает экземпляр TemplateContainerUtilities.
		/// </summary>
		public TemplateContainerUtilities(XmlSerializer templateContainerSerializer)
		{
			// The serializer is required, so a null is rejected at construction instead of on
			// first use.
			if (templateContainerSerializer == null)
			{
				throw new ArgumentNullException(
					"templateContainerSerializer",
					"templateContainerSerializer is null.");
			}

			// The setter is private, so the serializer is fixed for the life of the instance.
			this.TemplateContainerSerializer = templateContainerSerializer;
		}

		/// <summary>
		/// Возвращает сериализатор контейнер-шаблонов.
		/// </summary>
		public XmlSerializer TemplateContainerSerializer { get; private set; }
	}
}
