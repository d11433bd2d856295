#pragma warning disable 1591
using CommonComponents.Shared.Services.Internal.Logging;

namespace CommonComponents.GenericHost.AppHost.Instrumentation
{
	/// <summary>
	/// Класс содержит идентификаторы событий и текстовые сообщения журнала по умолчанию для каждого события системы.
	/// </summary>
	public static class LogWriteScopeInfos
	{
		/// <summary>
		/// Сообщение журнала загрузки сборки модуля логического хоста.
		/// </summary>
		public const string ModuleAssemblyLoadedEventMessage = "Сборка модуля логического хоста загружена.";
		/// <summary>
		/// Сообщение активации модуля логического хоста.
		/// </summary>
		public const string ModuleActivated_EventMessage = "Модуль логического хоста активирован.";
		/// <summary>
		/// Сообщение вызова процедуры AddServices модуля логического хоста.
		/// </summary>
		public const string ModuleAddServicesCalled_EventMessage = "Вызвана прецедура AddServices модуля логического хоста.";
		/// <summary>
		/// Сообщение вызова процедуры Load модуля логического хоста.
		/// </summary>
		public const string ModuleLoadCalled_EventMessage = "Вызвана прецедура Load модуля логического хоста.";
		/// <summary>
		/// Область добавления сервиса.
		/// </summary>
		public static readonly LogWriteScopeInfo ServiceCollectionAddServiceScopeInfo = new LogWriteScopeInfo() { EventsLevel = EventLogEntryType.Information, EnterEventId = EventIdentifiers.ServiceCollectionAddServiceEntrance, ExitEventId = EventIdentifiers.ServiceCollectionAddServiceComplete, FaultEventId = EventIdentifiers.ServiceCollectionAddServiceFault, EventsMessage = "Добавление сервиса в сервисную коллекцию." };
		/// <summary>
		/// Область загрузки сборки модуля логического хоста.
		/// </summary>
		public static readonly LogWriteScopeInfo ModuleAssemblyLoadingScopeInfo = new LogWriteScopeInfo() { EventsLevel = EventLogEntryType.Warning, EnterEventId = EventIdentifiers.ModuleAssemblyLoadingEntrance, ExitEventId = EventIdentifiers.ModuleAssemblyLoadingComplete, FaultEventId = EventIdentifiers.ModuleAssemblyLoadingFault, EventsMessage = "Загрузка сборки модуля логического хоста." };
		/// <summary>
		/// Область активизации модуля логического хоста.
		/// </summary>
		public static readonly LogWriteScopeInfo ModuleActivatingScopeInfo = new LogWriteScopeInfo() { EventsLevel = EventLogEntryType.Warning, EnterEventId = EventIdentifiers.ModuleActivatingEntrance, ExitEventId = EventIdentifiers.ModuleActivatingComplete, FaultEventId = EventIdentifiers.ModuleActivatingFault, EventsMessage = "Активизация модуля логического хоста." };
	}
}
