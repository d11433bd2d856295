// Stand-in for Infragistics.Win.UltraWinTree.UltraTree: a TreeView whose nodes are UltraTreeNodes,
// with node appearances (colours, bold, images), a multi-node selection, and cell columns shown in
// the node text (a bool column as the node's check box, whose clicks raise CellValueChanged).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinTree
{
    /// <summary>
    /// An UltraTreeNode change calls SyncNode, which copies the node's text, colours, font, image,
    /// check state and expansion onto its WinForms TreeNode. The syncing flag keeps the check-box
    /// change this causes from being taken as a click. Going the other way, the TreeView's select,
    /// expand, collapse and check events are copied back onto the UltraTreeNode, through its Tag,
    /// before the Infragistics-style events are raised. Selection is kept in SelectedNodes through
    /// UltraTreeNode.Selected and OnNodeSelectedChanged, apart from the TreeView's single
    /// SelectedNode, which serves as ActiveNode.
    /// </summary>
    public enum AllowCellEdit { Default, Disabled, ReadOnly, Full }
    public enum CellClickAction { Default, ActivateCell, SelectNodeOnly }
    public enum NodeLayoutLabelPosition { Default, None }
    public enum Scrollbar { Default, None, Both }
    public enum ScrollBounds { ScrollToLastItem, ScrollToFill }
    public enum SelectType { Default, None, Single, Extended }
    public enum ViewStyle { Default, Standard, OutlookExpress }

    public delegate void AfterNodeChangedEventHandler(object sender, NodeEventArgs e);
    public delegate void AfterNodeSelectEventHandler(object sender, SelectEventArgs e);
    public delegate void CellValueChangedEventHandler(object sender, CellValueChangedEventArgs e);

    public class NodeEventArgs : EventArgs
    {
        public NodeEventArgs(UltraTreeNode node) { TreeNode = node; }
        public UltraTreeNode TreeNode { get; private set; }
    }

    public class SelectEventArgs : EventArgs
    {
        public SelectEventArgs(SelectedNodesCollection newSelections) { NewSelections = newSelections; }
        public SelectedNodesCollection NewSelections { get; private set; }
    }

    public class CellValueChangedEventArgs : EventArgs
    {
        public CellValueChangedEventArgs(UltraTreeNode node, UltraTreeNodeColumn column, object currentValue)
        {
            Node = node;
            Column = column;
            CurrentValue = currentValue;
        }

        public UltraTreeNode Node { get; private set; }
        public UltraTreeNodeColumn Column { get; private set; }
        public object CurrentValue { get; private set; }
    }

    public class Override
    {
        private Appearance nodeAppearance, selectedNodeAppearance, expandedNodeAppearance;

        public Appearance NodeAppearance
        {
            get { return nodeAppearance ?? (nodeAppearance = new Appearance()); }
            set { nodeAppearance = value; }
        }

        public Appearance SelectedNodeAppearance
        {
            get { return selectedNodeAppearance ?? (selectedNodeAppearance = new Appearance()); }
            set { selectedNodeAppearance = value; }
        }

        public Appearance ExpandedNodeAppearance
        {
            get { return expandedNodeAppearance ?? (expandedNodeAppearance = new Appearance()); }
            set { expandedNodeAppearance = value; }
        }

        public Appearance HotTrackingNodeAppearance { get; set; }
        public Appearance ActiveNodeAppearance { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public DefaultableBoolean HotTracking { get; set; }
        public UIElementBorderStyle BorderStyleNode { get; set; }
        public int NodeSpacingBefore { get; set; }
        public int NodeSpacingAfter { get; set; }
        public SelectType SelectionType { get; set; }

        internal bool HasNodeAppearance { get { return nodeAppearance != null; } }
        internal bool HasSelectedNodeAppearance { get { return selectedNodeAppearance != null; } }
        internal bool HasExpandedNodeAppearance { get { return expandedNodeAppearance != null; } }
    }

    public class UltraTree : TreeView, ISupportInitialize
    {
        private readonly TreeNodesCollection nodes;
        private readonly SelectedNodesCollection selectedNodes = new SelectedNodesCollection();
        private readonly Override treeOverride = new Override();
        private readonly AppearancesCollection appearances = new AppearancesCollection();
        private readonly UltraTreeColumnSettings columnSettings = new UltraTreeColumnSettings();
        private bool syncing;

        public UltraTree()
        {
            nodes = new TreeNodesCollection(base.Nodes, null);
            HideSelection = false;
        }

        public new event AfterNodeChangedEventHandler AfterExpand;
        public new event AfterNodeChangedEventHandler AfterCollapse;
        public event AfterNodeChangedEventHandler AfterActivate;
        public new event AfterNodeSelectEventHandler AfterSelect;
        public event CellValueChangedEventHandler CellValueChanged;

        public new TreeNodesCollection Nodes { get { return nodes; } }
        public SelectedNodesCollection SelectedNodes { get { return selectedNodes; } }
        public AppearancesCollection Appearances { get { return appearances; } }
        public UltraTreeColumnSettings ColumnSettings { get { return columnSettings; } }

        public Override Override
        {
            get { return treeOverride; }
            set
            {
                treeOverride.NodeAppearance = value.NodeAppearance;
                treeOverride.SelectedNodeAppearance = value.SelectedNodeAppearance;
                treeOverride.ExpandedNodeAppearance = value.ExpandedNodeAppearance;
                treeOverride.HotTrackingNodeAppearance = value.HotTrackingNodeAppearance;
                treeOverride.ActiveNodeAppearance = value.ActiveNodeAppearance;
                treeOverride.CellClickAction = value.CellClickAction;
                treeOverride.HotTracking = value.HotTracking;
                treeOverride.BorderStyleNode = value.BorderStyleNode;
                treeOverride.NodeSpacingBefore = value.NodeSpacingBefore;
                treeOverride.NodeSpacingAfter = value.NodeSpacingAfter;
                treeOverride.SelectionType = value.SelectionType;
            }
        }

        public UltraTreeNode ActiveNode
        {
            get { return SelectedNode == null ? null : (UltraTreeNode)SelectedNode.Tag; }
            set { SelectedNode = value == null ? null : value.TreeNode; }
        }

        public UltraTreeNode HotTrackingNode
        {
            get { return GetNodeFromPoint(PointToClient(Cursor.Position)); }
        }

        /// <summary>
        /// The appearance is applied once when set, and there is no getter, so later changes to
        /// that Appearance object do not reach the tree, unlike the library's UltraTree, where
        /// Appearance is a readable, live property.
        /// </summary>
        public Appearance Appearance
        {
            set { value.ApplyTo(this); }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public new Scrollbar Scrollable
        {
            get { return base.Scrollable ? Scrollbar.Both : Scrollbar.None; }
            set { base.Scrollable = value != Scrollbar.None; }
        }

        /// <summary>
        /// These settings are only stored and nothing in this stub reads them, while the library's
        /// tree applies them to its layout, scrolling and drawing.
        /// </summary>
        public ViewStyle ViewStyle { get; set; }
        public DefaultableBoolean AutoScrollHorizontal { get; set; }
        public DefaultableBoolean DrawsFocusRect { get; set; }
        public int ImagePadding { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public DefaultableBoolean IncludeCollapsedDescendantsOnRangeSelection { get; set; }

        public UltraTreeNode GetNodeFromPoint(Point point)
        {
            TreeNode node = GetNodeAt(point);
            return node == null ? null : (UltraTreeNode)node.Tag;
        }

        public override void Refresh()
        {
            foreach (UltraTreeNode node in nodes) node.Sync(true);
            base.Refresh();
        }

        // The node's text, colours, font, image and check box, from its cells and appearances.
        internal void SyncNode(UltraTreeNode node)
        {
            syncing = true;
            try
            {
                TreeNode tn = node.TreeNode;
                tn.Text = node.DisplayText;
                Appearance look = node.Override.HasNodeAppearance ? node.Override.NodeAppearance
                    : treeOverride.HasNodeAppearance ? treeOverride.NodeAppearance : null;
                // Only the tree-level SelectedNodeAppearance is used for selected nodes, and
                // hot-tracking and active appearances are ignored, whereas the library also
                // resolves the node's own Override and those appearances.
                if (node.Selected && treeOverride.SelectionType != SelectType.None)
                    look = treeOverride.HasSelectedNodeAppearance ? treeOverride.SelectedNodeAppearance : new Appearance { BackColor = SystemColors.Highlight, ForeColor = SystemColors.HighlightText };
                tn.BackColor = look == null ? Color.Empty : look.BackColor;
                tn.ForeColor = look == null ? Color.Empty : look.ForeColor;
                Appearance fontLook = node.Cells.Count > 0 && node.Cells[0].Appearance != null ? node.Cells[0].Appearance : look;
                tn.NodeFont = fontLook == null ? null : fontLook.FontData.Apply(Font);
                // The image comes only from the node's own Override, so an image set on the
                // tree-level NodeAppearance shows on no node in this stub.
                object image = node.Override.HasNodeAppearance ? node.Override.NodeAppearance.Image : null;
                if (node.Expanded && node.Override.HasExpandedNodeAppearance && node.Override.ExpandedNodeAppearance.Image != null)
                    image = node.Override.ExpandedNodeAppearance.Image;
                tn.ImageKey = tn.SelectedImageKey = ImageKey(image as Image);
                UltraTreeNodeColumn checkColumn = CheckColumn();
                if (checkColumn != null)
                {
                    if (!CheckBoxes) CheckBoxes = true;
                    object value = node.Cells[checkColumn.Index].Value;
                    tn.Checked = value is bool && (bool)value;
                }
                if (tn.TreeView != null && node.Expanded != tn.IsExpanded)
                {
                    if (node.Expanded) tn.Expand(); else tn.Collapse();
                }
            }
            finally
            {
                syncing = false;
            }
        }

        private UltraTreeNodeColumn CheckColumn()
        {
            foreach (UltraTreeNodeColumn column in columnSettings.RootColumnSet.Columns.Items)
                if (column.DataType == typeof(bool)) return column;
            return null;
        }

        private string ImageKey(Image image)
        {
            if (image == null) return string.Empty;
            if (ImageList == null) ImageList = new ImageList { ColorDepth = ColorDepth.Depth32Bit };
            string key = "i" + RuntimeHelpers.GetHashCode(image);
            if (!ImageList.Images.ContainsKey(key)) ImageList.Images.Add(key, image);
            return key;
        }

        internal UltraTreeNodeColumn ColumnAt(int index)
        {
            List<UltraTreeNodeColumn> columns = columnSettings.RootColumnSet.Columns.Items;
            return index < columns.Count ? columns[index] : null;
        }

        internal void OnNodeSelectedChanged(UltraTreeNode node)
        {
            if (node.Selected) { if (!selectedNodes.Contains(node)) selectedNodes.Add(node); }
            else selectedNodes.Remove(node);
            SyncNode(node);
        }

        protected override void OnAfterSelect(TreeViewEventArgs e)
        {
            base.OnAfterSelect(e);
            UltraTreeNode node = (UltraTreeNode)e.Node.Tag;
            if (AfterActivate != null) AfterActivate(this, new NodeEventArgs(node));
            if (treeOverride.SelectionType == SelectType.None) return;
            // Only Ctrl adds to an extended selection here, and Shift does not select a range,
            // unlike the library's Extended selection type.
            bool extend = treeOverride.SelectionType == SelectType.Extended && (ModifierKeys & Keys.Control) != 0;
            foreach (UltraTreeNode old in selectedNodes.ToArray())
                if (!extend && old != node) old.Selected = false;
            node.Selected = true;
            if (AfterSelect != null) AfterSelect(this, new SelectEventArgs(selectedNodes));
        }

        // The node under the pointer becomes active when the button goes down, before the click events. The tree
        // takes the keys: Mono does not move them when the tree already is its container's active control.
        protected override void OnMouseDown(MouseEventArgs e)
        {
            Focus();
            TreeViewHitTestInfo hit = HitTest(e.Location);
            if (e.Button == MouseButtons.Left && hit.Node != null && hit.Location != TreeViewHitTestLocations.PlusMinus && hit.Location != TreeViewHitTestLocations.StateImage)
                SelectedNode = hit.Node;
            base.OnMouseDown(e);
        }

        protected override void OnAfterExpand(TreeViewEventArgs e)
        {
            base.OnAfterExpand(e);
            UltraTreeNode node = (UltraTreeNode)e.Node.Tag;
            node.Expanded = true;
            if (AfterExpand != null) AfterExpand(this, new NodeEventArgs(node));
        }

        protected override void OnAfterCollapse(TreeViewEventArgs e)
        {
            base.OnAfterCollapse(e);
            UltraTreeNode node = (UltraTreeNode)e.Node.Tag;
            node.Expanded = false;
            if (AfterCollapse != null) AfterCollapse(this, new NodeEventArgs(node));
        }

        // A click on a check box edits the bool cell: refused where the cell may not be edited,
        // else reported through CellValueChanged, whose handler stores the value.
        protected override void OnAfterCheck(TreeViewEventArgs e)
        {
            base.OnAfterCheck(e);
            if (syncing) return;
            UltraTreeNode node = (UltraTreeNode)e.Node.Tag;
            UltraTreeNodeColumn column = CheckColumn();
            if (column == null) return;
            UltraTreeNodeCell cell = node.Cells[column.Index];
            if (column.AllowCellEdit == AllowCellEdit.ReadOnly || column.AllowCellEdit == AllowCellEdit.Disabled || cell.AllowEdit == AllowCellEdit.Disabled)
            {
                SyncNode(node);
                return;
            }
            if (CellValueChanged != null) CellValueChanged(this, new CellValueChangedEventArgs(node, column, e.Node.Checked));
            SyncNode(node);
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }
}
