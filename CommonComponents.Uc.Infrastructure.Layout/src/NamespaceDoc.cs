namespace CommonComponents.Uc.Infrastructure.Layout.Views
{
    // Imported by Module; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Layout.Presenters
{
    // Imported by Module; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Layout.Services
{
    // Imported by NavigationTreeProvider; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Cab.Context
{
    // Imported by ScenarioViewPresenter; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Cab.Resource
{
    // Imported by ScenarioViewPresenter; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Cab.Helpers.LinkSetting
{
    // Imported by TaskWindowWorkspaceView; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Shared.EnvironmentSupport
{
    // Imported by TaskWindowWorkspaceView; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Shared.ExceptionHandling
{
    // Imported by TaskWindowWorkspaceView; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
