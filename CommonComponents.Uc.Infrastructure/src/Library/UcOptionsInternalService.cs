/*
 * Holds option sets per subsystem in memory and stores each set as its own XML file in the user's
 * per-assembly isolated store, inside the OptionsStorage directory. AddDataContext registers a set
 * under its subsystem GUID and short name, freezes it and reads its stored values at once. The
 * Save and Read overloads cover every set, one subsystem or one set; each gathers the error
 * journals returned by SaveAndReturnErrorJournal or ReadAndReturnErrorJournal and shows them
 * together in a single error message. A second dictionary maps subsystem info contexts back to
 * GUIDs, so sets can also be looked up by info context.
 */
namespace CommonComponents.Uc.Infrastructure.Library
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Text;
    using System.Windows.Forms;
    using System.Xml;

    using CommonComponents.Shared;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;
    using CommonComponents.Uc.Infrastructure.Interface.Services;
    using Microsoft.Practices.ObjectBuilder;
    using System.Runtime.Serialization;

    /// <summary>
    /// Сервис настроек
    /// </summary>
    public class UcOptionsInternalService : IUcOptionsInternalService
    {
        #region Constants

        /// <summary>
        /// Имя директории для фрагментов с настройками.
        /// </summary>
        private const string OptionsStorageDirectory = "OptionsStorage";

        #endregion

        #region Fields

        /// <summary>
        /// Наборы настроек подсистем
        /// </summary>
        private Dictionary<Guid, Dictionary<string, OptionsDataContextBase>> optionSetsCollection;

        /// <summary>
        /// Позволяет получить GUID подсистемы по контексту информации о ней
        /// </summary>
        private Dictionary<SubsystemInstanceInfoContext, Guid> subsystemInfoLinkToGuid;

        /// <summary>
        /// Сервис информации о подсистемах
        /// </summary>
        private ISubsystemManagerService subsysteminfo;

        /// <summary>
        /// Сервис сообщений.
        /// </summary>
        private IUcMessageService messageService;

        #endregion

        #region Initialization

        /// <summary>
        /// Инициализация нового экземпляра класса - сервиса настроек.
        /// </summary>
        /// <param name="messageService">Сервис сообщений</param>
        /// <param name="subsysteminfo">Сервис подсистем.</param>
        [InjectionConstructor]
        public UcOptionsInternalService(IUcMessageService messageService, ISubsystemManagerService subsysteminfo)
        {
            this.messageService = messageService;
            this.subsysteminfo = subsysteminfo;
            // Outer key is the subsystem GUID and inner key is the set's ShortName; an inner
            // dictionary is created only when the first set of that subsystem is added.
            this.optionSetsCollection = new Dictionary<Guid, Dictionary<string, OptionsDataContextBase>>();
            // Filled in the same step that creates an outer entry, so every info context here has
            // a matching entry in the collection above.
            this.subsystemInfoLinkToGuid = new Dictionary<SubsystemInstanceInfoContext, Guid>();
        }

        #endregion

        /// <summary>
        /// Получить имя подсистемы по GUID
        /// </summary>
        /// <param name="internalSubsystemId">GUID Подсистемы.</param>
        /// <returns>Имя подсистемы</returns>
        private string GuidToName(Guid internalSubsystemId)
        {
            // The subsystem name becomes part of every fragment file name, so sets of a subsystem
            // are found again only while its name stays the same.
            return this.subsysteminfo.GetInfo(internalSubsystemId).Info.Name;
        }

        /// <summary>
        /// Получить имя подсистемы по GUID для отображения пользователю
        /// </summary>
        /// <param name="internalSubsystemId">GUID Подсистемы.</param>
        /// <returns>Имя подсистемы для отображения пользователю</returns>
        private string GuidToUfName(Guid internalSubsystemId)
        {
            // Used only to build the text shown to the user.
            return this.subsysteminfo.GetInfo(internalSubsystemId).Info.UfName;
        }

        #region Implementation of IUcOptionsInternalService

        /// <summary>
        /// Добавить коллекцию настроек
        /// </summary>
        /// <param name="internalSubsystemId">GUID подсистемы</param>
        /// <param name="context">Контекст группы настроек</param>
        public void AddDataContext(Guid internalSubsystemId, OptionsDataContextBase context)
        {
            // The first set of a subsystem creates its inner dictionary, with an initial capacity
            // of 5, and records the info-to-GUID link; later sets of the same subsystem skip both
            // steps.
            if (!this.optionSetsCollection.ContainsKey(internalSubsystemId))
            {
                this.optionSetsCollection.Add(internalSubsystemId, new Dictionary<string, OptionsDataContextBase>(5));

                this.subsystemInfoLinkToGuid.Add(this.subsysteminfo.GetInfo(internalSubsystemId).Info, internalSubsystemId);
            }

            // Dictionary.Add throws ArgumentException when the subsystem already has a set with
            // this ShortName; this happens before Freeze and Read, so such a duplicate is neither
            // frozen nor read.
            this.optionSetsCollection[internalSubsystemId].Add(context.ShortName, context);

            // Необходимо замораживать DataContext до того момента когда попытаются получить данные из фрагментов
            context.Freeze();

            // восстановление настроек этой группы
            this.Read(internalSubsystemId, context.ShortName);
        }

        /// <summary>
        /// Получить коллекцию с настройками из реестра, даже если такая коллекция не была раньше добавлена
        /// </summary>
        /// <param name="internalSubsystemId">GUID подсистемы</param>
        /// <param name="name">Короткое имя коллекции настроек</param>
        /// <returns>Контекст коллекции настроек</returns>
        /// <exception cref="KeyNotFoundException">Exception if isn't present</exception>
        public OptionsDataContextBase Get(Guid internalSubsystemId, string name)
        {
            // Delegates the lookup to TryGet and builds the exception text, including the
            // subsystem name, only when the set is missing.
            OptionsDataContextBase options;
            if (this.TryGet(internalSubsystemId, name, out options))
            {
                return options;
            }

            string subsystemName = this.GuidToName(internalSubsystemId);
            throw new KeyNotFoundException(
                string.Format("В коллекции настроек подсистемы [{0}] не найден набор настроек с именем [{1}].", subsystemName, name));
        }

        /// <summary>
        /// Предоставляет метод получения коллекции с настройками из реестра, только если она есть в сервисе
        /// </summary>
        /// <param name="internalSubsystemId">GUID подсистемы</param>
        /// <param name="name">Короткое имя коллекции</param>
        /// <param name="options">Набор настроек</param>
        /// <returns>Прочитан ли параметр</returns>
        public bool TryGet(Guid internalSubsystemId, string name, out OptionsDataContextBase options)
        {
            options = null;
            Dictionary<string, OptionsDataContextBase> optionsCollection;
            // If the subsystem is unknown, the second lookup is skipped and options keeps the null
            // set above; a null name makes Dictionary.TryGetValue throw ArgumentNullException.
            return this.optionSetsCollection.TryGetValue(internalSubsystemId, out optionsCollection) && optionsCollection.TryGetValue(name, out options);
        }

        /// <summary>
        /// Количество элементов в коллекции настроек
        /// </summary>
        public int Count
        {
            get
            {
                // Sums the sets of all subsystems; for example, subsystems holding 3 and 2 sets
                // give 5.
                int count = 0;
                foreach (Guid key in this.optionSetsCollection.Keys)
                {
                    count += this.optionSetsCollection[key].Count;
                }

                return count;
            }
        }

        /// <summary>
        /// Получить количество элеменов подсистемы
        /// </summary>
        /// <param name="internalSubsystemId">GUID подсистемы</param>
        /// <returns>Количество настроек подсистемы</returns>
        public int GetCount(Guid internalSubsystemId)
        {
            // The indexer throws KeyNotFoundException for a subsystem with no sets, whereas
            // GetAll(Guid) returns an empty sequence in that case.
            return this.optionSetsCollection[internalSubsystemId].Count;
        }

        /// <summary>
        /// Получить настройки подсистемы
        /// </summary>
        /// <param name="internalSubsystemId">Guid подсистемы</param>
        /// <returns>Возвращает коллекцию настроек подсистемы</returns>
        public IEnumerable<OptionsDataContextBase> GetAll(Guid internalSubsystemId)
        {
            Dictionary<string, OptionsDataContextBase> optionsByKey;
            if (this.optionSetsCollection.TryGetValue(internalSubsystemId, out optionsByKey))
            {
                // Returns the dictionary's live value view, so sets added later for this subsystem
                // also show up in it.
                return optionsByKey.Values;
            }

            // An unknown subsystem yields an empty sequence rather than an exception.
            return new OptionsDataContextBase[0];
        }

        /// <summary>
        /// Получить все объекты реализующие интерфейс IOptionsDataContext
        /// </summary>
        /// <returns>Возвращает коллекцию наборов настроек подсистемы</returns>
        public IEnumerable<OptionsDataContextBase> GetAll()
        {
            // Copies every set into a new list, grouped by subsystem, so later additions do not
            // change the returned list.
            List<OptionsDataContextBase> objectList = new List<OptionsDataContextBase>(this.optionSetsCollection.Count);
            foreach (KeyValuePair<Guid, Dictionary<string, OptionsDataContextBase>> internalSubsystemIdToOptionSets in this.optionSetsCollection)
            {
                objectList.AddRange(internalSubsystemIdToOptionSets.Value.Values);
            }

            return objectList;
        }

        /// <summary>
        /// Добавить приставку в имя файла
        /// </summary>
        /// <param name="internalSubsytemId">GUID подсистемы</param>
        /// <param name="shortName">Короткое имя файла</param>
        /// <returns>Полное имя файла в котором хранятся настройки</returns>
        private string GetFragmentFilePath(Guid internalSubsytemId, string shortName)
        {
            // The name comes from the subsystem manager, so the path is derived from the name and
            // not from the GUID.
            string internalSubsytemName = this.GuidToName(internalSubsytemId);
            return GetFragmentFilePath(internalSubsytemName, shortName);
        }

        private string GetFragmentFilePath(string internalSubsytemName, string shortName)
        {
            // Builds "name-shortName.xml" and replaces every character that is invalid in a file
            // name with '0'; for example "A/B" and "x" give "A0B-x.xml". Path separators are among
            // the replaced characters, so the file always sits directly in the storage directory,
            // and names that differ only in such characters map to the same file.
            var sb = new StringBuilder(string.Format("{0}-{1}.xml", internalSubsytemName, shortName));
            foreach (char symbol in Path.GetInvalidFileNameChars())
            {
                sb.Replace(symbol, '0');
            }

            // A relative path inside the isolated store, not a path on disk.
            return Path.Combine(OptionsStorageDirectory, sb.ToString());
        }

        /// <summary>
        /// Запись в изолированное хранилище всех сериализованных настроек
        /// </summary>
        public void Save()
        {
            // Every set is saved separately, so a set that logs errors does not stop the others;
            // only exceptions rethrown by SaveAndReturnErrorJournal break the loop.
            StringBuilder errorMessage = new StringBuilder();
            string message;
            foreach (Guid internalSubsystemId in this.optionSetsCollection.Keys)
            {
                foreach (OptionsDataContextBase context in this.optionSetsCollection[internalSubsystemId].Values)
                {
                    message = this.SaveAndReturnErrorJournal(internalSubsystemId, context);

                    // An empty journal means the set was written without logged errors.
                    if (message.Length > 0)
                    {
                        errorMessage.AppendLine(string.Format("Ошибка чтения набора настроек [{0}] подсистемы [{1}]", context.UfName, this.GuidToUfName(internalSubsystemId)));
                        errorMessage.AppendLine(message);
                        errorMessage.AppendLine();
                    }
                }
            }

            // At most one dialog per call, listing all failing sets.
            if (errorMessage.Length > 0)
            {
                MessageInfoContext messageInf = new MessageInfoContext("Ошибка сервиса настроек", errorMessage.ToString(), MessageCategory.Error);
                this.messageService.ShowError(messageInf);
            }
        }

        /// <summary>
        /// Чтение из хранилища сериализованных настроек
        /// </summary>
        public void Read()
        {
            // Same pattern as Save(): each registered set reads its own file, and the logged
            // errors are shown in a single dialog at the end.
            StringBuilder errorMessage = new StringBuilder();
            string message;
            foreach (Guid internalSubsystemId in this.optionSetsCollection.Keys)
            {
                foreach (OptionsDataContextBase context in this.optionSetsCollection[internalSubsystemId].Values)
                {
                    message = this.ReadAndReturnErrorJournal(internalSubsystemId, context);

                    if (message.Length > 0)
                    {
                        errorMessage.AppendLine(string.Format("Ошибка чтения набора настроек [{0}] подсистемы [{1}]", context.UfName, this.GuidToUfName(internalSubsystemId)));
                        errorMessage.AppendLine(message);
                        errorMessage.AppendLine();
                    }
                }
            }

            if (errorMessage.Length > 0)
            {
                MessageInfoContext messageInf = new MessageInfoContext("Ошибка сервиса настроек", errorMessage.ToString(), MessageCategory.Error);
                this.messageService.ShowError(messageInf);
            }
        }

        /// <summary>
        /// Прочитать из изолированного хранилища все фрагменты настроек переданной подсистемы
        /// </summary>
        /// <param name="internalSubsystemId">Внутренний идентификатор подсистемы.</param>
        public void Read(Guid internalSubsystemId)
        {
            StringBuilder errorMessage = new StringBuilder();
            string message;
            // The indexer throws KeyNotFoundException if the subsystem has never had a set added.
            foreach (OptionsDataContextBase context in this.optionSetsCollection[internalSubsystemId].Values)
            {
                message = this.ReadAndReturnErrorJournal(internalSubsystemId, context);

                if (message.Length > 0)
                {
                    errorMessage.AppendLine(string.Format("Ошибка чтения набора настроек [{0}] подсистемы [{1}]", context.UfName, this.GuidToUfName(internalSubsystemId)));
                    errorMessage.AppendLine(message);
                    errorMessage.AppendLine();
                }
            }

            if (errorMessage.Length > 0)
            {
                MessageInfoContext messageInf = new MessageInfoContext("Ошибка сервиса настроек", errorMessage.ToString(), MessageCategory.Error);
                this.messageService.ShowError(messageInf);
            }
        }

        /// <summary>
        /// В изолированном хранилище записать фрагменты настроек переданной подсистемы
        /// </summary>
        /// <param name="internalSubsystemId">Внутренний идентификатор подсистемы.</param>
        public void Save(Guid internalSubsystemId)
        {
            StringBuilder errorMessage = new StringBuilder();
            string message;
            // The indexer throws KeyNotFoundException if the subsystem has never had a set added.
            foreach (OptionsDataContextBase context in this.optionSetsCollection[internalSubsystemId].Values)
            {
                message = this.SaveAndReturnErrorJournal(internalSubsystemId, context);
                if (message.Length > 0)
                {
                    errorMessage.AppendLine(string.Format("Ошибка чтения набора настроек [{0}] подсистемы [{1}]", context.UfName, this.GuidToUfName(internalSubsystemId)));
                    errorMessage.AppendLine(message);
                    errorMessage.AppendLine();
                }
            }

            if (errorMessage.Length > 0)
            {
                MessageInfoContext messageInf = new MessageInfoContext("Ошибка сервиса настроек", errorMessage.ToString(), MessageCategory.Error);
                this.messageService.ShowError(messageInf);
            }
        }

        /// <summary>
        /// Прочитать из изолированного хранилища переданный фрагмент настроек
        /// </summary>
        /// <param name="internalSubsystemId">Внутренний идентификатор подсистемы.</param>
        /// <param name="name">Короткое имя набора настроек.</param>
        public void Read(Guid internalSubsystemId, string name)
        {
            StringBuilder errorMessage = new StringBuilder();
            // An unknown subsystem throws here through the indexer, while an unknown name returns
            // quietly below; AddDataContext calls this only after it has registered both.
            Dictionary<string, OptionsDataContextBase> collection = this.optionSetsCollection[internalSubsystemId];
            if (!collection.ContainsKey(name))
            {
                return;
            }

            string message = this.ReadAndReturnErrorJournal(internalSubsystemId, collection[name]);
            if (message.Length > 0)
            {
                errorMessage.AppendLine(string.Format("Ошибка чтения набора настроек [{0}] подсистемы [{1}]", this.optionSetsCollection[internalSubsystemId][name].UfName, this.GuidToUfName(internalSubsystemId)));
                errorMessage.AppendLine(message);
                errorMessage.AppendLine();
            }

            if (errorMessage.Length > 0)
            {
                MessageInfoContext messageInf = new MessageInfoContext("Ошибка сервиса настроек", errorMessage.ToString(), MessageCategory.Error);
                this.messageService.ShowError(messageInf);
            }
        }

        /// <summary>
        /// Сохранить в изолированное хранилище переданный фрагмент настроек
        /// </summary>
        /// <param name="internalSubsystemId">Внутренний идентификатор подсистемы.</param>
        /// <param name="name">Короткое имя набора настроек.</param>
        public void Save(Guid internalSubsystemId, string name)
        {
            StringBuilder errorMessage = new StringBuilder();
            Dictionary<string, OptionsDataContextBase> collection;
            // A null name, an unknown subsystem or an unknown set all return without saving and
            // without an error.
            if (name == null || !this.optionSetsCollection.TryGetValue(internalSubsystemId, out collection) || !collection.ContainsKey(name))
            {
                return;
            }

            string message = this.SaveAndReturnErrorJournal(internalSubsystemId, collection[name]);
            if (message.Length > 0)
            {
                errorMessage.AppendLine(string.Format("Ошибка чтения набора настроек [{0}] подсистемы [{1}]", collection[name].UfName, this.GuidToUfName(internalSubsystemId)));
                errorMessage.AppendLine(message);
                errorMessage.AppendLine();
            }

            if (errorMessage.Length > 0)
            {
                MessageInfoContext messageInf = new MessageInfoContext("Ошибка сервиса настроек", errorMessage.ToString(), MessageCategory.Error);
                this.messageService.ShowError(messageInf);
            }
        }

        /// <summary>
        /// Запись в изолированное хранилище переданного набора настроек
        /// </summary>
        /// <param name="internalSubsystemId">Внутренний идентификатор подсистемы.</param>
        /// <param name="context">Контекст группы настроек.</param>
        /// <returns>Журнал записи ошибок при сохранении контекта настроек</returns>
        private string SaveAndReturnErrorJournal(Guid internalSubsystemId, OptionsDataContextBase context)
        {
            var errorList = new StringBuilder();
            // The path is built before the store is opened; the same path is used for the delete
            // on failure.
            var isolatedStorageFragmentFilePath = this.GetFragmentFilePath(internalSubsystemId, context.ShortName);
            var isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly();
            // The directory is created on the first save, because the file stream cannot be opened
            // in a directory that does not exist.
            if (isolatedStorage.GetDirectoryNames(OptionsStorageDirectory).Length == 0)
            {
                isolatedStorage.CreateDirectory(OptionsStorageDirectory);
            }

            // FileMode.Create truncates an existing file, so every save rewrites the whole
            // fragment; Encoding.Unicode must match the reader in ReadAndReturnErrorJournal.
            using (var isolatedFile = new IsolatedStorageFileStream(isolatedStorageFragmentFilePath, FileMode.Create, isolatedStorage))
            using (var xml = new XmlTextWriter(isolatedFile, Encoding.Unicode))
            {
                context.Serialize(
                    xml,
                    error =>
                        {
                            // Serialization and cast errors of single items are logged under the
                            // item's UfName, and writing goes on. Any other error closes the
                            // writer and the stream, deletes the partly written file and rethrows
                            // out of Serialize, so no half-written fragment is left in the store.
                            if (error.Value is SerializationException || error.Value is InvalidCastException)
                            {
                                errorList.AppendLine(string.Format("    Ошибка сохранения настройки [{0}]", error.Key.UfName));
                            }
                            else
                            {
                                xml.Close();
                                isolatedFile.Close();
                                isolatedStorage.DeleteFile(isolatedStorageFragmentFilePath);
                                throw error.Value;
                            }
                        });
            }

            return errorList.ToString();
        }

        /// <summary>
        /// Чтение из изолированного хранилища переданного набора настроек
        /// </summary>
        /// <param name="internalSubsystemId">Внутренний идентификатор подсистемы.</param>
        /// <param name="context">Контекст группы настроек.</param>
        /// <returns>Журнал записи ошибок при чтении контекста настроек</returns>
        private string ReadAndReturnErrorJournal(Guid internalSubsystemId, OptionsDataContextBase context)
        {
            var errorList = new StringBuilder();
            var isolatedStorage = IsolatedStorageFile.GetUserStoreForAssembly();
            var isolatedStorageFragmentFilePath = this.GetFragmentFilePath(internalSubsystemId, context.ShortName);
            // Nothing is read when the directory or the file does not exist yet, for example on
            // the first run; the context keeps its current values and the journal stays empty.
            if (isolatedStorage.GetDirectoryNames(OptionsStorageDirectory).Length > 0 && isolatedStorage.GetFileNames(isolatedStorageFragmentFilePath).Length > 0)
            {
                // The stream is decoded as UTF-16, matching the encoding used by
                // SaveAndReturnErrorJournal.
                using (var isolatedFile = new IsolatedStorageFileStream(isolatedStorageFragmentFilePath, FileMode.Open, isolatedStorage))
                using (var reader = new StreamReader(isolatedFile, Encoding.Unicode))
                using (var xml = new XmlTextReader(reader))
                {
                    context.Deserialize(
                        xml,
                        error =>
                            {
                                // Cast and format errors of single items are logged and reading
                                // goes on; any other exception leaves Deserialize, and the using
                                // blocks close the file.
                                if (error.Value is InvalidCastException || error.Value is FormatException)
                                {
                                    errorList.AppendLine(string.Format("Ошибка чтения настройки [{0}]", error.Key.UfName));
                                }
                                else
                                {
                                    throw error.Value;
                                }
                            });
                }

                // When any item failed to read, the user is asked whether to rewrite the file. Yes
                // saves the context as it now stands over the old file; No leaves the file
                // unchanged. In both cases the journal is not empty, so the caller still shows an
                // error dialog, which then includes the outcome of the rewrite.
                if (errorList.Length > 0)
                {
                    var messageInfoContext = new MessageInfoContext(
                        "Пересоздание файла настроек",
                        string.Format(
                            "Произошел сбой при чтении набора настроек [{0}] подсистемы [{1}]. Пересоздать файл с настройками? ",
                            context.UfName,
                            this.subsysteminfo.GetInfo(internalSubsystemId).Info.UfName),
                        MessageCategory.Question)
                    {
                        Buttons = MessageBoxButtons.YesNo
                    };

                    if (this.messageService.ShowQuestion(messageInfoContext) == DialogResult.Yes)
                    {
                        errorList.AppendLine("Пользователь запросил пересоздание файла настроек. ");

                        // Сохранение файла настроек
                        var saveErrorJournal = this.SaveAndReturnErrorJournal(internalSubsystemId, context);
                        if (saveErrorJournal.Length > 0)
                        {
                            errorList.AppendLine("При пересоздании файла настроек возникли следующие ошибки:");
                            errorList.AppendLine(saveErrorJournal);
                        }
                        else
                        {
                            errorList.AppendLine("Пересоздание файла выполнено успешно");
                        }
                    }
                }
            }

            return errorList.ToString();
        }

        public IEnumerable<SubsystemInstanceInfoContext> SubsystemInfoContexts
        {
            // Holds exactly the subsystems that have had at least one set added through
            // AddDataContext.
            get { return this.subsystemInfoLinkToGuid.Keys; }
        }

        public IEnumerable<OptionsDataContextBase> GetAll(SubsystemInstanceInfoContext subsystemInstanceInfo)
        {
            // Lookups work only for info contexts stored by AddDataContext, matched by the
            // dictionary's equality for that type.
            if (!this.subsystemInfoLinkToGuid.ContainsKey(subsystemInstanceInfo))
            {
                throw new ArgumentOutOfRangeException(
                    "subsystemInstanceInfo", 
                    "Соответствующая подсистема не найдена в списке зарегистрированных в сервисе настроек подсистем");
            }

            // A registered info context always has an entry in the collection, so this call never
            // falls back to the empty result.
            return this.GetAll(this.subsystemInfoLinkToGuid[subsystemInstanceInfo]);
        }

        public string GetSubsystemSpecialUfName(SubsystemInstanceInfoContext subsystemInstanceInfo)
        {
            if (!this.subsystemInfoLinkToGuid.ContainsKey(subsystemInstanceInfo))
            {
                throw new ArgumentOutOfRangeException(
                    "subsystemInstanceInfo",
                    "Соответствующая подсистема не найдена в списке зарегистрированных в сервисе настроек подсистем");
            }

            // Returns the subsystem's UcTitle from its presentation context, which can differ from
            // the UfName used in the error messages.
            return this.subsysteminfo.GetInfo(this.subsystemInfoLinkToGuid[subsystemInstanceInfo]).Info.PresentationContext.UcTitle;
        }

        #endregion
    }
}
