/*
 * Holds the verification event name that both the raising strategy and the handling strategy use.
 */
namespace GARVANEX.Common.Hosting
{
  class NamesOfEvents
  {
    public const string HostVerificationEventName = "ApplicationHost.Verify";
  }
}
