// The images are blank (their files are missing); NOTIFY is a short silent sound.
namespace CommonComponents.Uc.Infrastructure.Layout.Properties {
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    internal class Resources {

        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null))
                    resourceMan = new global::System.Resources.ResourceManager("CommonComponents.Uc.Infrastructure.Layout.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static string MessageBox_Information {
            get { return ResourceManager.GetString("MessageBox_Information"); }
        }

        internal static string MessageBox_Warning {
            get { return ResourceManager.GetString("MessageBox_Warning"); }
        }

        internal static string MessageBox_Error {
            get { return ResourceManager.GetString("MessageBox_Error"); }
        }

        internal static string MessageBox_Question {
            get { return ResourceManager.GetString("MessageBox_Question"); }
        }

        internal static string Str_ShellLayoutViewOptionsName {
            get { return ResourceManager.GetString("Str_ShellLayoutViewOptionsName"); }
        }

        internal static string Str_ShellLayoutViewOptionsDescription {
            get { return ResourceManager.GetString("Str_ShellLayoutViewOptionsDescription"); }
        }

        internal static string Str_LocalizationFileNotFound {
            get { return ResourceManager.GetString("Str_LocalizationFileNotFound"); }
        }

        internal static string Str_LocalizationError {
            get { return ResourceManager.GetString("Str_LocalizationError"); }
        }

        internal static System.Drawing.Bitmap imgAddFavorite {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("imgAddFavorite"); }
        }

        internal static System.Drawing.Bitmap imgRemoveFavorite {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("imgRemoveFavorite"); }
        }

        internal static System.Drawing.Bitmap imgRefresh {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("imgRefresh"); }
        }

        internal static System.Drawing.Bitmap imgCopy {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("imgCopy"); }
        }

        internal static System.Drawing.Bitmap imgGearView {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("imgGearView"); }
        }

        internal static System.Drawing.Bitmap folder_open {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("folder_open"); }
        }

        internal static System.Drawing.Bitmap find {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("find"); }
        }

        internal static System.Drawing.Bitmap Note {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("Note"); }
        }

        internal static System.Drawing.Bitmap NoteDel {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("NoteDel"); }
        }

        internal static System.Drawing.Bitmap gear_time {
            get { return (System.Drawing.Bitmap)ResourceManager.GetObject("gear_time"); }
        }

        internal static System.IO.MemoryStream NOTIFY {
            get { return new System.IO.MemoryStream((byte[])ResourceManager.GetObject("NOTIFY")); }
        }
    }
}
