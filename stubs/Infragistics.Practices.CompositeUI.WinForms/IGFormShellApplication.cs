// Stand-in for the Infragistics CAB kit's IGFormShellApplication<TWorkItem, TShell>
// (Infragistics.Practices.CompositeUI.WinForms): CAB's FormShellApplication life cycle, and the ink button
// setting that subclasses give through ProvideInkSupport (no ink input here, so nothing reads it).
using System.Windows.Forms;
using Infragistics.Win;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.WinForms;

namespace Infragistics.Practices.CompositeUI.WinForms
{
    public abstract class IGFormShellApplication<TWorkItem, TShell> : FormShellApplication<TWorkItem, TShell>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        protected virtual ShowInkButton ProvideInkSupport
        {
            get { return ShowInkButton.Default; }
        }
    }
}
