using CommonComponents.Shared;
using System.Resources;
using ResourceManager=System.Resources.ResourceManager;

namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    /// <summary>
    /// Aggregates resource managers.
    /// All resource managers accessable through methods defined in this service stores
    /// data within files. File name and location details could be read from settings file.
    /// File name could be set using a key named by manager manager's name and location could be set using manager name and "Location" key.
    /// Subsystems implements its settings using the same rules.
    /// </summary>
    public interface IUcResourceManagersService
    {
        /// <summary>
        /// Add new resource manager to the service.
        /// </summary>
        /// <param name="key">The unique identifier of the resource manager to add.</param>
        /// <param name="manager">Resource manager instance.</param>
        /// <exception cref="UcDuplicateNameException">Resource manager with the identifier specified is already presents.</exception>
        void Add(string key, ResourceManager manager);

        /// <summary>
        /// Check if resource manager by the key is already present.
        /// </summary>
        /// <param name="key">The unique identifier of the resource manager to add.</param>
        bool Contains(string key);

        /// <summary>
        /// Check if resource manager is already present.
        /// </summary>
        /// <param name="manager">Resource manager instance.</param>
        bool Contains(ResourceManager manager);

        /// <summary>
        /// Get resource manager by specified name from the service.
        /// </summary>
        /// <param name="key">Unique identifier of the resource manager to get.</param>
        /// <returns>Resource manager instance or null reference if no resource manager found.</returns>
        ResourceManager Get(string key);

        /// <summary>
        /// Get resource manager by specified name from the service.
        /// </summary>
        /// <param name="key">Unique identifier of the resource manager to get.</param>
        /// <param name="manager">Resource manager instance, null if not found.</param>
        /// <returns>True if manager exists, otherwise False.</returns>
        bool TryGet(string key, out ResourceManager manager);

        /// <summary>
        /// Remove resource manager from the service.
        /// </summary>
        /// <param name="key">Resource manager identifier.</param>
        /// <returns>True if resource manager has been found and successfully removed otherwise false.</returns>
        bool Remove(string key);

        /// <summary>
        /// Get resource object from the manager specified.
        /// </summary>
        /// <param name="managerName">Name of the resource manager where resource object should be found.</param>
        /// <param name="objectName">Name of the object to retrieve.</param>
        /// <param name="value">Object value if found.</param>
        /// <returns>True if object has been found successfully otherwise false.</returns>
        bool TryGetObject(string managerName, string objectName, out object value);

        /// <summary>
        /// Get resource object from the managers specified.
        /// </summary>
        /// <param name="managerNames">Names of the resource managers where resource object should be found.</param>
        /// <param name="objectName">Name of the object to retrieve.</param>
        /// <param name="value">Object value if found.</param>
        /// <returns>True if object has been found successfully otherwise false.</returns>
        bool TryGetObject(string[] managerNames, string objectName, out object value);

        /// <summary>
        /// Get string value by its name from the resource manager specified.
        /// </summary>
        /// <param name="managerName">Resource manager name.</param>
        /// <param name="stringName">String name.</param>
        /// <param name="value">Value of the string if found.</param>
        /// <returns>True if string found in the resource manager specified otherwise false.</returns>
        bool TryGetString(string managerName, string stringName, out string value);

        /// <summary>
        /// Get string value by its name from resource managers specified.
        /// String will be searched in the order of the array.
        /// </summary>
        /// <param name="managerNames">Resource manager names.</param>
        /// <param name="stringName">String name.</param>
        /// <param name="value">Value of the string if found.</param>
        /// <returns>True if string found in the resource manager specified otherwise false.</returns>
        bool TryGetString(string[] managerNames, string stringName, out string value);
    }
}
