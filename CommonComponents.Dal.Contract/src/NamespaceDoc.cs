namespace CommonComponents.Dal.Contract
{
	// Imported by CommonComponents.Templates; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}

namespace CommonComponents.Dal.RelationalCommand
{
	// Imported by CommonComponents.Templates; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}
