using System;

namespace CommonComponents.GenericHost
{

    /// <summary>
    /// Published service base.
    /// </summary>
    public abstract class PublishedServiceBase
        : MarshalByRefObject, IApplicationHostRunService, IPublishedService
    {
        #region IApplicationHostRunService Members

        /// <summary>
        /// Runs this instance.
        /// </summary>
        public abstract void Run();

        #endregion
    }

}
