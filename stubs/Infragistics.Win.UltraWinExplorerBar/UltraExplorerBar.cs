// Stand-in for Infragistics.Win.UltraWinExplorerBar.UltraExplorerBar in its navigation pane style: a
// panel with the selected group's caption and a collapse button on top, the group's Container in the
// middle and one header button (its text and image) per group (up to NavigationMaxGroupHeaders, all when
// negative) at the bottom, the other groups as small buttons in an overflow row below them. Collapsing
// shrinks the pane to a strip; expanding gives it back PreferredWidth.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinExplorerBar
{
    public enum NavigationPaneExpandedState { Expanded, Collapsed }
    public enum NavigationPaneExpansionMode { Default, OnButtonClick, OnSizing, OnButtonClickOrSizing }
    public enum UltraExplorerBarStyle { Default, ExplorerBar, Listbar, OutlookNavigationPane }
    public enum UltraExplorerBarViewStyle { Default, Office2003, Office2007 }

    public delegate void GroupAddedEventHandler(object sender, GroupEventArgs e);
    public delegate void NavigationPaneCollapsingEventHandler(object sender, NavigationPaneCollapsingEventArgs e);
    public delegate void NavigationPaneExpandingEventHandler(object sender, NavigationPaneExpandingEventArgs e);

    public class GroupEventArgs : EventArgs
    {
        public GroupEventArgs(UltraExplorerBarGroup group) { Group = group; }
        public UltraExplorerBarGroup Group { get; private set; }
    }

    public class NavigationPaneCollapsingEventArgs : CancelEventArgs
    {
    }

    public class NavigationPaneExpandingEventArgs : CancelEventArgs
    {
        public NavigationPaneExpandingEventArgs(int preferredWidth) { PreferredWidth = preferredWidth; }
        public int PreferredWidth { get; set; }
    }

    public class GroupSettings
    {
        /// <summary>
        /// This is not read in this stub, where header buttons are always flat, while the library
        /// draws them in this style.
        /// </summary>
        public UIElementButtonStyle HeaderButtonStyle { get; set; }
        public string NavigationPaneCollapsedGroupAreaText { get; set; }
    }

    public class UltraExplorerBarGroup
    {
        private readonly GroupSettings settings = new GroupSettings();
        private readonly Panel container = new Panel { Dock = DockStyle.Fill };

        public UltraExplorerBarGroup(string key, string text)
        {
            Key = key;
            Text = text;
        }

        public string Key { get; private set; }
        public string Text { get; set; }
        public System.Drawing.Image Image { get; set; }
        public GroupSettings Settings { get { return settings; } }

        // Holds what the group shows.
        public Panel Container { get { return container; } }
    }

    public class UltraExplorerBarGroupsCollection : IEnumerable<UltraExplorerBarGroup>
    {
        private readonly List<UltraExplorerBarGroup> groups = new List<UltraExplorerBarGroup>();
        private readonly UltraExplorerBar bar;

        internal UltraExplorerBarGroupsCollection(UltraExplorerBar bar)
        {
            this.bar = bar;
        }

        public int Count { get { return groups.Count; } }
        public UltraExplorerBarGroup this[int index] { get { return groups[index]; } }

        public UltraExplorerBarGroup Add(string key, string text)
        {
            UltraExplorerBarGroup group = new UltraExplorerBarGroup(key, text);
            groups.Add(group);
            bar.OnGroupAdded(group);
            return group;
        }

        public void Remove(UltraExplorerBarGroup group)
        {
            groups.Remove(group);
            bar.Rebuild();
        }

        public IEnumerator<UltraExplorerBarGroup> GetEnumerator() { return groups.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraExplorerBar : Panel, ISupportInitialize
    {
        private const int CollapsedWidth = 28;
        private readonly UltraExplorerBarGroupsCollection groups;
        /// <summary>
        /// These settings are stored but never read here, while in the library they are the
        /// defaults for groups that do not set their own.
        /// </summary>
        private readonly GroupSettings groupSettings = new GroupSettings();
        private readonly Label caption = new Label { Dock = DockStyle.Fill, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        private readonly Panel top = new Panel { Dock = DockStyle.Top, Height = 24 };
        private readonly Panel headers = new Panel { Dock = DockStyle.Bottom };
        private readonly Panel body = new Panel { Dock = DockStyle.Fill };
        private UltraExplorerBarGroup selectedGroup;
        private int navigationMaxGroupHeaders = -1;
        private int expandedWidth;

        public UltraExplorerBar()
        {
            groups = new UltraExplorerBarGroupsCollection(this);
            Button toggle = new Button { Dock = DockStyle.Right, Width = CollapsedWidth, Text = "\u00ab", FlatStyle = FlatStyle.Flat };
            toggle.Click += delegate { ToggleExpanded(); };
            top.Controls.Add(caption);
            top.Controls.Add(toggle);
            Controls.Add(body);
            Controls.Add(headers);
            Controls.Add(top);
        }

        public event GroupAddedEventHandler GroupAdded;
        public event NavigationPaneCollapsingEventHandler NavigationPaneCollapsing;
        public event EventHandler NavigationPaneCollapsed;
        public event NavigationPaneExpandingEventHandler NavigationPaneExpanding;
        public event EventHandler NavigationPaneExpanded;

        public UltraExplorerBarGroupsCollection Groups { get { return groups; } }
        public GroupSettings GroupSettings { get { return groupSettings; } }
        public NavigationPaneExpandedState NavigationPaneExpandedState { get; private set; }
        /// <summary>
        /// AnimationEnabled, NavigationPaneExpansionMode, NavigationPaneExpansionThreshold, Style,
        /// UseLargeGroupHeaderImages, UseOsThemes and ViewStyle are stored but not read in this
        /// stub. The pane collapses only by its button, where the library can also collapse it when
        /// it is sized below the threshold, and animates and styles it.
        /// </summary>
        public bool AnimationEnabled { get; set; }
        public NavigationPaneExpansionMode NavigationPaneExpansionMode { get; set; }
        public int NavigationPaneExpansionThreshold { get; set; }
        public UltraExplorerBarStyle Style { get; set; }
        public DefaultableBoolean UseLargeGroupHeaderImages { get; set; }
        public DefaultableBoolean UseOsThemes { get; set; }
        public UltraExplorerBarViewStyle ViewStyle { get; set; }

        public int NavigationMaxGroupHeaders
        {
            get { return navigationMaxGroupHeaders; }
            set
            {
                navigationMaxGroupHeaders = value;
                Rebuild();
            }
        }

        public UltraExplorerBarGroup SelectedGroup
        {
            get { return selectedGroup; }
            set
            {
                selectedGroup = value;
                Rebuild();
            }
        }

        internal void OnGroupAdded(UltraExplorerBarGroup group)
        {
            if (selectedGroup == null) selectedGroup = group;
            if (GroupAdded != null) GroupAdded(this, new GroupEventArgs(group));
            Rebuild();
        }

        internal void Rebuild()
        {
            if (selectedGroup != null && !new List<UltraExplorerBarGroup>(groups).Contains(selectedGroup)) selectedGroup = null;
            if (selectedGroup == null && groups.Count > 0) selectedGroup = groups[0];
            bool collapsed = NavigationPaneExpandedState == NavigationPaneExpandedState.Collapsed;
            caption.Text = selectedGroup == null ? string.Empty : collapsed ? selectedGroup.Settings.NavigationPaneCollapsedGroupAreaText : selectedGroup.Text;
            // Every group's container stays in the body, so that its controls load with the pane; the selected
            // one is in front.
            body.Controls.Clear();
            foreach (UltraExplorerBarGroup group in groups)
                body.Controls.Add(group.Container);
            body.Visible = !collapsed;
            if (selectedGroup != null) selectedGroup.Container.BringToFront();
            headers.Controls.Clear();
            int shown = collapsed ? 0 : navigationMaxGroupHeaders < 0 ? groups.Count : Math.Min(navigationMaxGroupHeaders, groups.Count);
            // The groups past the header limit: small buttons in the overflow row below the headers.
            var overflow = new Panel { Dock = DockStyle.Bottom, Height = collapsed || shown == groups.Count ? 0 : 26 };
            headers.Controls.Add(overflow);
            for (int i = groups.Count - 1; i >= shown && !collapsed; i--)
                overflow.Controls.Add(Header(groups[i], DockStyle.Left));
            for (int i = shown - 1; i >= 0; i--)
                headers.Controls.Add(Header(groups[i], DockStyle.Top));
            headers.Height = shown * 26 + overflow.Height;
        }

        // A group header takes no focus: a rebuild drops the clicked one, and Mono would keep the keys there.
        private sealed class HeaderButton : Button
        {
            public HeaderButton() { SetStyle(ControlStyles.Selectable, false); }
        }

        private Button Header(UltraExplorerBarGroup group, DockStyle dock)
        {
            Button header = new HeaderButton { Dock = dock, Height = 26, AutoSize = dock == DockStyle.Left, Text = dock == DockStyle.Top || group.Image == null ? group.Text : "", Image = group.Image, TextImageRelation = TextImageRelation.ImageBeforeText, FlatStyle = FlatStyle.Flat, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
            if (group == selectedGroup) header.BackColor = System.Drawing.SystemColors.Highlight;
            header.Click += delegate { SelectedGroup = group; };
            return header;
        }

        private void ToggleExpanded()
        {
            if (NavigationPaneExpandedState == NavigationPaneExpandedState.Expanded)
            {
                NavigationPaneCollapsingEventArgs collapsing = new NavigationPaneCollapsingEventArgs();
                if (NavigationPaneCollapsing != null) NavigationPaneCollapsing(this, collapsing);
                if (collapsing.Cancel) return;
                expandedWidth = Width;
                NavigationPaneExpandedState = NavigationPaneExpandedState.Collapsed;
                Width = CollapsedWidth;
                Rebuild();
                if (NavigationPaneCollapsed != null) NavigationPaneCollapsed(this, EventArgs.Empty);
            }
            else
            {
                NavigationPaneExpandingEventArgs expanding = new NavigationPaneExpandingEventArgs(expandedWidth);
                if (NavigationPaneExpanding != null) NavigationPaneExpanding(this, expanding);
                if (expanding.Cancel) return;
                NavigationPaneExpandedState = NavigationPaneExpandedState.Expanded;
                Width = expanding.PreferredWidth;
                Rebuild();
                if (NavigationPaneExpanded != null) NavigationPaneExpanded(this, EventArgs.Empty);
            }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
