using System;
using System.Collections.Generic;


namespace GARVANEX.Configuration.Library.Util
{
    /// <summary>
    /// Helper methods to operate on profile locations.
    /// </summary>
    public static class LocationsUtil
    {
        /// <summary>
        /// Array of delimiters to separate profile locations.
        /// </summary>
        private static readonly string[]    locations_delimiters = 
            new[] { ";", " ", "\r\n", "\r", "\n" };

        /// <summary>
        /// Array of characters used for trimming profile locations.
        /// </summary>
        static readonly char[]              locations_blank_chars = 
            new[] { ' ', '\r', '\n' };

        /// <summary>
        /// Splits a string that contains locations and separates into a list
        /// where each item is a location.
        /// </summary>
        /// <param name="locations">String that contains locations</param>
        /// <returns>List of locations</returns>
        public static List<string> SplitLocations(string locations)
        {
            // Create location list
            List<string>    result = new List<string>();

            // If string has content..
            if (String.IsNullOrEmpty(locations) == false)
            {
                // Split string into locations
                var splitters = locations.Split(locations_delimiters, 
                                                StringSplitOptions.RemoveEmptyEntries);

                // For each location..
                foreach (var location in splitters)
                {
                    // Get trimmed value
                    var value = location.Trim(locations_blank_chars);

                    // If there is content..
                    if (value.Length > 0)
                        result.Add(value);      // add to locations
                }
            }

            // Return locations
            return result;
        }
    }
}
