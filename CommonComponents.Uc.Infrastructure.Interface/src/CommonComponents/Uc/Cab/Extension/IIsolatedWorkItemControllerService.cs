namespace CommonComponents.Uc.Cab.Extension
{
    /// <summary>
    /// Set up by the parent of isolated WorkItems: gives each new <see cref="IsolatedWorkItem"/> its own services.
    /// </summary>
    public interface IIsolatedWorkItemControllerService
    {
        void InitializeServices(IsolatedWorkItem isolatedWorkItem);

        /// <summary>
        /// True when the isolated WorkItem must not see the <see cref="LocalOnlyAttribute"/> services above it.
        /// </summary>
        bool HideParent { get; }
    }
}
