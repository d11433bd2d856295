/*
 * Adds generic lookups to the Type-based ones, limited to IPublishedService contracts.
 */
namespace CommonComponents.GenericHost
{
    public interface IPublishedServices : ITypedPublishedServices
    {
        TContract GetService<TContract>() where TContract : IPublishedService;
        bool TryGetService<TContract>(out TContract service) where TContract : IPublishedService;
    }
}
