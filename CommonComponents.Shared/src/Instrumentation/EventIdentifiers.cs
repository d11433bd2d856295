/*
 * Numeric ids for instrumentation events of chain application and of strategy pre and post
 * handlers, with an entrance, complete and fault id in each group.
 */
namespace CommonComponents.Shared.Instrumentation
{
	public static class EventIdentifiers
	{
		// strategy chain
		public const int ApplyStrategyChainEntrance = 10110;
		/// <summary>
		/// Ids within each group step by 10: for example chain entrance 10110, complete 10120 and
		/// fault 10130.
		/// </summary>
		public const int ApplyStrategyChainComplete = 10120;
		public const int ApplyStrategyChainFault = 10130;

		// strategy pre
		public const int ExecuteStrategyPreHandlerEntrance = 10200;
		public const int ExecuteStrategyPreHandlerComplete = 10210;
		public const int ExecuteStrategyPreHandlerFault = 10220;

		// strategy post
		public const int ExecuteStrategyPostHandlerEntrance = 10310;
		public const int ExecuteStrategyPostHandlerComplete = 10320;
		public const int ExecuteStrategyPostHandlerFault = 10330;
	}
}
