// Stand-in for Infragistics.Win.UltraWinTree.UltraTreeNode and its collections, cells and columns: a
// node model over a WinForms TreeNode (TreeNode.Tag points back at the UltraTreeNode).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// Each UltraTreeNode owns one WinForms TreeNode whose Tag points back at it, and
    /// TreeNodesCollection wraps that TreeNode's child list, so order, count and parent come from
    /// the TreeView's own nodes. Any change to text, expansion, a cell's value or a cell's
    /// appearance calls Sync. Sync does nothing until the node is in an UltraTree. Insert syncs the
    /// whole subtree once the node is placed. Remove and Clear deselect nodes first so
    /// SelectedNodes keeps no detached node.
    /// </summary>
    public class UltraTreeNode
    {
        internal readonly TreeNode TreeNode = new TreeNode();
        private readonly TreeNodesCollection nodes;
        private readonly Override nodeOverride = new Override();
        private readonly UltraTreeNodeCellsCollection cells;
        private string text;
        private bool expanded;
        private bool selected;

        public UltraTreeNode() : this(null, null)
        {
        }

        public UltraTreeNode(string key, string text)
        {
            Key = key;
            this.text = text;
            TreeNode.Tag = this;
            TreeNode.Name = key ?? string.Empty;
            nodes = new TreeNodesCollection(TreeNode.Nodes, this);
            cells = new UltraTreeNodeCellsCollection(this);
        }

        public string Key { get; private set; }
        public object DataKey { get; set; }
        public TreeNodesCollection Nodes { get { return nodes; } }
        public Override Override { get { return nodeOverride; } }
        public UltraTreeNodeCellsCollection Cells { get { return cells; } }
        public bool HasNodes { get { return TreeNode.Nodes.Count > 0; } }
        public UltraTreeNode Parent { get { return TreeNode.Parent == null ? null : (UltraTreeNode)TreeNode.Parent.Tag; } }
        public bool IsRootLevelNode { get { return TreeNode.Parent == null; } }
        public UltraTree Control { get { return TreeNode.TreeView as UltraTree; } }

        public virtual string Text
        {
            get { return text; }
            set
            {
                text = value;
                Sync(false);
            }
        }

        public virtual bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                if (Control != null) Control.OnNodeSelectedChanged(this);
            }
        }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                Sync(false);
            }
        }

        public void Remove()
        {
            Selected = false;
            TreeNode.Remove();
        }

        // The first cell with the other non-empty text cells in brackets, or Text when there are no cells.
        internal string DisplayText
        {
            get
            {
                if (cells.Count == 0) return Text ?? string.Empty;
                StringBuilder sb = new StringBuilder(cells[0].Text);
                for (int i = 1; i < cells.Count; i++)
                    if (!(cells[i].Value is bool) && cells[i].Text.Length > 0) sb.Append(" (").Append(cells[i].Text).Append(')');
                return sb.ToString();
            }
        }

        internal void Sync(bool deep)
        {
            UltraTree tree = Control;
            if (tree == null) return;
            tree.SyncNode(this);
            if (deep)
                foreach (UltraTreeNode child in nodes) child.Sync(true);
        }
    }

    public class TreeNodesCollection : IEnumerable<UltraTreeNode>
    {
        private readonly TreeNodeCollection inner;

        internal TreeNodesCollection(TreeNodeCollection inner, UltraTreeNode parentNode)
        {
            this.inner = inner;
            ParentNode = parentNode;
        }

        public UltraTreeNode ParentNode { get; private set; }
        public int Count { get { return inner.Count; } }
        public UltraTreeNode this[int index] { get { return (UltraTreeNode)inner[index].Tag; } }

        public UltraTreeNode Add()
        {
            return Add(new UltraTreeNode());
        }

        public UltraTreeNode Add(string key)
        {
            return Add(new UltraTreeNode(key, key));
        }

        public UltraTreeNode Add(UltraTreeNode node)
        {
            return Insert(inner.Count, node);
        }

        public UltraTreeNode Insert(int index, UltraTreeNode node)
        {
            inner.Insert(index, node.TreeNode);
            node.Sync(true);
            return node;
        }

        public void Remove(UltraTreeNode node)
        {
            node.Remove();
        }

        public void Clear()
        {
            foreach (UltraTreeNode node in this) node.Selected = false;
            inner.Clear();
        }

        public IEnumerator<UltraTreeNode> GetEnumerator()
        {
            List<UltraTreeNode> list = new List<UltraTreeNode>();
            foreach (TreeNode node in inner) list.Add((UltraTreeNode)node.Tag);
            return list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class SelectedNodesCollection : List<UltraTreeNode>
    {
        public void AddRange(UltraTreeNode[] nodes, bool clearExisting)
        {
            if (clearExisting)
                foreach (UltraTreeNode node in ToArray()) node.Selected = false;
            foreach (UltraTreeNode node in nodes) node.Selected = true;
        }
    }

    public class UltraTreeNodeCellsCollection
    {
        private readonly UltraTreeNode node;
        private readonly List<UltraTreeNodeCell> cells = new List<UltraTreeNodeCell>();

        internal UltraTreeNodeCellsCollection(UltraTreeNode node)
        {
            this.node = node;
        }

        public int Count { get { return cells.Count; } }

        // Cells are made on first use, one per column index.
        public UltraTreeNodeCell this[int index]
        {
            get
            {
                while (cells.Count <= index) cells.Add(new UltraTreeNodeCell(node, cells.Count));
                return cells[index];
            }
        }
    }

    public class UltraTreeNodeCell
    {
        private readonly UltraTreeNode node;
        private readonly int index;
        private object value;
        private Appearance appearance;

        internal UltraTreeNodeCell(UltraTreeNode node, int index)
        {
            this.node = node;
            this.index = index;
        }

        public UltraTreeNodeColumn Column { get { return node.Control == null ? null : node.Control.ColumnAt(index); } }
        public AllowCellEdit AllowEdit { get; set; }
        public string Text { get { return value == null ? string.Empty : value.ToString(); } }

        public object Value
        {
            get { return value; }
            set
            {
                this.value = value;
                node.Sync(false);
            }
        }

        public Appearance Appearance
        {
            get { return appearance; }
            set
            {
                appearance = value;
                node.Sync(false);
            }
        }
    }

    public class UltraTreeColumnSettings
    {
        private readonly UltraTreeColumnSet rootColumnSet = new UltraTreeColumnSet();

        public UltraTreeColumnSet RootColumnSet { get { return rootColumnSet; } }
        public NodeLayoutLabelPosition LabelPosition { get; set; }
    }

    public class UltraTreeColumnSet
    {
        private readonly UltraTreeNodeColumnsCollection columns = new UltraTreeNodeColumnsCollection();

        public UltraTreeNodeColumnsCollection Columns { get { return columns; } }
    }

    public class UltraTreeNodeColumnsCollection
    {
        internal readonly List<UltraTreeNodeColumn> Items = new List<UltraTreeNodeColumn>();

        public UltraTreeNodeColumn this[int index] { get { return Items[index]; } }

        public int Count { get { return Items.Count; } }

        public UltraTreeNodeColumn Add(string key)
        {
            UltraTreeNodeColumn column = new UltraTreeNodeColumn(key, Items.Count);
            Items.Add(column);
            return column;
        }

        public void Clear() { Items.Clear(); }
    }

    public class UltraTreeNodeColumn
    {
        private readonly UltraTreeNodeColumnLayoutInfo layoutInfo = new UltraTreeNodeColumnLayoutInfo();

        internal UltraTreeNodeColumn(string key, int index)
        {
            Key = key;
            Index = index;
        }

        public string Key { get; private set; }
        internal int Index { get; private set; }
        public Type DataType { get; set; }
        public AllowCellEdit AllowCellEdit { get; set; }
        public UltraTreeNodeColumnLayoutInfo LayoutInfo { get { return layoutInfo; } }
    }

    public class UltraTreeNodeColumnLayoutInfo
    {
        public Size PreferredCellSize { get; set; }
    }
}
