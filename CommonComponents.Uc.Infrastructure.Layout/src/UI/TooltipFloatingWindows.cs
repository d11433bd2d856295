/*
 * Shows a small owned tool window with the tooltip of the current presentation context, and hides
 * it on the next press of the toggle command. Both dependencies arrive by property injection and
 * must be set before the first command, because the handler reads the visual state service and the
 * WorkItem's workspaces. A user close only hides the form, so one instance is toggled for its
 * whole life.
 */
using System;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Layout.UI
{
    /// <summary>
    /// Floating tooltip window over the shell, switched on and off by the "Подсказка" button: shows
    /// the tooltip (or else the description) of the active window, or of the unified client when no
    /// window is active.
    /// </summary>
    [RegisterPublishers("command: UnifiedClient.CAI.Interface.UcToggleTooltipButton")]
    public class TooltipFloatingWindows : Form
    {
        private WorkItem workItem;
        private IUcVisualStateInternalService visualStateService;
        private Label tooltipLabel;

        public TooltipFloatingWindows()
        {
            // The label fills the whole client area and its padding keeps the text 6 pixels from
            // the edges.
            tooltipLabel = new Label { Dock = DockStyle.Fill, Padding = new Padding(6) };
            Controls.Add(tooltipLabel);
            Text = "Подсказка";
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            ShowInTaskbar = false;
            // Manual start position lets the Location set in the handler take effect instead of a
            // default placement.
            StartPosition = FormStartPosition.Manual;
            ClientSize = new System.Drawing.Size(300, 120);
        }

        [ServiceDependency]
        public WorkItem WorkItem
        {
            set { workItem = value; }
        }

        [ServiceDependency]
        public IUcVisualStateInternalService VisualStateService
        {
            set { visualStateService = value; }
        }

        [CommandHandler("command: UnifiedClient.CAI.Interface.UcToggleTooltipButton")]
        public void UcToggleTooltipButtonCommandHandler(object sender, EventArgs e)
        {
            if (Visible)
            {
                Hide();
                return;
            }

            // The active window's context wins and the unified client's context is the fallback;
            // when both are null the label is emptied.
            PresentationContext context = visualStateService.ActiveWindowPresentationContext ?? visualStateService.UnifiedClientPresentationContext;
            // Example: a context with an empty ToolTipText and the description "Orders" shows
            // "Orders"; a non-empty tooltip always wins over the description.
            tooltipLabel.Text = context == null ? string.Empty
                : !string.IsNullOrEmpty(context.ToolTipText) ? context.ToolTipText : context.WindowDescription;

            // The workspace registered as "LayoutWorkspace" is cast to Control, so it must be a
            // WinForms control; FindForm gives the form that holds it, or null.
            Form shell = ((Control)workItem.Workspaces["LayoutWorkspace"]).FindForm();
            // Owning the form keeps the window above the shell and minimizes it with the shell.
            Owner = shell;
            if (shell != null)
                Location = new System.Drawing.Point(shell.Right - Width - 20, shell.Top + 160);
            Show();
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);
            // Only a close by the user becomes a hide, so the toggle can show the same window
            // again; closes for other reasons, such as application exit, go through.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }
    }
}
