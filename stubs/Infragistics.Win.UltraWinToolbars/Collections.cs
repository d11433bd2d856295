// Stand-in for the tool and toolbar collections of Infragistics.Win.UltraWinToolbars.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Infragistics.Win.UltraWinToolbars
{
    public abstract class ToolsCollectionBase : IEnumerable<ToolBase>
    {
        private readonly List<ToolBase> tools = new List<ToolBase>();
        private readonly Func<UltraToolbarsManager> manager;

        internal ToolsCollectionBase(Func<UltraToolbarsManager> manager)
        {
            this.manager = manager;
        }

        internal UltraToolbarsManager Manager { get { return manager(); } }
        public int Count { get { return tools.Count; } }
        public ToolBase this[int index] { get { return tools[index]; } }

        public ToolBase this[string key]
        {
            get
            {
                int i = IndexOf(key);
                if (i < 0) throw new KeyNotFoundException(key);
                return tools[i];
            }
        }

        public bool Exists(string key) { return IndexOf(key) >= 0; }

        public void Remove(ToolBase tool)
        {
            if (tools.Remove(tool)) tool.ParentCollection = null;
            UltraToolbarsManager.Changed();
        }

        public void Clear()
        {
            foreach (ToolBase tool in tools) tool.ParentCollection = null;
            tools.Clear();
            UltraToolbarsManager.Changed();
        }

        internal ToolBase AddCore(ToolBase tool)
        {
            tools.Add(tool);
            tool.ParentCollection = this;
            UltraToolbarsManager.Changed();
            return tool;
        }

        private int IndexOf(string key)
        {
            return tools.FindIndex(t => t.Key == key);
        }

        public IEnumerator<ToolBase> GetEnumerator() { return new List<ToolBase>(tools).GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    // The manager's tools, one per key; the tools shown anywhere are instances of these.
    public class RootToolsCollection : ToolsCollectionBase
    {
        internal RootToolsCollection(Func<UltraToolbarsManager> manager) : base(manager) { }

        public ToolBase Add(ToolBase tool)
        {
            if (Exists(tool.Key)) throw new ArgumentException("A tool with the key '" + tool.Key + "' already exists.");
            return AddCore(tool);
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools) Add(tool);
        }
    }

    // The tools of a toolbar, ribbon group, menu or tool area.
    public class ToolsCollection : ToolsCollectionBase
    {
        internal ToolsCollection(Func<UltraToolbarsManager> manager) : base(manager) { }

        // Places an instance of the manager's root tool with this key.
        public ToolBase AddTool(string key)
        {
            UltraToolbarsManager manager = Manager;
            if (manager == null || !manager.Tools.Exists(key)) throw new ArgumentException("No root tool has the key '" + key + "'.");
            return AddCore(manager.Tools[key].CreateInstance());
        }

        public void AddRange(ToolBase[] tools)
        {
            foreach (ToolBase tool in tools) AddCore(tool);
        }
    }

    public class UltraToolbar
    {
        private readonly ToolsCollection tools;

        public UltraToolbar(string key)
        {
            Key = key;
            tools = new ToolsCollection(() => Manager);
        }

        public string Key { get; private set; }
        public ToolsCollection Tools { get { return tools; } }
        /// <summary>
        /// Gives the same collection as Tools in this stub; in the library, Tools also holds tools
        /// merged in from MDI child toolbars, while NonInheritedTools holds only the toolbar's own
        /// tools.
        /// </summary>
        public ToolsCollection NonInheritedTools { get { return tools; } }
        public int DockedColumn { get; set; }
        public int DockedRow { get; set; }
        public string Text { get; set; }
        internal UltraToolbarsManager Manager { get; set; }
    }

    public class UltraToolbarsCollection : IEnumerable<UltraToolbar>
    {
        private readonly List<UltraToolbar> toolbars = new List<UltraToolbar>();
        private readonly UltraToolbarsManager manager;

        internal UltraToolbarsCollection(UltraToolbarsManager manager)
        {
            this.manager = manager;
        }

        public UltraToolbar this[int index] { get { return toolbars[index]; } }

        public void AddRange(UltraToolbar[] items)
        {
            foreach (UltraToolbar toolbar in items)
            {
                toolbar.Manager = manager;
                toolbars.Add(toolbar);
            }
            UltraToolbarsManager.Changed();
        }

        public IEnumerator<UltraToolbar> GetEnumerator() { return toolbars.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }
}
