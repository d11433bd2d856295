// Stand-in for the Infragistics CAB kit's IGFormShellApplication<TWorkItem, TShell>
// (Infragistics.Practices.CompositeUI.WinForms): CAB's FormShellApplication life cycle. Its ProvideInkSupport
// property (of type Infragistics.Win.ShowInkButton) comes when the Infragistics.Win stand-in is there.
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public abstract class IGFormShellApplication<TWorkItem, TShell> : FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
    }
}
