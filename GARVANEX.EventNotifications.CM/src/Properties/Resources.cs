/*
 * Reads the notification panel image by name from the assembly's embedded resources through one
 * ResourceManager, which is created when the class is first used.
 */
namespace GARVANEX.EventNotifications.CM.Properties
{
    /// <summary>
    /// Ресурсы модуля: изображение панели уведомлений.
    /// </summary>
    internal static class Resources
    {
        private static readonly global::System.Resources.ResourceManager resourceManager =
            new global::System.Resources.ResourceManager("GARVANEX.EventNotifications.CM.Properties.Resources", typeof(Resources).Assembly);

        internal static System.Drawing.Bitmap note4
        {
            // GetObject returns null for an unknown name, and the cast then yields a null Bitmap.
            get { return (System.Drawing.Bitmap)resourceManager.GetObject("note4"); }
        }
    }
}
