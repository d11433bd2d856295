using System;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace CommonComponents.EventNotifications
{
    /// <summary>
    /// SID of the account an identity stands for. Mono has no Windows SIDs (WindowsIdentity.User throws there), so on
    /// Unix the account is named by the "Unix user" SID form S-1-22-1-&lt;uid&gt; of the process's user.
    /// </summary>
    internal static class UserSid
    {
        internal static bool IsUnix
        {
            get { return Environment.OSVersion.Platform == PlatformID.Unix; }
        }

        internal static string Of(WindowsIdentity identity)
        {
            if (!IsUnix)
                return identity.User == null ? null : identity.User.Value;
            return "S-1-22-1-" + getuid();
        }

        [DllImport("libc")]
        private static extern uint getuid();
    }
}
