namespace CommonComponents.Instrumentation.Contract
{
	/// <summary>
	/// The contract types live in CommonComponents.Instrumentation; other assemblies import this namespace too,
	/// and a namespace reaches them only through a type that it holds.
	/// </summary>
	internal static class NamespaceDoc
	{
	}
}
