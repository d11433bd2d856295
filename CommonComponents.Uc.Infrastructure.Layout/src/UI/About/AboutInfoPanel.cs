/*
 * Shows details of the subsystem behind the active window, or of the primary virtual subsystem
 * when no window is active. The services arrive through the injection method and are stored in
 * fields. Each time the panel becomes visible, it rebuilds the header text (name, four-part
 * version, description) and rebinds the grid to the subsystem's about items. Initialize must run
 * before the panel is first shown, because the refresh reads the stored services.
 */
#region.Net Framework using

using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;

#endregion

#region CommonComponents using

using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;

using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.ObjectBuilder;

#endregion

namespace CommonComponents.Uc.Infrastructure.Layout.UI.About
{
    #region class AboutInfoPanel

    /// <summary>
    /// Панель информации о подсистемах
    /// </summary>
    [SmartPart]
    public partial class AboutInfoPanel : UserControl
    {
        #region ctor

        /// <summary>
        /// конструктор
        /// </summary>
        public AboutInfoPanel()
        {
            InitializeComponent();
            // Fill docking makes the panel take the whole area of its host rather than its
            // designer size of 244x325.
            this.Dock = DockStyle.Fill;
        }

        #endregion

        private IWindowsTreeService _windowsTreeService;

        private ISubsystemManagerService _subsystemManagerService;

        #region public methods
      
        /// <summary>
        /// Инициализация контрола
        /// </summary>
        /// <param name="workItem">рабочий элемент</param>
        /// <param name="windowsTreeService"></param>
        /// <param name="subsystemManagerService"></param>
        [InjectionMethod]
        public void Initialize(WorkItem workItem, 
            IWindowsTreeService windowsTreeService,
            ISubsystemManagerService subsystemManagerService)
        {
            _windowsTreeService = windowsTreeService;
            _subsystemManagerService = subsystemManagerService;
        }
     
        #endregion


        #region private events

        private void AboutInfoPanel_VisibleChanged(object sender, EventArgs e)
        {
            // Only becoming visible triggers a reload; hiding the panel leaves its contents as
            // they are.
            if (Visible)
            {
                ShowActiveSubsystemAbout(); 
            }
        }

        #endregion

        /// <summary>
        /// Загружает информацию о текущей активной подсистеме
        /// </summary>
        internal void ShowActiveSubsystemAbout()
        { 
            // With no active window, the primary virtual subsystem is cast to
            // PrivateSubsystemInstanceInfo, so any other type there throws InvalidCastException.
            SubsystemInstanceInfoContext currentSubsystemAbout = 
                (_windowsTreeService.HasActiveWindow ?
                _windowsTreeService.GetSubsystemInfo(_windowsTreeService.GetActiveWindow())
                : ((PrivateSubsystemInstanceInfo)_subsystemManagerService.UnifiedClientInfo.PrimaryVirtualSubsystem).Info);

             StringBuilder tempAbout = new StringBuilder();
             tempAbout.Append(currentSubsystemAbout.UfName + Environment.NewLine);
             tempAbout.Append("Версия: ");
             tempAbout.Append(currentSubsystemAbout.PresentationContext.VersionMajor + ".");
             tempAbout.Append(currentSubsystemAbout.PresentationContext.VersionMinor + ".");
             tempAbout.Append(currentSubsystemAbout.PresentationContext.VersionBuild + ".");
             tempAbout.Append(currentSubsystemAbout.PresentationContext.VersionRevision + Environment.NewLine);
             tempAbout.Append("Описание: " + currentSubsystemAbout.Description);

             teAbout.Text = tempAbout.ToString();

            // With no about items, the editor fills the panel; otherwise undocking returns it to
            // its 244x87 designer bounds above the grid.
            if (currentSubsystemAbout.PresentationContext.AboutInfoCollection.Count == 0)
            {
                teAbout.Dock = DockStyle.Fill;
            }
            else
            {
                teAbout.Dock = DockStyle.None;
            }

             // The grid is bound to a new list copied from the collection, replacing the designer
             // binding source, so later changes to the collection show only after the next reload.
             grdAbout.DataSource =
                 new List<AboutItemInfo>(
                     currentSubsystemAbout.PresentationContext.AboutInfoCollection);
        }
    }

    #endregion

}
