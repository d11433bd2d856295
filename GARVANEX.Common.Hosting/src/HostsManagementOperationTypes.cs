/*
 * Internal enum of hosts-management operations, with None as the zero value.
 */
namespace GARVANEX.Common.Hosting
{
  internal enum HostsManagementOperationTypes
  {
    None,
    ReloadAllLogicalHosts,
    ShutDown,
  } ;
}
