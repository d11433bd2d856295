// Stand-in for the ribbon of Infragistics.Win.UltraWinToolbars: tabs of groups of tools, the
// application menu, the quick access toolbar and the tab item toolbar, drawn by the top dock area.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win.UltraWinToolbars
{
    public enum RibbonGroupLayoutAlignment { Default, Near, Center, Far }
    public enum RibbonGroupToolLayoutDirection { Vertical, Horizontal }

    public class Ribbon
    {
        private readonly RibbonTabCollection tabs;
        private readonly ApplicationMenu applicationMenu;
        private readonly QuickAccessToolbar quickAccessToolbar;
        private readonly TabItemToolbar tabItemToolbar;
        private readonly RibbonGroupSettings groupSettings = new RibbonGroupSettings();
        private RibbonTab selectedTab;
        private bool isMinimized, visible;
        private string caption;
        private Image applicationMenuButtonImage;

        internal Ribbon(UltraToolbarsManager manager)
        {
            ToolbarsManager = manager;
            tabs = new RibbonTabCollection(this);
            applicationMenu = new ApplicationMenu(manager);
            quickAccessToolbar = new QuickAccessToolbar(manager);
            tabItemToolbar = new TabItemToolbar(manager);
        }

        public UltraToolbarsManager ToolbarsManager { get; private set; }
        public RibbonTabCollection Tabs { get { return tabs; } }
        public ApplicationMenu ApplicationMenu { get { return applicationMenu; } }
        public QuickAccessToolbar QuickAccessToolbar { get { return quickAccessToolbar; } }
        public TabItemToolbar TabItemToolbar { get { return tabItemToolbar; } }
        public RibbonGroupSettings GroupSettings { get { return groupSettings; } }

        // The selected tab, or the first visible one when none was chosen or the chosen one is hidden.
        public RibbonTab SelectedTab
        {
            get { return selectedTab != null && selectedTab.Visible && tabs.Contains(selectedTab) ? selectedTab : tabs.FirstVisible(); }
            set { selectedTab = value; UltraToolbarsManager.Changed(); }
        }

        public bool IsMinimized { get { return isMinimized; } set { isMinimized = value; UltraToolbarsManager.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; UltraToolbarsManager.Changed(); } }
        public string Caption { get { return caption; } set { caption = value; UltraToolbarsManager.Changed(); } }
        public Image ApplicationMenuButtonImage { get { return applicationMenuButtonImage; } set { applicationMenuButtonImage = value; UltraToolbarsManager.Changed(); } }
    }

    public class RibbonGroupSettings
    {
        public DefaultableBoolean CanCollapse { get; set; }
        /// <summary>
        /// Null until assigned in this stub, unlike the library, which creates the appearance when
        /// it is first read.
        /// </summary>
        public Appearance CaptionAppearance { get; set; }
    }

    public class ToolAreaToolbar
    {
        private readonly ToolsCollection tools;

        internal ToolAreaToolbar(UltraToolbarsManager manager)
        {
            tools = new ToolsCollection(() => manager);
        }

        public ToolsCollection Tools { get { return tools; } }
    }

    public class ApplicationMenu
    {
        internal ApplicationMenu(UltraToolbarsManager manager)
        {
            ToolAreaLeft = new ToolAreaToolbar(manager);
            ToolAreaRight = new ToolAreaToolbar(manager);
            FooterToolbar = new ToolAreaToolbar(manager);
        }

        public ToolAreaToolbar ToolAreaLeft { get; private set; }
        public ToolAreaToolbar ToolAreaRight { get; private set; }
        public ToolAreaToolbar FooterToolbar { get; private set; }
        public string KeyTip { get; set; }
        public string ToolTipText { get; set; }
    }

    public class ToolbarSettings
    {
        public int PaddingTop { get; set; }
        public int PaddingBottom { get; set; }
        public int ToolSpacing { get; set; }
    }

    public class QuickAccessToolbar
    {
        private readonly ToolsCollection tools, contextMenuTools;
        private readonly ToolbarSettings settings = new ToolbarSettings();

        internal QuickAccessToolbar(UltraToolbarsManager manager)
        {
            tools = new ToolsCollection(() => manager);
            contextMenuTools = new ToolsCollection(() => manager);
        }

        public ToolsCollection Tools { get { return tools; } }
        public ToolsCollection ContextMenuTools { get { return contextMenuTools; } }
        public ToolbarSettings Settings { get { return settings; } }
    }

    public class TabItemToolbar
    {
        private readonly ToolsCollection tools;
        private readonly ToolbarSettings settings = new ToolbarSettings();

        internal TabItemToolbar(UltraToolbarsManager manager)
        {
            tools = new ToolsCollection(() => manager);
        }

        public ToolsCollection Tools { get { return tools; } }
        public ToolbarSettings Settings { get { return settings; } }
    }

    public class RibbonTab
    {
        private readonly RibbonGroupCollection groups;
        private string caption;
        private bool visible = true;

        internal RibbonTab(Ribbon ribbon, string key)
        {
            Ribbon = ribbon;
            Key = key;
            groups = new RibbonGroupCollection(ribbon.ToolbarsManager);
        }

        // A tab of the shell ribbon that shows a tab of a merged child manager.
        internal RibbonTab(Ribbon ribbon, RibbonTab underlyingTab)
        {
            Ribbon = ribbon;
            Key = underlyingTab.Key;
            UnderlyingTab = underlyingTab;
            groups = underlyingTab.groups;
        }

        public Ribbon Ribbon { get; private set; }
        public string Key { get; private set; }
        public RibbonTab UnderlyingTab { get; private set; }
        public RibbonGroupCollection Groups { get { return groups; } }
        public int Index { get { return Ribbon.Tabs.IndexOf(this); } }
        public string Caption { get { return caption ?? (UnderlyingTab != null ? UnderlyingTab.Caption : Key); } set { caption = value; UltraToolbarsManager.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; UltraToolbarsManager.Changed(); } }
        public int MergeOrder { get; set; }
        public string KeyTip { get; set; }
    }

    public class RibbonTabCollection : IEnumerable<RibbonTab>
    {
        private readonly List<RibbonTab> tabs = new List<RibbonTab>();
        private readonly Ribbon ribbon;

        internal RibbonTabCollection(Ribbon ribbon)
        {
            this.ribbon = ribbon;
        }

        public int Count { get { return tabs.Count; } }
        public RibbonTab this[int index] { get { return tabs[index]; } }
        public RibbonTab this[string key] { get { return tabs.Find(t => t.Key == key); } }
        public bool Exists(string key) { return tabs.Exists(t => t.Key == key); }
        public RibbonTab Add(string key) { return Insert(tabs.Count, key); }

        public RibbonTab Insert(int index, string key)
        {
            return Insert(index, new RibbonTab(ribbon, key));
        }

        public void Remove(RibbonTab tab)
        {
            tabs.Remove(tab);
            UltraToolbarsManager.Changed();
        }

        internal RibbonTab Insert(int index, RibbonTab tab)
        {
            tabs.Insert(index, tab);
            UltraToolbarsManager.Changed();
            return tab;
        }

        internal bool Contains(RibbonTab tab) { return tabs.Contains(tab); }
        internal int IndexOf(RibbonTab tab) { return tabs.IndexOf(tab); }
        internal RibbonTab FirstVisible() { return tabs.Find(t => t.Visible); }

        public IEnumerator<RibbonTab> GetEnumerator() { return new List<RibbonTab>(tabs).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class RibbonGroup
    {
        private readonly ToolsCollection tools;
        private string caption;
        private bool visible = true;

        internal RibbonGroup(UltraToolbarsManager manager, string key)
        {
            Key = key;
            tools = new ToolsCollection(() => manager);
        }

        public string Key { get; private set; }
        public ToolsCollection Tools { get { return tools; } }
        public string Caption { get { return caption ?? Key; } set { caption = value; UltraToolbarsManager.Changed(); } }
        public bool Visible { get { return visible; } set { visible = value; UltraToolbarsManager.Changed(); } }
        public string DialogBoxLauncherKey { get; set; }
        public string KeyTip { get; set; }
        public RibbonGroupLayoutAlignment LayoutAlignment { get; set; }
        public RibbonGroupToolLayoutDirection LayoutDirection { get; set; }
        public int MergeOrder { get; set; }
        public RibbonToolSize PreferredToolSize { get; set; }
    }

    public class RibbonGroupCollection : IEnumerable<RibbonGroup>
    {
        private readonly List<RibbonGroup> groups = new List<RibbonGroup>();
        private readonly UltraToolbarsManager manager;

        internal RibbonGroupCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        public RibbonGroup this[string key] { get { return groups.Find(g => g.Key == key); } }
        public bool Exists(string key) { return groups.Exists(g => g.Key == key); }

        public RibbonGroup Add(string key)
        {
            RibbonGroup group = new RibbonGroup(manager, key);
            groups.Add(group);
            UltraToolbarsManager.Changed();
            return group;
        }

        public IEnumerator<RibbonGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
