/*
 * Holds string constants naming exception policies, each value built from the prefix in fixedPart
 * plus a suffix; being const, the values are compiled into their callers.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    public class ExceptionPolicyNames
    {
        /// <summary>
        /// Common start of every policy value in this class.
        /// </summary>
        const string fixedPart = "ExceptionPolicyName: UnifiedClient.";

        public const string CreateProviders = "ExceptionPolicyName: UnifiedClient.CreateProviders";
        public const string InitializeSubsystem = "ExceptionPolicyName: UnifiedClient.InitializeSubsystems";

        public const string SubsystemProvidersWorking = "ExceptionPolicyName: UnifiedClient.SubsystemProvidersWorking";
        public const string SubsystemTreeNodesWorking = "ExceptionPolicyName: UnifiedClient.SubsystemTreeNodesWorking";
        public const string SubsystemWindowWorking = "ExceptionPolicyName: UnifiedClient.SubsystemWindowWorking";

        public const string UnifiedClient = "ExceptionPolicyName: UnifiedClient.Self";
    }
}
