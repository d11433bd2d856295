// Stand-in for the Infragistics CAB kit's UltraDockWorkspace (Infragistics.Practices.CompositeUI.WinForms):
// shows each smart part in a pane of HostControl, set up from its UltraDockSmartPartInfo, through the hooks
// OnConvertFrom, OnShow and OnApplySmartPartInfo that subclasses override. For now it is a component over a
// plain TabControl (one tab page a pane); the region "placeholder" stands for the UltraDockManager it derives
// from and goes when it is re-based on the UltraWinDock stand-in (then also CreatePane, PaneFromKey,
// OnBeforePaneButtonClick, OnBeforeShowFlyout, OnPaneActivate and the pane groups of PreferredGroup).
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraDockWorkspace : Component, IWorkspace, ISupportInitialize
    {
        private readonly Dictionary<Control, TabPage> panes = new Dictionary<Control, TabPage>();
        private readonly List<object> smartParts = new List<object>();
        private TabControl tabs;

        public UltraDockWorkspace(IContainer container)
        {
            if (container != null)
                container.Add(this);
        }

        #region placeholder for UltraDockManager

        public Control HostControl { get; set; }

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
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo given = smartPartInfo ?? (provider == null ? null : provider.GetSmartPartInfo(typeof(UltraDockSmartPartInfo)));
            UltraDockSmartPartInfo info = given as UltraDockSmartPartInfo ?? OnConvertFrom(given);
            if (panes.ContainsKey(control))
            {
                OnApplySmartPartInfo(control, info);
                Activate(control);
            }
            else
                OnShow(control, info);
        }

        public void Activate(object smartPart)
        {
            TabPage page;
            if (panes.TryGetValue((Control)smartPart, out page))
            {
                tabs.SelectedTab = page;
                ((Control)smartPart).Focus();
            }
        }

        public void Close(object smartPart)
        {
            Control control = (Control)smartPart;
            TabPage page;
            if (!panes.TryGetValue(control, out page))
                return;
            panes.Remove(control);
            smartParts.Remove(smartPart);
            page.Controls.Remove(control);
            tabs.TabPages.Remove(page);
            page.Dispose();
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

        /// <summary>Puts the smart part into a new pane of HostControl and activates it.</summary>
        protected virtual void OnShow(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            if (tabs == null)
            {
                if (HostControl == null)
                    throw new System.InvalidOperationException("The workspace " + WorkspaceName + " has no HostControl.");
                tabs = new TabControl { Dock = DockStyle.Fill, ShowToolTips = true };
                HostControl.Controls.Add(tabs);
                tabs.BringToFront();
            }
            TabPage page = new TabPage();
            smartPart.Dock = DockStyle.Fill;
            page.Controls.Add(smartPart);
            panes.Add(smartPart, page);
            smartParts.Add(smartPart);
            OnApplySmartPartInfo(smartPart, smartPartInfo);
            tabs.TabPages.Add(page);
            Activate(smartPart);
        }

        protected virtual void OnApplySmartPartInfo(Control smartPart, UltraDockSmartPartInfo smartPartInfo)
        {
            TabPage page = panes[smartPart];
            page.Text = smartPartInfo.Title;
            page.ToolTipText = smartPartInfo.Description;
        }
    }
}
