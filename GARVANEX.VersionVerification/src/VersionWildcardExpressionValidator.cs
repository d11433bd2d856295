using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using GARVANEX.Common.Utils;
using GARVANEX.VersionVerification.VersionValidation;
using GARVANEX.VersionVerification.Exceptions;
using GARVANEX.VersionVerification;

namespace GARVANEX.VersionVerification
{
    /// <summary>
    /// Checks wildcard and whitelist strings against their general templates, bracket rules and
    /// star placement, and throws ValidationException when a string fails.
    /// </summary>
    internal static class VersionWildcardExpressionValidator
    {
        /* 1. Breaking the expression into groups representing version components.
         * 2. Note that each version component has only one asterisk or a pair of square brackets containing comma-separated list,
         *    but never both.
         * 3. Comma, open and close brackets are only acceptable within a pair of square brackets.
         * 4. Each comma must be preceeded and followed by one or more digits, ex. [1,a] will not pass validation,
         *       due to 'a' being in the mid-membership list and not preceded by a digit. 
         */
        private const string VersionWildcardRegularExpression =
            @"[0-9\,\*\[\]]+\.[0-9\,\*\[\]]+\.[0-9\,\*\[\]]+\.[0-9\,\*\[\]]+$";


        /* 1. Breaking the expression into groups representing whitelist.
         * 2. Note that each version component has only one asterisk or a set of comma-separated values enclosed in brackets,
         *    but never both.
         * 3. Comma, open and close brackets are only acceptable within a pair of brackets.
         * 4. Each comma must be preceeded and followed by one or more digits, ex. [1,a] will not pass validation,
         *       due to 'a' being in the mid-membership list and not preceded by a digit. 
         * 5. The whitelist items separator closes every item; it is appended to the expression before the validation if missing
         */
        private const string VersionWhitelistRegularExpression =
            @"([0-9\,\*\[\]]+\.[0-9\,\*\[\]]+\.[0-9\,\*\[\]]+\.[0-9\,\*\[\]]+;{1}[ ]{0,})+$";

        private const string BracketsRegularExpression = @"\[[^\[\]]*\]";
        /// <summary>
        /// A list needs at least two numbers: "[1,2]" passes, while "[1]" and "[]" are rejected.
        /// </summary>
        private const string DigitsCommaSeparatedRegularExpression = @"[0-9]+(,[0-9]+)+";

        private const char OpeningSquareBracket = '[';
        private const char ClosingSquareBracket = ']';
        private const char VersionComponentsSeparator = '.';
        private const string AnyVersionComponentMask = "*";
        private const char VersionWhitelistSeparator = ';';

        public static void ValidateVersionWildcard(string wildcardExpression)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(wildcardExpression, "wildcardExpression");

            if (!Validate(wildcardExpression, VersionWildcardRegularExpression))
            {
                throw new ValidationException(string.Format(CultureInfo.CurrentCulture, 
                    Messages.ValidationExceptionWildcardDoesNotMatchTheGeneralTemplate, wildcardExpression));
            }
        }

        public static void ValidateVersionWhitelist(string whitelistExpression)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(whitelistExpression, "whitelistExpression");

            // Surrounding whitespace is removed first, so the check for a trailing separator sees
            // the real last character.
            whitelistExpression = whitelistExpression.Trim();
            // A one-character string gets no separator appended; it then fails the template
            // anyway.
            if (whitelistExpression.Length > 1
                && VersionWhitelistSeparator != whitelistExpression[whitelistExpression.Length - 1])
            {
                whitelistExpression += VersionWhitelistSeparator;
            }

            if (!Validate(whitelistExpression, VersionWhitelistRegularExpression))
            {
                throw new ValidationException(string.Format(CultureInfo.CurrentCulture,
                    Messages.ValidationExceptionAllowedVersionListDoesNotMatchTheGeneralTemplate, 
                    whitelistExpression));
            }
        }

        public static void Validate(string expression, VersionValidationType versionValidationType)
        {
            switch (versionValidationType)
            {
                case VersionValidationType.WildcardExpression:
                    ValidateVersionWildcard(expression);
                    break;
                case VersionValidationType.AllowedVersionsList:
                    ValidateVersionWhitelist(expression);
                    break;
                default:
                    throw new ValidationException(
                        string.Format(CultureInfo.CurrentCulture,
                        Messages.NoRulesExistForTemplatesOfThisType, versionValidationType));
            }
        }

        /// <summary>
        /// The structural checks run only after the template matches. They throw rather than return
        /// false, so the caller gets a more specific message.
        /// </summary>
        private static bool Validate(string wildcardOrWhitelist, string validateRegularExpression)
        {
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(wildcardOrWhitelist, "wildcardOrWhitelist");

            var regEx = new Regex(validateRegularExpression);
            // The first match must be the entire input. A match found later in the string does not
            // count.
            if (regEx.Match(wildcardOrWhitelist).Value.Equals(wildcardOrWhitelist, StringComparison.Ordinal))
            {
                MakeSureSquareBracketsAreOk(wildcardOrWhitelist);
                MakeSureStarsAreInRightPlaces(wildcardOrWhitelist);
                return true;
            }
            else
            {
                return false;
            }
        }

        private static void MakeSureStarsAreInRightPlaces(string expression)
        {
            // Splitting on ";" also works for a plain wildcard, which becomes a single item.
            string[] whitelistItems 
                = expression.Split(new[] { VersionWhitelistSeparator }, 
                    StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in whitelistItems)
            {
                string[] versionComponents = item.Trim().Split(new[] { VersionComponentsSeparator });
                foreach (string versionComponent in versionComponents)
                {
                    var trimmedComponent = versionComponent.Trim();
                    // A star must be the entire part: "*" is accepted, while "1*" and "*[1,2]" are
                    // rejected.
                    if (trimmedComponent.Contains(AnyVersionComponentMask) && trimmedComponent.Length != 1)
                    {
                        throw new ValidationException(
                            string.Format(CultureInfo.CurrentCulture, 
                            Messages.ValidationExceptionWildcardDoesNotMatchTheGeneralTemplate, expression));
                    }
                }
            }
        }

        private static void MakeSureSquareBracketsAreOk(string expression)
        {
            // Nesting is checked first so that the bracket regex below never sees unbalanced
            // input.
            if (AreSquareBracketsProperlyNested(expression))
            {
                var bracketsExpression = new Regex(BracketsRegularExpression);
                var digitsListExpression = new Regex(DigitsCommaSeparatedRegularExpression);

                MatchCollection matches = bracketsExpression.Matches(expression);
                foreach (Match match in matches)
                {
                    // Only the outer brackets are removed, and BracketsRegularExpression
                    // guarantees there are no brackets inside.
                    string digits = match.Value.Trim(OpeningSquareBracket, ClosingSquareBracket);
                    if (string.IsNullOrEmpty(digits)
                     || !digitsListExpression.Match(digits).Value.Equals(digits, StringComparison.Ordinal))
                    {
                        throw new ValidationException(string.Format(CultureInfo.CurrentCulture,
                            Messages.ValidationExceptionWildcardSquareBracketsContainLessThanTwoNumbers,
                            expression));
                    }
                }
            }
            else
            {
                throw new ValidationException(string.Format(CultureInfo.CurrentCulture, Messages.ValidationExceptionBracketsAreAMess, expression));
            }
        }

        private static bool AreSquareBracketsProperlyNested(string text)
        {
            var stack = new Stack<char>();

            for (int i = 0; i < text.Length; i++)
            {
                char c = text[i];

                if (c.Equals(OpeningSquareBracket))
                {
                    stack.Push(c);
                }
                else if (c.Equals(ClosingSquareBracket))
                {
                    // Only "[" is ever pushed, so the Peek check always succeeds whenever the
                    // stack is not empty.
                    if (stack.Count > 0 && stack.Peek() == OpeningSquareBracket)
                    {
                        stack.Pop();
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            // Any "[" left open makes the string invalid.
            return stack.Count == 0;
        }
    }
}
