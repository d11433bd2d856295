// Stand-in for CAB's DeckWorkspace (Microsoft.Practices.CompositeUI.WinForms): a control that shows its smart
// parts docked to fill it, the last shown or activated on top.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public class DeckWorkspace : Control, IWorkspace
    {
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
            if (!smartParts.Contains(smartPart))
            {
                smartParts.Add(smartPart);
                control.Dock = DockStyle.Fill;
                Controls.Add(control);
            }
            Activate(smartPart);
        }

        public void Activate(object smartPart)
        {
            Control control = (Control)smartPart;
            control.Show();
            control.BringToFront();
            control.Focus();
        }

        /// <summary>
        /// No SmartPartClosing event is raised here, so a close cannot be cancelled, unlike CAB's
        /// workspaces.
        /// </summary>
        public void Close(object smartPart)
        {
            if (smartParts.Remove(smartPart))
                Controls.Remove((Control)smartPart);
        }
    }
}
