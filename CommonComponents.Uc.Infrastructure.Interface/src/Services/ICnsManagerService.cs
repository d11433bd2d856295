using CommonComponents.Uc.Infrastructure.Interface.Commands;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Command node sets management service.
    /// </summary>
    public interface ICnsManagerService
    {
        /// <summary>
        /// Add command node set.
        /// </summary>
        void AddSet(CommandNodeSet commandsSet);

        /// <summary>
        /// Remove command node set by name.
        /// </summary>
        void RemoveSet(string setName);

        /// <summary>
        /// Remove command node set.
        /// </summary>
        void RemoveSet(CommandNodeSet commandsSet);

        /// <summary>
        /// Check if command node set is present.
        /// </summary>
        bool ContainsSet(CommandNodeSet commandsSet);

        /// <summary>
        /// Enable all commands of the set with the name specified.
        /// </summary>
        void EnableSet(string setName);

        /// <summary>
        /// Disable all commands of the set with the name specified.
        /// </summary>
        void DisableSet(string setName);

        /// <summary>
        /// Show all commands of the set with the name specified.
        /// </summary>
        void ShowSet(string setName);

        /// <summary>
        /// Hide all commands of the set with the name specified.
        /// </summary>
        void HideSet(string setName);
    }
}
