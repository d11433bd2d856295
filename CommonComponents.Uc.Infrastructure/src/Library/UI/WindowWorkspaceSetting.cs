using Microsoft.Practices.CompositeUI.UIElements;

namespace CommonComponents.Uc.Infrastructure.Library.UI
{
	/// <summary>
	/// Список свойство расширенного рабочего пространства для формы
	/// </summary>
	public class WindowWorkspaceSetting
	{
		/// <summary>
		/// Кнопка по умолчанию
		/// </summary>
		public const string AcceptButton = "AcceptButton";
		/// <summary>
		/// Кнопка отмены
		/// </summary>
		public const string CancelButton = "CancelButton";
		/// <summary>
		/// Выбор стиля окна
		/// </summary>
		public const string FormBorderStyle = "FormBorderStyle";
	}
}
