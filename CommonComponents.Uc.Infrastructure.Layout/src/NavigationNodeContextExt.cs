/*
 * Walks a navigation node context up its chain of parents. Each node's parent is read from a
 * private typed item in the node's data context.
 */
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;

namespace CommonComponents.Uc.Infrastructure.Layout
{
    static class NavigationNodeContextExt
    {
        static readonly string additionalInfoItemName = ScenarioViewPresenter.MakePrivatePropertyName("NavigationNodeContextAdditionalInfo");

        /// <summary>
        /// Recurses through GetParent until a node has no parent. For a chain A, then B, then C,
        /// where C has no parent, GetRootParent(A) returns C.
        /// </summary>
        public static NavigationNodeContext GetRootParent(this NavigationNodeContext node)
        {
            if (IsRootNodeContext(node))
                return node;
            else 
                return GetRootParent(GetParent(node));
        }
        public static NavigationNodeContext GetParent(this NavigationNodeContext node)
        {
            // The parent sits in an additional-info item whose key is the private property name
            // built once in the static field.
            var additionalInfo = new DataContextHelper(node).GetTypedItem<ScenarioViewPresenter.NavigationNodeContextAdditionalInfo>(additionalInfoItemName);
            var parent = additionalInfo.ContextItemValue.Parent;
            return parent;
        }
        public static bool IsRootNodeContext(NavigationNodeContext node)
        {
            // A node counts as a root exactly when its stored parent is null.
            return GetParent(node) == null;
        }
    }
}
