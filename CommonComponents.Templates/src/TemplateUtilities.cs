namespace CommonComponents.Templates
{
	/// <summary>
	/// Предоставляет функции-утилиты для обработки шаблонов; each template depot gets its own instance.
	/// </summary>
	public class TemplateUtilities
	{
	}
}
