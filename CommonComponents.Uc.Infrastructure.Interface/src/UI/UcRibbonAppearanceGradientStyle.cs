/*
 * Lists gradient styles for ribbon appearance, numbered 0 to 38 with no gaps. Default is zero, so
 * an unset field means Default.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.UI
{
    public enum UcRibbonAppearanceGradientStyle
    {
        Default = 0,
        None = 1,
        Vertical = 2,
        Horizontal = 3,
        BackwardDiagonal = 4,
        ForwardDiagonal = 5,
        HorizontalBump = 6,
        VerticalBump = 7,
        Circular = 8,
        Rectangular = 9,
        Elliptical = 10,
        /// <summary>
        /// The Glass members are ordered by side (Top, Bottom, Left, Right) and then by suffix 20,
        /// 37, 50, so GlassTop20 is 11 and GlassRight50 is 22. The Bright set from 23 repeats that
        /// order, each 12 higher.
        /// </summary>
        GlassTop20 = 11,
        GlassTop37 = 12,
        GlassTop50 = 13,
        GlassBottom20 = 14,
        GlassBottom37 = 15,
        GlassBottom50 = 16,
        GlassLeft20 = 17,
        GlassLeft37 = 18,
        GlassLeft50 = 19,
        GlassRight20 = 20,
        GlassRight37 = 21,
        GlassRight50 = 22,
        GlassTop20Bright = 23,
        GlassTop37Bright = 24,
        GlassTop50Bright = 25,
        GlassBottom20Bright = 26,
        GlassBottom37Bright = 27,
        GlassBottom50Bright = 28,
        GlassLeft20Bright = 29,
        GlassLeft37Bright = 30,
        GlassLeft50Bright = 31,
        GlassRight20Bright = 32,
        GlassRight37Bright = 33,
        GlassRight50Bright = 34,
        /// <summary>
        /// The last four add a 50 glass overlay to a direction, alternating Horizontal and
        /// Vertical.
        /// </summary>
        HorizontalWithGlassTop50 = 35,
        VerticalWithGlassRight50 = 36,
        HorizontalWithGlassBottom50 = 37,
        VerticalWithGlassLeft50 = 38
    }
}
