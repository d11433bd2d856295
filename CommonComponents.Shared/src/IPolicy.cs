namespace CommonComponents.Shared
{
	/// <summary>
	/// Marker of everything that can be kept in a policy list.
	/// </summary>
	public interface IPolicy
	{
	}
}
