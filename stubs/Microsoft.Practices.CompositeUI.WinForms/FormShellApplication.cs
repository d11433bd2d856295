// Stand-in for CAB's FormShellApplication<TWorkItem, TShell> (Microsoft.Practices.CompositeUI.WinForms): the
// shell form is built in the root WorkItem (RootWorkItem.Items.AddNew<TShell>()) before the modules load, then
// AfterShellCreated; Start runs Application.Run(Shell).
using System.Windows.Forms;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public abstract class FormShellApplication<TWorkItem, TShell> : CabApplication<TWorkItem>
        where TWorkItem : WorkItem, new()
        where TShell : Form
    {
        private TShell shell;

        public TShell Shell
        {
            get { return shell; }
        }

        protected override void OnRootWorkItemInitialized()
        {
            shell = RootWorkItem.Items.AddNew<TShell>();
            AfterShellCreated();
        }

        protected virtual void AfterShellCreated()
        {
        }

        protected override void Start()
        {
            Application.Run(Shell);
        }
    }
}
