using System;
using Microsoft.Practices.CompositeUI;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// Provides information about a loadable UnifiedClient instance.
    /// </summary>
    public sealed class UnifiedClientInfo
    {
        /// <summary>
        /// Initializes a new instance of <see cref="UnifiedClientInfo"/>.
        /// </summary>
        /// 
        /// <param name="publicId">The public identifier of the UnifiedClient instance.</param>
        /// <param name="name">The common user friendly name of the UnifiedClient</param>
        /// <param name="workItem">The WorkItem the current UnifiedClient instance is loaded into.</param>
        /// <param name="commandCallerConstructor">Constructs commands that will automatically set up a working environment.</param>
        /// <param name="primaryVirtualSubsystem">The primary virtual subsystem of the UnifiedClient instance.</param>
        /// <param name="featureContext">Specifies which functionality the UnifiedClient is willing to accept from the outside world.</param>
        public UnifiedClientInfo(Guid publicId, string name, WorkItem workItem,
            ICommandCallerConstructor commandCallerConstructor,
            PrivateSubsystemInstanceInfoView primaryVirtualSubsystem,
            UcFeatureContext featureContext)
        {
            // Guid.Empty counts as a missing identifier and is rejected with
            // ArgumentNullException, the same exception used for null arguments.
            if (publicId == Guid.Empty)
            {
                throw new ArgumentNullException("publicId");
            }

            // An empty name is rejected just like a null one, so Name is never empty on a
            // constructed instance.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }

            if (workItem == null)
            {
                throw new ArgumentNullException("workItem");
            }

            if (commandCallerConstructor == null)
            {
                throw new ArgumentNullException("commandCallerConstructor");
            }

            if (featureContext == null)
            {
                throw new ArgumentNullException("featureContext");
            }

            // The checks run in a different order from the parameter list, so when several
            // arguments are bad, the first one reported follows this order.
            if (primaryVirtualSubsystem == null)
            {
                throw new ArgumentNullException("primaryVirtualSubsystem");
            }

            // All properties have private setters and are set only here, so after construction
            // every reference is non-null and the instance never changes.
            PublicId = publicId;
            Name = name;
            WorkItem = workItem;
            CommandCallerConstructor = commandCallerConstructor;
            FeatureContext = featureContext;
            PrimaryVirtualSubsystem = primaryVirtualSubsystem;
        }

        /// <summary>
        /// Gets the public identifier of the UnifiedClient instance.
        /// </summary>
        public Guid PublicId { get; private set; }

        /// <summary>
        /// Gets the common user friendly name of the UnifiedClient
        /// </summary>
        public string Name { get; private set; }

        /// <summary>
        /// Gets the WorkItem the current UnifiedClient instance is loaded into.
        /// </summary>
        public WorkItem WorkItem { get; private set; }

        /// <summary>
        /// Gets a <see cref="ICommandCallerConstructor"/>
        /// </summary>
        public ICommandCallerConstructor CommandCallerConstructor { get; private set; }

        /// <summary>
        /// Gets a <see cref="UcFeatureContext"/>
        /// </summary>
        public UcFeatureContext FeatureContext { get; private set; }

        /// <summary>
        /// Gets the primary virtual subsystem of the UnifiedClient instance.
        /// </summary>
        public PrivateSubsystemInstanceInfoView PrimaryVirtualSubsystem { get; private set; }
    }
}
