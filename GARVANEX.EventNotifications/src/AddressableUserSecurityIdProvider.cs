/*
 * Resolves the current Windows identity into a Recipient. It rejects identities that have no SID,
 * and those that cannot be addressed: anonymous, guest, and system accounts unless UserSid.IsUnix
 * is set.
 */
using System;
using System.Security.Principal;

using CommonComponents.EventNotifications;


namespace GARVANEX.EventNotifications
{
    internal class AddressableUserSecurityIdProvider : IAddressableUserIdProvider
    {
        public Recipient GetCurrentUser()
        {
            WindowsIdentity windowsIdentity = WindowsIdentity.GetCurrent();

            // A null identity or an empty SID throws before the addressability checks run.
            if (windowsIdentity == null ||
                string.IsNullOrEmpty(UserSid.Of(windowsIdentity)))
            {
                throw new InvalidOperationException(Messages.InvalidOperationExceptionCannotGetCurrentUserSid);
            }

            if (windowsIdentity.IsAnonymous ||
                windowsIdentity.IsGuest ||
                (windowsIdentity.IsSystem && !UserSid.IsUnix))
            {
                throw new InvalidOperationException(Messages.InvalidOperationExceptionUserSidNotAddressable);
            }

            return new Recipient(windowsIdentity);
        }
    }
}
