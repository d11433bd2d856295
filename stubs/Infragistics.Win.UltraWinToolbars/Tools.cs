// Stand-in for the tools of Infragistics.Win.UltraWinToolbars (ButtonTool, StateButtonTool,
// PopupMenuTool, PopupControlContainerTool, ControlContainerTool, LabelTool) and their shared and
// per-instance properties. A tool placed on a toolbar, ribbon group or menu is an instance (a copy)
// of the root tool of the same key in the manager's Tools; instances share the root's SharedProps
// and raise their events on the root tool and on the manager.
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Tools are drawn through WinForms tool strips: CreateItem builds a ToolStripItem for each
    /// placement from the caption, the small or else large image, and the enabled, visible, tooltip
    /// and shortcut values of the shared props, and tags the item with the tool. A placed tool is a
    /// MemberwiseClone made by CreateInstance with fresh instance props and no item. It looks up
    /// its root by key in the manager's Tools, so the shared props, a state button's Checked and a
    /// container tool's control live on that root. Clicks, double clicks and drop-downs raise the
    /// root's events with the placed tool as sender, and clicks then go to the manager's
    /// OnToolClick. The setters of caption, enabled, visible, tooltip, shortcut and checked state
    /// call UltraToolbarsManager.Changed.
    /// </summary>
    public enum ToolDisplayStyle { Default, DefaultForToolType, TextOnlyAlways, TextOnlyInMenus, ImageAndText, ImageOnlyOnToolbars }
    public enum DropDownArrowStyle { Default, None, Standard, Segmented, SegmentedStateButton }
    public enum RibbonToolSize { Default, ImageOnly, Normal, Large }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);
    public delegate void ToolEventHandler(object sender, ToolEventArgs e);
    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);
    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);
    public delegate void BeforeToolEnterEditModeEventHandler(object sender, BeforeToolEnterEditModeEventArgs e);
    public delegate void BeforeToolExitEditModeEventHandler(object sender, BeforeToolExitEditModeEventArgs e);
    public delegate void AfterToolEnterEditModeEventHandler(object sender, AfterToolEnterEditModeEventArgs e);
    public delegate void AfterToolExitEditModeEventHandler(object sender, AfterToolExitEditModeEventArgs e);

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }
        public ToolBase Tool { get; private set; }
    }

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool) : base(tool) { }
    }

    public class ToolDropdownEventArgs : ToolEventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool) : base(tool) { }
    }

    public class BeforeToolDropdownEventArgs : ToolEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) : base(tool) { }
        public bool Cancel { get; set; }
    }

    public class BeforeToolEnterEditModeEventArgs : ToolEventArgs
    {
        public BeforeToolEnterEditModeEventArgs(ToolBase tool) : base(tool) { }
    }

    public class BeforeToolExitEditModeEventArgs : ToolEventArgs
    {
        public BeforeToolExitEditModeEventArgs(ToolBase tool) : base(tool) { }
    }

    public class AfterToolEnterEditModeEventArgs : ToolEventArgs
    {
        public AfterToolEnterEditModeEventArgs(ToolBase tool) : base(tool) { }
    }

    public class AfterToolExitEditModeEventArgs : ToolEventArgs
    {
        public AfterToolExitEditModeEventArgs(ToolBase tool) : base(tool) { }
    }

    public class ToolAppearances
    {
        private Appearance appearance = new Appearance();

        public Appearance Appearance
        {
            get { UltraToolbarsManager.Changed(); return appearance; }
            set { appearance = value ?? new Appearance(); UltraToolbarsManager.Changed(); }
        }

        internal Image Image { get { return appearance.Image as Image; } }
    }

    public class SharedProps
    {
        internal readonly ToolAppearances appearancesSmall = new ToolAppearances();
        internal readonly ToolAppearances appearancesLarge = new ToolAppearances();
        internal string caption;
        internal bool enabled = true, visible = true;
        internal string toolTipText;
        internal Shortcut shortcut;

        public ToolAppearances AppearancesSmall { get { return appearancesSmall; } }
        public ToolAppearances AppearancesLarge { get { return appearancesLarge; } }
        public string Caption { get { return caption; } set { caption = value; UltraToolbarsManager.Changed(); } }
        public bool Enabled { get { return enabled; } set { enabled = value; UltraToolbarsManager.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; UltraToolbarsManager.Changed(); } }
        public string ToolTipText { get { return toolTipText; } set { toolTipText = value; UltraToolbarsManager.Changed(); } }
        public Shortcut Shortcut { get { return shortcut; } set { shortcut = value; UltraToolbarsManager.Changed(); } }
        public void ResetShortcut() { Shortcut = Shortcut.None; }
        public string KeyTip { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public int MergeOrder { get; set; }
    }

    public class InstanceProps
    {
        internal string caption;

        public string Caption { get { return caption; } set { caption = value; UltraToolbarsManager.Changed(); } }
        public string ButtonGroup { get; set; }
        public bool IsFirstInGroup { get; set; }
        public string KeyTip { get; set; }
        public ToolDisplayStyle DisplayStyle { get; set; }
        public RibbonToolSize MinimumSizeOnRibbon { get; set; }
        public RibbonToolSize PreferredSizeOnRibbon { get; set; }
        public bool RecentlyUsed { get; set; }
    }

    public abstract class ToolBase : IDisposable
    {
        internal SharedProps sharedProps = new SharedProps();
        internal InstanceProps instanceProps = new InstanceProps();
        internal ToolStripItem item;
        private Control found;

        protected ToolBase(string key)
        {
            Key = key;
        }

        public event ToolClickEventHandler ToolClick;
        public event ToolEventHandler ToolDoubleClick;
        public event ToolEventHandler ToolValueChanged;
        public event BeforeToolDropdownEventHandler BeforeToolDropdown;
        public event ToolDropdownEventHandler AfterToolDropdown;
        public event BeforeToolEnterEditModeEventHandler BeforeToolEnterEditMode;
        public event BeforeToolExitEditModeEventHandler BeforeToolExitEditMode;
        public event AfterToolEnterEditModeEventHandler AfterToolEnterEditMode;
        public event AfterToolExitEditModeEventHandler AfterToolExitEditMode;

        public string Key { get; private set; }
        public ToolsCollectionBase ParentCollection { get; internal set; }
        public ToolBase UnderlyingTool { get; internal set; }
        public SharedProps SharedProps { get { UltraToolbarsManager.Changed(); return Shared; } }
        public SharedProps SharedPropsInternal { get { UltraToolbarsManager.Changed(); return sharedProps; } }
        public InstanceProps InstanceProps { get { UltraToolbarsManager.Changed(); return instanceProps; } }

        // Where the tool was last drawn, in the client coordinates of the manager's DockWithinContainer.
        public Rectangle Bounds
        {
            get
            {
                UltraToolbarsManager manager = Manager;
                if (item == null || item.Owner == null || manager == null || manager.DockWithinContainer == null) return Rectangle.Empty;
                Point screen = item.Owner.PointToScreen(item.Bounds.Location);
                return new Rectangle(manager.DockWithinContainer.PointToClient(screen), item.Bounds.Size);
            }
        }

        internal UltraToolbarsManager Manager { get { return ParentCollection == null ? null : ParentCollection.Manager; } }

        // The root tool of this key, or this tool when it is the root or has none.
        internal ToolBase Root
        {
            get
            {
                UltraToolbarsManager manager = Manager;
                ToolBase root = manager != null && !(ParentCollection is RootToolsCollection) && manager.Tools.Exists(Key) ? manager.Tools[Key] : null;
                return root ?? this;
            }
        }

        internal SharedProps Shared { get { return Root.sharedProps; } }
        internal string Caption { get { return instanceProps.caption ?? Shared.caption ?? Key; } }

        internal ToolBase CreateInstance()
        {
            ToolBase instance = (ToolBase)MemberwiseClone();
            instance.instanceProps = new InstanceProps();
            instance.ParentCollection = null;
            instance.item = null;
            return instance;
        }

        // The WinForms item that shows this tool on a tool strip or in a menu.
        internal ToolStripItem CreateItem(bool inMenu)
        {
            item = CreateItemCore(inMenu);
            SharedProps shared = Shared;
            item.Text = Caption;
            item.Image = shared.appearancesSmall.Image ?? shared.appearancesLarge.Image;
            item.Enabled = shared.enabled;
            item.Available = shared.visible;
            item.ToolTipText = shared.toolTipText;
            item.Tag = this;
            ToolStripMenuItem menuItem = item as ToolStripMenuItem;
            if (menuItem != null && shared.shortcut != Shortcut.None) menuItem.ShortcutKeys = (Keys)shared.shortcut;
            return item;
        }

        // A tool's events are raised on its root tool with the instance used as sender, so the sender's Bounds are where
        // it is drawn.
        internal virtual ToolStripItem CreateItemCore(bool inMenu)
        {
            ToolStripItem result = inMenu ? (ToolStripItem)new ToolStripMenuItem() : new ToolStripButton();
            result.Click += delegate { OnClick(); };
            result.DoubleClick += delegate
            {
                ToolBase root = Root;
                if (root.ToolDoubleClick != null) root.ToolDoubleClick(this, new ToolEventArgs(this));
            };
            return result;
        }

        internal virtual void OnClick()
        {
            ToolBase root = Root;
            ToolClickEventArgs e = new ToolClickEventArgs(this);
            if (root.ToolClick != null) root.ToolClick(this, e);
            UltraToolbarsManager manager = Manager;
            if (manager != null) manager.OnToolClick(e);
        }

        internal void RaiseDropdown(bool before)
        {
            ToolBase root = Root;
            // Nothing reads a handler's Cancel, because the args are made here and then dropped,
            // so the drop-down opens anyway; in Infragistics, setting Cancel in BeforeToolDropdown
            // keeps it closed.
            if (before && root.BeforeToolDropdown != null) root.BeforeToolDropdown(this, new BeforeToolDropdownEventArgs(this));
            if (!before && root.AfterToolDropdown != null) root.AfterToolDropdown(this, new ToolDropdownEventArgs(this));
        }

        // A control found by name (the tools' ControlName) in the form or user control that holds the manager's
        // container. The root tool keeps it, since a drop-down or an overflowing toolbar that shows it takes it out of
        // the form.
        internal Control FindControl(string name)
        {
            ToolBase root = Root;
            if (root.found != null && !root.found.IsDisposed && root.found.Name == name) return root.found;
            UltraToolbarsManager manager = Manager;
            if (string.IsNullOrEmpty(name) || manager == null || manager.DockWithinContainer == null) return null;
            Control container = manager.DockWithinContainer;
            while (!(container is ContainerControl) && container.Parent != null) container = container.Parent;
            Control[] found = container.Controls.Find(name, true);
            return root.found = found.Length > 0 ? found[0] : null;
        }

        // Mono keeps sending the keys to a drop-down that its Close() closed: closing here gives them back.
        private static readonly MethodInfo setActiveToolStrip = typeof(ToolStripManager).GetMethod("SetActiveToolStrip", BindingFlags.Static | BindingFlags.NonPublic, null, new[] { typeof(ToolStrip), typeof(bool) }, null);

        internal static void CloseDropDown(ToolStripDropDown dropDown)
        {
            if (!dropDown.Visible) return;
            dropDown.Close();
            if (setActiveToolStrip != null) setActiveToolStrip.Invoke(null, new object[] { null, false });
        }

        public void Dispose()
        {
            if (item != null) item.Dispose();
            item = null;
        }
    }

    public class ButtonTool : ToolBase
    {
        public ButtonTool(string key) : base(key) { }
    }

    public class LabelTool : ToolBase
    {
        public LabelTool(string key) : base(key) { }

        internal override ToolStripItem CreateItemCore(bool inMenu)
        {
            return new ToolStripLabel();
        }
    }

    // A button that stays pressed; a click flips Checked (kept on the root tool) before ToolClick.
    public class StateButtonTool : ToolBase
    {
        private bool isChecked;

        public StateButtonTool(string key) : base(key) { }

        public bool Checked
        {
            get { return ((StateButtonTool)Root).isChecked; }
            set { ((StateButtonTool)Root).isChecked = value; UltraToolbarsManager.Changed(); }
        }

        internal override ToolStripItem CreateItemCore(bool inMenu)
        {
            ToolStripItem result = base.CreateItemCore(inMenu);
            if (result is ToolStripButton) ((ToolStripButton)result).Checked = Checked;
            else ((ToolStripMenuItem)result).Checked = Checked;
            return result;
        }

        internal override void OnClick()
        {
            Checked = !Checked;
            base.OnClick();
        }
    }

    public class PopupMenuTool : ToolBase
    {
        private readonly ToolsCollection tools;

        public PopupMenuTool(string key) : base(key)
        {
            tools = new ToolsCollection(() => Manager);
        }

        public ToolsCollection Tools { get { return tools; } }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        // The context menu last opened with this tool's tools (SetContextMenuUltra).
        internal ToolStripDropDown ContextMenu { get; set; }

        public void ClosePopup()
        {
            ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
            if (dropDown != null) CloseDropDown(dropDown.DropDown);
            if (ContextMenu != null) CloseDropDown(ContextMenu);
        }

        internal override ToolStripItem CreateItemCore(bool inMenu)
        {
            ToolStripDropDownItem result = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            result.DropDownItems.Add(new ToolStripSeparator());
            result.DropDownOpening += delegate
            {
                RaiseDropdown(true);
                result.DropDownItems.Clear();
                UltraToolbarsDockArea.AddItems(result.DropDownItems, tools, true);
            };
            result.DropDownOpened += delegate { RaiseDropdown(false); };
            return result;
        }
    }

    // A drop-down button whose drop-down shows a control (the root tool's, or the one its ControlName names); the
    // control is hidden in its form.
    public class PopupControlContainerTool : ToolBase
    {
        private Control control;

        public PopupControlContainerTool(string key) : base(key) { }

        public Control Control
        {
            get
            {
                PopupControlContainerTool root = (PopupControlContainerTool)Root;
                return root.control ?? FindControl(root.ControlName);
            }
            set { ((PopupControlContainerTool)Root).control = value; }
        }

        public string ControlName { get; set; }
        public DropDownArrowStyle DropDownArrowStyle { get; set; }

        // A tool in its toolbar's closed overflow drops down under the overflow button.
        public void ShowPopup()
        {
            ToolStripDropDownItem dropDown = item as ToolStripDropDownItem;
            if (dropDown == null) return;
            if (!dropDown.IsOnOverflow)
            {
                dropDown.ShowDropDown();
                return;
            }
            Rectangle overflow = dropDown.Owner.OverflowButton.Bounds;
            Fill(dropDown.DropDown);
            dropDown.DropDown.Show(dropDown.Owner, new Point(overflow.Left, overflow.Bottom));
            RaiseDropdown(false);
        }

        // Closes the drop-down that shows the control, whichever instance dropped it down, and the menus (a toolbar's
        // overflow, a context menu) it was dropped from: Mono leaves those open and deaf to clicks elsewhere.
        public void ClosePopup()
        {
            for (ToolStripDropDown dropDown = Control == null ? null : Control.Parent as ToolStripDropDown; dropDown != null;
                dropDown = dropDown.OwnerItem == null ? null : dropDown.OwnerItem.GetCurrentParent() as ToolStripDropDown)
                CloseDropDown(dropDown);
        }

        internal override ToolStripItem CreateItemCore(bool inMenu)
        {
            ToolStripDropDownItem result = inMenu ? (ToolStripDropDownItem)new ToolStripMenuItem() : new ToolStripDropDownButton();
            ToolStripDropDown dropDown = new ToolStripDropDown();
            result.DropDown = dropDown;
            dropDown.Items.Add(new ToolStripSeparator());
            Control hidden = Control;
            if (hidden != null && !(hidden.Parent is ToolStripDropDown)) hidden.Visible = false;
            result.DropDownOpening += delegate { Fill(dropDown); };
            result.DropDownOpened += delegate { RaiseDropdown(false); };
            dropDown.Closed += delegate { ReturnFocus(); };
            return result;
        }

        // Mono leaves the keys with the control in the closed drop-down: they go back to the form's active control.
        private void ReturnFocus()
        {
            Control shown = Control;
            UltraToolbarsManager manager = Manager;
            Control active = shown == null || !shown.ContainsFocus || manager == null || manager.DockWithinContainer == null ? null : manager.DockWithinContainer.FindForm();
            while (active is ContainerControl && ((ContainerControl)active).ActiveControl != null) active = ((ContainerControl)active).ActiveControl;
            if (active != null) active.Focus();
        }

        private void Fill(ToolStripDropDown dropDown)
        {
            RaiseDropdown(true);
            dropDown.Items.Clear();
            Control shown = Control;
            if (shown == null) return;
            ToolStripControlHost host = ControlContainerTool.Host(shown);
            host.AutoSize = false;
            host.Size = shown.Size;
            dropDown.Items.Add(host);
            shown.Visible = true;
        }
    }

    // A control shown on the toolbar itself (the root tool's, or the one its ControlName names).
    public class ControlContainerTool : ToolBase
    {
        private Control control;

        public ControlContainerTool(string key) : base(key) { }

        public Control Control
        {
            get
            {
                ControlContainerTool root = (ControlContainerTool)Root;
                return root.control ?? FindControl(root.ControlName);
            }
            set { ((ControlContainerTool)Root).control = value; UltraToolbarsManager.Changed(); }
        }

        public string ControlName { get; set; }

        internal override ToolStripItem CreateItemCore(bool inMenu)
        {
            Control shown = Control;
            if (shown == null) return new ToolStripLabel();
            shown.Visible = true;
            return Host(shown);
        }

        // Mono's host disposes its control when it is finalized: the hosts that a redrawn toolbar or a drop-down drops
        // are not finalized, and the control stays the tool's.
        internal static ToolStripControlHost Host(Control control)
        {
            ToolStripControlHost host = new ToolStripControlHost(control);
            GC.SuppressFinalize(host);
            return host;
        }
    }
}
