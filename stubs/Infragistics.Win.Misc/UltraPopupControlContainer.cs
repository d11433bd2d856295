// Stand-in for Infragistics.Win.Misc.UltraPopupControlContainer: shows a control in a drop-down
// (ToolStripDropDown) beside an owner control.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraPopupControlContainer : Component
    {
        private ToolStripDropDown dropDown;

        public UltraPopupControlContainer(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public Control PopupControl { get; set; }

        public void Show(Control owner)
        {
            Show(owner, new Point(0, owner.Height));
        }

        // The point is in the owner's client coordinates.
        public void Show(Control owner, Point location)
        {
            if (PopupControl == null) return;
            if (dropDown != null) dropDown.Close();
            Size size = PopupControl.Size;
            PopupControl.Visible = true;
            dropDown = new ToolStripDropDown { Padding = Padding.Empty };
            dropDown.Items.Add(new ToolStripControlHost(PopupControl) { AutoSize = false, Size = size, Margin = Padding.Empty });
            dropDown.Show(owner, location);
        }
    }
}
