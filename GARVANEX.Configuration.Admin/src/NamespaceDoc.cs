namespace GARVANEX.Configuration.Server.Contract
{
    // Imported by RunScenarioService; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.Configuration.Client
{
    // Imported by RunScenarioService; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.Configuration.Admin.Entities
{
    // Imported by NewConfigVersionView; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace GARVANEX.Common.Services
{
    // Imported by NewConfigVersionView; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
