/*
 * Module-catalog store whose file path is set from outside through StoreLocation; GetModuleListXml
 * returns that file's whole text, or null if the file can't be read.
 */
using System.IO;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    public class ProfileCatalogModuleInfoStore : IModuleInfoStore
    {
        /// <summary>
        /// The path is null until StoreLocation is set. Reading before then makes File.ReadAllText
        /// throw ArgumentNullException, which the catch turns into null.
        /// </summary>
        private string _catalogFilePath;

        #region IModuleInfoStore Members
        string IModuleInfoStore.StoreLocation
        {
            get
            {
                return _catalogFilePath;
            }
            set
            {
                // A null or empty value is refused and the previous path stays in place.
                Microsoft.Practices.CompositeUI.Utility.Guard.ArgumentNotNullOrEmptyString(value, "StoreLocation");

                _catalogFilePath = value;
            }

        }

        string IModuleInfoStore.GetModuleListXml()
        {
            try
            {
                return File.ReadAllText(_catalogFilePath);
            }
            catch
            {
                return null;
            }
        }

        #endregion
    }
}
