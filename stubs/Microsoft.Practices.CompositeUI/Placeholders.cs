// Stand-in namespaces of CAB (Microsoft.Practices.CompositeUI.*) that this code imports but takes no type from;
// each holds one internal placeholder so that the using directives resolve.
namespace Microsoft.Practices.CompositeUI.UIElements
{
    internal static class Placeholder
    {
    }
}

namespace Microsoft.Practices.CompositeUI.ComponentModel
{
    internal static class Placeholder
    {
    }
}

namespace Microsoft.Practices.CompositeUI.EventBroker
{
    internal static class Placeholder
    {
    }
}
