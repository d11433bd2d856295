namespace CommonComponents.Dal.Contract
{
	// Imported by 024; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}

namespace CommonComponents.Dal.RelationalCommand
{
	// Imported by 024; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}
