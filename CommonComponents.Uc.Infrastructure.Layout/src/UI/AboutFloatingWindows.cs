/*
 * The command handler builds the AboutInfoPanel on first use and reuses the same window
 * afterwards. A close by the user is cancelled and turned into hiding, so the window and its panel
 * survive between commands.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Layout.UI.About;

namespace CommonComponents.Uc.Infrastructure.Layout.UI
{
    /// <summary>
    /// Floating window "О программе" over the shell: shows the <see cref="AboutInfoPanel"/> of the
    /// active subsystem. Closing it only hides it.
    /// </summary>
    [RegisterPublishers("command: UnifiedClient.CAI.Interface.UcShowAboutButton")]
    public class AboutFloatingWindows : Form
    {
        private WorkItem workItem;
        private AboutInfoPanel aboutPanel;

        public AboutFloatingWindows()
        {
            Text = "О программе";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new System.Drawing.Size(420, 300);
        }

        /// <summary>
        /// Injected when the window is added to a work item. The handler uses it to create the
        /// panel and to find the owner form.
        /// </summary>
        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { workItem = value; }
        }

        [CommandHandler("command: UnifiedClient.CAI.Interface.UcShowAboutButton")]
        public void UcShowAboutButtonCommandHandler(object sender, EventArgs e)
        {
            if (aboutPanel == null)
            {
                // AddNew registers the panel among the work item's smart parts, so it receives its
                // dependencies before it is placed on the form.
                aboutPanel = workItem.SmartParts.AddNew<AboutInfoPanel>();
                Controls.Add(aboutPanel);
            }

            if (Visible)
            {
                // A window that is already visible refreshes its panel for the subsystem active
                // now and is brought to the front.
                aboutPanel.ShowActiveSubsystemAbout();
                Activate();
            }
            else
            {
                // The owner is the form holding the layout workspace, which keeps this window
                // above that form.
                Owner = ((Control)workItem.Workspaces["LayoutWorkspace"]).FindForm();
                Show();
            }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a close by the user is turned into hiding; closes for other reasons, such as
            // application exit, go ahead.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
