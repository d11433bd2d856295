/*
 * Decides whether two user identifier strings refer to the same user by parsing each with
 * ParsedUserIdentifier and comparing the parsed values instead of the raw text.
 */
using System;
using UniversalPlatform.Security.UserInfo.Helpers;

namespace CommonComponents.Directory
{
    /// <summary>
    /// Операции с идентификаторами пользователей
    /// </summary>
    public static class UserIdentification
    {
        /// <summary>
        /// Проверяет, соответствуют ли идентификаторы одному пользователю.
        /// </summary>
        public static bool Match(string userId1, string userId2)
        {
            // A value that fails to parse throws ArgumentException naming it, so malformed input
            // raises an error rather than yielding false.
            if (!ParsedUserIdentifier.TryParseUserId(userId1, true, out var userIdentifier1)) throw new ArgumentException("Некорректный идентификатор пользователя: " + userId1, nameof(userId1));
            if (!ParsedUserIdentifier.TryParseUserId(userId2, true, out var userIdentifier2)) throw new ArgumentException("Некорректный идентификатор пользователя: " + userId2, nameof(userId2));

            // Reached only when both strings parsed.
            return ParsedUserIdentifier.Match(ref userIdentifier1, ref userIdentifier2);
        }
    }
}
