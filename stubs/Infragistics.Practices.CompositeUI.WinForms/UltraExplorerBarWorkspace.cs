// Stand-in for the Infragistics CAB kit's UltraExplorerBarWorkspace (Infragistics.Practices.CompositeUI.WinForms):
// each smart part a group with a header (title and image of its UltraExplorerBarSmartPartInfo) at the bottom,
// the active group's smart part filling the rest, as in a navigation pane. For now it is a plain control; the
// region "placeholder" stands for the UltraExplorerBar it derives from and goes when it is re-based on the
// UltraWinExplorerBar stand-in (which brings the groups, GroupSettings, GroupAdded and the navigation-pane members).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraExplorerBarWorkspace : Control, IWorkspace, ISupportInitialize
    {
        private readonly Dictionary<Control, Button> headers = new Dictionary<Control, Button>();
        private readonly List<object> smartParts = new List<object>();

        #region placeholder for UltraExplorerBar

        void ISupportInitialize.BeginInit()
        {
        }

        void ISupportInitialize.EndInit()
        {
        }

        #endregion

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
            Button header;
            if (!headers.TryGetValue(control, out header))
            {
                header = new Button { Dock = DockStyle.Bottom, Height = 28, TextImageRelation = TextImageRelation.ImageBeforeText };
                header.Click += delegate { Activate(control); };
                headers.Add(control, header);
                smartParts.Add(smartPart);
                control.Dock = DockStyle.Fill;
                Controls.Add(header);
                Controls.Add(control);
            }
            if (given != null)
            {
                header.Text = given.Title;
                UltraExplorerBarSmartPartInfo info = given as UltraExplorerBarSmartPartInfo;
                header.Image = info == null ? null : info.Image;
            }
            Activate(control);
        }

        /// <summary>Shows the smart part's group; the others' smart parts are hidden behind their headers.</summary>
        public void Activate(object smartPart)
        {
            if (!headers.ContainsKey((Control)smartPart))
                return;
            foreach (Control control in headers.Keys)
                control.Visible = control == smartPart;
            ((Control)smartPart).BringToFront();
        }

        public void Close(object smartPart)
        {
            Control control = (Control)smartPart;
            Button header;
            if (!headers.TryGetValue(control, out header))
                return;
            headers.Remove(control);
            smartParts.Remove(smartPart);
            Controls.Remove(control);
            Controls.Remove(header);
            header.Dispose();
            if (smartParts.Count > 0)
                Activate(smartParts[0]);
        }
    }
}
