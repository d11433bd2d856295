/*
 * Policy whose value can be read back, either untyped or as a requested type.
 */
namespace CommonComponents.Shared
{
	public interface IReadablePolicy : IPolicy
	{
		object GetValue();
		TValue GetValue<TValue>();
	}
}
