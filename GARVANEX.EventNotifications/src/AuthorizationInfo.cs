/*
 * Holds an authorization rule string and its message, set once through the internal constructor;
 * the setters are private, so nothing outside this class can change them.
 */
namespace GARVANEX.EventNotifications
{
    internal class AuthorizationInfo
    {
        internal AuthorizationInfo(string authorizationRule, string authorizationMessage)
        {
            AuthorizationRule = authorizationRule;
            AuthorizationMessage = authorizationMessage;
        }

        internal string AuthorizationRule { get; private set; }
        internal string AuthorizationMessage { get; private set; }
    }
}
