/*
 * Extends IPublishedService with shutdown and reload-all-logical-hosts calls, each taking an
 * initiator name and a reason.
 */
using System;
using CommonComponents.GenericHost;

namespace CommonComponents.Hosting
{
    public interface IHostsManagementService : IPublishedService
    {
        void ShutDown(String initiatorFriendlyName, String reason);
        void ReloadAllLogicalHosts(String initiatorFriendlyName, String reason);
    }
}
