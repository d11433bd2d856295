namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Progress bar style
    /// </summary>
    /// <remarks>Values should be kept in sync with values of the <see cref="System.Windows.Forms.ProgressBarStyle"/></remarks>
    public enum UcProgressBarStyle
    {
        /// <summary>
        /// Blocks
        /// </summary>
        Blocks,
        /// <summary>
        /// Solid bar without strips
        /// </summary>
        Continuous,
        /// <summary>
        /// Marquee style
        /// </summary>
        Marquee

    };
}
