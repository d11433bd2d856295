// Stand-in for Infragistics.Win.UltraWinDock: UltraDockManager docks control panes into tab groups
// (a TabControl per DockAreaPane, filling the HostControl; a pane's Image shows on its tab). A right
// click on a tab asks for the pane menu, a middle click or the menu's Close asks to close the pane
// (OnBeforePaneButtonClick, which may cancel); selecting a tab activates its pane (OnPaneActivate).
// Panes stay pinned, so the unpinned tab areas and the auto-hide control are plain controls tied to
// their Owner.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTabs;

namespace Infragistics.Win.UltraWinDock
{
    public enum AnimationSpeed { Default, Slow, Fast, UltraFast }
    public enum ChildPaneStyle { Default, HorizontalSplit, VerticalSplit, TabGroup, SlidingGroup }
    public enum DockAreaLayoutStyle { Default, FillContainer, ScrollableTabs }
    public enum DragWindowStyle { Default, Outline, WindowsXP }
    public enum Location { Default, Top, Bottom, Left, Right }
    public enum PaneButton { Close, ClosePane, Menu, Pin, Maximize }
    public enum PinButtonBehavior { Default, UnpinPane, Excel }
    public enum WindowStyle { Default, Office2003, VisualStudio2005 }

    public delegate void PaneEventHandler(object sender, PaneEventArgs e);

    public class PaneEventArgs : EventArgs
    {
        public PaneEventArgs(DockablePaneBase pane) { Pane = pane; }
        public DockablePaneBase Pane { get; private set; }
    }

    public class ControlPaneEventArgs : EventArgs
    {
        public ControlPaneEventArgs(DockableControlPane pane) { Pane = pane; }
        public DockableControlPane Pane { get; private set; }
    }

    public class CancelableControlPaneEventArgs : CancelEventArgs
    {
        public CancelableControlPaneEventArgs(DockableControlPane pane) { Pane = pane; }
        public DockableControlPane Pane { get; private set; }
    }

    public class CancelablePaneButtonEventArgs : CancelEventArgs
    {
        public CancelablePaneButtonEventArgs(DockablePaneBase pane, PaneButton button)
        {
            Pane = pane;
            Button = button;
        }

        public DockablePaneBase Pane { get; private set; }
        public PaneButton Button { get; private set; }
    }

    public class PaneSettings
    {
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public UIElementBorderStyle BorderStylePane { get; set; }
        public DefaultableBoolean CanDisplayAsMdiChild { get; set; }
        public int PaddingBottom { get; set; }
        public int PaddingLeft { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingTop { get; set; }
        public PinButtonBehavior PinButtonBehavior { get; set; }
        public Location TabLocation { get; set; }
        public TabSizing TabSizing { get; set; }
    }

    public abstract class DockablePaneBase
    {
        public string Key { get; set; }
        public DockableGroupPane Parent { get; internal set; }
        public DockAreaPane DockAreaPane { get { return Parent == null ? this as DockAreaPane : Parent.DockAreaPane; } }
    }

    public class DockableControlPane : DockablePaneBase
    {
        private readonly PaneSettings settings = new PaneSettings();
        internal readonly TabPage Page = new TabPage();
        private Image image;

        public DockableControlPane(string key, string text, Control control)
        {
            Key = key;
            Control = control;
            Text = text;
            control.Dock = DockStyle.Fill;
            Page.Controls.Add(control);
        }

        public Control Control { get; private set; }
        public PaneSettings Settings { get { return settings; } }
        /// <summary>
        /// This is always true in this stub, while in the library it turns false once the pane is
        /// unpinned to the auto-hide area.
        /// </summary>
        public bool Pinned { get { return true; } }
        /// <summary>
        /// This is only stored, since no flyout ever shows here, while the library sizes an
        /// unpinned pane's flyout with it.
        /// </summary>
        public Size FlyoutSize { get; set; }
        public string Text { get { return Page.Text; } set { Page.Text = value; } }
        public string ToolTipCaption { get { return Page.ToolTipText; } set { Page.ToolTipText = value; } }

        // Shown on the pane's tab.
        public Image Image
        {
            get { return image; }
            set
            {
                image = value;
                ShowImage();
            }
        }

        internal void ShowImage()
        {
            if (Parent == null) return;
            ImageList images = Parent.Tabs.ImageList ?? (Parent.Tabs.ImageList = new ImageList());
            images.Images.RemoveByKey(Key);
            if (image != null) images.Images.Add(Key, image);
            Page.ImageKey = image == null ? string.Empty : Key;
        }

        public void Activate()
        {
            if (Parent != null) Parent.Tabs.SelectedTab = Page;
            Control.Focus();
        }

        // Takes the pane out of its group; the control is kept, not disposed.
        public void Close()
        {
            // The library's Close only hides the pane and keeps it with the manager, so it can be
            // shown again. Here the pane leaves its group and tab, and PaneFromKey no longer finds
            // it.
            if (Parent == null) return;
            Parent.Panes.Remove(this);
            Parent.Tabs.TabPages.Remove(Page);
            Parent = null;
        }
    }

    public class DockableGroupPane : DockablePaneBase
    {
        internal readonly TabControl Tabs = new TabControl { Dock = DockStyle.Fill, ShowToolTips = true };
        internal readonly List<DockableControlPane> Panes = new List<DockableControlPane>();

        public Size Size { get { return Tabs.Size; } }
    }

    public class DockAreaPane : DockableGroupPane
    {
    }

    public class UltraDockManager : Component, ISupportInitialize
    {
        private readonly PaneSettings defaultPaneSettings = new PaneSettings();
        private readonly PaneSettings defaultGroupSettings = new PaneSettings();
        private readonly List<DockAreaPane> dockAreas = new List<DockAreaPane>();

        public UltraDockManager()
        {
            UseDefaultContextMenus = true;
        }

        public UltraDockManager(IContainer container) : this()
        {
            if (container != null) container.Add(this);
        }

        public event PaneEventHandler AfterDockChange;

        public Control HostControl { get; set; }
        public PaneSettings DefaultPaneSettings { get { return defaultPaneSettings; } }
        public PaneSettings DefaultGroupSettings { get { return defaultGroupSettings; } }
        public IList<DockAreaPane> DockAreas { get { return dockAreas.AsReadOnly(); } }
        public bool UseDefaultContextMenus { get; set; }
        /// <summary>
        /// None of the look and behaviour settings from here down to WindowStyle, nor
        /// DefaultPaneSettings or DefaultGroupSettings, is applied in this stub, while the library
        /// draws, animates and hides panes by them.
        /// </summary>
        public AnimationSpeed AnimationSpeed { get; set; }
        public int AutoHideDelay { get; set; }
        public UIElementButtonStyle CaptionButtonStyle { get; set; }
        public bool CompressUnpinnedTabs { get; set; }
        public DragWindowStyle DragWindowStyle { get; set; }
        public Size ImageSizeCaption { get; set; }
        public DockAreaLayoutStyle LayoutStyle { get; set; }
        public SaveSettingsFormat SaveSettingsFormat { get; set; }
        public bool ShowDisabledButtons { get; set; }
        public DefaultableBoolean ShowMenuButton { get; set; }
        public DefaultableBoolean ShowUnpinnedTabAreas { get; set; }
        public WindowStyle WindowStyle { get; set; }

        public DockablePaneBase PaneFromKey(string key)
        {
            foreach (DockAreaPane area in dockAreas)
            {
                if (area.Key == key) return area;
                foreach (DockableControlPane pane in area.Panes)
                    if (pane.Key == key) return pane;
            }
            return null;
        }

        // Puts the pane as a tab into the area of that key (made in HostControl when missing; the
        // first area when the key is null) and selects it.
        public DockAreaPane AddPane(DockableControlPane pane, string areaKey)
        {
            DockAreaPane area = dockAreas.Find(a => areaKey == null || a.Key == areaKey);
            if (area == null)
            {
                area = new DockAreaPane { Key = areaKey ?? Guid.NewGuid().ToString() };
                HookTabs(area);
                dockAreas.Add(area);
                HostControl.Controls.Add(area.Tabs);
                area.Tabs.BringToFront();
            }
            pane.Parent = area;
            area.Panes.Add(pane);
            area.Tabs.TabPages.Add(pane.Page);
            pane.ShowImage();
            if (AfterDockChange != null) AfterDockChange(this, new PaneEventArgs(pane));
            pane.Activate();
            return area;
        }

        private void HookTabs(DockAreaPane area)
        {
            area.Tabs.SelectedIndexChanged += delegate
            {
                DockableControlPane pane = PaneOfPage(area, area.Tabs.SelectedTab);
                if (pane != null) OnPaneActivate(new ControlPaneEventArgs(pane));
            };
            area.Tabs.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                DockableControlPane pane = null;
                for (int i = 0; i < area.Tabs.TabCount; i++)
                    if (area.Tabs.GetTabRect(i).Contains(e.Location)) pane = PaneOfPage(area, area.Tabs.TabPages[i]);
                if (pane == null) return;
                if (e.Button == MouseButtons.Middle) ClickPaneButton(pane, PaneButton.ClosePane);
                if (e.Button != MouseButtons.Right) return;
                CancelablePaneButtonEventArgs args = new CancelablePaneButtonEventArgs(pane, PaneButton.Menu);
                OnBeforePaneButtonClick(args);
                if (args.Cancel || !UseDefaultContextMenus) return;
                ContextMenuStrip menu = new ContextMenuStrip();
                menu.Items.Add("Close", null, delegate { ClickPaneButton(pane, PaneButton.ClosePane); });
                menu.Show(area.Tabs, e.Location);
            };
        }

        private static DockableControlPane PaneOfPage(DockAreaPane area, TabPage page)
        {
            return area.Panes.Find(p => p.Page == page);
        }

        private void ClickPaneButton(DockableControlPane pane, PaneButton button)
        {
            CancelablePaneButtonEventArgs args = new CancelablePaneButtonEventArgs(pane, button);
            OnBeforePaneButtonClick(args);
            if (!args.Cancel && button == PaneButton.ClosePane) pane.Close();
        }

        /// <summary>
        /// This is empty in this stub, so no event is raised, while the library's method raises
        /// BeforePaneButtonClick. Only an override here can cancel the close or the tab menu.
        /// </summary>
        protected virtual void OnBeforePaneButtonClick(CancelablePaneButtonEventArgs e)
        {
        }

        /// <summary>
        /// This is never called in this stub and raises nothing, while the library raises
        /// BeforeShowFlyout before an unpinned pane flies out.
        /// </summary>
        protected virtual void OnBeforeShowFlyout(CancelableControlPaneEventArgs e)
        {
        }

        /// <summary>
        /// This raises no PaneActivate event in this stub, unlike the library's method.
        /// </summary>
        protected virtual void OnPaneActivate(ControlPaneEventArgs e)
        {
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // Where unpinned panes would show their tabs; panes here stay pinned, so the area stays empty.
    public class UnpinnedTabArea : Control
    {
        public UltraDockManager Owner { get; set; }
    }

    // Where an unpinned pane would fly out; unused while panes stay pinned.
    public class AutoHideControl : Control
    {
        public UltraDockManager Owner { get; set; }
    }
}
