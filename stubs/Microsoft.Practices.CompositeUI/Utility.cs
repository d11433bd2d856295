// Stand-in for CAB's argument checks (Microsoft.Practices.CompositeUI.Utility.Guard), as this code calls them.
using System;

namespace Microsoft.Practices.CompositeUI.Utility
{
    public static class Guard
    {
        public static void ArgumentNotNullOrEmptyString(string argumentValue, string argumentName)
        {
            if (argumentValue == null)
                throw new ArgumentNullException(argumentName);
            if (argumentValue.Length == 0)
                throw new ArgumentException("The string must not be empty.", argumentName);
        }
    }
}
