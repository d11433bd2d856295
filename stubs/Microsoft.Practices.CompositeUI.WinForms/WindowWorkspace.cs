// Stand-in for CAB's WindowWorkspace (Microsoft.Practices.CompositeUI.WinForms): each smart part in its own form
// owned by the given one, set up from its WindowSmartPartInfo (other infos give Title and Description through
// OnConvertFrom); a modal one is shown with ShowDialog. Closing the form takes the smart part out of it again.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.Practices.CompositeUI.SmartParts;

namespace Microsoft.Practices.CompositeUI.WinForms
{
    public class WindowWorkspace : IWorkspace
    {
        private readonly Form owner;
        private readonly Dictionary<object, Form> windows = new Dictionary<object, Form>();

        public WindowWorkspace(Form owner)
        {
            this.owner = owner;
        }

        public ReadOnlyCollection<object> SmartParts
        {
            get { return new List<object>(windows.Keys).AsReadOnly(); }
        }

        public void Show(object smartPart)
        {
            Show(smartPart, null);
        }

        public void Show(object smartPart, ISmartPartInfo smartPartInfo)
        {
            Form window;
            if (windows.TryGetValue(smartPart, out window))
            {
                window.Activate();
                return;
            }
            ISmartPartInfoProvider provider = smartPart as ISmartPartInfoProvider;
            ISmartPartInfo given = smartPartInfo ?? (provider == null ? null : provider.GetSmartPartInfo(typeof(WindowSmartPartInfo)));
            WindowSmartPartInfo info = given as WindowSmartPartInfo ?? OnConvertFrom(given);
            Control control = (Control)smartPart;
            window = new Form();
            window.Text = info.Title;
            window.ControlBox = info.ControlBox;
            window.MaximizeBox = info.MaximizeBox;
            window.MinimizeBox = info.MinimizeBox;
            window.FormBorderStyle = info.FormBorderStyle;
            window.StartPosition = info.StartPosition;
            window.ShowInTaskbar = info.ShowInTaskBar;
            window.AcceptButton = info.AcceptButton;
            window.CancelButton = info.CancelButton;
            window.ClientSize = new Size(info.Width > 0 ? info.Width : control.Width, info.Height > 0 ? info.Height : control.Height);
            if (info.Location != Point.Empty)
                window.Location = info.Location;
            control.Dock = DockStyle.Fill;
            window.Controls.Add(control);
            window.FormClosed += delegate
            {
                window.Controls.Remove(control);
                windows.Remove(smartPart);
            };
            windows.Add(smartPart, window);
            if (info.Modal)
            {
                window.ShowDialog(owner);
                window.Dispose();
            }
            else
                window.Show(owner);
        }

        /// <summary>
        /// No SmartPartActivated event is raised here, unlike CAB's workspaces, so code that
        /// listens for it is never called.
        /// </summary>
        public void Activate(object smartPart)
        {
            Form window;
            if (windows.TryGetValue(smartPart, out window))
                window.Activate();
        }

        /// <summary>
        /// No SmartPartClosing event is raised here, so a close cannot be cancelled, unlike CAB's
        /// workspaces; the FormClosed handler set up in Show then takes the smart part out of the
        /// dictionary.
        /// </summary>
        public void Close(object smartPart)
        {
            Form window;
            if (windows.TryGetValue(smartPart, out window))
                window.Close();
        }

        /// <summary>The window settings for an info that is not a WindowSmartPartInfo (or none).</summary>
        protected virtual WindowSmartPartInfo OnConvertFrom(ISmartPartInfo source)
        {
            WindowSmartPartInfo info = new WindowSmartPartInfo();
            if (source != null)
            {
                info.Title = source.Title;
                info.Description = source.Description;
            }
            return info;
        }
    }
}
