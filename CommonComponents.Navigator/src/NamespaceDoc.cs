namespace CommonComponents.Navigator.Properties
{
    // Imported by ClientNavigatorControl.Commands.cs; the module's resources are Properties/Resources.resx; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Navigator.Contract
{
    // Imported by ClientNavigatorControl; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Navigator.CommunicationContract
{
    // Imported by ClientNavigatorControl, DisplaySettings, SecondaryNavigatorInfo; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Navigator.Services
{
    // Imported by ClientNavigatorControl.Commands.cs; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Communication.Contract
{
    // Imported by ClientNavigatorControl.SettingsGrid.cs, DisplaySettings, SecondaryNavigatorInfo; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Communication.Infrastructure
{
    // Imported by ClientNavigatorControl.ResultsGrid.cs; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Cab.Components
{
    // Imported by ClientNavigatorControl.Conditions.cs; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Cab.Infrastructure
{
    // Imported by ClientNavigatorControl.Conditions.cs; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Cab.Event
{
    // Imported by ClientNavigatorControl.Conditions.cs; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Templates.Commands
{
    // Imported by ClientNavigatorControl.Conditions.cs; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Utils.Threading
{
    // Imported by ClientNavigatorControl; no project folder owns it; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Shared.Auth
{
    // Imported by ClientNavigatorControl; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}

namespace CommonComponents.Uc.Infrastructure.Interface.Services.Forms
{
    // Imported by NavigatorForm; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
