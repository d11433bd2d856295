using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace CommonComponents.Communication.Server
{
    /// <summary>
    /// A request class that used to initializes the Service Host.
    /// </summary>
    public sealed class InitializeHostRequest
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InitializeHostRequest"/> class.
        /// </summary>
        /// <param name="hostName">The host name.</param>
        /// <param name="contractAssemblies">The contract assemblies (used to find out the communication contracts) file name enumeration.</param>
        public InitializeHostRequest(string hostName, IEnumerable<string> contractAssemblies)
        {
            // An empty host name is rejected too, although ArgumentNullException is thrown for it.
            if (string.IsNullOrEmpty(hostName))
            {
                throw new ArgumentNullException("hostName");
            }

            if (object.ReferenceEquals(contractAssemblies, null))
            {
                throw new ArgumentNullException("contractAssemblies");
            }

            this.HostName = hostName;
            // Copied into a read-only list, so later changes to the source enumeration are not
            // seen.
            this.ContractAssemblies = new ReadOnlyCollection<string>(new List<string>(contractAssemblies));
        }

        /// <summary>
        /// Gets the host name.
        /// </summary>
        /// <value>The host name.</value>
        public string HostName { get; private set; }

        /// <summary>
        /// Gets the contract assemblies file name (name only, ignore the file path).
        /// </summary>
        /// <value>The contract assemblies file name (name only, ignore the file path).</value>
        public ReadOnlyCollection<string> ContractAssemblies { get; private set; }
    }
}
