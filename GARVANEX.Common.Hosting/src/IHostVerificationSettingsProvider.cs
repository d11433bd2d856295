/*
 * Contract for a provider that returns HostVerificationSettings on request.
 */
using CommonComponents.Hosting;

namespace GARVANEX.Common.Hosting
{
    public interface IHostVerificationSettingsProvider
    {
        HostVerificationSettings GetHostVerificationSettings();
    }
}
