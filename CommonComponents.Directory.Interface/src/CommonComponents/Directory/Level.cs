namespace CommonComponents.Directory
{
    /// <summary>
    /// Levels run from central office at 1 to local inspections at 5; Unknown is 0, so an unset
    /// value reads as Unknown.
    /// </summary>
    public enum Level
    {
        /// <summary>
        /// Неопределенный уровень
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// ЦА
        /// </summary>
        CA = 1,

        /// <summary>
        /// ЦОД
        /// </summary>
        DPC = 2,

        /// <summary>
        /// УФНС
        /// </summary>
        UFNS = 3,

        /// <summary>
        /// ИФНС
        /// </summary>
        IFNS = 4,

        /// <summary>
        /// МИФНС
        /// </summary>
        MIFNS = 5
    }
}
