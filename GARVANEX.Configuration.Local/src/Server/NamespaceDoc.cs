namespace GARVANEX.Configuration.Server.Contract.Metadata
{
	// GARVANEX.Configuration.Local imports this namespace; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}
