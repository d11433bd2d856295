// Stand-in for the Infragistics CAB kit's smart-part infos (Infragistics.Practices.CompositeUI.WinForms):
// UltraDockSmartPartInfo (pane title, description, image, preferred group; DefaultPaneStyle, of type
// Infragistics.Win.UltraWinDock.ChildPaneStyle, comes with the UltraWinDock stand-in) and UltraExplorerBarSmartPartInfo.
using System.Drawing;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraDockSmartPartInfo : SmartPartInfo
    {
        public Image Image { get; set; }

        /// <summary>Key of the pane group the smart part should go to.</summary>
        public string PreferredGroup { get; set; }
    }

    public class UltraExplorerBarSmartPartInfo : SmartPartInfo
    {
        public Image Image { get; set; }
    }
}
