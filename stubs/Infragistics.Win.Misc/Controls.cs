// Stand-in for the Infragistics.Win.Misc controls UltraButton, UltraLabel, UltraPanel, UltraGroupBox,
// UltraExpandableGroupBox(+Panel): the WinForms Button, Label, Panel and GroupBox with an Appearance.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, Etched, Header, UltraFlat }
    public enum GroupBoxExpansionIndicator { Default, None, Near, Far }
    public enum GroupBoxHeaderPosition { Default, TopInsideBorder, TopOnBorder }
    public enum GroupBoxViewStyle { Default, Office2003, Office2007, XP }

    public class UltraButton : Button
    {
        private Appearance appearance;

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set
            {
                appearance = value;
                value.ApplyTo(this);
                Image = value.Image as Image;
            }
        }
    }

    public class UltraLabel : Label
    {
        private Appearance appearance;

        /// <summary>The padding around the text: Width on the left and right, Height above and below.</summary>
        public new Size Padding
        {
            get { return new Size(base.Padding.Left, base.Padding.Top); }
            set { base.Padding = new System.Windows.Forms.Padding(value.Width, value.Height, value.Width, value.Height); }
        }

        public Appearance Appearance
        {
            get { return appearance ?? (appearance = new Appearance()); }
            set
            {
                appearance = value;
                value.ApplyTo(this);
                Image = value.Image as Image;
            }
        }
    }

    // Children go into ClientArea, a panel that fills this one. An AutoSize panel is as tall as the
    // controls docked at the top and bottom of its client area, and follows their height.
    public class UltraPanel : Panel
    {
        private readonly Panel clientArea = new Panel { Dock = DockStyle.Fill };

        public UltraPanel()
        {
            Controls.Add(clientArea);
            clientArea.Layout += delegate
            {
                if (AutoSize && Parent != null && GetPreferredSize(Size.Empty).Height != Height) Parent.PerformLayout();
            };
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            int height = Padding.Vertical;
            foreach (Control child in clientArea.Controls)
                if (child.Dock == DockStyle.Top || child.Dock == DockStyle.Bottom) height += child.Height;
            return new Size(Width, height);
        }

        public Panel ClientArea { get { return clientArea; } }

        public Appearance Appearance
        {
            set
            {
                value.ApplyTo(this);
                BackgroundImage = value.ImageBackground;
            }
        }
    }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public GroupBoxBorderStyle BorderStyle { get; set; }

        public Appearance Appearance
        {
            set { value.ApplyTo(this); }
        }

        /// <summary>A Header box (its callers give it no caption) keeps no caption row: its children sit inside a 1 px border, none at the top.</summary>
        public override Rectangle DisplayRectangle
        {
            get { return BorderStyle == GroupBoxBorderStyle.Header ? new Rectangle(1, 0, Width - 2, Height - 1) : base.DisplayRectangle; }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    // A group box that folds to its caption when Expanded is false; a click on the caption toggles it.
    public class UltraExpandableGroupBox : UltraGroupBox
    {
        private bool expanded = true;
        private Size expandedSize;

        public event EventHandler ExpandedStateChanged;

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                if (!value) expandedSize = Size;
                expanded = value;
                Height = value ? expandedSize.Height : Font.Height + 6;
                foreach (Control child in Controls) child.Visible = value;
                if (ExpandedStateChanged != null) ExpandedStateChanged(this, EventArgs.Empty);
            }
        }

        public Size ExpandedSize
        {
            get { return expanded ? Size : expandedSize; }
            set
            {
                expandedSize = value;
                if (expanded) Size = value;
            }
        }

        public GroupBoxExpansionIndicator ExpansionIndicator { get; set; }
        public GroupBoxHeaderPosition HeaderPosition { get; set; }
        public GroupBoxViewStyle ViewStyle { get; set; }
        public bool UseAppStyling { get; set; }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Y < Font.Height + 6) Expanded = !Expanded;
        }
    }

    public class UltraExpandableGroupBoxPanel : Panel
    {
        public UltraExpandableGroupBoxPanel()
        {
            Dock = DockStyle.Fill;
        }
    }
}
