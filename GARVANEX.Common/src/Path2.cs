namespace GARVANEX.Common
{
    using System;
    using System.IO;

    /// <summary>
    /// Provides methods for changing different System.String objects that 
    /// contain file or directory path information.
    /// </summary>
    public static class Path2
    {
        /// <summary>
        /// Combines two or more strings into a file system path.
        /// </summary>
        /// <param name="path1">Root/base path</param>
        /// <param name="paths">0 or more additional paths</param>
        /// <exception cref="System.ArgumentNullException">
        /// <paramref name="path1"/> is <c>null</c>.
        /// </exception>
        /// <exception cref="System.ArgumentNullException">
        /// One of the additional <paramref name="paths"/> is <c>null</c>.
        /// </exception>
        public static string Combine(string path1, params string[] paths)
        {
            // With an empty paths array the base path is returned unchanged.
            var result = path1;

            foreach (var path in paths)
            {
                // Path.Combine discards the accumulated result when a later part is rooted, so for
                // "a", "b", "C:\x" the result is "C:\x".
                result = Path.Combine(result, path);
            }

            return result;
        }
    }
}
