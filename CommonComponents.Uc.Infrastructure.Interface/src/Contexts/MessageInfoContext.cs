using System;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Windows.Forms;
using CommonComponents.Shared;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// Context with Message information.
	/// </summary>
	public class MessageInfoContext : IDataContext
	{
		#region Private Fields

		private DataContextRoWrapper internalContext;
		private DataContextHelper context;

		#endregion Private Fields

		#region Ctors

		/// <summary>
		/// Creates a <see cref="T:MessageInfoContext"/> instance.
		/// </summary>
		public MessageInfoContext()
			: this(null)
		{
		}

		/// <summary>
		/// Creates a <see cref="T:MessageInfoContext"/> instance with the given caption and message.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="message">The message.</param>
		public MessageInfoContext(string caption, string message)
			: this(null)
		{
			// The chained constructor runs first, so SaveToUcEventLog is already true when these
			// are assigned.
			this.Caption = caption;
			this.Message = message;
		}

		/// <summary>
		/// Creates a <see cref="T:MessageInfoContext"/> instance with the given caption, message and category.
		/// </summary>
		/// <param name="caption">The caption.</param>
		/// <param name="message">The message.</param>
		/// <param name="category">The category.</param>
		public MessageInfoContext(string caption, string message, MessageCategory category)
			: this(null)
		{
			this.Caption = caption;
			this.Message = message;
			this.Category = category;
		}
		/// <summary> 
		/// Creates a <see cref="T:MessageInfoContext"/> instance. 
		/// </summary>
		public MessageInfoContext(IDataContext parentContext)
		{
			string name = "Context: CommonComponents.Uc.MessageInfoContext";

			// The last argument is true, so the parent context is hidden; items of parentContext
			// are not seen through this context's lookups.
			this.context = new DataContextHelper(new DataContext(name, parentContext, true));
			// Callers using the IDataContext interface go through the read-only wrapper, which
			// allows adding items; the typed properties below write through the inner helper
			// instead.
			var options = new DataContextRoWrapperOptions { CanAddItem = true };
			this.internalContext = new DataContextRoWrapper(this.context, options);

			// This is the only default set explicitly; logging to the UcEventLog is on unless
			// turned off after construction.
			this.SaveToUcEventLog = true;
		}

		#endregion Ctors

		#region SmartPartMessageDetails interface

		/// <summary>
		/// The <see cref="Guid"/> object of the SmartPart instance.
		/// </summary>
		public Guid SmartPartId
		{
			// Each property reaches its item by name through Acquire on every get and set, so the
			// name string is the only link between getter and setter; both must stay identical.
			get => this.context.Acquire<Guid>("SmartPartId").ContextItemValue;
			set => this.context.Acquire<Guid>("SmartPartId").ContextItemValue = value;
		}

		/// <summary>
		/// The caption.
		/// </summary>
		public string Caption
		{
			// The item name string is the key; renaming it on only one accessor would split the
			// value into two items.
			get => this.context.Acquire<string>("Caption").ContextItemValue;
			set => this.context.Acquire<string>("Caption").ContextItemValue = value;
		}

		/// <summary>
		/// The message.
		/// </summary>
		public string Message
		{
			get => this.context.Acquire<string>("Message").ContextItemValue;
			set => this.context.Acquire<string>("Message").ContextItemValue = value;
		}

		/// <summary>
		/// Information, Warning or Error.
		/// </summary>
		public MessageCategory Category
		{
			get => this.context.Acquire<MessageCategory>("Category").ContextItemValue;
			set => this.context.Acquire<MessageCategory>("Category").ContextItemValue = value;
		}

		/// <summary>
		/// Specifies the mode of the message.
		/// </summary>
		public MessageDisplayMode DisplayMode
		{
			get => this.context.Acquire<MessageDisplayMode>("DisplayMode").ContextItemValue;
			set => this.context.Acquire<MessageDisplayMode>("DisplayMode").ContextItemValue = value;
		}

		/// <summary>
		/// The icon of the Windows MessageBox. Only this is used instead of Category parameters, if the DisplayMode parameters is Native.
		/// </summary>
		public MessageBoxIcon MessageBoxIcon
		{
			get => this.context.Acquire<MessageBoxIcon>("MessageBoxIcon").ContextItemValue;
			set => this.context.Acquire<MessageBoxIcon>("MessageBoxIcon").ContextItemValue = value;
		}

		/// <summary>
		/// Specifies whether the message is to be logged into the UcEventLog.
		/// </summary>
		public bool SaveToUcEventLog
		{
			get => this.context.Acquire<bool>("SaveToUcEventLog").ContextItemValue;
			set => this.context.Acquire<bool>("SaveToUcEventLog").ContextItemValue = value;
		}

		/// <summary>
		/// Specifies whether the message is to be logged into the client EventLog.
		/// </summary>
		public bool SaveToClientLog
		{
			get => this.context.Acquire<bool>("SaveToClientLog").ContextItemValue;
			set => this.context.Acquire<bool>("SaveToClientLog").ContextItemValue = value;
		}

		/// <summary>
		/// Specifies whether the message is to be logged into the server log.
		/// </summary>
		public bool SaveToServerLog
		{
			get => this.context.Acquire<bool>("SaveToServerLog").ContextItemValue;
			set => this.context.Acquire<bool>("SaveToServerLog").ContextItemValue = value;
		}

		/// <summary>
		/// Auto close delay for InPlaceMessage.
		/// </summary>
		public TimeSpan AutoCloseDelay
		{
			get => this.context.Acquire<TimeSpan>("AutoCloseDelay").ContextItemValue;
			set => this.context.Acquire<TimeSpan>("AutoCloseDelay").ContextItemValue = value;
		}

		/// <summary>
		/// Configures the buttons of the messagebox. Only this is used instead of Category parameters, if the DisplayMode parameters is Native.
		/// </summary>
		public MessageBoxButtons Buttons
		{
			get => this.context.Acquire<MessageBoxButtons>("Buttons").ContextItemValue;
			set => this.context.Acquire<MessageBoxButtons>("Buttons").ContextItemValue = value;
		}

		/// <summary>
		/// Configures the default button of the MessageBox. Only this is used instead of Category parameters, if the DisplayMode parameters is Native.
		/// </summary>
		public MessageBoxDefaultButton DefaultButton
		{
			get => this.context.Acquire<MessageBoxDefaultButton>("DefaultButton").ContextItemValue;
			set => this.context.Acquire<MessageBoxDefaultButton>("DefaultButton").ContextItemValue = value;
		}

		/// <summary>
		/// Only for native messagebox. Set to true, if message shown without parent. Otherwise set to false.
		/// </summary>
		public bool ParentlessForm
		{
			get => this.context.Acquire<bool>("ParentlessForm").ContextItemValue;
			set => this.context.Acquire<bool>("ParentlessForm").ContextItemValue = value;
		}

        /// <summary>
        /// Specifies the accept button on a native form mode message box.
        /// </summary>
        public IButtonControl AcceptButton
        {
            get => this.context.Acquire<IButtonControl>("AcceptButton").ContextItemValue;
			set => this.context.Acquire<IButtonControl>("AcceptButton").ContextItemValue = value;
		}

        /// <summary>
        /// Specifies the cancel button on a native form mode message box.
        /// </summary>
        public IButtonControl CancelButton
        {
            get => this.context.Acquire<IButtonControl>("CancelButton").ContextItemValue;
			set => this.context.Acquire<IButtonControl>("CancelButton").ContextItemValue = value;
		}

        /// <summary>
        /// Set the border style of the message dialog form.
        /// </summary>
        public FormBorderStyle FormBorderStyle
        {
            get => this.context.Acquire<FormBorderStyle>("FormBorderStyle").ContextItemValue;
			set => this.context.Acquire<FormBorderStyle>("FormBorderStyle").ContextItemValue = value;
		}

        /// <summary>
        /// Specifies the state of the message dialog form.
        /// </summary>
        public FormWindowState FormWindowState
        {
            get => this.context.Acquire<FormWindowState>("FormWindowState").ContextItemValue;
			set => this.context.Acquire<FormWindowState>("FormWindowState").ContextItemValue = value;
		}

        /// <summary>
        /// Specifies the message dialog form's start position on the screen.
        /// </summary>
        public FormStartPosition FormStartPosition
        {
            get => this.context.Acquire<FormStartPosition>("FormStartPosition").ContextItemValue;
			set => this.context.Acquire<FormStartPosition>("FormStartPosition").ContextItemValue = value;
		}

        /// <summary>
        /// Set to indicate if the message dialog should be shown in the taskbar.
        /// </summary>
        public bool ShowInTaskBar
        {
            get => this.context.Acquire<bool>("ShowInTaskBar").ContextItemValue;
			set => this.context.Acquire<bool>("ShowInTaskBar").ContextItemValue = value;
		}

        /// <summary>
        /// Image file to be shown beside of the message text.
        /// </summary>
        public Image Image
        {
            get => this.context.Acquire<Image>("Image").ContextItemValue;
			set => this.context.Acquire<Image>("Image").ContextItemValue = value;
		}

		/// <summary>
		/// Auditory signal to be played before the message shown. Can be set to either a System.IO.Stream or a byte[] array of
		/// of wav file content or the value null to mute the beep.
		/// </summary>
		public object Sound
		{
			// Typed as object, so a Stream, a byte array or null all pass here without a type
			// check.
			get => this.context.Acquire<object>("Sound").ContextItemValue;
			set => this.context.Acquire<object>("Sound").ContextItemValue = value;
		}

		/// <summary>
		/// The answer of the messagebox.
		/// </summary>
		public DialogResult DialogResult
		{
			get => this.context.Acquire<DialogResult>("DialogResult").ContextItemValue;
			set => this.context.Acquire<DialogResult>("DialogResult").ContextItemValue = value;
		}

		/// <summary>
		/// This collection specifies the acceptable results on the message box. For instance: when the user clicks on the ok button, but
		/// the acceptable result are: result-ok | result-yes, then the dialog result pretends as the acceptance of the dialog.
		/// </summary>
		public Collection<DialogResult> AcceptableDialogResults
		{
			get
			{
				// The getter stores a new empty collection when none is present, so it never
				// returns null and later calls return that same stored instance.
				var item = this.context.Acquire<Collection<DialogResult>>("AcceptableDialogResults");
				item.ContextItemValue = item.ContextItemValue ?? new Collection<DialogResult>();
				return item.ContextItemValue;
			}
		}

		/// <summary>
		/// Returns the logical value of whether the result of the message dialog is acceptable or not.
		/// </summary>
		/// <returns></returns>
		public bool Success() => this.AcceptableDialogResults.Contains(this.DialogResult);

		#endregion SmartPartMessageDetails interface

		#region IDataContext interface

		/// <summary>
		/// The interface members go through the read-only wrapper, while the typed properties use
		/// the inner helper directly.
		/// </summary>
		string IDataContext.Name => this.internalContext.Name;

		bool IDataContext.HideParentContext => this.internalContext.HideParentContext;

		IDataContext IDataContext.ParentContext => this.internalContext.ParentContext;

		IDataContext IDataContext.CreateChildContext(string name) => this.internalContext.CreateChildContext(name);

		IDataContext IDataContext.CreateChildContext(string name, bool hideParentContext) => this.internalContext.CreateChildContext(name, hideParentContext);

		int IDataContext.Count => this.internalContext.Count;

		void IDataContext.Clear() => this.internalContext.Clear();

		bool IDataContext.IsReadOnly => this.internalContext.IsReadOnly;

		void IDataContext.Add(IDataContextItem item) => this.internalContext.Add(item);

		bool IDataContext.Remove(IDataContextItem item) => this.internalContext.Remove(item);

		bool IDataContext.Remove(string name) => this.internalContext.Remove(name);

		bool IDataContext.Contains(string name) => this.internalContext.Contains(name);

		bool IDataContext.Contains(string name, bool localOnly) => this.internalContext.Contains(name, localOnly);

		bool IDataContext.Contains(IDataContextItem item, bool localOnly) => this.internalContext.Contains(item, localOnly);

		IDataContextItem IDataContext.GetItem(string name) => this.internalContext.GetItem(name);

		IDataContextItem IDataContext.GetItem(string name, bool localOnly) => this.internalContext.GetItem(name, localOnly);

		bool IDataContext.TryGetItem(string name, out IDataContextItem item) => this.internalContext.TryGetItem(name, out item);

		bool IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item) => this.internalContext.TryGetItem(name, localOnly, out item);

		System.Collections.Generic.ICollection<IDataContextItem> IDataContext.Collection => this.internalContext.Collection;

		bool IDataContext.IsDisposed => this.internalContext.IsDisposed;

		System.Collections.Generic.IEnumerator<IDataContextItem> System.Collections.Generic.IEnumerable<IDataContextItem>.GetEnumerator() => this.internalContext.GetEnumerator();

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator() => this.internalContext.GetEnumerator();

		#endregion IDataContext interface
	}
}
