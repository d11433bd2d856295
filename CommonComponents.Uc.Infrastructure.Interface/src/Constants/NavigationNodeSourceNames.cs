using System.Collections.Generic;

namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    /// <summary>
    /// List of the NavigationNode sources that are supported by the UnifiedClient.
    /// </summary>
    public sealed class NavigationNodeSourceNames
    {
        /// <summary>
        /// Represents the source name for internal tasks.
        /// </summary>
        public const string TaskSource = "NavigationNodeSource: CommonComponents.UnifiedClient.TaskSource";

        /// <summary>
        /// Represents the source name for help.
        /// </summary>
        public const string HelpSource = "NavigationNodeSource: CommonComponents.UnifiedClient.HelpSource";
    }
}
