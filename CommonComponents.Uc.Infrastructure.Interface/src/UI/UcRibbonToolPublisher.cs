using System;

namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
	/// <summary>
	/// Класс для подключения к панелям элементов, управляющих тултипами
	/// </summary>
	public class UcRibbonToolPublisher
	{
		/// <summary>
		/// Registration state for a ribbon tool: the container name and settings are fixed at
		/// construction, and two flags are set later.
		/// </summary>
		string toolsContainerName;
		UcRibbonToolInstanceSettings instanceInfo;
		bool waitToDelete;

		bool isRegistered;

		/// <summary>
		/// Создает экземпляр объект подключения к панели для элементов Ribbon тултипов
		/// </summary>
		/// <param name="toolsContainerName">Имя панели, в которую добавлен элемент</param>
		/// <param name="instanceInfo">Дополнительная информация о подключаемом элементе</param>
		public UcRibbonToolPublisher(string toolsContainerName, UcRibbonToolInstanceSettings instanceInfo)
		{
			// An empty container name is rejected like null.
			if (string.IsNullOrEmpty(toolsContainerName))
				throw new ArgumentNullException("toolsContainerName");

			if (instanceInfo == null)
				throw new ArgumentNullException("instanceInfo");

			this.toolsContainerName = toolsContainerName;
			this.instanceInfo = instanceInfo;
		}

		/// <summary>
		/// Internal: only this assembly can mark a tool for deletion; neither flag can be cleared
		/// again.
		/// </summary>
		internal void MarkToDelete()
		{
			waitToDelete = true;
		}

		/// <summary>
		/// Установить состояние «зарегистрирован в контроллере»
		/// </summary>
		public void SetIsRegistered()
		{
			// One-way: no member resets the registered state.
			isRegistered = true;
		}

		/// <summary>
		/// Доступ к имени панели, в которую был добавлен элемент
		/// </summary>
		public string ToolsContainerName
		{
			get { return toolsContainerName; }
		}

		/// <summary>
		/// Доступ к дополнительной информации о подключаемом элементе
		/// </summary>
		public UcRibbonToolInstanceSettings InstanceInfo
		{
			get { return instanceInfo; }
		}

		/// <summary>
		/// Доступ к состоянию «зарегистрирован в контроллере»
		/// </summary>
		public bool IsRegistered
		{
			get { return isRegistered; }
		}

		/// <summary>
		/// Доступ к состоянию «ожидается уничтожение»
		/// </summary>
		public bool WaitToDelete
		{
			get { return waitToDelete; }
		}
	}
}
