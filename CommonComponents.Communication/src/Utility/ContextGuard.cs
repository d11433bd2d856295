/*
 * Throws InvalidOperationException, with the policy key in a culture-formatted message, when a
 * value fetched from a strategy policy is null; non-null values pass silently.
 */
using System;
using System.Globalization;

namespace CommonComponents.Communication.Utility
{
    public static class ContextGuard
    {
        public static void PolicyNotNull(object policyValue, object policyKey)
        {
            if (object.ReferenceEquals(policyValue, null))
            {
                throw new InvalidOperationException(String.Format(CultureInfo.CurrentCulture,
                    "Политика для \"{0}\" содержит значение null.", policyKey)); 
            }
        }
    }
}
