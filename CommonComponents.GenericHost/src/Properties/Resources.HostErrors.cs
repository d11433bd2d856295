/*
 * Exposes two host error messages as properties. Each property looks up its string by name in the
 * class's ResourceManager, using resourceCulture, on every read, and a missing resource yields
 * null.
 */
namespace CommonComponents.GenericHost.Properties
{
    internal partial class Resources
    {
        internal static string GH_ApplicationHostIsNotLoaded {
            get {
                return ResourceManager.GetString("GH_ApplicationHostIsNotLoaded", resourceCulture);
            }
        }
        internal static string GH_HostEngineServiceIsNotActivated {
            get {
                return ResourceManager.GetString("GH_HostEngineServiceIsNotActivated", resourceCulture);
            }
        }
    }
}
