// Stand-in for Infragistics.Win.UIElement: the tree of drawn parts of a control, used to find what
// lies under a point (ElementFromPoint) and which part contains it (GetAncestor).
using System;
using System.Collections.Generic;
using System.Drawing;

namespace Infragistics.Win
{
    public class UIElement
    {
        private readonly List<UIElement> childElements = new List<UIElement>();

        public UIElement(UIElement parent, Rectangle rect, object selectableItem)
        {
            Parent = parent;
            Rect = rect;
            SelectableItem = selectableItem;
            if (parent != null) parent.childElements.Add(this);
        }

        public UIElement Parent { get; private set; }
        public Rectangle Rect { get; set; }
        public object SelectableItem { get; private set; }
        public List<UIElement> ChildElements { get { return childElements; } }

        // The deepest element under the point, or null when the point lies outside this one.
        public UIElement ElementFromPoint(Point point)
        {
            if (!Rect.Contains(point)) return null;
            foreach (UIElement child in childElements)
            {
                UIElement hit = child.ElementFromPoint(point);
                if (hit != null) return hit;
            }
            return this;
        }

        // This element or the nearest one above it of the given type.
        public UIElement GetAncestor(Type type)
        {
            for (UIElement e = this; e != null; e = e.Parent)
                if (type.IsInstanceOfType(e)) return e;
            return null;
        }
    }
}
