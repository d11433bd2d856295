using CommonComponents.Uc.Infrastructure.Interface.Services;
using GARVANEX.EventNotifications.CM.Views;
using Infragistics.Practices.CompositeUI.WinForms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace GARVANEX.EventNotifications.CM
{
	/// <summary>
	/// Модуль уведомлений клиента: панель списка уведомлений в области задач оболочки. Её представления живут в
	/// WorkItem основной виртуальной подсистемы, где есть службы окон, сообщений и интеграции подсистем.
	/// </summary>
	public class Module : ModuleInit
	{
		private readonly WorkItem rootWorkItem;
		private readonly ISubsystemManagerService subsystemManagerService;

		[InjectionConstructor]
		public Module([ServiceDependency] WorkItem rootWorkItem, ISubsystemManagerService subsystemManagerService)
		{
			this.rootWorkItem = rootWorkItem;
			this.subsystemManagerService = subsystemManagerService;
		}

		public override void Load()
		{
			base.Load();
			WorkItem workItem = subsystemManagerService.UnifiedClientInfo.PrimaryVirtualSubsystem.SubsystemWorkItem;
			NotificationsListView view = workItem.SmartParts.AddNew<NotificationsListView>();
			rootWorkItem.Workspaces["TaskpaneWorkspace"].Show(view, view.GetSmartPartInfo(typeof(UltraExplorerBarSmartPartInfo)));
		}
	}
}
