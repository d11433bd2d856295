/*
 * Five operations on providers and a default key, numbered 0 through 4.
 */
namespace CommonComponents.GenericHost.Configuration
{
  public enum ProviderOperationEnum : int
  {
      AddProvider,
      RemoveProvider,
      SetDefaultKey,
      ClearDefaultKey,
      ClearProviders,
  }
}
