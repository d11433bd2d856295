/*
 * During design-time initialization, sets the combo's checked-list settings to the default
 * value-list display style and checkbox check style, then runs the inherited initialization.
 */
using System.Windows.Forms;
using Infragistics.Win.Design;
using Infragistics.Win;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.ValueListControlDesigners;

namespace GARVANEX.ThesAccess.Controls.Designtime.DropDown
{
	public class ThesAccessDropDownDesigner : UltraCombobox_UltraWinGrid_Designer
	{
        #region UltraWinEditorBaseDesigner Members

        public override void DesignTimeInitialize()
        {
            Infragistics.Win.UltraWinGrid.UltraCombo control = (UltraCombo)this.Control;
            control.CheckedListSettings.ValueListDisplayStyle = ValueListDisplayStyle.Default;
            control.CheckedListSettings.CheckStyle = CheckStyle.CheckBox;

            // Runs after the two settings, so the inherited initialization starts with them in
            // place.
            base.DesignTimeInitialize();
        }

        #endregion
	}
}
