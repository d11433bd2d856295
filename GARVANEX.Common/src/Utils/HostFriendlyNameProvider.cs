using CommonComponents.GenericHost;

namespace GARVANEX.Common.Utils
{
	/// <summary>
	/// Предоставляет понятие "хоста"
	/// </summary>
	public static class HostFriendlyNameProvider
	{
		private const string UndefinedHostName = "<имя хоста не определено>";

		/// <summary>
		/// Any exception from reading Host.Current is treated as no host, so asking for the name
		/// never throws from this check.
		/// </summary>
		private static bool IsHostDefined()
		{
			try
			{
				return Host.Current != null;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Возвращает локализованное имя текущего приложения
		/// </summary>
		public static string NameOfCurrentHost
		{
			// Host.Current is read a second time here, outside the guard, so a failure after the
			// check still throws.
			get { return !IsHostDefined() ? UndefinedHostName : Host.Current.CurrentStatusInfo.HostName; }
		}		
	}
}
