/*
 * Supports a view that imports a new configuration version. LoadConfigVersionFromFile reads an XML
 * descriptor, copies it into the server admin types, and fills empty bodies of non-global profiles
 * from files beside the descriptor. The resulting ConfigVersion is the type that both
 * IsValidNewConfigVersion and Import send to the remote configuration admin service. Each remote
 * call opens its own communication agent and disposes it afterwards. Failures are logged and then
 * rethrown. Services are looked up in the WorkItem on every property access.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;
using GARVANEX.Common.Communication;
using CommonComponents.Instrumentation;
using CommonComponents.Uc.Infrastructure.Interface;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.SubsystemProvider;
using GARVANEX.Configuration.Admin.Constants;
using GARVANEX.Configuration.Admin.Extensions;
using GARVANEX.Configuration.Admin.Properties;
using GARVANEX.Configuration.Admin.Services;
using GARVANEX.Configuration.Server.Admin;


namespace GARVANEX.Configuration.Admin.Views
{
	public class NewConfigVersionViewPresenter : Presenter<NewConfigVersionView>
    {
        /// <summary>
        /// Nothing is cached; each read asks the WorkItem's services again.
        /// </summary>
        internal IWindowsManagerService WindowsManagerService
        {
            get { return WorkItem.Services.Get<IWindowsManagerService>(true); }
        }

        internal IUcMessageService UcMessageService
        {
            get { return WorkItem.Services.Get<IUcMessageService>(true); }
        }

        internal AllowedOperationsService AllowedOperationsService
        {
            get { return WorkItem.Services.Get<AllowedOperationsService>(true); }
        }

        internal void CloseView()
        {
            base.CloseView();
        }

        internal ConfigVersion LoadConfigVersionFromFile(string fileName)
        {
            Library.ConfigVersion configVersion;
            // FileMode.Open throws if the descriptor does not exist. The stream is closed before
            // any profile body files are read.
            using (FileStream fileStream = new FileStream(fileName, FileMode.Open,FileAccess.Read))
            {
                // The file is read as Library.ConfigVersion, a different type from the returned
                // ConfigVersion. Fields are copied by hand below, so a field added to either type
                // must also be added here.
                var xmlSerializer = new XmlSerializer(typeof(GARVANEX.Configuration.Library.ConfigVersion));
                configVersion = (Library.ConfigVersion) xmlSerializer.Deserialize(fileStream);
            }

            var result = new ConfigVersion
            {
                VersionDate = configVersion.VersionDate,
                Description = configVersion.Description,
                Profiles = new List<Server.Admin.Profile>()
            };

            // A descriptor with no profiles or no variables yields empty lists, not null ones.
            if (configVersion.Profiles != null)
            {
                foreach (var libraryProfile in configVersion.Profiles)
                {
                    var profile = new Server.Admin.Profile
                        {
                            Global = libraryProfile.Global,
                            Name = libraryProfile.Name,
                            Description = libraryProfile.Description,
                            Deleted = libraryProfile.Deleted,
                            DeleteDescription = libraryProfile.DeleteDescription,
                            Body = libraryProfile.Body,
                            Variables = new List<Server.Admin.Variable>()
                        };
                    // The profile is added before its variables are filled; they still appear in
                    // the result because the same object is filled afterwards.
                    result.Profiles.Add(profile);

                    if (libraryProfile.Variables != null)
                    {
                        foreach (var libraryVariable in libraryProfile.Variables)
                        {
                            var variable = new Server.Admin.Variable
                                {
                                    Name = libraryVariable.Name,
                                    Description = libraryVariable.Description,
                                    RegExp = libraryVariable.RegExp,
                                    Format = libraryVariable.Format,
                                    DefaultValue = libraryVariable.DefaultValue,
                                    Optional = libraryVariable.Optional,
                                    Deleted = libraryVariable.Deleted,
                                    DeleteDescription = libraryVariable.DeleteDescription
                                };
                            profile.Variables.Add(variable);
                        }
                    }
                }
            }

            if (result.Profiles != null)
            {
                foreach (var profile in result.Profiles)
                {
                    // Only non-global profiles with a null or empty Body are loaded from disk;
                    // global profiles keep whatever the descriptor held. For example, a descriptor
                    // at cfg/version.xml with a non-global profile named main.prf and no body
                    // reads cfg/main.prf.
                    if (profile.Global == false)
                    {
                        if (profile.Body == null  ||  profile.Body.Length == 0)
                        {
                            string path = Path.Combine(Path.GetDirectoryName(fileName), profile.Name );
                            if (System.IO.File.Exists(path)  ==  false)
                            {
                                // One missing profile file aborts the whole load; no partial
                                // result is returned.
                                throw new InvalidOperationException("Не найден файл профиля " + profile.Name);
                            }
                            profile.Body = System.IO.File.ReadAllBytes(path);
                        }
                    }
                }
            }

            return result;
        }

        internal bool IsValidNewConfigVersion(ConfigVersion configVersion, out string reason)
        {
            try
            {
                // A fresh agent is opened per check. It is disposed even when the call returns
                // from inside the using block.
                using (var communicationAgent = new CommunicationAgent<IRemoteConfigurationAdminService>(Resources.CommunicationContextName))
                {
                    return communicationAgent.Proxy.IsValidNewConfigVersion(configVersion, out reason);
                }
            }
            catch (Exception exc)
            {
                // fe only adds context for the log entry. The bare throw rethrows the original
                // exception with its stack trace, so callers never see fe.
                var fe = new InvalidOperationException("При проверке корректности файла описателя новой версии конфигурации возникла ошибка.\n" + exc.Message, exc);
                Logger.Write(new LogEntry(ConfigurationLoggingEvents.ImportNewConfigurationVersionDescriptionFileError) { Message = exc.Message }.AddMethodName().AddException(exc, fe, false));
                throw;
            }
        }

        internal void Import(ConfigVersion configVersion, string comment)
        {
            // The permission check runs before any connection is opened. Its exception is outside
            // the try and is not logged.
            if (AllowedOperationsService.CreateNewConfigVersionAllowed() == false)
            {
                throw new InvalidOperationException (AllowedOperationsService.NewConfigVersionNotAllowedMessage);
            }

            try
            {
                using (var communicationAgent = new CommunicationAgent<IRemoteConfigurationAdminService>(Resources.CommunicationContextName))
                {
                    // Import does not call IsValidNewConfigVersion itself; any validation must
                    // happen before this call.
                    communicationAgent.Proxy.CreateNewConfigVersion(configVersion, comment);
                }
            }
            catch (Exception exc)
            {
                var fe = new InvalidOperationException("При импорте файла описателя новой версии конфигурации возникла ошибка.\n" + exc.Message, exc);
                // Import failures are logged under the same event as validation failures.
                Logger.Write(new LogEntry(ConfigurationLoggingEvents.ImportNewConfigurationVersionDescriptionFileError) { Message = exc.Message }.AddMethodName().AddException(exc, fe, false));
                throw;
            }
        }
    }
}
