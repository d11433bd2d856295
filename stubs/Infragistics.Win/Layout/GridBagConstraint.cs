// Stand-in for Infragistics.Win.Layout: the cell and anchor of a control in a grid-bag layout, and
// the alignments of a flow layout (the managers are in Infragistics.Win.Misc).
namespace Infragistics.Win.Layout
{
    public enum AnchorType { Center, NorthWest }

    public enum DefaultableFlowLayoutAlignment { Default, Near, Center, Far }

    public class GridBagConstraint
    {
        public int OriginX { get; set; }
        public int OriginY { get; set; }
        public AnchorType Anchor { get; set; }
    }
}
