/*
 * State passed through strategies: the event name, the policies, the recovery stack, a settable
 * existing object and a completion flag.
 */
namespace CommonComponents.Shared
{
	public interface IStrategyContext
	{
		string EventName { get; }
		IPolicyContainer Policies { get; }
		IRecoveryStack RecoveryStack { get; }
		object Existing { get; set; }
		bool Complete { get; set; }
	}
}
