using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using GARVANEX.Common.Utils;

namespace GARVANEX.VersionVerification.BuildingRegistry
{
    /// <summary>
    /// Holds a white list of versions.
    /// </summary>
    public class VersionWhiteList
    {
        #region Constructors
        /// <summary>
        /// Initializes a new instance of the <see cref="VersionWhiteList"/> class.
        /// </summary>
        /// <param name="whiteList">The white list.</param>
        /// <exception cref="System.ArgumentException">Argument is null or empty.</exception>
        public VersionWhiteList(string whiteList)
        {
            // Null or empty input is rejected here. A string of only spaces or semicolons still
            // passes and gives an empty Versions collection.
            ArgumentsChecker.ThrowIfStringIsNullOrEmpty(whiteList, "whiteList");
            Versions = Parse(whiteList);
            var allowedVersions = new List<Version>();
            foreach (var versionStr in Versions)
            {
                Version version;
                if (Version.TryParse(versionStr, out version))
                    allowedVersions.Add(version);
            }
            AllowedVersions = allowedVersions.AsReadOnly();
        }
        #endregion //Constructors

        #region Properties
        /// <summary>
        /// Gets the allowed versions.
        /// </summary>
        /// <value>
        /// The allowed versions.
        /// </value>
        public ReadOnlyCollection<Version> AllowedVersions
        {
            get;
            private set;
        }
        /// <summary>
        /// Gets or sets the allowed versions.
        /// </summary>
        /// <value>
        /// The allowed versions.
        /// </value>
        public ReadOnlyCollection<string> Versions
        {
            get;
            private set;
        }
        #endregion //Properties

        #region Helpers
        private static char[] VersionsDivider = new char[] { ';' };

        private static ReadOnlyCollection<string> Parse(string whiteList)
        {
            whiteList = whiteList.Replace(" ", string.Empty);
            var allowedVersionsStr =
                whiteList.Split(VersionsDivider, StringSplitOptions.RemoveEmptyEntries);
            // Entries stay as text in input order; no version parsing or duplicate removal happens
            // here.
            var results = Array.AsReadOnly(allowedVersionsStr);
            return results;
        }
        #endregion //Helpers
    }
}
