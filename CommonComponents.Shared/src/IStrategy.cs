/*
 * Strategy step with separate pre and post handlers, both working on the same strategy context.
 */
namespace CommonComponents.Shared
{
	public interface IStrategy
	{
		string InstanceType { get; }
		void ExecutePreHandler( IStrategyContext context );
		void ExecutePostHandler( IStrategyContext context );
	}
}
