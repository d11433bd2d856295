// Stand-in for the Infragistics CAB kit's UltraToolbarsManagerWorkspace (Infragistics.Practices.CompositeUI.WinForms):
// a component that shows its smart parts along the top of DockWithinContainer. For now it is a plain component;
// the region "placeholder" stands for the UltraToolbarsManager it derives from and goes when it is re-based on
// the UltraWinToolbars stand-in (which brings Ribbon, ToolbarSettings, MiniToolbar and the toolbar settings,
// and may then host the smart parts in tools).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraToolbarsManagerWorkspace : Component, IWorkspace, ISupportInitialize
    {
        private readonly List<object> smartParts = new List<object>();

        public UltraToolbarsManagerWorkspace(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        #region placeholder for UltraToolbarsManager

        public Control DockWithinContainer { get; set; }

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        #endregion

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
                    throw new System.InvalidOperationException("The workspace " + WorkspaceName + " has no DockWithinContainer.");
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

        public void Close(object smartPart)
        {
            if (smartParts.Remove(smartPart))
                DockWithinContainer.Controls.Remove((Control)smartPart);
        }
    }
}
