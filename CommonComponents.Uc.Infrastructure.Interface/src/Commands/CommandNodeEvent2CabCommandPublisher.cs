using System;
using Microsoft.Practices.CompositeUI.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Commands
{
	/// <summary>
	/// Event publishing about the synchronization between <see cref="CommandNode"/> and <see cref="Microsoft.Practices.CompositeUI.Commands.Command"/>.
	/// </summary>
	public class CommandNodeEvent2CabCommandPublisher : CommandNodeEventPublisherBase
	{
		/// <summary>
		/// Never null after construction; Enabled and FireEvent read it directly.
		/// </summary>
		private Command command;

		/// <summary>
		/// Creates a <see cref="T:CommandNodeEvent2CabCommandPublisher"/> instance.
		/// </summary>
		public CommandNodeEvent2CabCommandPublisher(string key, global::Microsoft.Practices.CompositeUI.Commands.Command command)
			: base(key)
		{
			if (command == null)
			{
				throw new System.ArgumentNullException("command");
			}

			this.command = command;
		}

		/// <summary>
		/// When this property is true, the <see cref="FireEvent"/> method has an effect.
		/// </summary>
		public override bool Enabled
		{
			get => this.command.Status == CommandStatus.Enabled;

			// Assigning true enables the command; assigning false disables it.
			set
			{
				if (value)
				{
					this.command.Status = CommandStatus.Enabled;
				}
				else
				{
					this.command.Status = CommandStatus.Disabled;
				}
			}
		}

		/// <summary>
		/// Fires the event about the synchronization.
		/// </summary>
		/// <param name="sender">Sender of the event.</param>
		/// <param name="eventArgs">Event args.</param>
		public override void FireEvent(object sender, CommandNodeEventArgs eventArgs)
		{
			// The null check runs before the Enabled check, so a null eventArgs throws even while
			// the command is disabled.
			if (eventArgs == null)
			{
				throw new System.ArgumentNullException("eventArgs");
			}

			// Reads the command status on every call, so status changes made elsewhere on the
			// command take effect at once.
			if (Enabled)
			{
				this.command.Execute(sender, eventArgs);
			}
		}
	}
}
