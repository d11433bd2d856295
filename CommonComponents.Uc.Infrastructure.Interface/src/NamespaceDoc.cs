namespace CommonComponents.Uc.Infrastructure.Interface.Exceptions
{
    // Imported by CommonComponents.Uc.Infrastructure.Layout and CommonComponents.Uc.Infrastructure; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.Playlist
{
    // Imported by CommonComponents.Uc.Infrastructure's ShellForm; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.DocTemplates
{
    // Imported by CommonComponents.Uc.Infrastructure's ShellForm; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.Services.Presentation
{
    // Imported by CommonComponents.Uc.Infrastructure's WindowInfoCollection; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
