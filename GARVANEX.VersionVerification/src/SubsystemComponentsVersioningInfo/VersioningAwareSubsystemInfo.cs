using System;
using GARVANEX.VersionVerification.Exceptions;
using System.Collections.Generic;
using System.Globalization;

namespace GARVANEX.VersionVerification.SubsystemComponentsVersioningInfo
{
    /// <summary>
    /// Represents logical subsystem that possesses information on version-aware components.
    /// Consists of several components some of which provide versions.
    /// </summary>
    public class VersioningAwareSubsystemInfo : SubsystemInfo
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VersioningAwareSubsystemInfo" /> class.
        /// </summary>
        /// <param name="name">Exact subsystem name.</param>
        /// <param name="componentsInfo">Versioning-aware component info for specified subsystem.</param>
        public VersioningAwareSubsystemInfo(
            string name,
            IEnumerable<VersioningAwareSubsystemComponentInfo> componentsInfo)
        : base(name, CollectionsConverter.ConvertCollection<VersioningAwareSubsystemComponentInfo, SubsystemComponentInfo>(componentsInfo))
        {
        }

        /// <summary>
        /// Resolves versions of all subsytem components with their defined providers.
        /// </summary>
        public void ResolveVersionsOfAllComponents()
        {
            // Components are resolved in order, and the first failure stops resolution of the
            // rest.
            if (ComponentsInfo != null)
            {
                foreach (VersioningAwareSubsystemComponentInfo componentInfo in ComponentsInfo)
                {
                    try
                    {
                        componentInfo.SubsystemComponentVersion.ResolveVersion();
                    }
                    catch (VersionProviderConfigurationException exception)
                    {
                        throw CreateFailedToResolveComponentVersionExceptionWithComponentNameAndInnerException(
                            exception, componentInfo);
                    }
                    catch (FailedToResolveComponentVersionException exception)
                    {
                        throw CreateFailedToResolveComponentVersionExceptionWithComponentNameAndInnerException(
                            exception, componentInfo);
                    }
                }
            }
        }

        #region Exceptions flow control

        /// <summary>
        /// Creates a instance of <see cref="FailedToResolveComponentVersionException" />
        /// with the given inner exception and component name in its message.
        /// </summary>
        /// <param name="exceptionToWrap">The inner exception of the resulting exception.</param>
        /// <param name="componentInfo">The component configuration as defined in subsystem dependencies file.</param>
        /// <returns>
        /// A instance of <see cref="FailedToResolveComponentVersionException" />
        /// with the given inner exception and keeping component name in its message.
        /// </returns>
        private FailedToResolveComponentVersionException CreateFailedToResolveComponentVersionExceptionWithComponentNameAndInnerException(
            Exception exceptionToWrap, 
            VersioningAwareSubsystemComponentInfo componentInfo)
        {
            return new FailedToResolveComponentVersionException(
                String.Format(
                    CultureInfo.CurrentCulture, 
                    Messages.FailedToResolveComponentVersionExceptionGenericHighLevelMessage, 
                    componentInfo.SubsystemComponentType.ToString(),
                    Name, 
                    exceptionToWrap.Message),
                exceptionToWrap);
        }

        #endregion
    }
}
