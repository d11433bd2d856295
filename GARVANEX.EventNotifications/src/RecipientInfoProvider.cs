/*
 * Static accessors for details of the current Windows user: the local application data folder, the
 * account name and the SID. The name and SID are read from a newly fetched identity on every
 * access.
 */
using System;
using System.Security.Principal;


namespace GARVANEX.EventNotifications
{
    internal static class RecipientInfoProvider
    {
        internal static string ApplicationDataFolder
        {
            get { return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData); }
        }

        internal static string Name
        {
            get { return WindowsIdentity.GetCurrent().Name; }
        }

        internal static string SID
        {
            get { return CommonComponents.EventNotifications.UserSid.Of(WindowsIdentity.GetCurrent()); }
        }
    }

}
