namespace CommonComponents.Uc.Infrastructure.Interface.Exceptions
{
    // Imported by 026 and 027; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.Playlist
{
    // Imported by 027's ShellForm; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.DocTemplates
{
    // Imported by 027's ShellForm; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.Services.Presentation
{
    // Imported by 027's WindowInfoCollection; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
