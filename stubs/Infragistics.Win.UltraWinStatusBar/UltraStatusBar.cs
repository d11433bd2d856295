// Stand-in for Infragistics.Win.UltraWinStatusBar: UltraStatusBar over StatusStrip, whose panels are
// status labels or hosted controls.
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinStatusBar
{
    public enum PanelStyle { Text, Label, Control }
    public enum PanelSizingMode { Fixed, Automatic, Spring }
    public enum ViewStyle { Default, Standard, Office2007 }

    public class UltraStatusBar : StatusStrip
    {
        private readonly PanelsCollection panels;

        public UltraStatusBar()
        {
            panels = new PanelsCollection(this);
        }

        public PanelsCollection Panels { get { return panels; } }
        public UIElementBorderStyle BorderStylePanel { get; set; }
        public ViewStyle ViewStyle { get; set; }

        public new DefaultableBoolean SizeGripVisible
        {
            get { return base.SizingGrip ? DefaultableBoolean.True : DefaultableBoolean.False; }
            set { base.SizingGrip = value != DefaultableBoolean.False; }
        }
    }

    public class PanelsCollection
    {
        private readonly UltraStatusBar bar;

        internal PanelsCollection(UltraStatusBar bar)
        {
            this.bar = bar;
        }

        /// <summary>
        /// The style is ignored in this stub: each panel starts as a status label and becomes a
        /// hosted control only when Control is set, whereas the library decides a panel's kind from
        /// its style.
        /// </summary>
        public UltraStatusPanel Add(string key, PanelStyle style)
        {
            UltraStatusPanel panel = new UltraStatusPanel(key);
            bar.Items.Add(panel.Item);
            return panel;
        }
    }

    public class UltraStatusPanel
    {
        internal ToolStripItem Item;

        internal UltraStatusPanel(string key)
        {
            Key = key;
            Item = new ToolStripStatusLabel { Name = key, TextAlign = System.Drawing.ContentAlignment.MiddleLeft };
        }

        public string Key { get; private set; }

        public string Text
        {
            get { return Item.Text; }
            set { Item.Text = value; }
        }

        public bool Visible
        {
            get { return Item.Available; }
            set { Item.Available = value; }
        }

        public int MinWidth
        {
            get { return Item.Width; }
            // In this stub the value becomes the panel's fixed width with autosizing off, unlike
            // the library, where it is only the smallest width the panel may take.
            set
            {
                Item.AutoSize = false;
                Item.Width = value;
            }
        }

        public PanelSizingMode SizingMode
        {
            set
            {
                ToolStripStatusLabel label = Item as ToolStripStatusLabel;
                if (label != null) label.Spring = value != PanelSizingMode.Fixed;
            }
        }

        // The control takes the panel's place in the status bar.
        public Control Control
        {
            set
            {
                ToolStripControlHost host = new ToolStripControlHost(value) { Name = Key, AutoSize = false, Width = Item.Width, Available = Item.Available };
                ToolStrip strip = Item.Owner;
                if (strip != null) strip.Items.Insert(strip.Items.IndexOf(Item), host);
                if (strip != null) strip.Items.Remove(Item);
                Item.Dispose();
                Item = host;
            }
        }
    }
}
