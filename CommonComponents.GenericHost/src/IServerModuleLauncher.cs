#pragma warning disable 1591
namespace CommonComponents.GenericHost
{
	/// <summary>
	/// Описывает поведение загрузчика модулей.
	/// </summary>
	public interface IServerModuleLauncher : IServerModule
	{
		/// <summary>
		/// Starts the launcher; no order or repeat rules are set by this contract.
		/// </summary>
		void Start();
		void Stop();
	}
}
