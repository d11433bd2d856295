namespace GARVANEX.Configuration.Admin.Constants
{
	/// <summary>
	/// Константы имён менеджера ресурсов
	/// </summary>
	static public class ResourceManagerNames
	{
		/// <summary>
		/// This value is used as a lookup key, so it must match the registered name exactly,
		/// including its spelling.
		/// </summary>
		public const string Configuration = "RecourceManager: GARVANEX.Configuration.Admin";
	}
}
