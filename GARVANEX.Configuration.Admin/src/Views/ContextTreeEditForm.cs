/*
 * Shows directory nodes fetched from the configuration admin service as a tree, lets the user tick
 * nodes and name them, and turns the ticks back into a nested list of Context objects. Callers set
 * the mode and the current contexts before the form is shown. Load builds three columns (display
 * name, tick, context name), loads the structure, ticks nodes whose ObjectGUID matches a given
 * context and then sets bold text and editability. Changes to the tick column update ancestors and
 * the root, and GetSelectedContexts reads the final ticks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using GARVANEX.Configuration.Admin.Properties;
using GARVANEX.Configuration.Server.Admin;
using GARVANEX.Common.Communication;

namespace GARVANEX.Configuration.Admin.Views
{
	public partial class ContextTreeEditForm : Form
	{
		#region Fields

		/// <summary>
		/// Read only in Load, so SetEditMode must be called before the form is shown; it picks the
		/// caption and whether columns 1 and 2 can be edited.
		/// </summary>
		private bool _editMode;
		/// <summary>
		/// Load enumerates this list, so SetSelectedContexts must be called before the form is
		/// shown.
		/// </summary>
		private List<Context> _rootContexts;
		/// <summary>
		/// Created in Load and shared by every node; the bold one marks nodes that are ticked or
		/// have ticked descendants.
		/// </summary>
		private Infragistics.Win.Appearance _normal_appearance;
		private Infragistics.Win.Appearance _bold_appearance;
		#endregion 

		#region Constructor

		public ContextTreeEditForm()
		{
			InitializeComponent();
		}

		#endregion 

		#region Methods

		public void SetEditMode(bool editMode)
		{
			_editMode = editMode;
		}

		public void SetSelectedContexts(List<Context> rootContexts)
		{
			_rootContexts = rootContexts;
		}

		/// <summary>
		/// Walks the tree depth-first; a ticked node becomes a child Context of the nearest ticked
		/// ancestor, while an unticked node is skipped but its descendants still attach to that
		/// ancestor. For A (ticked) &gt; B (unticked) &gt; C (ticked) the result is A with the
		/// single child C. Name comes from column 2; ObjectGuid and BindingString come from the
		/// ADNode stored in DataKey.
		/// </summary>
		public List<Context> GetSelectedContexts()
		{
			Action<Context, Infragistics.Win.UltraWinTree.TreeNodesCollection> buildContextTreeFunc = null;
			buildContextTreeFunc = (parentContext, nodes) =>
				{
					foreach (var node in nodes)
					{
						bool isSelected = (bool)node.Cells[1].Value;
						if (isSelected)
						{
							var adNode = (ADNode)node.DataKey;
							var context = new Context()
								{
									Name = (string)node.Cells[2].Value,
									ChildContexts = new List<Context>(),
									ObjectGuid = adNode.ObjectGUID,
									BindingString = adNode.DistinguishedName
								};
							parentContext.ChildContexts.Add(context);
							buildContextTreeFunc(context, node.Nodes);
						}
						else
						{
							buildContextTreeFunc(parentContext, node.Nodes);
						}
					}
				};
			// This placeholder only collects the top-level results; only its ChildContexts list is
			// returned.
			Context rootContext = new Context() { ChildContexts = new List<Context>() };
			buildContextTreeFunc(rootContext, tree.Nodes);
			return rootContext.ChildContexts;
		}

		#endregion 


		#region Eventhandlers

		private void ContextTreeEditForm_Load(object sender, EventArgs e)
		{
			_normal_appearance = new Infragistics.Win.Appearance();
			_bold_appearance = new Infragistics.Win.Appearance();
			_bold_appearance.FontData.Bold = Infragistics.Win.DefaultableBoolean.True;

			this.Text = _editMode ? "Выбор конфигурационных контекстов" : "Просмотр конфигурационных контекстов";

			tree.HideSelection = true;
			tree.ViewStyle = Infragistics.Win.UltraWinTree.ViewStyle.OutlookExpress;
			tree.Override.SelectionType = Infragistics.Win.UltraWinTree.SelectType.None;

			tree.ColumnSettings.LabelPosition = Infragistics.Win.UltraWinTree.NodeLayoutLabelPosition.None;
			tree.Override.CellClickAction = Infragistics.Win.UltraWinTree.CellClickAction.ActivateCell;
			tree.DrawsFocusRect = Infragistics.Win.DefaultableBoolean.False;
			tree.FullRowSelect = true;
			tree.Scrollable = Infragistics.Win.UltraWinTree.Scrollbar.Both;

			// Other methods address these columns by index 0, 1 and 2, and tree_CellValueChanged
			// checks the key "1", so their order and keys must stay as added here.
			var rootCS = tree.ColumnSettings.RootColumnSet;
			rootCS.Columns.Clear();
			var column0 = rootCS.Columns.Add("0");
			column0.DataType = typeof(string);
			var column1 = rootCS.Columns.Add("1");
			column1.DataType = typeof(bool);
			column1.AllowCellEdit = _editMode ? Infragistics.Win.UltraWinTree.AllowCellEdit.Full : Infragistics.Win.UltraWinTree.AllowCellEdit.ReadOnly;
			var column2 = rootCS.Columns.Add("2");
			column2.DataType = typeof(string);
			column2.AllowCellEdit = _editMode ? Infragistics.Win.UltraWinTree.AllowCellEdit.Full : Infragistics.Win.UltraWinTree.AllowCellEdit.ReadOnly;

			tree.CellValueChanged += tree_CellValueChanged;

			// Columns exist only from this point, so this is the first resize call that does any
			// work.
			ResizeColumns(tree.Width);

			LoadADStructure();

			// The indexer assignment means a repeated ObjectGuid keeps the last context seen
			// instead of throwing.
			Dictionary<Guid, Context> contextsByObjectGuids = new Dictionary<Guid, Context>();
			Action<Context> collectAllContexts = null;
			collectAllContexts = (context) =>
				{
					contextsByObjectGuids[context.ObjectGuid] = context;
					foreach (var subContext in context.ChildContexts)
					{
						collectAllContexts(subContext);
					}
				};
			foreach (var rootContext in _rootContexts)
			{
				collectAllContexts(rootContext);
			}

			// A matched node gets its tick and saved name back; other nodes keep the unticked,
			// empty values set by LoadADStructure.
			Action<Infragistics.Win.UltraWinTree.TreeNodesCollection> setChecksFunc = null;
			setChecksFunc = (nodes) =>
				{
					foreach (var node in nodes)
					{
						ADNode adNode = (ADNode)node.DataKey;
						Context ctx;
						if (contextsByObjectGuids.TryGetValue(adNode.ObjectGUID, out ctx))
						{
							node.Cells[1].Value = true;
							node.Cells[2].Value = ctx.Name;
						}
						setChecksFunc(node.Nodes);
					}
				};
			setChecksFunc(tree.Nodes);

			// Visits children before the node itself so hasCheckedDescendants is known when the
			// node is styled. A root with ticked descendants is forced ticked, named with its
			// DistinguishedName and has its tick locked, so every selection ends up under a ticked
			// root; non-root nodes are never forced. Returns true when the node or any descendant
			// is ticked.
			Func<bool, Infragistics.Win.UltraWinTree.UltraTreeNode, bool> validateTree = null;
			validateTree = (isRoot, node) =>
				{
					bool hasCheckedDescendants = false;
					foreach (var childNode in node.Nodes)
					{
						var childSelected = validateTree(false, childNode);
						if (childSelected)
						{
							hasCheckedDescendants = true;
						}
					}
					bool selected = (bool)node.Cells[1].Value;
					if (isRoot)
					{
						if (hasCheckedDescendants && !selected)
						{
							ADNode adNode = (ADNode)node.DataKey;
							node.Cells[1].Value = true;
							node.Cells[2].Value = adNode.DistinguishedName;
							selected = true;
						}
					}
					node.Cells[0].Appearance = hasCheckedDescendants || selected ? _bold_appearance : _normal_appearance;
					node.Cells[1].AllowEdit = isRoot && hasCheckedDescendants == true ? Infragistics.Win.UltraWinTree.AllowCellEdit.Disabled : Infragistics.Win.UltraWinTree.AllowCellEdit.Default;
					// The name cell can be edited only while its node is ticked.
					node.Cells[2].AllowEdit = selected ? Infragistics.Win.UltraWinTree.AllowCellEdit.Default : Infragistics.Win.UltraWinTree.AllowCellEdit.Disabled;

					return selected || hasCheckedDescendants;
				};
			foreach (var rootNode in tree.Nodes)
			{
				validateTree(true, rootNode);
			}

		}

		/// <summary>
		/// Depth-first search over descendants only, not the node itself; it stops at the first
		/// ticked one.
		/// </summary>
		private bool HasCheckedChildren(Infragistics.Win.UltraWinTree.UltraTreeNode node)
		{
			foreach (var childNode in node.Nodes)
			{
				if ((bool)childNode.Cells[1].Value)
				{
					return true;
				}
				var grandChildrenChecked = HasCheckedChildren(childNode);
				if (grandChildrenChecked)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Writing CurrentValue into the cell stores the new tick right away, so HasCheckedChildren
		/// sees it during the upward walk below.
		/// </summary>
		void tree_CellValueChanged(object sender, Infragistics.Win.UltraWinTree.CellValueChangedEventArgs e)
		{
			if (e.Column.Key == "1")
			{
				bool newValue = (bool)e.CurrentValue;
				e.Node.Cells[1].Value = newValue;

				// Ticking bolds every ancestor, forces the root ticked with its tick locked and
				// fills an empty root name from column 0. The changed node then gets an editable
				// tick and a default name. If the changed node is itself a root, its tick is
				// unlocked again by the line after the walk.
				if (newValue)
				{
					Action<Infragistics.Win.UltraWinTree.UltraTreeNode> recursiveUpdate = null;
					recursiveUpdate = (node) =>
						{
							node.Cells[0].Appearance = _bold_appearance;
							if (node.Parent != null)
							{ 
								node.Cells[1].AllowEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Default;
								recursiveUpdate(node.Parent);
							}
							else
							{
								node.Cells[1].Value = true;
								node.Cells[1].AllowEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Disabled;
								node.Cells[2].AllowEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Default;
								if (String.IsNullOrEmpty(node.Cells[2].Text))
								{
									node.Cells[2].Value = node.Cells[0].Text;
								}
							}
						};
					recursiveUpdate(e.Node);
					e.Node.Cells[1].AllowEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Default;
					e.Node.Cells[2].AllowEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Default;
					if (String.IsNullOrEmpty(e.Node.Cells[2].Text))
					{
						e.Node.Cells[2].Value = e.Node.Cells[0].Text;
					}
				}
				else
				{
					// Unticking recomputes styles from the node up to the root, because ancestors
					// may still have other ticked descendants. For example, a root stays locked
					// while any descendant is still ticked, and its tick becomes editable again
					// once none are.
					Action<Infragistics.Win.UltraWinTree.UltraTreeNode> recursiveUpdate = null;
					recursiveUpdate = (node) =>
						{
							var thisSelected = (bool)node.Cells[1].Value;
							var childSelected = HasCheckedChildren(node);
							var isRoot = node.Parent == null;

							node.Cells[0].Appearance = thisSelected || childSelected ? _bold_appearance : _normal_appearance;
							node.Cells[1].AllowEdit = isRoot && childSelected == true ? Infragistics.Win.UltraWinTree.AllowCellEdit.Disabled : Infragistics.Win.UltraWinTree.AllowCellEdit.Default;
							node.Cells[2].AllowEdit = thisSelected ? Infragistics.Win.UltraWinTree.AllowCellEdit.Default : Infragistics.Win.UltraWinTree.AllowCellEdit.Disabled;
							if (node.Parent != null)
							{
								recursiveUpdate(node.Parent);
							}
						};
					recursiveUpdate(e.Node);
				}
			}
		}

		/// <summary>
		/// Opens an agent only for the remote call and disposes it afterwards, then builds tree
		/// nodes recursively in server order. Each node starts unticked with an empty, disabled
		/// name cell, and its DataKey holds the ADNode that the other methods read back.
		/// </summary>
		private void LoadADStructure()
		{
			List<ADNode> rootNodes;
			using(var agent = new CommunicationAgent<IRemoteConfigurationAdminService>(Resources.CommunicationContextName))
			{
				rootNodes = agent.Proxy.GetADStructure();
			}

			Action<ADNode, Infragistics.Win.UltraWinTree.TreeNodesCollection> buildTreeFunc = null;
			buildTreeFunc = (adNode, nodes) =>
				{
					var node = nodes.Add();
					node.Cells[0].Value = adNode.Name;
					node.Cells[1].Value = false;
					node.Cells[2].Value = "";
					node.Cells[2].AllowEdit = Infragistics.Win.UltraWinTree.AllowCellEdit.Disabled;
					node.DataKey = adNode;
					foreach (var subAdNode in adNode.ChildNodes)
					{
						buildTreeFunc(subAdNode, node.Nodes);
					}
				};

			foreach (var rootAdNode in rootNodes)
			{
				buildTreeFunc(rootAdNode, tree.Nodes);
			}
		}

		/// <summary>
		/// Refits the columns to the current display width whenever the tree is resized.
		/// </summary>
		private void tree_Resize(object sender, EventArgs e)
		{
			ResizeColumns(tree.DisplayRectangle.Width);
		}

		/// <summary>
		/// Also refits after a node expands or collapses.
		/// </summary>
		private void tree_AfterExpandOrCollapse(object sender, Infragistics.Win.UltraWinTree.NodeEventArgs e)
		{
			ResizeColumns(tree.DisplayRectangle.Width);
		}

		/// <summary>
		/// Column 0 takes three fifths of the width in integer division and column 2 takes what
		/// remains after 15 pixels for the tick. For a width of 435: w0 = 261 and w2 = 435 - 261 -
		/// 15 = 159. Math.Max keeps w2 at 0 when the width is under 15 pixels.
		/// </summary>
		private void ResizeColumns(int width)
		{
			int w0 = width * 3 / 5;
			int w1 = 15;
			int w2 = Math.Max(width - w0 - w1, 0);

			var rootCS = tree.ColumnSettings.RootColumnSet;
			// The form's font autoscale (under Mono) resizes the tree before Load has added the columns.
			if (rootCS.Columns.Count == 0)
				return;
			rootCS.Columns[0].LayoutInfo.PreferredCellSize = new Size(w0, 0);
			rootCS.Columns[1].LayoutInfo.PreferredCellSize = new Size(15, 0);
			rootCS.Columns[2].LayoutInfo.PreferredCellSize = new Size(w2, 0);
		}
		#endregion 
	}
}
