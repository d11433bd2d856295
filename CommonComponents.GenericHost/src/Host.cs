/*
 * Gives static, process-wide access to the active host engine and its application host. The engine
 * is set through the internal InnerHostEngineService setter. Until then, Current and Services
 * throw InvalidOperationException, while HostEngineCurrentStage reports NotActivated instead.
 */
using System;
namespace CommonComponents.GenericHost
{
    public static class Host
    {
        /// <summary>
        /// One shared field behind both the internal setter and the public getter, so the last
        /// assignment is what every caller sees.
        /// </summary>
        static IInnerHostEngineService hostEngineService;
        internal static IInnerHostEngineService InnerHostEngineService
        {
            set { hostEngineService = value; }
        }
        public static IHostEngineService HostEngineService
        {
            get { return hostEngineService; }
        }
        public static IApplicationHost Current
        {
            get
            {
                if (hostEngineService == null)
                {
                    throw new InvalidOperationException(Properties.Resources.GH_HostEngineServiceIsNotActivated);
                }
                return hostEngineService.AppHost;
            }
        }
        public static IServiceCollection Services
        {
            get
            {
                // Current has already thrown if no engine is set, so this check only catches an
                // engine whose AppHost is null.
                if (Current == null)
                {
                    throw new InvalidOperationException(Properties.Resources.GH_ApplicationHostIsNotLoaded);
                }
                return Current.Services;
            }
        }
        public static HostEngineServiceStage HostEngineCurrentStage
        {
            get
            {
                if (HostEngineService == null)
                {
                    return HostEngineServiceStage.NotActivated;
                }
                return HostEngineService.CurrentStage;
            }
        }
    }
}
