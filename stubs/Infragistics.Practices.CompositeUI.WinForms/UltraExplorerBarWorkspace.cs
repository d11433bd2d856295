// Stand-in for the Infragistics CAB kit's UltraExplorerBarWorkspace (Infragistics.Practices.CompositeUI.WinForms):
// an UltraExplorerBar that shows each smart part in a group of its own (title and image of its
// UltraExplorerBarSmartPartInfo on the group header), filling the group's Container; activating a smart
// part selects its group.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraExplorerBarWorkspace : UltraExplorerBar, IWorkspace
    {
        private readonly Dictionary<Control, UltraExplorerBarGroup> groups = new Dictionary<Control, UltraExplorerBarGroup>();
        private readonly List<object> smartParts = new List<object>();

        public ReadOnlyCollection<object> SmartParts
        {
            get { return smartParts.AsReadOnly(); }
        }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = (Control)smartPart;
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo given = smartPartInfo ?? (provider == null ? null : provider.GetSmartPartInfo(typeof(UltraExplorerBarSmartPartInfo)));
            UltraExplorerBarSmartPartInfo info = given as UltraExplorerBarSmartPartInfo;
            UltraExplorerBarGroup group;
            if (!groups.TryGetValue(control, out group))
            {
                group = Groups.Add(Guid.NewGuid().ToString(), given == null ? control.Name : given.Title);
                control.Dock = DockStyle.Fill;
                group.Container.Controls.Add(control);
                groups.Add(control, group);
                smartParts.Add(smartPart);
            }
            else if (given != null)
                group.Text = given.Title;
            if (info != null)
                group.Image = info.Image;
            Activate(smartPart);
        }

        /// <summary>
        /// Raises no SmartPartActivated here, unlike CAB workspaces.
        /// </summary>
        public void Activate(object smartPart)
        {
            UltraExplorerBarGroup group;
            if (!groups.TryGetValue((Control)smartPart, out group))
                return;
            SelectedGroup = group;
            ((Control)smartPart).Focus();
        }

        /// <summary>
        /// Closes at once; CAB workspaces first raise SmartPartClosing, whose handlers can cancel,
        /// and nothing here can.
        /// </summary>
        public void Close(object smartPart)
        {
            Control control = (Control)smartPart;
            UltraExplorerBarGroup group;
            if (!groups.TryGetValue(control, out group))
                return;
            groups.Remove(control);
            smartParts.Remove(smartPart);
            group.Container.Controls.Remove(control);
            Groups.Remove(group);
        }
    }
}
