using System;

namespace CommonComponents.Uc.Cab.Extension
{
    /// <summary>
    /// Holds a registered provider, possibly weakly, with its registration data.
    /// </summary>
    public interface IProviderContainer
    {
        Guid UniqId { get; }

        string Id { get; }

        bool Enabled { get; set; }

        /// <summary>
        /// True once the provider is gone and the container waits to be removed.
        /// </summary>
        bool WaiteRemove { get; }

        Type RegisterAsType { get; }

        Type ProviderType { get; }

        object Provider { get; }

        bool TryGet(out object provider);
    }

    public interface IProviderContainer<TRegisterAs> : IProviderContainer
    {
        new TRegisterAs Provider { get; }

        bool TryGet(out TRegisterAs provider);
    }
}
