// Stand-in for the Infragistics CAB kit's smart-part infos (Infragistics.Practices.CompositeUI.WinForms):
// UltraDockSmartPartInfo (pane title, description, image, preferred group, pane style) and
// UltraExplorerBarSmartPartInfo (group title and image).
using System.Drawing;
using Infragistics.Win.UltraWinDock;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public class UltraDockSmartPartInfo : SmartPartInfo
    {
        public Image Image { get; set; }

        /// <summary>Key of the pane group the smart part should go to.</summary>
        public string PreferredGroup { get; set; }

        public ChildPaneStyle DefaultPaneStyle { get; set; }
    }

    public class UltraExplorerBarSmartPartInfo : SmartPartInfo
    {
        public Image Image { get; set; }
    }
}
