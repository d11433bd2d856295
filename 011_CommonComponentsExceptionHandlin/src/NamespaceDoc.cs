namespace CommonComponents.ExceptionHandling.Contract
{
    // Imported by 027's HostServiceCollectionConnector; a namespace is visible only through a type that it holds.
    internal static class NamespaceDoc
    {
    }
}
