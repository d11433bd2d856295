/*
 * Builds a tree node labelled with an options context's UfName, with one child node for each
 * default option item marked visible; read-only items are drawn in dark gray.
 */
#region Namespace Declarations

using System.Collections.Generic;
using System.Windows.Forms;

using CommonComponents.Uc.Infrastructure.Interface.Contexts;

#endregion // Namespace Declarations

namespace CommonComponents.Uc.Infrastructure.Layout
{
    public class OptionsDataContextBaseTreeNodeWrapper : System.Windows.Forms.TreeNode
    {
        private OptionsDataContextBase item;
        public OptionsDataContextBase Item
        {
            get { return item; }
        }

        /// <summary>
        /// A null item fails in the base constructor call, because UfName is read before this body
        /// runs.
        /// </summary>
        public OptionsDataContextBaseTreeNodeWrapper(OptionsDataContextBase item)
            : base(item.UfName)
        {
            this.item = item;

            foreach (KeyValuePair<string, IDefaultOptionItem> kvp in item.GetAllDefaults())
            {
                // Hidden defaults get no child node at all.
                if (kvp.Value.EditorSettings.Visible == true)
                {
                    DefaultOptionItemAndKeyTreeNodeWrapper defaultOptionTreeNode =
                        new DefaultOptionItemAndKeyTreeNodeWrapper(kvp.Key, kvp.Value);

                    // Non-editable items still appear but are only greyed through ForeColor, with
                    // nothing here blocking their editing.
                    if (kvp.Value.EditorSettings.CanEdit == false)
                    {
                        defaultOptionTreeNode.ForeColor = System.Drawing.Color.DarkGray;
                    }
                    this.Nodes.Add(defaultOptionTreeNode);
                }
            }
        }
    }
}
