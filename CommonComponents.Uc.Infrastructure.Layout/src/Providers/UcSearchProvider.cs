/*
 * Search provider over the three trees of the task pane. Sources fixes their order, and every
 * search flattens a source's tree into a depth-first list with each parent before its children.
 * The tree is taken from the first matching view among the work item's smart parts. SearchFirst
 * and SearchNext share one scan that walks from a given source onward, and SetFocus makes a match
 * visible.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Search;

namespace CommonComponents.Uc.Infrastructure.Layout.Providers
{
    /// <summary>
    /// Searches the node names of the task pane's trees (Tasks, Favourites, Help) in tree order;
    /// a found node is selected in its tree and its pane is shown.
    /// </summary>
    public class UcSearchProvider : ISearchProvider
    {
        private readonly WorkItem workItem;
        /// <summary>
        /// A source's position in this list decides both the search order and the view GetView maps
        /// it to: 0 tasks, 1 favourites, 2 help.
        /// </summary>
        private readonly List<SearchSource> sources = new List<SearchSource>
        {
            new SearchSource(string.Empty, "Tasks", "Задачи", "Дерево задач подсистем"),
            new SearchSource(string.Empty, "Favorites", "Избранное", "Дерево избранного"),
            new SearchSource(string.Empty, "Help", "Справка", "Дерево справки подсистем")
        };

        public UcSearchProvider(WorkItem workItem)
        {
            if (workItem == null)
                throw new ArgumentNullException("workItem");
            this.workItem = workItem;
        }

        public List<SearchSource> Sources
        {
            get { return sources; }
        }

        public IEnumerable<SearchResult> SearchAllIn(List<SearchSource> sources, SearchOptions options, string expression)
        {
            // Results follow the provider's own source order, not the order of the given list, and
            // only sources contained in that list are searched. The method is an iterator, so
            // nothing runs until the result is enumerated.
            foreach (SearchSource source in this.sources)
                if (sources.Contains(source))
                    foreach (UltraTreeNode node in GetNodes(source))
                        if (Matches(node, options, expression))
                            yield return new SearchResult(source, node.Key, node.Text, node);
        }

        public bool SearchFirst(SearchSource source, SearchOptions options, string expression, out SearchResult result)
        {
            // An unknown source gives index -1, which Search answers with no result.
            return Search(sources.IndexOf(source), null, options, expression, out result);
        }

        /// <summary>
        /// Goes on after the previous node, in its tree and then in the following ones.
        /// </summary>
        public bool SearchNext(SearchResult previous, SearchOptions options, string expression, out SearchResult result)
        {
            return Search(sources.IndexOf(previous.Source), previous.FoundObject as UltraTreeNode, options, expression, out result);
        }

        public bool SetFocus(SearchResult searchResult)
        {
            UltraTreeNode node = searchResult.FoundObject as UltraTreeNode;
            Control view = GetView(searchResult.Source);
            // Fails when the found object is not a tree node, when the node no longer belongs to a
            // tree, or when the pane's view is absent.
            if (node == null || node.Control == null || view == null)
                return false;

            // Every ancestor is expanded so that the node is visible before it is selected and
            // made active.
            for (UltraTreeNode parent = node.Parent; parent != null; parent = parent.Parent)
                parent.Expanded = true;
            workItem.Workspaces["TaskpaneWorkspace"].Activate(view);
            node.Control.SelectedNodes.AddRange(new UltraTreeNode[] { node }, true);
            node.Control.ActiveNode = node;
            node.Control.Focus();
            return true;
        }

        private bool Search(int sourceIndex, UltraTreeNode after, SearchOptions options, string expression, out SearchResult result)
        {
            result = null;
            if (sourceIndex < 0)
                return false;

            // passed turns true once the previous node is met, and that node itself is skipped.
            // Example: if the previous match is the third of five Tasks nodes, nodes four and five
            // are checked, then every node of Favorites and Help.
            bool passed = after == null;
            for (int i = sourceIndex; i < sources.Count; i++)
            {
                foreach (UltraTreeNode node in GetNodes(sources[i]))
                {
                    if (!passed)
                    {
                        passed = node == after;
                        continue;
                    }
                    if (Matches(node, options, expression))
                    {
                        result = new SearchResult(sources[i], node.Key, node.Text, node);
                        return true;
                    }
                }
                // Later trees are searched from their first node. If the previous node is no
                // longer in its tree, the scan simply goes on with the next tree.
                passed = true;
            }
            return false;
        }

        private static bool Matches(UltraTreeNode node, SearchOptions options, string expression)
        {
            // A culture-aware substring test: an empty expression would match every node that has
            // text, and a node with null text never matches.
            return node.Text != null && node.Text.IndexOf(expression, options.CaseSensitive ? StringComparison.CurrentCulture : StringComparison.CurrentCultureIgnoreCase) >= 0;
        }

        private Control GetView(SearchSource source)
        {
            switch (sources.IndexOf(source))
            {
                case 0:
                    // The first smart part of the view type is taken. When there is none, GetView
                    // returns null and that source yields no nodes.
                    foreach (ScenarioView view in workItem.SmartParts.FindByType<ScenarioView>())
                        return view;
                    break;
                case 1:
                    foreach (FavoriteView view in workItem.SmartParts.FindByType<FavoriteView>())
                        return view;
                    break;
                case 2:
                    foreach (HelpView view in workItem.SmartParts.FindByType<HelpView>())
                        return view;
                    break;
            }
            return null;
        }

        private IEnumerable<UltraTreeNode> GetNodes(SearchSource source)
        {
            Control view = GetView(source);
            UltraTree tree = view is ScenarioView ? ((ScenarioView)view).scenarioTree
                : view is FavoriteView ? ((FavoriteView)view).favoriteTree
                : view is HelpView ? ((HelpView)view).helpTree : null;
            // The list is built eagerly, so a search works on a snapshot of the tree taken when
            // GetNodes runs.
            List<UltraTreeNode> nodes = new List<UltraTreeNode>();
            if (tree != null)
                AddNodes(tree.Nodes, nodes);
            return nodes;
        }

        private static void AddNodes(TreeNodesCollection collection, List<UltraTreeNode> nodes)
        {
            foreach (UltraTreeNode node in collection)
            {
                nodes.Add(node);
                AddNodes(node.Nodes, nodes);
            }
        }
    }
}
