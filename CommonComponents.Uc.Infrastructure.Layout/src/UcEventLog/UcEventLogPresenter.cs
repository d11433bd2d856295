/*
 * Shows the event journal in a window and handles its five ribbon commands. On load,
 * PrepareRibbonMenu adds a journal tab with refresh, clear, truncate, save and load buttons to the
 * presentation context. LoadLocalJournal then copies every entry from the internal log service
 * into the view. Clear and truncate ask for confirmation, change the service's store and reload.
 * Save writes the service's entries to a chosen file, and load replaces the view with entries
 * parsed from a file. Clear, truncate and save are enabled while the service's entries are shown
 * and disabled while a file's entries are shown.
 */
using System;
using System.ComponentModel;
using Infragistics.Win.UltraWinTree;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.SmartParts;
using Microsoft.Practices.CompositeUI.WinForms;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Layout.Constants;
using CommonComponents.Uc.Infrastructure.Layout.UcEventLog;
using System.IO;
using System.Diagnostics;
using System.Xml;
using CommonComponents.Uc.Infrastructure.Interface.Exceptions;
using System.Windows.Forms;
using System.Collections.Generic;
using CommonComponents.Uc.Infrastructure.Interface.UI;

namespace CommonComponents.Uc.Infrastructure.Layout.UcEventLog
{
    /// <summary>
    /// These five command names are the ones the ribbon buttons below publish and the
    /// CommandHandler methods handle. A name changed in one place must be changed in all three.
    /// </summary>
    [RegisterPublishers(new string[] { "command:UnifiedClient.CAI.Layout.JournalRefresh", "command:UnifiedClient.CAI.Layout.JournalClear", "command:UnifiedClient.CAI.Layout.JournalTruncate", "command:UnifiedClient.CAI.Layout.JournalSaveAll", "command:UnifiedClient.CAI.Layout.JournalReadAll" }, CommandNodeHandlerPublisherType.Any)]
    public class UcEventLogPresenter : Interface.Presenter<UcEventLogView>, ISmartPartInfo, IWindowEventsSubscriber
    {
        private IUcVisualStatePrivateService ucVisualStateService;
        private IUcCommandService commandService;
        private PresentationContext context;

        // Set in PrepareRibbonMenu. These are the buttons for the three commands that
        // LoadLocalJournal enables and JournalReadAllCommand disables by command name.
        private UcRibbonButtonToolContext saveAllButton;
        private UcRibbonButtonToolContext clearButton;
        private UcRibbonButtonToolContext truncateButton;

        // The single source of the local journal: it supplies, clears and truncates entries, and
        // reads and writes them through text streams.
        private IUcEventLogInternalService usEventLogInternalService;

        [InjectionConstructor]
        public UcEventLogPresenter(IUcEventLogInternalService logService, 
                                   IUcVisualStatePrivateService ucVisualStateService,
                                   IUcCommandService commandService)
        {
            this.usEventLogInternalService = logService;
            this.ucVisualStateService = ucVisualStateService;
            this.commandService = commandService;
        }

        // Must be set before OnLoad. The menu, the visual refresh and the error entries'
        // WindowName all read it without a null check.
        public PresentationContext Context
        {
            get { return context; }
            set { context = value; }
        }

        // Builds the ribbon only once per context. Calling it again after the collection is filled
        // does nothing.
        private void PrepareRibbonMenu()
        {
            // The collection is filled only by the AddRange at the end of this method, so a
            // repeated OnLoad adds no duplicate buttons or tab.
            if (context.UiVisualizationCollection.Count > 0)
            {
                return;
            }
            context.ResourceManagerName = "RecourceManager: CommonComponents.Uc.Infrastructure.Resources";
            #region Menu

            // Each button context pairs an item name with a command name. The group's tool list
            // refers to buttons by ItemName, and the command name routes clicks to the matching
            // handler.
            UcRibbonButtonToolContext refreshButton = new UcRibbonButtonToolContext(context, "btn:Refresh", "command:UnifiedClient.CAI.Layout.JournalRefresh");
            refreshButton.Text = "Обновить";
            refreshButton.LargeImageName = "RefreshLog24";
            refreshButton.SmallImageName = "RefreshLog12";

            clearButton = new UcRibbonButtonToolContext(context, "btn:Clear", "command:UnifiedClient.CAI.Layout.JournalClear");
            clearButton.Text = "Очистить";
            clearButton.LargeImageName = "ClearLog24";
            clearButton.SmallImageName = "ClearLog12";

            truncateButton = new UcRibbonButtonToolContext(context, "btn:Truncate", "command:UnifiedClient.CAI.Layout.JournalTruncate");
            truncateButton.Text = "Усечь";
            truncateButton.LargeImageName = "TruncateLog24";
            truncateButton.SmallImageName = "TruncateLog12";

            saveAllButton = new UcRibbonButtonToolContext(context, "btn:SaveAll", "command:UnifiedClient.CAI.Layout.JournalSaveAll");
            saveAllButton.Text = "Сохранить";
            saveAllButton.LargeImageName = "Save24";
            saveAllButton.SmallImageName = "Save14";

            UcRibbonButtonToolContext loadAllButton = new UcRibbonButtonToolContext(context, "btn:ReadAll", "command:UnifiedClient.CAI.Layout.JournalReadAll");
            loadAllButton.Text = "Загрузить";
            loadAllButton.LargeImageName = "Open24";
            loadAllButton.SmallImageName = "Open14";

            UcRibbonTabContext mainTab = new UcRibbonTabContext(context, "JournalTab");
            mainTab.Text = "Журнал ЕКП";

            UcRibbonGroupContext group = mainTab.AddGroup("groupAll");
            group.Text = "";

            // IsFirstInGroup is set on refresh, clear and save. That splits the five large tools
            // into three runs: refresh; clear and truncate; save and load.
            group.ToolList.AddRange(new UcRibbonToolInstanceSettings[]
            {
                new UcRibbonToolInstanceSettings(refreshButton.ItemName, UcRibbonToolSize.Large) {IsFirstInGroup = true},
                new UcRibbonToolInstanceSettings(clearButton.ItemName, UcRibbonToolSize.Large) {IsFirstInGroup = true},
                new UcRibbonToolInstanceSettings(truncateButton.ItemName, UcRibbonToolSize.Large),
                new UcRibbonToolInstanceSettings(saveAllButton.ItemName, UcRibbonToolSize.Large) {IsFirstInGroup = true},
                new UcRibbonToolInstanceSettings(loadAllButton.ItemName, UcRibbonToolSize.Large)
            });

            // This registration is what the guard at the top checks. Both the buttons and the tab
            // must be in the collection.
            context.UiVisualizationCollection.AddRange(new VisualizationElementBase[]
            {
                refreshButton,
                saveAllButton, 
                clearButton, 
                truncateButton,
                loadAllButton,
                mainTab
			});
            context.ActiveMenuTab = mainTab.ItemName;
            #endregion
        }

        // Reloads the view from the service's store, whatever is shown now. The three
        // store-related commands are re-enabled because a previous file load may have disabled
        // them. The capacity of 2000 is only a starting size; the list grows for larger journals.
        private void LoadLocalJournal()
        {
            List<UcEventLogEntryDataView> entries = new List<UcEventLogEntryDataView>(2000);
            foreach (UcEventLogEntrySerializableData sData in usEventLogInternalService.GetEntries())
            {
                entries.Add(new UcEventLogEntryDataView(sData));
            }

            commandService.SetCommandEnabled(WorkItem, "command:UnifiedClient.CAI.Layout.JournalClear", true);
            commandService.SetCommandEnabled(WorkItem, "command:UnifiedClient.CAI.Layout.JournalTruncate", true);
            commandService.SetCommandEnabled(WorkItem, "command:UnifiedClient.CAI.Layout.JournalSaveAll", true);

            // This comes after the three state changes, for this context's Id.
            ucVisualStateService.DoRefreshVisualEnvironment(context.Id);

            View.SetCaption("Записи журнала из хранилища ЕКП.");
            View.LoadEntries(entries);
        }

        // Both properties always return an empty string, and their setters discard the value.
        public string Description { get { return string.Empty; } set { } }

        public string Title { get { return string.Empty; } set { } }

        #region IWindowEventsSubscriber Members

        // The menu is prepared first, so the commands LoadLocalJournal enables already have
        // buttons in the context when it refreshes the visual environment.
        public void OnLoad()
        {
            PrepareRibbonMenu();
            LoadLocalJournal();
        }

        public void OnActivate()
        {
        }

        public void OnDeactivate()
        {
        }

        public void OnBeforeClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
        {
        }

        public void OnChildClosed(WindowCloseContextBase closeContext)
        {
        }

        public void OnClosing(WindowCloseContextBase closeContext, CancelEventArgs eventArgs)
        {
        }

        // Empties the view when the window closes by loading an empty list.
        public void OnClosed(WindowCloseContextBase closeContext)
        {
            View.LoadEntries(new List<UcEventLogEntryDataView>());
        }

        public void OnUnload()
        {
        }

        #endregion

        #region CommandHandlers

        // Loads entries from a user-chosen file for viewing only; the service's store is not
        // changed. Cancelling either the confirmation or the file dialog leaves the view as it
        // was.
        [CommandHandler("command:UnifiedClient.CAI.Layout.JournalReadAll")]
        public void JournalReadAllCommand(object sender, EventArgs e)
        {
            MessageInfoContext messageInfoContext = new MessageInfoContext
            {
                Caption = "Открытие сохраненного файла журнала",
                Category = MessageCategory.Question,
                DefaultButton = MessageBoxDefaultButton.Button2,                
                Buttons = MessageBoxButtons.YesNo,
                DisplayMode = MessageDisplayMode.ShowMessage,
                MessageBoxIcon = MessageBoxIcon.Exclamation,
                Message = "Форма просмотра журнала содержит данные." + Environment.NewLine +
                         "Нажав <Да> текущие данные будут выгруженны и " + Environment.NewLine +
                         "загружены данные из выбранного файла."
            };

            UcMessageService.ShowQuestion(messageInfoContext);
            // Only an explicit No stops here; any other result goes on to the file dialog.
            if (messageInfoContext.DialogResult == DialogResult.No)
            {
                return;
            }

            OpenFileDialog o = new OpenFileDialog();
            o.CheckFileExists = true;
            o.Multiselect = false;
            if (o.ShowDialog() == DialogResult.OK)
            {
                // The view is emptied and marked as not loaded before reading. If reading fails,
                // no data from before stays on screen, and the command states are left as they
                // were.
                List<UcEventLogEntryDataView> entriesClear = new List<UcEventLogEntryDataView>(0);
                View.LoadEntries(entriesClear);
                View.SetCaption("Записи журнала не загружены.");

                List<UcEventLogEntrySerializableData> entriesData = new List<UcEventLogEntrySerializableData>();
                try
                {
                    // FileShare.None opens the file exclusively. If another process holds it, the
                    // IOException handler below reports it.
                    using (FileStream stream = new FileStream(o.FileName, FileMode.Open, FileAccess.Read, FileShare.None))
                    {
                        using (StreamReader tReader = new StreamReader(stream))
                        {
                            // Copying into a List enumerates every entry while the reader is still
                            // open. Any parse error is therefore raised inside this try block,
                            // before the stream is disposed.
                            entriesData = new List<UcEventLogEntrySerializableData>(usEventLogInternalService.ReadEntriesFromStream(tReader));
                        }
                    }
                    List<UcEventLogEntryDataView> entriesView = new List<UcEventLogEntryDataView>(2000);
                    foreach (UcEventLogEntrySerializableData sData in entriesData)
                    {
                        entriesView.Add(new UcEventLogEntryDataView(sData));
                    }
                    
                    // Clear, truncate and save act on the service's store, not on the file now
                    // displayed, so they are disabled. Refresh stays enabled and brings them back
                    // through LoadLocalJournal.
                    commandService.SetCommandEnabled(WorkItem, "command:UnifiedClient.CAI.Layout.JournalClear", false);
                    commandService.SetCommandEnabled(WorkItem, "command:UnifiedClient.CAI.Layout.JournalTruncate", false);
                    commandService.SetCommandEnabled(WorkItem, "command:UnifiedClient.CAI.Layout.JournalSaveAll", false);

                    ucVisualStateService.DoRefreshVisualEnvironment(context.Id);

                    View.SetCaption(string.Format("Записи файла: [{0}].", o.FileName));
                    View.LoadEntries(entriesView);
                }
                catch (XmlException) //serialization
                {
                    UcEventLogEntry entry = new UcEventLogEntry
                    {
                        ShowMessage = true,
                        WindowName = context.WindowTitle,
                        ApplicationFunction = "Чтение данных журнала из файла",
                        Category = "System",
                        EntryType = EventLogEntryType.Error,
                        Description = string.Format("Ошибка чтения данных журнала из файла: [{0}]." + Environment.NewLine +
                                                    " Файл имеет неправильную структуру или данные.", o.FileName)
                    };
                    entry.AddParameters(new UcEventLogEntryParameter {Name = "FileName", Value = o.FileName});
                    UcEventLogService.RegisterEntry(entry);
                }
                catch (IOException)
                {
                    UcEventLogEntry entry = new UcEventLogEntry
                    {
                        ShowMessage = true,
                        WindowName = context.WindowTitle,
                        ApplicationFunction = "Чтение данных журнала из файла",
                        Category = "System",
                        EntryType = EventLogEntryType.Error,
                        Description = string.Format("Ошибка (ввода/вывода) чтения данных журнала из файла: [{0}]." + Environment.NewLine +
                                                    " Возможно файл заблокирован другим процессом.", o.FileName)
                    };
                    entry.AddParameters(new UcEventLogEntryParameter { Name = "FileName", Value = o.FileName });
                    UcEventLogService.RegisterEntry(entry);
                }
                catch (Exception ex)
                {
                    UcMessageService.ShowError(new MessageInfoContext("Ошибка", string.Format("Ошибка открытия файла: [{0}] данных журнала.", o.FileName)));
                    bool r = UcExceptionPolicy.HandleException(ex, UcNames.ExceptionPolicyNames.DefaultPolicy, out ex);
                    if (r)
                    {
                        throw ex;
                    }
                }
            }
        }

        // Saves the service's current store, not the entries in the view. The entries are copied
        // before the file is opened, and FileMode.Create overwrites an existing file without
        // asking. Cancelling the dialog does nothing.
        [CommandHandler("command:UnifiedClient.CAI.Layout.JournalSaveAll")]
        public void JournalSaveAllCommand(object sender, EventArgs e)
        {
            SaveFileDialog o = new SaveFileDialog();
            if (o.ShowDialog() == DialogResult.OK)
            {
                List<UcEventLogEntrySerializableData> entries = new List<UcEventLogEntrySerializableData>(usEventLogInternalService.GetEntries());
                try
                {
                    using (FileStream stream = new FileStream(o.FileName, FileMode.Create, FileAccess.Write, FileShare.None))
                    {
                        using (StreamWriter tWriter = new StreamWriter(stream))
                        {
                            usEventLogInternalService.WriteEntriesToStream(entries, tWriter);
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    UcEventLogEntry entry = new UcEventLogEntry
                    {
                        ShowMessage = true,
                        WindowName = context.WindowTitle,
                        ApplicationFunction = "Cохранения данных журнала в файл",
                        Category = "System",
                        EntryType = EventLogEntryType.Error,
                        Description = string.Format("Ошибка (ввода/вывода) сохранения данных журнала в файл: [{0}]." + Environment.NewLine +
                                                    " Возможно файл доступен только по чтению, или у Вас недостаточно прав.", o.FileName)
                    };
                    entry.AddParameters(new UcEventLogEntryParameter { Name = "FileName", Value = o.FileName });
                    UcEventLogService.RegisterEntry(entry);
                }
                catch (IOException)
                {
                    UcEventLogEntry entry = new UcEventLogEntry
                    {
                        ShowMessage = true,
                        WindowName = context.WindowTitle,
                        ApplicationFunction = "Cохранения данных журнала в файл",
                        Category = "System",
                        EntryType = EventLogEntryType.Error,
                        Description = string.Format("Ошибка (ввода/вывода) сохранения данных журнала в файл: [{0}]." + Environment.NewLine +
                                                    " Возможно файл заблокирован другим процессом.", o.FileName)
                    };
                    entry.AddParameters(new UcEventLogEntryParameter { Name = "FileName", Value = o.FileName });
                    UcEventLogService.RegisterEntry(entry);
                }
                catch (Exception ex)
                {
                    UcMessageService.ShowError(new MessageInfoContext("Ошибка", string.Format("Ошибка сохранения данных журнала в файл: [{0}]", o.FileName)));
                    bool r = UcExceptionPolicy.HandleException(ex, UcNames.ExceptionPolicyNames.DefaultPolicy, out ex);
                    if (r)
                    {
                        throw ex;
                    }
                }
            }
        }

        // Returns the view to the service's entries and re-enables the commands a file load
        // disabled.
        [CommandHandler("command:UnifiedClient.CAI.Layout.JournalRefresh")]
        public void JournalRefreshCommand(object sender, EventArgs e)
        {
            LoadLocalJournal();
        }

        // After an explicit No nothing changes. Otherwise the service decides which entries to
        // remove, and the view is reloaded to show what remains.
        [CommandHandler("command:UnifiedClient.CAI.Layout.JournalTruncate")]
        public void JournalTruncateCommand(object sender, EventArgs e)
        {
            MessageInfoContext messageInfoContext = new MessageInfoContext
            {
                Caption = "Очистка журнала",
                Category = MessageCategory.Question,
                DefaultButton = MessageBoxDefaultButton.Button2,
                Buttons = MessageBoxButtons.YesNo,
                DisplayMode = MessageDisplayMode.ShowMessage,
                MessageBoxIcon = MessageBoxIcon.Exclamation,
                Message = "Данная операция удаляет устаревшие записи журнала."  + Environment.NewLine +
                          "Продолжить?"
            };

            UcMessageService.ShowQuestion(messageInfoContext);
            if (messageInfoContext.DialogResult == DialogResult.No)
            {
                return;
            }
            usEventLogInternalService.Truncate();
            LoadLocalJournal();
        }

        // Same confirmation flow as truncate, but Clear is the call that removes the whole store;
        // the reload then shows whatever the service still returns.
        [CommandHandler("command:UnifiedClient.CAI.Layout.JournalClear")]
        public void JournalClearCommand(object sender, EventArgs e)
        {
            MessageInfoContext messageInfoContext = new MessageInfoContext
            {
                Caption = "Очистка журнала",
                Category = MessageCategory.Question,
                DefaultButton = MessageBoxDefaultButton.Button2,
                Buttons = MessageBoxButtons.YesNo,
                DisplayMode = MessageDisplayMode.ShowMessage,
                MessageBoxIcon = MessageBoxIcon.Exclamation,
                Message = "Данная операция полность удаляет записи журнала." + Environment.NewLine +
                          "Продолжить?"
            };

            UcMessageService.ShowQuestion(messageInfoContext);
            if (messageInfoContext.DialogResult == DialogResult.No)
            {
                return;
            }
            usEventLogInternalService.Clear();
            LoadLocalJournal();
        }
        #endregion
    }
}
