/*
 * Internal hook through which code marks an object as removed.
 */
namespace CommonComponents.Shared
{
	internal interface IRemovable
	{
		void SetRemoved();
	}
}
