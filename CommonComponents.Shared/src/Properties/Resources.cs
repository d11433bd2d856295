using System.Resources;

namespace CommonComponents.Shared.Properties
{
    /// <summary>
    /// The texts of Resources.resx, looked up for the current UI culture.
    /// </summary>
    internal static class Resources
    {
        private static readonly ResourceManager resourceManager =
            new ResourceManager("CommonComponents.Shared.Properties.Resources", typeof(Resources).Assembly);

        private static string Get(string name)
        {
            return resourceManager.GetString(name);
        }

        /// <summary>{0}: type name, {1}: context name.</summary>
        internal static string DC_DataContextIsDisposed { get { return Get("DC_DataContextIsDisposed"); } }
        /// <summary>{0}: item name, {1}: type name, {2}: context name, {3}: search mode.</summary>
        internal static string DC_KeyNotFound { get { return Get("DC_KeyNotFound"); } }
        internal static string DC_LocalSearch { get { return Get("DC_LocalSearch"); } }
        internal static string DC_FullTreeSearch { get { return Get("DC_FullTreeSearch"); } }
        /// <summary>{0}: strategy type, {1}: event name.</summary>
        internal static string CompositeStategyEventNameAlreadyAdd { get { return Get("CompositeStategyEventNameAlreadyAdd"); } }
        /// <summary>{0}: strategy type, {1}: event name.</summary>
        internal static string EventHandlerOverrideStrategy { get { return Get("EventHandlerOverrideStrategy"); } }
        /// <summary>{0}: strategy type, {1}: index in the chain, {2}: message of the inner exception.</summary>
        internal static string Message_StrategyChainExecuteException { get { return Get("Message_StrategyChainExecuteException"); } }
        /// <summary>TextFormatter template of the debugger output.</summary>
        internal static string TextFormat_Debug { get { return Get("TextFormat_Debug"); } }
        /// <summary>TextFormatter template of the event log.</summary>
        internal static string TextFormat_Default { get { return Get("TextFormat_Default"); } }
    }
}
