/*
 * Carries one time span for host verification; the private setter keeps it fixed after
 * construction.
 */
using System;

namespace CommonComponents.Hosting
{
    public class HostVerificationSettings
    {
        public HostVerificationSettings(TimeSpan verificationTimeInterval)
        {
            VerificationTimeInterval = verificationTimeInterval;
        }

        public TimeSpan VerificationTimeInterval { get; private set; }
    }
}
