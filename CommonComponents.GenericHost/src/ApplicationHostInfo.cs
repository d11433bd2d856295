/*
 * Holds a host's name and type name as a serializable pair. IApplicationHost exposes it as
 * CurrentStatusInfo.
 */
using System;
namespace CommonComponents.GenericHost
{
    [Serializable]
    public class ApplicationHostInfo
    {
        string hostName;
        string hostType;
        public ApplicationHostInfo()
        {
        }
        /// <summary>
        /// Stores only the type's full name, not the Type itself; a null type throws
        /// NullReferenceException when FullName is read.
        /// </summary>
        public ApplicationHostInfo(string hostName, Type type)
            : this(hostName, type.FullName)
        {
        }
        public ApplicationHostInfo(string hostName, string hostType)
        {
            this.hostName = hostName;
            this.hostType = hostType;
        }
        public string HostName
        {
            get { return hostName; }
            set { hostName = value; }
        }
        public string HostType
        {
            get { return hostType; }
            set { hostType = value; }
        }
    }
}
