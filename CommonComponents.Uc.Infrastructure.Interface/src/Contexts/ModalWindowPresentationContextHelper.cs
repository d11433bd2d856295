using System;
using System.Windows.Forms;
using System.Drawing;
using CommonComponents.Shared;
using Microsoft.Practices.CompositeUI.WinForms;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Provides helper methods to ease modalwindow context presentation operations.
    /// </summary>
    public class ModalWindowPresentationContextHelper
    {
        private DataContextHelper context;

        /// <summary>
        /// Determines whether the give context is a modal window presentation context.
        /// </summary>
        /// <param name="context"><see cref="PresentationContext"/>.</param>
        /// <returns>true if is modal window presentation context, otherwise false.</returns>
        public static bool IsModalWindowPresentationContext(PresentationContext context)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            DataContextHelper helper = new DataContextHelper(context);
            bool isModalWidnowPresentationContext;
            // A missing flag counts as false; lookups with true are limited to this context and do
            // not look in parent contexts.
            if (!helper.TryGetContextItemValue<bool>("ModalWindowPresentationContext", true, out isModalWidnowPresentationContext))
            {
                return false;
            }

            return isModalWidnowPresentationContext;
        }

        /// <summary>
        /// Fills the window smart part information with the parameters given in the
        /// modal window presentation context.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="smartPartInfo">The info on the window smart part.</param>
        public static void FillWindowSmartPartInfo(PresentationContext context, WindowSmartPartInfo smartPartInfo)
        {
            // A context that was never marked, either by constructing this helper or by setting
            // the flag, is rejected.
            if (!IsModalWindowPresentationContext(context)) { throw new InvalidOperationException(); }
            if (smartPartInfo == null) { throw new ArgumentNullException("smartPartInfo"); }

            // Building the helper writes its default values into the context for every key that is
            // not already set.
            ModalWindowPresentationContextHelper helper = new ModalWindowPresentationContextHelper(context);

            smartPartInfo.ControlBox = helper.ControlBox;
            // Title and description come from the PresentationContext itself, not from this
            // helper's keys.
            smartPartInfo.Description = context.WindowDescription;
            smartPartInfo.Height = helper.Height;
            smartPartInfo.Location = helper.Location;
            smartPartInfo.MaximizeBox = helper.MaximizeBox;
            smartPartInfo.MinimizeBox = helper.MinimizeBox;
            smartPartInfo.Modal = helper.Modal;
            smartPartInfo.Title = context.WindowTitle;
            smartPartInfo.Width = helper.Width;
            smartPartInfo.StartPosition = helper.StartPosition;
            smartPartInfo.ShowInTaskBar = helper.ShowInTaskbar;
            smartPartInfo.AcceptButton = helper.AcceptButton;
            smartPartInfo.CancelButton = helper.CancelButton;
            smartPartInfo.FormBorderStyle = helper.FormBorderStyle;
        }

        /// <summary>
        /// Initializes a new instance of <see cref="ModalWindowPresentationContextHelper"/> with the given the context.
        /// </summary>
        /// <param name="context"><see cref="PresentationContext"/>.</param>
        public ModalWindowPresentationContextHelper(PresentationContext context)
        {
            if (context == null) { throw new ArgumentNullException("context"); }

            this.context = new DataContextHelper(context);
            // Constructing the helper marks the context as modal, so
            // IsModalWindowPresentationContext returns true from then on for this context.
            this.context.Acquire<bool>("ModalWindowPresentationContext", true).ContextItemValue = true;

            // Defaults are written only for keys that are missing, so values already stored by an
            // earlier helper on the same context are kept.
            if (!this.context.Contains("ModalWindowPresentationContextHelper.StartPosition", true))
            {
                // Location, Width, Height, Modal and the buttons get no default here, so they keep
                // the default of their type unless a caller sets them.
                StartPosition = FormStartPosition.WindowsDefaultLocation;
            }

            if (!this.context.Contains("ModalWindowPresentationContextHelper.MinimizeBox", true))
            {
                MinimizeBox = true;
            }

            if (!this.context.Contains("ModalWindowPresentationContextHelper.MaximizeBox", true))
            {
                MaximizeBox = true;
            }

            if (!this.context.Contains("ModalWindowPresentationContextHelper.ControlBox", true))
            {
                ControlBox = true;
            }

            if (!this.context.Contains("ModalWindowPresentationContextHelper.ShowInTaskbar", true))
            {
                ShowInTaskbar = true;
            }

            if (!this.context.Contains("ModalWindowPresentationContextHelper.FormBorderStyle", true))
            {
                FormBorderStyle = FormBorderStyle.Sizable;
            }
        }

        #region Properties

        /// <summary>
        /// Gets or sets the modal window's location.
        /// </summary>
        public Point Location
        {
            // Each key carries the "ModalWindowPresentationContextHelper." prefix and must match
            // the string in the constructor's Contains check, or the default would overwrite a
            // stored value.
            get { return context.Acquire<Point>("ModalWindowPresentationContextHelper.Location", true).ContextItemValue; }
            set { context.Acquire<Point>("ModalWindowPresentationContextHelper.Location", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the modal windows' width.
        /// </summary>
        public int Width
        {
            get { return context.Acquire<int>("ModalWindowPresentationContextHelper.Width", true).ContextItemValue; }
            set { context.Acquire<int>("ModalWindowPresentationContextHelper.Width", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the modal windows' height.
        /// </summary>
        public int Height
        {
            get { return context.Acquire<int>("ModalWindowPresentationContextHelper.Height", true).ContextItemValue; }
            set { context.Acquire<int>("ModalWindowPresentationContextHelper.Height", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the window can be minimized.
        /// </summary>
        public bool MinimizeBox
        {
            get { return context.Acquire<bool>("ModalWindowPresentationContextHelper.MinimizeBox", true).ContextItemValue; }
            set { context.Acquire<bool>("ModalWindowPresentationContextHelper.MinimizeBox", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the window can be maximized.
        /// </summary>
        public bool MaximizeBox
        {
            get { return context.Acquire<bool>("ModalWindowPresentationContextHelper.MaximizeBox", true).ContextItemValue; }
            set { context.Acquire<bool>("ModalWindowPresentationContextHelper.MaximizeBox", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indiciating if the control box should be displayed.
        /// </summary>
        public bool ControlBox
        {
            get { return context.Acquire<bool>("ModalWindowPresentationContextHelper.ControlBox", true).ContextItemValue; }
            set { context.Acquire<bool>("ModalWindowPresentationContextHelper.ControlBox", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating if the window is opened modaly.
        /// </summary>
        public bool Modal
        {
            get { return context.Acquire<bool>("ModalWindowPresentationContextHelper.Modal", true).ContextItemValue; }
            set { context.Acquire<bool>("ModalWindowPresentationContextHelper.Modal", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the window's initial location and position.
        /// </summary>
        public FormStartPosition StartPosition
        {
            get { return context.Acquire<FormStartPosition>("ModalWindowPresentationContextHelper.StartPosition", true).ContextItemValue; }
            set { context.Acquire<FormStartPosition>("ModalWindowPresentationContextHelper.StartPosition", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the form has a Taskbar entry.
        /// </summary>
        public bool ShowInTaskbar
        {
            get { return context.Acquire<bool>("ModalWindowPresentationContextHelper.ShowInTaskbar", true).ContextItemValue; }
            set { context.Acquire<bool>("ModalWindowPresentationContextHelper.ShowInTaskbar", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the accept button of the modal window.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get { return context.Acquire<IButtonControl>("ModalWindowPresentationContextHelper.AcceptButton", true).ContextItemValue; }
            set { context.Acquire<IButtonControl>("ModalWindowPresentationContextHelper.AcceptButton", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the cancel button of the modal window.
        /// </summary>
        public IButtonControl CancelButton
        {
            get { return context.Acquire<IButtonControl>("ModalWindowPresentationContextHelper.CancelButton", true).ContextItemValue; }
            set { context.Acquire<IButtonControl>("ModalWindowPresentationContextHelper.CancelButton", true).ContextItemValue = value; }
        }

        /// <summary>
        /// Gets or sets the modal window's border style.
        /// </summary>
        public FormBorderStyle FormBorderStyle
        {
            get { return context.Acquire<FormBorderStyle>("ModalWindowPresentationContextHelper.FormBorderStyle", true).ContextItemValue; }
            set { context.Acquire<FormBorderStyle>("ModalWindowPresentationContextHelper.FormBorderStyle", true).ContextItemValue = value; }
        }
        #endregion
    }
}
