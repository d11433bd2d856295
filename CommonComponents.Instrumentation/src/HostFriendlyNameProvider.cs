using CommonComponents.GenericHost;

namespace CommonComponents.Instrumentation
{
    /// <summary>
    /// Supplies the host name for log entries without ever letting a host lookup failure escape
    /// into logging code.
    /// </summary>
    internal static class HostFriendlyNameProvider
    {
    	/// <summary>
    	/// Gets a string representing the host name.  
    	/// Returns an empty string if the host name cannot be determined.
    	/// </summary>
    	public static string NameOfCurrentHost
    	{
    		get
    		{
                // Any failure reading the host status, including a missing current host, yields an
                // empty name instead of an exception.
                try
                {
                    return Host.Current.CurrentStatusInfo.HostName;
                }
                catch
                {
                    return string.Empty;
                }
    		}
    	}
    }
}
