/*
 * Module-catalog store fixed to ProfileCatalog.xml in the directory of the assembly that holds
 * this class; it returns the file's whole text as the module list, and its location cannot be
 * changed.
 */
using System;
using System.IO;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    internal class PrivateBinProfileCatalogModuleInfoStore : IModuleInfoStore
    {

        private string _catalogFilePath;

        public PrivateBinProfileCatalogModuleInfoStore()
        {
            // The path is built from this class's own assembly location, so it follows where that
            // assembly was loaded from, not the working directory.
            _catalogFilePath = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "ProfileCatalog.xml");
        }

        #region IModuleInfoStore

        string IModuleInfoStore.GetModuleListXml()
        {
            // Any failure to read the file, such as a missing file or denied access, gives null
            // instead of an exception.
            try
            {
                return File.ReadAllText(_catalogFilePath);
            }
            catch
            {
                return null;
            }
        }

        string IModuleInfoStore.StoreLocation
        {
            get
            {
                return _catalogFilePath;
            }
            // The setter always throws InvalidOperationException, so the path built in the
            // constructor stays as it is.
            set
            {
                throw new InvalidOperationException(
                    "Модификация пути к ProfileCatalog запрещена");
            }

        }
        #endregion

    }
}
