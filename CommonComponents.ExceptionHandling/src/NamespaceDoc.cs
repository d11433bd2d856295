namespace CommonComponents.ExceptionHandling.Contract
{
    // Imported by CommonComponents.Uc.Infrastructure's HostServiceCollectionConnector; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
