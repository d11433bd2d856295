/*
 * Design-time support for the drop-down control: it hides the control's data-binding properties
 * from the property grid and offers a smart-tag action list.
 */
using System.Collections;
using System.Windows.Forms.Design;
using System.ComponentModel.Design;
using System.Windows.Forms;

namespace GARVANEX.ThesAccess.Controls.Designtime.DropDown {
  internal class ThesAccessDropDownDesigner : ControlDesigner {
    private DesignerActionListCollection _actionLists = null;

    protected override void PostFilterProperties(IDictionary properties) {
      base.PostFilterProperties(properties);

      // These four are removed after base filtering, so they never appear in the designer's
      // property grid.
      properties.Remove("DataSource");
      properties.Remove("DataMember");
      properties.Remove("DisplayMember");
      properties.Remove("DataFilter");
    }

    public override DesignerActionListCollection ActionLists {
      get {
        // The action list is built on first request and then reused.
        if (_actionLists == null) {
          _actionLists = new DesignerActionListCollection();
          _actionLists.Add(new ThesAccessDropDownActionList(this.Component));
        }
        return _actionLists;
      }
    }
  }
}
