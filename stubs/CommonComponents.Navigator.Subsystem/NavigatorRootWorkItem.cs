// Stand-in for the root work item of the subsystem that hosts the navigator: it gives the navigator's images to the
// shell's resource managers under the name the navigator's controls ask for.
using System.Resources;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Navigator.Subsystem
{
	public class NavigatorRootWorkItem : SubsystemWorkItem
	{
		protected override void InitializeServices()
		{
			base.InitializeServices();
			Services.Get<IUcResourceManagersService>(true).Add("RecourceManager: Navigator",
				new ResourceManager("CommonComponents.Navigator.Properties.Resources", typeof(NavigatorForm).Assembly));
		}
	}
}
