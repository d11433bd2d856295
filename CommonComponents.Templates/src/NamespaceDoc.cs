namespace CommonComponents.Templates.Dependence
{
	// Imported by this assembly's files; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}

namespace CommonComponents.Templates.xsd
{
	// Imported by this assembly's files; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}

namespace CommonComponents.Templates.Query.Hooks
{
	// Imported by this assembly's files; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}

namespace CommonComponents.Templates.TemplateEngine.ExecutionPlatform
{
	// Imported by this assembly's files; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}

namespace CommonComponents.Shared.Errors
{
	// Imported by this assembly's files; a namespace is visible only through a type that it holds.
	internal static class NamespaceDoc
	{
	}
}
