// Stand-in for the Infragistics CAB kit's UltraToolbarsManagerWorkspace (Infragistics.Practices.CompositeUI.WinForms):
// an UltraToolbarsManager (ribbon, toolbars and tools drawn by its dock areas) that shows the smart parts it
// is given docked to the top edge of DockWithinContainer.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinToolbars;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraToolbarsManagerWorkspace : UltraToolbarsManager, IWorkspace
    {
        private readonly List<object> smartParts = new List<object>();

        public UltraToolbarsManagerWorkspace(IContainer container) : base(container)
        {
        }

        public string WorkspaceName { get; set; }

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
            if (!smartParts.Contains(smartPart))
            {
                if (DockWithinContainer == null)
                    throw new InvalidOperationException("The workspace " + WorkspaceName + " has no DockWithinContainer.");
                smartParts.Add(smartPart);
                control.Dock = DockStyle.Top;
                DockWithinContainer.Controls.Add(control);
                control.SendToBack();
            }
            Activate(smartPart);
        }

        public void Activate(object smartPart)
        {
            if (smartParts.Contains(smartPart))
            {
                ((Control)smartPart).Show();
                ((Control)smartPart).Focus();
            }
        }

        /// <summary>
        /// Closes at once; CAB workspaces first raise SmartPartClosing, which can cancel.
        /// </summary>
        public void Close(object smartPart)
        {
            if (smartParts.Remove(smartPart))
                DockWithinContainer.Controls.Remove((Control)smartPart);
        }
    }
}
