namespace CommonComponents.Exceptions
{
    // Imported by CommonComponents.Uc.Infrastructure's services; no project folder owns it. A namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Tasks
{
    // Imported by CommonComponents.Uc.Infrastructure's services; no project folder owns it. A namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Library.Resources
{
    // Imported by ShellForm; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
