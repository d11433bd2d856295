/*
 * Plugs the shell into the generic host as a server module whose only work is in its run step,
 * which starts the shell application through ShellApplication.Main. The two IServerModule methods
 * have empty bodies, so the module adds no services and does no loading of its own.
 */
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Library;
using CommonComponents.Uc.Infrastructure.Interface.Providers;

using Microsoft.Practices.CompositeUI;

using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.UIElements;
using Infragistics.Practices.CompositeUI.WinForms;

using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Shell
{
    /// <summary>
    /// Server module that runs the shell application.
    /// </summary>
    public class Module: CommonComponents.GenericHost.IServerModule, CommonComponents.GenericHost.IServerModuleRun
    {

        #region IServerModule Members

        void CommonComponents.GenericHost.IServerModule.AddServices(CommonComponents.GenericHost.IApplicationHost host)
        {

        }

        void CommonComponents.GenericHost.IServerModule.Load(CommonComponents.GenericHost.IApplicationHost host)
        {
        }

        #endregion


        #region IServerModuleRun Members

        void CommonComponents.GenericHost.IServerModuleRun.Run()
        {
            CommonComponents.Uc.Infrastructure.Shell.ShellApplication.Main();
        }

        #endregion
    }
}
