// Stand-in for Infragistics.Win.ValueListControlDesigners.UltraCombobox_UltraWinGrid_Designer: the
// designer of UltraCombo, which gives a combo dropped on a form its design-time defaults.
using System.Collections;
using System.Windows.Forms.Design;

namespace Infragistics.Win.ValueListControlDesigners
{
    public class UltraCombobox_UltraWinGrid_Designer : ControlDesigner
    {
        public override void InitializeNewComponent(IDictionary defaultValues)
        {
            base.InitializeNewComponent(defaultValues);
            DesignTimeInitialize();
        }

        public virtual void DesignTimeInitialize()
        {
        }
    }
}
