/*
 * Supplies the account name of the current Windows identity as the dispatcher's name.
 */
using System.Security.Principal;

namespace GARVANEX.EventNotifications
{
    static class DispatcherInfoProvider
    {
        internal static string Name
        {
            get
            {
                return WindowsIdentity.GetCurrent().Name;
            }
        }
    }
}
