/*
 * Keeps a per-user event journal as XML entry elements appended to one file in the domain-scoped
 * isolated store. RegisterEntry adds time, process user, subsystem and active-window details to an
 * entry, serializes it, appends it under a lock and can show it to the user. When the file grows
 * past its size limit, Truncate runs on a pool thread: it reads and empties the file, then writes
 * back the newest entries that fit the size and age limits. Clear, GetEntries and the public
 * stream helpers read or write the same XML fragment format, and every file access goes through
 * FileAccessAttempts, which retries I/O failures.
 */
namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.IO.IsolatedStorage;
    using System.Threading;
    using System.Windows.Forms;
    using System.Xml;
    using System.Xml.Serialization;
    using CommonComponents.Uc.Infrastructure.Interface.Contexts;
    using CommonComponents.Uc.Infrastructure.Interface.Services;
    using Microsoft.Practices.ObjectBuilder;

    internal class UcEventLogInternalService : IUcEventLogInternalService
    {
        /// <summary>
        /// Held by the append in WriteEntryToIsolatedStorage and by the read, clear and rewrite in
        /// Truncate, so an append cannot land between the clear and the rewrite. Monitor locks are
        /// reentrant, which lets Truncate log its own notice while it holds this lock.
        /// </summary>
        private readonly Object locker = new Object();

        private readonly ISubsystemManagerService subsystemManagerService;
        private readonly IWindowsTreeService windowTreeService;
        private readonly IUcMessageService messageService;
        /// <summary>
        /// Built once in the constructor and reused for every entry written or read.
        /// </summary>
        private readonly XmlSerializer serializer;

        /// <summary>
        /// Taken from the start time of the current process, so every entry this process writes
        /// carries the same value.
        /// </summary>
        private readonly DateTime loginTime;

        private readonly int maxLogSize; // Ограничение на размер файла журнала в Мб.
        private readonly int maxLogDays; // Ограничение на время записи в лог, в днях.

        private readonly String isolatedStorageFileName;

        [InjectionConstructor]
        public UcEventLogInternalService(IUcMessageService messageService,
            ISubsystemManagerService subsystemManagerService,
            IWindowsTreeService windowTreeService)
        {
            this.messageService = messageService;
            this.subsystemManagerService = subsystemManagerService;
            this.windowTreeService = windowTreeService;
            this.serializer = new XmlSerializer(typeof (UcEventLogEntrySerializableData));
            this.loginTime = Process.GetCurrentProcess().StartTime;

            // The clamped limits and the defaulted name fragment are written back into the shared
            // feature context, so other readers of that context see the corrected values.
            UcFeatureContext featureContext = this.subsystemManagerService.UnifiedClientInfo.FeatureContext;

            // Days are clamped to 7..120 and size to 1..20 MB. For example, a configured
            // MaxLogSize of 50 becomes 20 and a value of 0 becomes 1.
            if (featureContext.MaxLogDays > 120)
                featureContext.MaxLogDays = 120;

            if (featureContext.MaxLogDays < 7)
                featureContext.MaxLogDays = 7;

            if (featureContext.MaxLogSize > 20)
                featureContext.MaxLogSize = 20;

            if (featureContext.MaxLogSize < 1)
                featureContext.MaxLogSize = 1;

            this.maxLogSize = featureContext.MaxLogSize;
            this.maxLogDays = featureContext.MaxLogDays;

            // With no fragment configured, the runtime type name is used, which gives
            // "UcEventLogInternalService.log" for this class.
            featureContext.LogNameFragment = featureContext.LogNameFragment ?? this.GetType().Name;
            this.isolatedStorageFileName = featureContext.LogNameFragment + ".log";
        }

        #region Helpers

        private Int32 MaxFileLenth
        {
            // Converts megabytes to bytes; the 20 MB ceiling gives 20,971,520, which fits in
            // Int32.
            get { return this.maxLogSize*1024*1024; }
        }

        private Int32 MaxLogDays
        {
            get { return this.maxLogDays; }
        }

        private String IsolatedStorageFileName
        {
            get { return this.isolatedStorageFileName; }
        }

        /// <summary>
        /// Runs the action against the user's domain store. Only IOException is retried: the body
        /// runs once, and `count--` then allows 5 more runs, 6 in all. Any other exception is
        /// rethrown at once, so `exception` only ever holds IOExceptions. The last
        /// IOException is rethrown after all attempts fail.
        /// </summary>
        private void FileAccessAttempts(Action<IsolatedStorageFile> invoker)
        {
            const int attempts = 5;

            var count = attempts;

            Exception exception = null;

            do
            {
                try
                {
                    using (IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetUserStoreForDomain())
                    {
                        invoker(isolatedStorage);
                    }

                    return;
                }
                catch (Exception ex)
                {
                    if (!(ex is IOException))
                        throw;

                    exception = ex;
                }
            } while (count-- > 0);

            // The loop ends without returning only after IOExceptions, so exception is set here
            // and the last failure is rethrown.
            if (exception != null)
                throw exception;
        }

        private Boolean HasFile(String fileName)
        {
            Boolean result = false;

            // GetFileNames treats the service's log file name as a search pattern, and any match
            // counts as present.
            this.FileAccessAttempts((isolatedStorage) => result = isolatedStorage.GetFileNames(this.IsolatedStorageFileName).Length > 0);

            return result;
        }

        /// <summary>
        /// The length is the byte size reported after an append. Truncation is queued on the thread
        /// pool, so the caller that wrote the entry does not wait for the file to be rewritten.
        /// </summary>
        private void CheckNeedTruncate(Int64 length)
        {
            if (length > this.MaxFileLenth)
            {
                ThreadPool.QueueUserWorkItem(o =>
                {
                    try
                    {
                        this.Truncate();
                    }
                    catch (Exception)
                    {
                        // A failed truncation is tried again after a later append crosses the limit.
                    }
                });
            }
        }

        /// <summary>
        /// Builds a message for display only: all three Save flags are off. The caption adds the
        /// application function, and the text adds a pointer to the journal.
        /// </summary>
        private void ShowUcMessage(UcEventLogEntrySerializableData logEntry)
        {
            var messageDataContext = new MessageInfoContext();
            messageDataContext.SaveToUcEventLog = false;
            messageDataContext.SaveToClientLog = false;
            messageDataContext.SaveToServerLog = false;
            messageDataContext.FormWindowState = FormWindowState.Normal;
            messageDataContext.Caption = "Операция: " + logEntry.ApplicationFunction;
            messageDataContext.Message = logEntry.Description + Environment.NewLine + @"См. детальную информацию в журнале.";

            // Error and FailureAudit map to Error, Information and SuccessAudit to Information,
            // and Warning to Warning. Below, only the Information category is shown non-modally;
            // any other category value is shown modally.
            if (logEntry.EntryType == EventLogEntryType.Error || logEntry.EntryType == EventLogEntryType.FailureAudit)
            {
                messageDataContext.Category = MessageCategory.Error;
            }
            else if (logEntry.EntryType == EventLogEntryType.Information || logEntry.EntryType == EventLogEntryType.SuccessAudit)
            {
                messageDataContext.Category = MessageCategory.Information;
            }
            else if (logEntry.EntryType == EventLogEntryType.Warning)
            {
                messageDataContext.Category = MessageCategory.Warning;
            }

            if (messageDataContext.Category == MessageCategory.Information)
            {
                messageDataContext.DisplayMode = MessageDisplayMode.NonModal;
            }
            else
            {
                messageDataContext.DisplayMode = MessageDisplayMode.Modal;
            }

            this.messageService.Show(messageDataContext);
        }

        private String GetXmlRepresentation(UcEventLogEntrySerializableData logEntry)
        {
            String xmlText = String.Empty;

            using (var sw = new StringWriter())
            {
                // Each entry becomes one indented element with no XML declaration and one
                // attribute per line. This lets entries be placed one after another in a file that
                // is an XML fragment rather than a single document.
                using (XmlWriter xmlWriter = XmlWriter.Create(sw, new XmlWriterSettings
                {
                    OmitXmlDeclaration = true,
                    Indent = true,
                    NewLineOnAttributes = true
                }))
                {
                    this.serializer.Serialize(xmlWriter, logEntry);
                }

                var buffer = sw.GetStringBuilder();

                // XmlSerializer adds xsi and xsd namespace declarations to the root element, and
                // removing them as text keeps each stored entry shorter.
                buffer.Replace(@"xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""", "");
                buffer.Replace(@"xmlns:xsd=""http://www.w3.org/2001/XMLSchema""", "");

                xmlText = buffer.ToString();
            }

            return xmlText;
        }

        /// <summary>
        /// Takes the name of the first node read as the entry element name. Each sibling with that
        /// name is deserialized through its own subtree reader and added when predicate is null or
        /// returns true. Empty input makes Read return false and leaves entries untouched.
        /// </summary>
        private void ReadEntriesFromXmlReader(List<UcEventLogEntrySerializableData> entries, XmlReader xr, Predicate<UcEventLogEntrySerializableData> predicate)
        {
            if (xr.Read())
            {
                String root = xr.Name;

                if (xr.IsStartElement(root))
                {
                    do
                    {
                        using (XmlReader subtree = xr.ReadSubtree())
                        {
                            var entry = (UcEventLogEntrySerializableData)this.serializer.Deserialize(subtree);

                            if (predicate == null || predicate(entry))
                                entries.Add(entry);
                        }
                    } while (xr.ReadToNextSibling(root));
                }
            }
        }

        private void WriteEntryToIsolatedStorage(UcEventLogEntrySerializableData logEntry)
        {
            // Serializing before taking the lock means threads only wait for each other during the
            // file append.
            String data = GetXmlRepresentation(logEntry);

            var length = 0L;

            lock (locker)
            {
                this.FileAccessAttempts(isolatedStorage =>
                {
                    // Appending with FileShare.ReadWrite lets GetEntries read while an entry is
                    // written, and WriteLine puts each entry on its own line.
                    using (var stream = new IsolatedStorageFileStream(this.IsolatedStorageFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, isolatedStorage))
                    {
                        using (var sw = new StreamWriter(stream))
                        {
                            sw.WriteLine(data);
                            sw.Flush();

                            // After Flush, the stream length is the file size including this
                            // entry; it is passed to CheckNeedTruncate once the lock is released.
                            length = sw.BaseStream.Length;
                        }
                    }
                });
            }

            CheckNeedTruncate(length);
        }

        /// <summary>
        /// Opens with FileShare.None, reads every entry and cuts the file to zero length within the
        /// same open, so no other handle can append between the read and the cut. Returns the
        /// entries as they were before clearing.
        /// </summary>
        private List<UcEventLogEntrySerializableData> ClearInternal()
        {
            var entries = new List<UcEventLogEntrySerializableData>();
            this.FileAccessAttempts(isolatedStorage =>
            {
                using (var stream = new IsolatedStorageFileStream(this.IsolatedStorageFileName, FileMode.Open, FileAccess.ReadWrite, FileShare.None, isolatedStorage))
                {
                    entries = new List<UcEventLogEntrySerializableData>(this.ReadEntriesFromStream(stream));

                    stream.SetLength(0);

                    stream.Flush();
                    stream.Close();
                }
            });

            return entries;
        }

        private List<UcEventLogEntrySerializableData> TruncateEntriesAndSave(List<UcEventLogEntrySerializableData> entries, Predicate<UcEventLogEntrySerialized> keepEntryCriterion)
        {
            // Comparing b to a sorts newest first, so a criterion that keeps a running total keeps
            // the most recent entries. Kept texts are later reversed back to oldest first before
            // they are appended.
            entries.Sort((a, b) => DateTime.Compare(b._EntryTime, a._EntryTime));

            var data = new List<String>(entries.Count);
            var truncatedEntries = new List<UcEventLogEntrySerializableData>(entries.Count);
            var resultTruncatedEntries = new List<UcEventLogEntrySerializableData>();

            foreach (var entry in entries)
            {
                var temp = new UcEventLogEntrySerialized(entry, this.GetXmlRepresentation(entry));

                if (keepEntryCriterion(temp))
                {
                    data.Add(temp.XmlText);
                }
                else
                {
                    truncatedEntries.Add(temp.Entry);
                }
            }

            data.Reverse();

            this.FileAccessAttempts(isolatedStorage =>
            {
                using (var stream = new IsolatedStorageFileStream(this.IsolatedStorageFileName, FileMode.Append, FileAccess.Write, FileShare.ReadWrite, isolatedStorage))
                {
                    using (var writer = new StreamWriter(stream))
                    {
                        foreach (var text in data)
                        {
                            // Write adds no line break between rewritten entries, and the fragment
                            // reader still parses adjacent elements.
                            writer.Write(text);
                            writer.Flush();
                        }
                    }
                }

                // Set only after the rewrite completes; the rejected entries are returned to the
                // caller.
                resultTruncatedEntries = truncatedEntries;
            });

            return resultTruncatedEntries;
        }

        /// <summary>
        /// Counterpart of the public StreamReader overload for a file stream; it parses the whole
        /// file as a fragment of entry elements.
        /// </summary>
        private IEnumerable<UcEventLogEntrySerializableData> ReadEntriesFromStream(FileStream stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            var result = new List<UcEventLogEntrySerializableData>();

            using (XmlReader xmlReader = XmlReader.Create(stream, new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment
            }))
            {
                ReadEntriesFromXmlReader(result, xmlReader, null);
            }

            return result;
        }

        #endregion

        #region IUcEventLogInternalService Members

        public void RegisterEntry(Guid privateSubsystemId, UcEventLogEntry entry)
        {
            if (entry == null)
                throw new ArgumentNullException("entry");

            // Empty strings are rejected too, and they also raise ArgumentNullException.
            if (String.IsNullOrEmpty(entry.ApplicationFunction))
                throw new ArgumentNullException("entry.ApplicationFunction");

            if (String.IsNullOrEmpty(entry.Description))
                throw new ArgumentNullException("entry.Description");

            // Parameters are copied into a new list, and a null list becomes an empty one, so
            // adding to or removing from the caller's list later does not change the stored entry.
            var context = new UcEventLogEntrySerializableData
            {
                ApplicationFunction = entry.ApplicationFunction,
                ApplicationInstance = entry.ApplicationInstance,
                Category = entry.Category,
                DataSource = entry.DataSource,
                Description = entry.Description,
                EntryType = entry.EntryType,
                EntryLevel = entry.EntryLevel,
                WindowName = entry.WindowName,
                Parameters = new List<UcEventLogEntryParameter>(entry.Parameters ?? new List<UcEventLogEntryParameter>())
            };

            // Set values 
            context._EntryTime = DateTime.Now;
            context._LoginTime = loginTime;
            context._ProcessUserName = Environment.UserDomainName + @"\" + Environment.UserName;

            // Fill subsystem info.

            if (privateSubsystemId == Guid.Empty)
            {
                // Guid.Empty stands for the core itself. Such entries get a fixed label and no
                // subsystem user or active-window details.
                context._SubsystemUfName = "<Ядро ЕКП>";
            }
            else
            {
                // Load private subsystem info.
                PrivateSubsystemInstanceInfo info = this.subsystemManagerService.GetInfo(privateSubsystemId);

                // Try get subsystem UfName.
                context._SubsystemUfName = info.Info.UfName;

                // Any exception while getting the user name from the provider is replaced by an
                // error placeholder, so the entry is still written.
                try
                {
                    context._SubsystemUserName = info.Provider.GetUserInfo(null).SystemName;
                }
                catch
                {
                    context._SubsystemUserName = "<Ошибка>";
                }

                // Try get active window info.
                IWindowInfo activeWindow;
                // The active window may belong to another subsystem than privateSubsystemId, so
                // its own subsystem is looked up for the bracketed prefix. The result reads
                // "[UfName] Title [... LoadTime]", or a placeholder when the window is being
                // disposed.
                if (this.windowTreeService.TryGetActiveWindow(out activeWindow))
                {
                    var windowInfo = (WindowInfo)activeWindow;

                    PrivateSubsystemInstanceInfo subsystemInfo = this.subsystemManagerService.GetInfo(windowInfo.SubsystemId);

                    context._ActiveWindowName = String.Format(
                        "[{0}] {1}",
                        subsystemInfo.Info.UfName,
                        windowInfo.IsDisposed ? "<Без названия> [Окно в состоянии удаления из инфраструктуры ЕКП]" : String.Format("{0} [Создано: {1}]", windowInfo.WindowTitle, windowInfo.LoadTime));
                }
            }

            // The entry is stored before it is shown, so an exception while storing it also
            // prevents the message.
            this.WriteEntryToIsolatedStorage(context);

            if (entry.ShowMessage)
                this.ShowUcMessage(context);
        }

        public List<UcEventLogEntrySerializableData> Truncate()
        {
            if (HasFile(this.IsolatedStorageFileName))
            {
                lock (locker)
                {
                    // Reading and clearing happen under the lock that appends use, so entries
                    // written meanwhile wait and land after the rewritten ones.
                    List<UcEventLogEntrySerializableData> entries = ClearInternal();

                    long len = 0L;
                    // Aims for about 65% of the limit, in integer math: for 1 MB, 1048576 / 100 =
                    // 10485, times 35 = 366975, leaving 681601.
                    long MaxLength = MaxFileLenth - (MaxFileLenth / 100 * 35);
                    DateTime minDate = DateTime.Now.AddDays(-MaxLogDays);

                    // The running total counts XmlText characters, not bytes, and grows for every
                    // entry checked. Once the newest entries reach MaxLength, every older one is
                    // dropped, and any entry not newer than minDate is dropped as well.
                    var truncated = TruncateEntriesAndSave(entries, data => (len += data.XmlText.Length) < MaxLength && data.Entry._EntryTime > minDate);

                    if (truncated.Count > 0)
                    {
                        // The notice goes through RegisterEntry while the lock is still held,
                        // which works because the same thread may enter it again.
                        this.RegisterEntry(Guid.Empty, new UcEventLogEntry
                        {
                            ShowMessage = true,
                            ApplicationFunction = @"Усечение журнала.",
                            EntryType = EventLogEntryType.Information,
                            Description = String.Format("При усечении журнала удалено: [{0}] записей.", truncated.Count)
                        });
                    }
                }
            }

            // Returns an empty list in every case; the removed entries only appear as the count in
            // the notice.
            return new List<UcEventLogEntrySerializableData>();
        }

        public IEnumerable<UcEventLogEntrySerializableData> Clear()
        {
            // Empties the file and then logs a notice, so afterwards the journal holds only that
            // notice. The entries read before emptying are returned.
            List<UcEventLogEntrySerializableData> clearedEntries = this.ClearInternal();

            this.RegisterEntry(Guid.Empty, new UcEventLogEntry
            {
                ShowMessage = true,
                ApplicationFunction = @"Очистка журнала.",
                EntryType = EventLogEntryType.Information,
                Description = "Журнал Единого Клиентского Приложения очищен."
            });

            return clearedEntries;
        }

        public IEnumerable<UcEventLogEntrySerializableData> GetEntries()
        {
            var entries = new List<UcEventLogEntrySerializableData>();
            // Without a log file the result is an empty list. Reading shares ReadWrite and takes
            // no lock, so appends can go on at the same time.
            if (this.HasFile(this.IsolatedStorageFileName))
            {
                this.FileAccessAttempts(isolatedStorage =>
                {
                    using (var stream = new IsolatedStorageFileStream(this.IsolatedStorageFileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, isolatedStorage))
                    {
                        entries = new List<UcEventLogEntrySerializableData>(this.ReadEntriesFromStream(stream));
                    }
                });
            }

            return entries;
        }

        /// <summary>
        /// Parses any text source written in the log file's format, such as output from
        /// WriteEntriesToStream.
        /// </summary>
        public IEnumerable<UcEventLogEntrySerializableData> ReadEntriesFromStream(StreamReader stream)
        {
            if (stream == null)
                throw new ArgumentNullException("stream");

            var entries = new List<UcEventLogEntrySerializableData>();

            using (XmlReader xr = XmlReader.Create(stream, new XmlReaderSettings
            {
                ConformanceLevel = ConformanceLevel.Fragment
            }))
            {
                this.ReadEntriesFromXmlReader(entries, xr, null);
            }

            return entries;
        }

        public void WriteEntriesToStream(IEnumerable<UcEventLogEntrySerializableData> entries, StreamWriter stream)
        {
            if (entries == null)
                throw new ArgumentNullException("entries");

            if (stream == null)
                throw new ArgumentNullException("stream");

            // Writes each entry on its own line in the log file's format, so ReadEntriesFromStream
            // can read it back. Flushing and closing are left to the caller.
            foreach (var entry in entries)
            {
                var text = this.GetXmlRepresentation(entry);
                stream.WriteLine(text);
            }
        }
        #endregion
    }
}
