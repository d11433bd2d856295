/*
 * Holds a single string constant used as a private subsystem name.
 */
namespace CommonComponents.Uc.Infrastructure.Interface.Constants
{
    public class PrivateSubsystemsNames
    {
        public const string UnifiedClientSubsystem = "PrivateSubsystems: UnifiedClient";
    }
}
