// Stand-in for Infragistics.Win.UltraWinToolbars.UltraToolbarsManager, UltraToolbarsDockArea and
// MiniToolbar. The manager is a component holding the model (root tools, toolbars, ribbon); each dock
// area is a control on the manager's DockWithinContainer that draws it with ToolStrips: the top area
// shows the ribbon (application menu, quick access tools, a button per tab, then the selected tab's
// groups) and the toolbars. Model changes rebuild the strips on the next message-loop turn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>
    /// Model changes reach the screen through the static Changed, which asks every dock area in
    /// Live to rebuild, whatever manager it shows. A dock area joins Live when given a manager and
    /// leaves it on Dispose. It rebuilds at once when its handle is created, and otherwise through
    /// a single posted call however many changes come in before it runs. Rebuild replaces all its
    /// strips with new ones built by AddItems, which SetContextMenuUltra, MiniToolbar.Show and the
    /// application menu button also use to refill their drop-downs as they open.
    /// </summary>
    public enum DockedPosition { Top, Bottom, Left, Right }
    public enum MiniToolbarAutoShow { Default, Enabled, Never }
    public enum RuntimeCustomizationOptions { Default, None, All }
    public enum ToolTipDisplayStyle { Default, Standard, None }
    public enum ToolbarStyle { Default, Office2003, Office2007 }

    public class UltraToolbarsManager : Component, ISupportInitialize
    {
        private readonly RootToolsCollection tools;
        private readonly RootToolsCollection mergedTools;
        private readonly UltraToolbarsCollection toolbars;
        private readonly Ribbon ribbon;
        private readonly MiniToolbar miniToolbar;
        private readonly ToolbarSettings toolbarSettings = new ToolbarSettings();
        private UltraToolbarsManager activeMdiChildManager;

        public UltraToolbarsManager(IContainer container)
        {
            if (container != null) container.Add(this);
            tools = new RootToolsCollection(() => this);
            mergedTools = new RootToolsCollection(() => this);
            toolbars = new UltraToolbarsCollection(this);
            ribbon = new Ribbon(this);
            miniToolbar = new MiniToolbar(this);
            MdiMergeable = true;
        }

        // Marks every dock area for rebuilding.
        internal static void Changed()
        {
            foreach (UltraToolbarsDockArea area in UltraToolbarsDockArea.Live.ToArray()) area.ScheduleRebuild();
        }

        public event ToolClickEventHandler ToolClick;

        public RootToolsCollection Tools { get { return tools; } }
        public RootToolsCollection MergedTools { get { return mergedTools; } }
        public UltraToolbarsCollection Toolbars { get { return toolbars; } }
        public Ribbon Ribbon { get { return ribbon; } }
        public MiniToolbar MiniToolbar { get { return miniToolbar; } }
        public ToolbarSettings ToolbarSettings { get { return toolbarSettings; } }
        public Control DockWithinContainer { get; set; }
        public bool MdiMergeable { get; set; }
        public int DesignerFlags { get; set; }
        /// <summary>
        /// These settings are only stored and nothing in this stub reads them, while the library's
        /// manager applies them to how its toolbars look and behave.
        /// </summary>
        public bool LockToolbars { get; set; }
        public RuntimeCustomizationOptions RuntimeCustomizationOptions { get; set; }
        public bool ShowQuickCustomizeButton { get; set; }
        public int ShowFullMenusDelay { get; set; }
        public ToolbarStyle Style { get; set; }
        public Size ImageSizeLarge { get; set; }
        public Size ImageSizeSmall { get; set; }
        public Color ImageTransparentColor { get; set; }
        public bool Office2007UICompatibility { get; set; }
        public bool ShowShortcutsInToolTips { get; set; }
        public ToolTipDisplayStyle ToolTipDisplayStyle { get; set; }
        public DefaultableBoolean UseFlatMode { get; set; }
        public bool HideToolbars { get; set; }

        // Shows the child manager's ribbon tabs on this ribbon (and its root tools in MergedTools)
        // until another child or null is set.
        public UltraToolbarsManager ActiveMdiChildManager
        {
            get { return activeMdiChildManager; }
            set
            {
                foreach (RibbonTab tab in ribbon.Tabs)
                    if (tab.UnderlyingTab != null) ribbon.Tabs.Remove(tab);
                mergedTools.Clear();
                activeMdiChildManager = value;
                if (value == null) return;
                foreach (RibbonTab tab in value.Ribbon.Tabs)
                    ribbon.Tabs.Insert(ribbon.Tabs.Count, new RibbonTab(ribbon, tab));
                foreach (ToolBase tool in value.Tools)
                {
                    ToolBase merged = tool.CreateInstance();
                    merged.UnderlyingTool = tool;
                    mergedTools.Add(merged);
                }
            }
        }

        // Gives the control a context menu with the tools of the popup menu tool of that key.
        public void SetContextMenuUltra(Control control, string popupMenuKey)
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            menu.Items.Add(new ToolStripSeparator());
            menu.Opening += delegate(object sender, CancelEventArgs e)
            {
                PopupMenuTool popup = tools.Exists(popupMenuKey) ? tools[popupMenuKey] as PopupMenuTool : null;
                menu.Items.Clear();
                if (popup != null)
                {
                    popup.ContextMenu = menu;
                    popup.RaiseDropdown(true);
                    UltraToolbarsDockArea.AddItems(menu.Items, popup.Tools, true);
                }
                e.Cancel = menu.Items.Count == 0;
            };
            control.ContextMenuStrip = menu;
        }

        internal void OnToolClick(ToolClickEventArgs e)
        {
            if (ToolClick != null) ToolClick(this, e);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { Changed(); }
    }

    public class MiniToolbarSettings
    {
        public ToolDisplayStyle ToolDisplayStyle { get; set; }
    }

    // A small floating bar of tools, shown at the mouse pointer.
    public class MiniToolbar
    {
        private readonly ToolsCollection tools;
        private readonly MiniToolbarSettings settings = new MiniToolbarSettings();

        internal MiniToolbar(UltraToolbarsManager manager)
        {
            tools = new ToolsCollection(() => manager);
        }

        public ToolsCollection NonInheritedTools { get { return tools; } }
        public MiniToolbarSettings Settings { get { return settings; } }
        public MiniToolbarAutoShow AutoShow { get; set; }
        public int ToolRowCount { get; set; }

        /// <summary>
        /// The tools are listed as a context menu at the pointer, and AutoShow, ToolRowCount and
        /// Settings are not read here, unlike the library's mini toolbar, which lays its tools out
        /// in rows.
        /// </summary>
        public void Show()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            UltraToolbarsDockArea.AddItems(menu.Items, tools, true);
            menu.Closed += delegate { menu.BeginInvoke((MethodInvoker)menu.Dispose); };
            if (menu.Items.Count > 0) menu.Show(Cursor.Position);
        }
    }

    public class UltraToolbarsDockArea : Control
    {
        internal static readonly List<UltraToolbarsDockArea> Live = new List<UltraToolbarsDockArea>();
        private UltraToolbarsManager toolbarsManager;
        private DockedPosition dockedPosition;
        private bool rebuildPending;

        public UltraToolbarsDockArea()
        {
            Dock = DockStyle.Top;
        }

        public DockedPosition DockedPosition
        {
            get { return dockedPosition; }
            set
            {
                dockedPosition = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }

        public UltraToolbarsManager ToolbarsManager
        {
            get { return toolbarsManager; }
            set
            {
                toolbarsManager = value;
                if (!Live.Contains(this)) Live.Add(this);
                ScheduleRebuild();
            }
        }

        internal void ScheduleRebuild()
        {
            if (rebuildPending || !IsHandleCreated) return;
            rebuildPending = true;
            BeginInvoke((MethodInvoker)Rebuild);
        }

        protected override void OnHandleCreated(EventArgs e)
        {
            base.OnHandleCreated(e);
            Rebuild();
        }

        protected override void Dispose(bool disposing)
        {
            Live.Remove(this);
            base.Dispose(disposing);
        }

        private void Rebuild()
        {
            rebuildPending = false;
            if (toolbarsManager == null || IsDisposed) return;
            List<ToolStrip> strips = new List<ToolStrip>();
            // Only the top area gets strips in this stub, and every toolbar goes there. Bottom,
            // left and right areas are emptied and shrink to zero height, while the library docks
            // each toolbar in the area its own position names.
            if (dockedPosition == DockedPosition.Top)
            {
                if (toolbarsManager.Ribbon.Visible) AddRibbonStrips(strips, toolbarsManager.Ribbon);
                if (!toolbarsManager.HideToolbars)
                    foreach (UltraToolbar toolbar in toolbarsManager.Toolbars)
                    {
                        ToolStrip strip = new ToolStrip { Text = toolbar.Text };
                        AddItems(strip.Items, toolbar.Tools, false);
                        strips.Add(strip);
                    }
            }
            SuspendLayout();
            // An overflow that is open on an old strip is opened again on the new one, which now shows its tools.
            bool[] overflown = new bool[Controls.Count];
            for (int i = 0; i < overflown.Length; i++)
            {
                ToolStrip old = Controls[i] as ToolStrip;
                overflown[i] = old != null && old.OverflowButton.DropDown.Visible;
                if (overflown[i]) old.OverflowButton.HideDropDown();
            }
            Controls.Clear();
            int size = 0;
            for (int i = strips.Count - 1; i >= 0; i--)
            {
                strips[i].GripStyle = ToolStripGripStyle.Hidden;
                strips[i].Dock = DockStyle.Top;
                FitControls(strips[i]);
                Controls.Add(strips[i]);
                size += strips[i].PreferredSize.Height;
            }
            Height = size;
            ResumeLayout();
            for (int i = 0; i < overflown.Length && i < Controls.Count; i++)
                if (overflown[i]) ((ToolStrip)Controls[i]).OverflowButton.ShowDropDown();
        }

        // Mono sizes a tool strip to its text and lays every item out at that height: a strip that hosts a taller
        // control (ControlContainerTool) is made as tall as the control.
        private static void FitControls(ToolStrip strip)
        {
            int height = strip.PreferredSize.Height;
            foreach (ToolStripItem item in strip.Items)
            {
                ToolStripControlHost host = item as ToolStripControlHost;
                if (host != null) height = Math.Max(height, host.Control.Height + host.Margin.Vertical + strip.Padding.Vertical);
            }
            if (height == strip.PreferredSize.Height) return;
            strip.AutoSize = false;
            strip.Height = height;
        }

        private static void AddRibbonStrips(List<ToolStrip> strips, Ribbon ribbon)
        {
            ToolStrip tabStrip = new ToolStrip();
            ToolStripDropDownButton menuButton = new ToolStripDropDownButton
            {
                Image = ribbon.ApplicationMenuButtonImage,
                Text = ribbon.ApplicationMenuButtonImage == null ? "\u2261" : string.Empty,
                ToolTipText = ribbon.ApplicationMenu.ToolTipText,
                ShowDropDownArrow = false
            };
            menuButton.DropDownItems.Add(new ToolStripSeparator());
            menuButton.DropDownOpening += delegate
            {
                menuButton.DropDownItems.Clear();
                AddItems(menuButton.DropDownItems, ribbon.ApplicationMenu.ToolAreaLeft.Tools, true);
                AddItems(menuButton.DropDownItems, ribbon.ApplicationMenu.ToolAreaRight.Tools, true);
                AddItems(menuButton.DropDownItems, ribbon.ApplicationMenu.FooterToolbar.Tools, true);
            };
            tabStrip.Items.Add(menuButton);
            AddItems(tabStrip.Items, ribbon.QuickAccessToolbar.Tools, false);
            tabStrip.Items.Add(new ToolStripSeparator());
            RibbonTab selected = ribbon.SelectedTab;
            foreach (RibbonTab tab in ribbon.Tabs)
            {
                if (!tab.Visible) continue;
                RibbonTab target = tab;
                ToolStripButton tabButton = new ToolStripButton(tab.Caption) { Checked = tab == selected, Name = tab.Key };
                tabButton.Click += delegate { ribbon.SelectedTab = target; };
                tabButton.DoubleClick += delegate { ribbon.IsMinimized = !ribbon.IsMinimized; };
                tabStrip.Items.Add(tabButton);
            }
            int first = tabStrip.Items.Count;
            AddItems(tabStrip.Items, ribbon.TabItemToolbar.Tools, false);
            if (!string.IsNullOrEmpty(ribbon.Caption)) tabStrip.Items.Add(new ToolStripLabel(ribbon.Caption));
            for (int i = first; i < tabStrip.Items.Count; i++) tabStrip.Items[i].Alignment = ToolStripItemAlignment.Right;
            strips.Add(tabStrip);
            if (ribbon.IsMinimized || selected == null) return;

            ToolStrip groupStrip = new ToolStrip { ImageScalingSize = new Size(24, 24) };
            foreach (RibbonGroup group in selected.Groups)
            {
                if (!group.Visible) continue;
                if (groupStrip.Items.Count > 0) groupStrip.Items.Add(new ToolStripSeparator());
                groupStrip.Items.Add(new ToolStripLabel(group.Caption + ":") { ForeColor = SystemColors.GrayText });
                AddItems(groupStrip.Items, group.Tools, false);
            }
            strips.Add(groupStrip);
        }

        // One item per tool; a separator before a tool that starts a group.
        internal static void AddItems(ToolStripItemCollection items, ToolsCollection tools, bool inMenu)
        {
            foreach (ToolBase tool in tools)
            {
                if (tool.instanceProps.IsFirstInGroup && items.Count > 0) items.Add(new ToolStripSeparator());
                ToolStripItem item = tool.CreateItem(inMenu);
                if (!inMenu && tool.instanceProps.DisplayStyle != ToolDisplayStyle.TextOnlyAlways && item.Image != null)
                    item.TextImageRelation = tool.instanceProps.PreferredSizeOnRibbon == RibbonToolSize.Large ? TextImageRelation.ImageAboveText : TextImageRelation.ImageBeforeText;
                items.Add(item);
            }
        }
    }
}
