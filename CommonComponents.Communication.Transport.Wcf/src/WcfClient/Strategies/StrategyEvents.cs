/*
 * Names the strategy event that TransportChannel raises to build its channel factory.
 */
namespace CommonComponents.Communication.Transport.WcfClient.Strategies
{
	#region using


	#endregion

	public static class StrategyEvents
	{
		public const string ConfigureChannelFactory = "Transport.Wcf.ConfigureChannelFactory";
	}
}
