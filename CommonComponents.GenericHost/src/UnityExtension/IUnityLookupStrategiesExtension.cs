namespace CommonComponents.GenericHost.UnityExtension
{
    using System;
    using global::Microsoft.Practices.Unity;

    /// <summary>
    /// Interface for the unity LookUp strategy
    /// </summary>
    internal interface IUnityLookupStrategiesExtension : IUnityContainerExtensionConfigurator
    {
        /// <summary>
        /// Attempts to resolve type t under name; result holds the value only when this returns
        /// true.
        /// </summary>
        bool DoLookUp(Type t, object existing, string name, out object result);
    }

}
