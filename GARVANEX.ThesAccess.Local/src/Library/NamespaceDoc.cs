namespace GARVANEX.ThesAccess.Library.Interfaces
{
	// ClassifierService.cs imports this namespace; no type of its own is known.
	internal static class NamespaceDoc { }
}
