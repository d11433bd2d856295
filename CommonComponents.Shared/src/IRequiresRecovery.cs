/*
 * Object that performs its own recovery step when Recover is called.
 */
namespace CommonComponents.Shared
{
	public interface IRequiresRecovery
	{
		void Recover();
	}
}
