namespace GARVANEX.Common.Localization
{
    // Imported by ConfigurationHostVerificationSettingsProvider; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.Common.Strategies.Settings
{
    // Imported by PhysicalHostStarter; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
