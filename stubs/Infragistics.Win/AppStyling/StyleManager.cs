// Stand-in for Infragistics.Win.AppStyling.StyleManager: loads an application style library file.
// Styles are looks only here; the file is read and must be well-formed XML.
using System.Xml;

namespace Infragistics.Win.AppStyling
{
    public static class StyleManager
    {
        public static void Load(string fileName)
        {
            new XmlDocument().Load(fileName);
        }
    }
}
