using System;
using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Controllers management service.
    /// Allow public unified client applications to manage registered controllers.
    /// </summary>
    /// <remarks>This interface should be implemented by every skin of the unified client. Skins know about structure of each node of providing
    /// unified client's services.</remarks>
    public interface IVesManagerService
    {
        /// <summary>
        /// Add controllers' set to the providing environment.
        /// </summary>
        void AddSet(VisualizationControllerCollection commandsSet);

        /// <summary>
        /// Remove controllers' set by name from the providing environment.
        /// </summary>
        void RemoveSet(String setName);

        /// <summary>
        /// Remove controllers. set from providing environment.
        /// </summary>
        void RemoveSet(VisualizationControllerCollection commandsSet);

        /// <summary>
        /// Check if has controllers' set by name.
        /// </summary>
        bool ContainsSet(VisualizationControllerCollection commandsSet);

        /// <summary>
        /// Enable all controllers with the name specified.
        /// </summary>
        void EnableSet(string setName);
        /// <summary>
        /// Disable all controllers of the set with the name specified. Sets are added by collection
        /// but switched by name.
        /// </summary>
        void DisableSet(string setName);
        /// <summary>
        /// Show all controllers of the set with the name specified.
        /// </summary>
        void ShowSet(string setName);
        /// <summary>
        /// Hide all controllers of the set with the name specified.
        /// </summary>
        void HideSet(string setName);
    }
}
