/*
 * Two apply directions, where Backward is only another name for Reverse and has the same value.
 */
namespace CommonComponents.Shared
{
	public enum ApplyDirection
	{
		Forward,
		Reverse,
		Backward = Reverse
	}
}
