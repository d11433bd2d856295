namespace CommonComponents.GenericHost.Contract
{
    // Imported by 027 and 024; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.GenericHost.AppHost.Contract
{
    // Imported by 027 and 024; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
