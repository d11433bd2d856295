namespace CommonComponents.GenericHost.Contract
{
    // Imported by CommonComponents.Uc.Infrastructure and CommonComponents.Templates; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.GenericHost.AppHost.Contract
{
    // Imported by CommonComponents.Uc.Infrastructure and CommonComponents.Templates; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
