/// <summary>
/// Holds database module scheme names as compile-time constants; changing a value changes which
/// scheme callers address.
/// </summary>
internal class DBConstHelper
{
    /// <summary>
    /// Название модуля БД "Файловое хранилище"
    /// </summary>
    public const string BsUdtSchemeName = "GARVANEX_BLOB_STORAGE";


    /// <summary>
    /// РОСИ. Объектная БД
    /// </summary>
    public const string RosiUdtSchemeName = "GARVANEX_ROSI_OBJECT";


    /// <summary>
    /// КСС ТС erib
    /// </summary>
    public const string TsUdtSchemeName = "GARVANEX_MTR_TS";


    /// <summary>
    /// Scheme name of the process flow module.
    /// </summary>
    public const string PFSchemeName = "GARVANEX_PROCESSFLOW";
}
