namespace GARVANEX.Configuration.Sections.ClientSide
{
	// GARVANEX.Configuration.Local imports this namespace; a namespace reaches other assemblies only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}
