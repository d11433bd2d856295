// Stand-in for Infragistics.Win.Misc.UltraFlowLayoutManager and UltraGridBagLayoutManager: components
// that lay out the children of their ContainerControl, in one centred row or in a grid of cells.
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win.Layout;

namespace Infragistics.Win.Misc
{
    public abstract class LayoutManagerBase : Component, ISupportInitialize
    {
        private Control containerControl;

        protected LayoutManagerBase(IContainer container)
        {
            if (container != null) container.Add(this);
        }

        public Control ContainerControl
        {
            get { return containerControl; }
            set
            {
                if (containerControl != null) containerControl.Layout -= OnContainerLayout;
                containerControl = value;
                if (value != null) value.Layout += OnContainerLayout;
            }
        }

        private void OnContainerLayout(object sender, LayoutEventArgs e)
        {
            LayoutContainer(containerControl.DisplayRectangle);
        }

        protected abstract void LayoutContainer(Rectangle area);

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }
    }

    public class UltraFlowLayoutManager : LayoutManagerBase
    {
        public UltraFlowLayoutManager(IContainer container) : base(container) { }

        public DefaultableFlowLayoutAlignment HorizontalAlignment { get; set; }
        public DefaultableFlowLayoutAlignment VerticalAlignment { get; set; }

        /// <summary>
        /// The library's flow manager takes its gaps from its own properties and wraps controls
        /// onto further rows. Here the gap is a fixed 6 pixels and every visible control stays in
        /// one row, even past the edge of the area.
        /// </summary>
        protected override void LayoutContainer(Rectangle area)
        {
            const int gap = 6;
            int width = -gap;
            foreach (Control c in ContainerControl.Controls)
                if (c.Visible) width += c.Width + gap;
            int x = area.Left + Offset(HorizontalAlignment, area.Width - width);
            foreach (Control c in ContainerControl.Controls)
            {
                if (!c.Visible) continue;
                c.Location = new Point(x, area.Top + Offset(VerticalAlignment, area.Height - c.Height));
                x += c.Width + gap;
            }
        }

        private static int Offset(DefaultableFlowLayoutAlignment alignment, int free)
        {
            return alignment == DefaultableFlowLayoutAlignment.Center ? free / 2 : alignment == DefaultableFlowLayoutAlignment.Far ? free : 0;
        }
    }

    // Columns are as wide as their widest control and rows as tall as their tallest; the grid is
    // centred in the container, as when no column or row has a weight.
    public class UltraGridBagLayoutManager : LayoutManagerBase
    {
        private readonly Dictionary<Control, GridBagConstraint> constraints = new Dictionary<Control, GridBagConstraint>();

        public UltraGridBagLayoutManager(IContainer container) : base(container) { }

        public void SetGridBagConstraint(Control control, GridBagConstraint constraint)
        {
            constraints[control] = constraint;
        }

        /// <summary>
        /// Only OriginX, OriginY and a Center anchor of each constraint are read here. In the
        /// library a control can also span several cells and stretch or share the spare space by
        /// weight.
        /// </summary>
        protected override void LayoutContainer(Rectangle area)
        {
            int columns = 0, rows = 0;
            foreach (GridBagConstraint c in constraints.Values)
            {
                columns = System.Math.Max(columns, c.OriginX + 1);
                rows = System.Math.Max(rows, c.OriginY + 1);
            }
            int[] widths = new int[columns], heights = new int[rows];
            foreach (KeyValuePair<Control, GridBagConstraint> pair in constraints)
            {
                widths[pair.Value.OriginX] = System.Math.Max(widths[pair.Value.OriginX], pair.Key.Width);
                heights[pair.Value.OriginY] = System.Math.Max(heights[pair.Value.OriginY], pair.Key.Height);
            }
            int left = area.Left + (area.Width - Sum(widths, columns)) / 2;
            int top = area.Top + (area.Height - Sum(heights, rows)) / 2;
            foreach (KeyValuePair<Control, GridBagConstraint> pair in constraints)
            {
                Control c = pair.Key;
                int x = left + Sum(widths, pair.Value.OriginX);
                int y = top + Sum(heights, pair.Value.OriginY);
                if (pair.Value.Anchor == AnchorType.Center)
                {
                    x += (widths[pair.Value.OriginX] - c.Width) / 2;
                    y += (heights[pair.Value.OriginY] - c.Height) / 2;
                }
                c.Location = new Point(x, y);
            }
        }

        private static int Sum(int[] values, int count)
        {
            int sum = 0;
            for (int i = 0; i < count; i++) sum += values[i];
            return sum;
        }
    }
}
