namespace CommonComponents.GenericHost
{
    /// <summary>
    /// Marks a service that the host publishes to callers in other domains through
    /// <see cref="IPublishedServices"/>; implementations are MarshalByRefObjects.
    /// </summary>
    public interface IPublishedService
    {
    }
}
