namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
	/// <summary>
	/// Command name constants; each value is fixedPrefix followed by a short name, and the constant
	/// names do not always match the suffix.
	/// </summary>
	public class CommandNames
	{
		//Короткая команда - часть префикса
		private const string fixedPrefix = "command: UnifiedClient.CAI.Interface.";

		//Короткая команда - назад в истории 
		public const string UcWindowNavigationBackCommand = fixedPrefix + "WindowNavigationBack";

		//Короткая команда - вперед в истории 
		public const string UcWindowNavigationForwardCommand = fixedPrefix + "NavigationForward";

		//Короткая команда - вверх в навигации
		public const string UcWindowNavigationUpCommand = fixedPrefix + "NavigationUp";

		//Короткая команда - закрытие приложения
		public const string UcApplicationExitCommand = fixedPrefix + "ApplicationExit";

		//Короткая команда -  открытие окна "Журнал обращений к сервису поиска"
		public const string UcShowServiceJournalCommand = fixedPrefix + "ShowServiceJournal";

        //Короткая команда - открытие "Профиль настроек поиска"
        public const string UcShowServiceProfileCommand = fixedPrefix + "ShowServiceProfile";

        //Короткая команда - показать окно "Окна"
        public const string UcShowWindowsWindowCommand = fixedPrefix + "UcShowWindowsWindow";
        //Короткая команда - показать список окон
        public const string UcShowWindowsListWindowCommand = fixedPrefix + "UcShowWindowsListWindow";
        //Короткая команда - показать дерево окон
        public const string UcShowWindowsTreeWindowCommand = fixedPrefix + "UcShowWindowsTreeWindow";

		//Короткая команда - регистрация кнопки для отображения тултипов
		public const string UcShowTooltipButton = fixedPrefix + "UcShowTooltipButton";
		//Короткая команда - удаление кнопки, контролирующей отображение тултипов
		public const string UcHideTooltipButton = fixedPrefix + "UcHideTooltipButton";
		//Короткая команда - обработка нажатий кнопки, контролирующей отображение тултипов
		public const string UcToggleTooltipButton = fixedPrefix + "UcToggleTooltipButton";

        //Короткая команда - открытие окна "О системе"
        public const string UcShowAboutButton = fixedPrefix + "UcShowAboutButton";
	}
}
