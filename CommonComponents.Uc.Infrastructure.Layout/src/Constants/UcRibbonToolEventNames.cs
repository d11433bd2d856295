namespace CommonComponents.Uc.Infrastructure.Layout.Constants
{
	/// <summary>
	/// Имена событий элементов ленточного меню
	/// </summary>
	public class UcRibbonToolEventNames : Interface.Constants.UcRibbonToolEventNames
	{
		/// <summary>
		/// Создает объект со значениями по умолчанию
		/// </summary>
		public UcRibbonToolEventNames() : base()
		{

		}
	}
}
