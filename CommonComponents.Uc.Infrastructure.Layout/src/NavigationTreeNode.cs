/*
 * A navigation tree node that carries a NavigationNodeContext and an ISubsystemInstanceProvider.
 * Its text and initial expansion come from the context. Its images go into the node's own Override
 * appearances. AddToCollection places the node among its siblings, sorted by OrderId and then by
 * UfName, compared case-insensitively in the current culture. Every sibling in the target
 * collection must be a NavigationTreeNode.
 */
using System;
using Infragistics.Win.UltraWinTree;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using Infragistics.Win;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    internal class NavigationTreeNode : UltraTreeNode, INavigationNode
	{
        private NavigationNodeContext _nodeContext;
        private ISubsystemInstanceProvider _instanceProvider;

        /// <summary>
        /// The key is a new GUID for each node, so two nodes with the same UfName never get the
        /// same key.
        /// </summary>
        public NavigationTreeNode(NavigationNodeContext nodeContext, ISubsystemInstanceProvider instanceProvider)
            : base(Guid.NewGuid().ToString(), nodeContext.UfName)
        {
            this._nodeContext = nodeContext;
            this._instanceProvider = instanceProvider;
            base.Expanded = nodeContext.IsExpanded;
        }

        public NavigationNodeContext NodeContext
        {
            get
            {
                return _nodeContext;
            }
            
        }

        public object Image
        {
            get { return this.Override.NodeAppearance.Image; }
            set { this.Override.NodeAppearance.Image = value; }
        }

        public object ExpandedImage
        {
            get { return this.Override.ExpandedNodeAppearance.Image; }
            set { this.Override.ExpandedNodeAppearance.Image = value; }
        }

        public ISubsystemInstanceProvider InstanceProvider
        {
            get { return _instanceProvider; }
        }

        /// <summary>
        /// This is virtual so a subclass can sort by another value. AddToCollection calls it on the
        /// new node and on every sibling it scans.
        /// </summary>
        protected virtual int GetOrderId()
        {
            return NodeContext.OrderId;
        }

        /// <summary>
        /// Example: sibling OrderIds [1,2,2,3], where the two 2s are named "b" and "d". Adding
        /// OrderId 2 named "c" gives courseIndex 1 and finishIndex 3, and "d" &gt; "c" puts it at
        /// index 2. Adding OrderId 4 gives index 4, the end. Adding OrderId 0 gives index 0. The
        /// name scan assumes the siblings are already in this order.
        /// </summary>
        internal void AddToCollection(TreeNodesCollection nodes)
        {
            //***   Поиск первого с одинаковым OrderId - course
            //***   Поиск с большим OrderId - finish
            //***   Вставка в зависимости от результата

            int orderId = GetOrderId();
            // -1 means no sibling has the same OrderId. finishIndex defaults to Count, which means
            // append.
            int courseIndex = -1;
            int finishIndex = nodes.Count;

            for (int i = 0; i < nodes.Count; i++)
            {
                // The cast throws InvalidCastException if the collection holds any other node
                // type.
                NavigationTreeNode treeNode = (NavigationTreeNode)(nodes[i]);
                if (courseIndex == -1 && treeNode.GetOrderId() == orderId)
                {
                    courseIndex = i;
                }

                if (treeNode.GetOrderId() > orderId)
                {
                    finishIndex = i;
                    break;
                }
            }

            if (courseIndex != -1)
            {
                string uiName = NodeContext.UfName;
                int insertIndex = finishIndex;

                // This scans only the run of equal OrderIds. If no name in the run sorts after
                // this one, insertIndex stays at finishIndex, the end of the run.
                for (int i = courseIndex; i < finishIndex; i++)
                {
                    NavigationTreeNode treeNode = (NavigationTreeNode)(nodes[i]);
                    if (string.Compare(treeNode.NodeContext.UfName, uiName, StringComparison.CurrentCultureIgnoreCase) > 0)
                    {
                        insertIndex = i;
                        break;
                    }
                }

                nodes.Insert(insertIndex, this);
            }
            else
            {
                nodes.Insert(finishIndex, this);
            }
        }
    }
}
