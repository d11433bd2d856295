using System;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
	/// <summary>
	/// Internal view of <see cref="PrivateSubsystemInstanceInfo"/>.
	/// </summary>
	public sealed class PrivateSubsystemInstanceInfoView : PrivateSubsystemInstanceInfo
	{
		#region Private Fields

		/// <summary>
		/// Never null after construction; every permitted member forwards to it.
		/// </summary>
		private PrivateSubsystemInstanceInfo internalInfo;

		#endregion Private Fields

		#region Ctors

		/// <summary>
		/// Creates a <see cref="T:PrivateSubsystemInstanceInfoView"/> instance.
		/// </summary>
		public PrivateSubsystemInstanceInfoView(PrivateSubsystemInstanceInfo internalInfo)
		{
			if (internalInfo == null)
			{
				throw new ArgumentNullException("internalInfo");
			}

			this.internalInfo = internalInfo;
		}

		#endregion Ctors

		/// <summary>
		/// Gets the public, globally known id.
		/// </summary>
		public override Guid PublicId => this.internalInfo.PublicId;

		/// <summary>
		/// Marks the instance as initialized, and how the first subsystem workitem was created.
		/// </summary>
		/// <param name="subsystemWorkItem">The work item owning the instance, which was crated by the associated <see cref="T:ISubsystemInstanceProvider"/>.</param>
		public override void MarkInitialized(WorkItem subsystemWorkItem) => throw new InvalidOperationException();

		/// <summary>
		/// Gets an value indicating whether this instance is initialized - namely the first subsystem work item is created.
		/// </summary>
		public override bool Initialized => this.internalInfo.Initialized;

		/// <summary>
		/// Gets the <see cref="T:ISubsystemInstanceProvider"/> which created this instance.
		/// </summary>
		public override ISubsystemInstanceProvider Provider => this.internalInfo.Provider;

		/// <summary>
		/// Gets the private id of the instance.
		/// </summary>
		public override Guid PrivateId => throw new InvalidOperationException();

		/// <summary>
		/// Gets the Subsystem work item which owns, or will own this instance.
		/// </summary>
		public override WorkItem SubsystemWorkItem => this.internalInfo.SubsystemWorkItem;

		/// <summary>
		/// Gets the <see cref="ICommandCallerConstructor "/> object, which will be transferred to the first subsystem WorkItem.
		/// </summary>
		/// <remarks>Do not use it in the provider logic.</remarks>
		public override ICommandCallerConstructor CommandCallerConstructor => this.internalInfo.CommandCallerConstructor;

		/// <summary>
		/// Gets the Subsystem info context object, which will be transferred to the first subsystem WorkItem.
		/// </summary>
		/// <remarks>Modications of this instance has no effect on the DI behavior.</remarks>
		public override SubsystemInstanceInfoContext Info => this.internalInfo.Info;

		/// <summary>
		/// Actually not used.
		/// </summary>
		public override bool IsRealSubsystem => this.internalInfo.IsRealSubsystem;

		/// <summary>
		/// Collection of the <see cref="NavigationNodeContext"/> which are published by the subsystem.
		/// </summary>
		public override ICollection<NavigationNodeContext> PublishedNodes
		{
			// Returns the inner collection itself, so items can still be changed through it even
			// though replacing it is refused.
			get => this.internalInfo.PublishedNodes;

			// A different exception type from the other blocked members:
			// UnauthorizedAccessException, not InvalidOperationException.
			set => throw new System.UnauthorizedAccessException();
		}
	}
}
