using CommonComponents.Shared.Utility;

namespace CommonComponents.GenericHost
{
	
	/// <summary>
	/// ApplicationHost run service.
	/// </summary>
	class ApplicationHostRunService : PublishedServiceBase
	{
        #region IApplicationHostRunService Members

        /// <summary>
        /// Runs this instance.
        /// </summary>
        public override void Run()
        {
            //Run all methods marked with RunHostAttribute
            TypeDiscover.InvokeByAttribute<RunHostAttribute>(Host.Current);
        }

        #endregion // IApplicationHostRunService Members
    }
}
