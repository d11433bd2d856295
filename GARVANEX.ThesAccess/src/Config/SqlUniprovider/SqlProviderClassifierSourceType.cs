namespace GARVANEX.ThesAccess.Config.SqlUniprovider
{
    /// <summary>
    /// Описывает тип источника данных.
    /// </summary>
    public enum SqlProviderClassifierSourceType
    {
        /// <summary>
        /// Тип источника данных - таблица или видимое представление.
        /// </summary>
        TableOrView = 0,

        /// <summary>
        /// Тип источника данных - процедура.
        /// </summary>
        Procedure = 1
    }
}
