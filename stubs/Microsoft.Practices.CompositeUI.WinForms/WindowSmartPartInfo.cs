// Stand-in for CAB's WindowSmartPartInfo (Microsoft.Practices.CompositeUI.WinForms), with the properties this
// code's fork added (AcceptButton, CancelButton, FormBorderStyle, StartPosition, ShowInTaskBar); the defaults
// are those of a new Form.
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public class WindowSmartPartInfo : SmartPartInfo
    {
        public WindowSmartPartInfo()
        {
            ControlBox = true;
            MaximizeBox = true;
            MinimizeBox = true;
            ShowInTaskBar = true;
            FormBorderStyle = FormBorderStyle.Sizable;
            StartPosition = FormStartPosition.WindowsDefaultLocation;
        }

        public bool ControlBox { get; set; }
        public bool MaximizeBox { get; set; }
        public bool MinimizeBox { get; set; }
        public bool Modal { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public Point Location { get; set; }
        public IButtonControl AcceptButton { get; set; }
        public IButtonControl CancelButton { get; set; }
        public FormBorderStyle FormBorderStyle { get; set; }
        public FormStartPosition StartPosition { get; set; }
        public bool ShowInTaskBar { get; set; }
    }
}
