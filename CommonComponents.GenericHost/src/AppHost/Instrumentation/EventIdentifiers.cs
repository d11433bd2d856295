#pragma warning disable 1591
namespace CommonComponents.GenericHost.AppHost.Instrumentation
{
	/// <summary>
	/// Класс содержит идентификаторы структурных событий журнала.
	/// </summary>
	public static class EventIdentifiers
	{
		/// <summary>
		/// Идентификатор структурного события 'Добавление сервиса в сервисную коллекцию. Вход.'
		/// </summary>
		public const int ServiceCollectionAddServiceEntrance = 12110;
		/// <summary>
		/// Идентификатор структурного события 'Добавление сервиса в сервисную коллекцию. Завершено.'
		/// </summary>
		public const int ServiceCollectionAddServiceComplete = 12120;
		/// <summary>
		/// Идентификатор структурного события 'Добавление сервиса в сервисную коллекцию. Ошибка.'
		/// </summary>
		public const int ServiceCollectionAddServiceFault = 12130;
		/// <summary>
		/// Идентификатор структурного события 'Загрузка сборки модуля логического хоста. Вход.'
		/// </summary>
		public const int ModuleAssemblyLoadingEntrance = 12210;
		/// <summary>
		/// Идентификатор структурного события 'Загрузка сборки модуля логического хоста. Завершено.'
		/// </summary>
		public const int ModuleAssemblyLoadingComplete = 12220;
		/// <summary>
		/// Идентификатор структурного события 'Загрузка сборки модуля логического хоста. Ошибка.'
		/// </summary>
		public const int ModuleAssemblyLoadingFault = 12230;
		/// <summary>
		/// Идентификатор структурного события 'Сборка модуля логического хоста загружена.'
		/// </summary>
		public const int ModuleAssemblyLoaded = 12250;
		/// <summary>
		/// Идентификатор структурного события 'Активизация модуля логического хоста. Вход.'
		/// </summary>
		public const int ModuleActivatingEntrance = 12310;
		/// <summary>
		/// Идентификатор структурного события 'Активизация модуля логического хоста. Завершено.'
		/// </summary>
		public const int ModuleActivatingComplete = 12320;
		/// <summary>
		/// Идентификатор структурного события 'Активизация модуля логического хоста. Ошибка.'
		/// </summary>
		public const int ModuleActivatingFault = 12330;
		/// <summary>
		/// Идентификатор структурного события 'Модуль логического хоста активирован.'
		/// </summary>
		public const int ModuleActivated = 12340;
		/// <summary>
		/// Идентификатор структурного события 'Вызвана процедура AddServices модуля логического хоста.'
		/// </summary>
		public const int ModuleAddServicesCalled = 12350;
		/// <summary>
		/// Идентификатор структурного события 'Вызвана процедура Load модуля логического хоста.'
		/// </summary>
		public const int ModuleLoadCalled = 12360;
	}
}
