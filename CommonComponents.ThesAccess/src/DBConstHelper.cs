/// <summary>
/// Groups three database scheme names as compile-time string constants.
/// </summary>
internal class DBConstHelper
{
    public const string BsUdtSchemeName = "GARVANEX_BLOB_STORAGE";
    public const string RosiUdtSchemeName = "GARVANEX_ROSI_OBJECT";
    public const string PFSchemeName = "GARVANEX_PROCESSFLOW";
}
