using System;

namespace CommonComponents.GenericHost
{
	/// <summary>
	/// This utility class provides programmatic activation and deactivation
	/// on a host engine specified by <see cref="HostEngineSetup"/>.
	/// </summary>
	/// <overloads>Both of on-demand activation and deactivation are provided as a pair.</overloads>
	static public class HostEngineActivator
	{
		#region Static methods
		
		/// <summary>
		/// Activates a host engine service based on the <see cref="HostEngineSetup"/>.
		/// </summary>
		/// <exception cref="ArgumentNullException"><paramref name="setup"/> is a <c>null</c> reference.</exception>
		/// <exception cref="EngineRepeatedActivationException">The host engine has already been activated.</exception>
		static public IHostEngineService ActivateHostEngine(HostEngineSetup setup)
		{
			if (setup == null)
			{
				throw new ArgumentNullException("setup");
			}
			
			// Always activates with null as the second argument.
			return HostEngineService.CreateEngine(setup, null);
		}

		/// <summary>
		/// Deactivates a host engine specified by <see cref="IHostEngineService"/>,
		/// and an optional unload of <see cref="AppDomain"/>.
		/// </summary>
		/// <param name="hostEngineService">The host engine service to be destroyed.</param>
		/// <param name="unloadDomain">Indicates whether the domain should be unloaded.</param>
		/// <exception cref="ArgumentException">When the host domain is the current AppDomain, the <paramref name="unloadDomain"/> parameter cannot be <c>true</c>.</exception>
		static public void DeactivateHostEngine(IHostEngineService hostEngineService, bool unloadDomain)
		{
			// A child engine cannot be torn down on its own; only a root engine is accepted.
			if (hostEngineService.ParentHostEngine != null)
			{
				// cannot directly destroy a child engine
				throw new InvalidOperationException();
			}

			// Only the concrete HostEngineService can be destroyed, so another IHostEngineService
			// implementation is rejected.
			HostEngineService engine = hostEngineService as HostEngineService;
			if (engine == null)
			{
				throw new InvalidCastException();
			}

			// An AppDomain cannot unload itself from inside, so unloading is refused when the
			// engine runs in the calling domain.
			if (unloadDomain && hostEngineService.EngineSetup.HostDomain == AppDomain.CurrentDomain)
			{
				// cannot unload app domain if host domain is the current domain
                throw new ArgumentException("unloadDomain");
			}

			HostEngineService.DestroyEngine(engine, unloadDomain);
		}

		/// <summary>
		/// Deactivates the host engine that was activated programmatically 
		/// using <see cref="HostEngineActivator.ActivateHostEngine"/>.
		/// </summary>
		static public void DeactivateHostEngine()
		{
			// Fails when no engine is recorded on Host.
			if (Host.HostEngineService == null)
			{
				throw new InvalidOperationException();
			}
			
			// The domain is always kept, so this overload can be called from inside the host
			// domain.
			DeactivateHostEngine(Host.HostEngineService, false);
		}

		#endregion
	}
}
