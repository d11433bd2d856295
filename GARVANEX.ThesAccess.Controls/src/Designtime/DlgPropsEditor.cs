/*
 * UITypeEditor subclass with no overrides, so base editor behaviour applies.
 */
using System.ComponentModel.Design;

namespace GARVANEX.ThesAccess.Controls.Designtime
{
    class DlgPropsEditor : System.Drawing.Design.UITypeEditor
    {
    }
}
