/*
 * Upper length limits for names checked during profile validation, 256 characters each, plus a
 * helper that compares a string against one.
 */
namespace GARVANEX.EventNotifications.NotificationsProfileValidation
{
    internal static class LengthValidator
    {
        internal const int TaskNameMaxLength = 256;
        internal const int TaskFriendlyNameMaxLength = 256;
        internal const int TaskSubsystemNameMaxLength = 256;
        internal const int TaskNodePublicNameMaxLength = 256;
        internal const int ParamNameMaxLength = 256;
        internal const int TypeNameMaxLength = 256;
        internal const int SenderNameMaxLength = 256;


        /// <summary>
        /// The limit is inclusive: a 256-character name passes and a 257-character one fails, while
        /// a null value throws on Length.
        /// </summary>
        internal static bool LengthIsCorrect(string value, int maxLength)
        {
            return (value.Length <= maxLength);
        }
    }
}
