// Stand-in for Infragistics.Win.Misc.UltraPopupControlContainer: shows a control in a borderless
// form beside an owner control (the control hides its ParentForm); the form hides when it loses activation.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraPopupControlContainer : Component
    {
        private Form popup;

        public UltraPopupControlContainer(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public Control PopupControl { get; set; }

        public void Show(Control owner)
        {
            Show(owner, new Point(0, owner.Height));
        }

        // The point is in the owner's client coordinates; the form is kept on the owner's screen.
        public void Show(Control owner, Point location)
        {
            if (PopupControl == null) return;
            if (popup == null)
            {
                popup = new Form { FormBorderStyle = FormBorderStyle.None, ShowInTaskbar = false, StartPosition = FormStartPosition.Manual, Owner = owner.FindForm() };
                popup.Deactivate += delegate { popup.Hide(); };
                popup.Controls.Add(PopupControl);
            }
            PopupControl.Location = Point.Empty;
            PopupControl.Visible = true;
            popup.ClientSize = PopupControl.Size;
            Rectangle area = Screen.FromControl(owner).WorkingArea;
            Point screen = owner.PointToScreen(location);
            popup.Location = new Point(Math.Max(area.Left, Math.Min(screen.X, area.Right - popup.Width)), Math.Max(area.Top, Math.Min(screen.Y, area.Bottom - popup.Height)));
            popup.Show();
            popup.Activate();
        }
    }
}
