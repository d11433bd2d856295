// Stand-in for the Infragistics CAB kit's UltraDockWorkspace (Infragistics.Practices.CompositeUI.WinForms):
// an UltraDockManager that shows each smart part in a DockableControlPane (made by CreatePane from its
// UltraDockSmartPartInfo: title, description, image) in the tab group keyed by PreferredGroup (made when
// missing), through the hooks OnConvertFrom, OnShow and OnApplySmartPartInfo that subclasses override.
// The dock stand-in only has tab groups, so DefaultPaneStyle is kept but changes nothing.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraDockWorkspace : UltraDockManager, IWorkspace
    {
        private readonly Dictionary<Control, DockableControlPane> panes = new Dictionary<Control, DockableControlPane>();

        public UltraDockWorkspace(IContainer container) : base(container)
        {
        }

        public string WorkspaceName { get; set; }

        // A pane closed from its tab (Parent gone) no longer holds its smart part.
        public ReadOnlyCollection<object> SmartParts
        {
            get
            {
                List<object> shown = new List<object>();
                foreach (KeyValuePair<Control, DockableControlPane> pair in panes)
                    if (pair.Value.Parent != null)
                        shown.Add(pair.Key);
                return shown.AsReadOnly();
            }
        }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Control control = (Control)smartPart;
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo given = smartPartInfo ?? (provider == null ? null : provider.GetSmartPartInfo(typeof(UltraDockSmartPartInfo)));
            UltraDockSmartPartInfo info = given as UltraDockSmartPartInfo ?? OnConvertFrom(given);
            DockableControlPane pane;
            if (panes.TryGetValue(control, out pane) && pane.Parent != null)
            {
                OnApplySmartPartInfo(control, info);
                Activate(control);
            }
            else
            {
                panes.Remove(control);
                OnShow(control, info);
            }
        }

        public void Activate(object smartPart)
        {
            DockableControlPane pane;
            if (panes.TryGetValue((Control)smartPart, out pane))
                pane.Activate();
        }

        public void Close(object smartPart)
        {
            DockableControlPane pane;
            if (!panes.TryGetValue((Control)smartPart, out pane))
                return;
            panes.Remove((Control)smartPart);
            pane.Close();
        }

        /// <summary>The pane settings for an info that is not an UltraDockSmartPartInfo (or none): its title and description.</summary>
        protected virtual UltraDockSmartPartInfo OnConvertFrom(ISmartPartInfo source)
        {
            UltraDockSmartPartInfo info = new UltraDockSmartPartInfo();
            if (source != null)
            {
                info.Title = source.Title;
                info.Description = source.Description;
            }
            return info;
        }

        /// <summary>Puts the smart part into a new pane of its preferred group and activates it.</summary>
        protected virtual void OnShow(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            if (HostControl == null)
                throw new InvalidOperationException("The workspace " + WorkspaceName + " has no HostControl.");
            DockableControlPane pane = CreatePane(smartPart, smartPartInfo);
            panes.Add(smartPart, pane);
            AddPane(pane, smartPartInfo.PreferredGroup);
        }

        protected virtual DockableControlPane CreatePane(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            DockableControlPane pane = new DockableControlPane(Guid.NewGuid().ToString(), smartPartInfo.Title, smartPart);
            pane.ToolTipCaption = smartPartInfo.Description;
            pane.Image = smartPartInfo.Image;
            return pane;
        }

        protected virtual void OnApplySmartPartInfo(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            DockableControlPane pane = panes[smartPart];
            pane.Text = smartPartInfo.Title;
            pane.ToolTipCaption = smartPartInfo.Description;
            pane.Image = smartPartInfo.Image;
        }
    }
}
