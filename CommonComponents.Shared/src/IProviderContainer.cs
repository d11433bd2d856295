/*
 * Wraps one provider together with a container Guid, a provider id, a registration type and the
 * actual type. The wrapper can be enabled or disabled and reports a pending removal. The generic
 * form types the provider as the registration type.
 */
using System;

namespace CommonComponents.Shared
{
	public interface IProviderContainer
	{
		Guid ContainerId { get; }
		String ProviderId { get; }
		Type RegisterAsType { get; }
		Type ProviderType { get; }
		bool TryGetProvider( out object provider );
		object Provider { get; }
		bool Enabled { get; set; }
		bool WaitRemove { get; }
	}

	public interface IProviderContainer<TRegisterAsType> : IProviderContainer
	{
		bool TryGetProvider( out TRegisterAsType provider );
		new TRegisterAsType Provider { get; }
	}
}
