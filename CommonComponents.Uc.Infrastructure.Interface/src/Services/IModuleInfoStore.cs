namespace CommonComponents.Uc.Infrastructure.Interface.Services
{
    
    /// <summary>
    /// A store for the information about modules
    /// </summary>
    public interface IModuleInfoStore
    {
        /// <summary>
        /// Method to get xml contains info about modules
        /// </summary>
        /// <returns></returns>
        string GetModuleListXml();
        /// <summary>
        /// Property to set/get file name or location for xml contains info about module
        /// </summary>
        string StoreLocation { get; set; }
    }
}
