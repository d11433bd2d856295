using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Shared;
using CommonComponents.Uc.Infrastructure.Interface.Commands;
using CommonComponents.Uc.Infrastructure.Interface.Constants;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Library;
using CommonComponents.Uc.Infrastructure.Layout;
using CommonComponents.Uc.Infrastructure.Layout.OptionsEditor;
using CommonComponents.Uc.Infrastructure.Layout.UcEventLog;
using CommonComponents.Uc.Infrastructure.Library.Services;
using CommonComponents.Uc.Infrastructure.Shell;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Commands;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.CompositeUI.SmartParts;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The shell as ShellApplication builds it (root services, the shell form, the root modules); only Start differs:
	/// it runs no message loop, and outside a host it does not show the shell (showing announces Uc.Started to the
	/// host).
	/// </summary>
	public class UcShellTests : IDisposable
	{
		sealed class TestShellApplication : SmartClientApplication<WorkItem, ShellForm>
		{
			readonly bool show;

			public TestShellApplication(bool show)
			{
				this.show = show;
			}

			/// <summary>The policy and logger that a host gives the shell's views: here the shell's own, silent ones.</summary>
			protected override void AddServices()
			{
				base.AddServices();
				RootWorkItem.Services.Add<CommonComponents.ExceptionHandling.IExceptionPolicy>(RootWorkItem.Services.Get<IUcExceptionPolicyInternalService>(true));
				RootWorkItem.Services.Add<CommonComponents.Instrumentation.ILoggerService>(RootWorkItem.Services.Get<IUcLoggerInternalService>(true));
			}

			protected override void Start()
			{
				if (show)
					Shell.Show();
			}
		}

		public class SaveHandler
		{
			public readonly List<object> Senders = new List<object>();

			[CommandHandler("UnitTests.Save")]
			public void OnSave(object sender, EventArgs e)
			{
				Senders.Add(sender);
			}
		}

		sealed class MessageProvider : IUcMessageProvider
		{
			readonly List<string> shown;
			readonly string name;

			public MessageProvider(string name, int priority, bool supports, List<string> shown)
			{
				this.name = name;
				Priority = priority;
				Supports = supports;
				this.shown = shown;
			}

			public int Priority { get; private set; }
			bool Supports { get; set; }

			public bool CheckSupportMessage(MessageInfoContext context)
			{
				return Supports;
			}

			public void Show(MessageInfoContext message)
			{
				shown.Add(name + ": " + message.Caption);
			}
		}

		readonly TestShellApplication app = new TestShellApplication(false);

		public UcShellTests()
		{
			app.Run();
		}

		public void Dispose()
		{
			if (!app.Shell.IsDisposed)
				app.Shell.Dispose();
		}

		WorkItem Root
		{
			get { return app.RootWorkItem; }
		}

		[Fact]
		public void RootServicesComeUpAndACommandOfTheCommandServiceReachesItsHandler()
		{
			// The virtual subsystem of the unified client is initialized.
			Assert.True(Root.WorkItems.Contains("WorkItem: CommonComponents.UnifiedClient." + PrivateSubsystemsNames.UnifiedClientSubsystem));
			Assert.IsType<XmlStreamDependentModuleEnumerator>(Root.Services.Get<IModuleEnumerator>());

			// "Publisher" is one of the callers' names for a CAB command publisher.
			SaveHandler handler = Root.Items.AddNew<SaveHandler>();
			IUcCommandService commands = Root.Services.Get<IUcCommandService>(true);
			Assert.Single(commands.RegisterPublishers(Root, "UnitTests.Save", CommandNodeHandlerPublisherType.Publisher));
			commands.ExecuteCommand(Root, this, "UnitTests.Save", "onclick", new DataContext());
			Assert.Equal(new object[] { this }, handler.Senders);

			commands.SetCommandEnabled(Root, "UnitTests.Save", false);
			commands.ExecuteCommand(Root, this, "UnitTests.Save", "onclick", new DataContext());
			Assert.Single(handler.Senders);
		}

		[Fact]
		public void OptionsServiceSavesAnOptionSetAndReadsItBack()
		{
			var options = Root.Services.Get<IUcOptionsPrivateService>(true);
			var set = new OptionsDataContextBase("UnitTests", "Тесты", "Настройки тестов");
			set.AddDefault(new IntDefaultOptionItem("Count", "Число", "Число тестов", 1));
			set.AddDefault(new BoolDefaultOptionItem("Enabled", "Включено", "Флаг тестов", false));
			set.AddDefault(new StringDefaultOptionItem("Name", "Имя", "Имя тестов", "a"));
			options.AddDataContext(set);

			set.SetOptionValue("Count", 42);
			set.SetOptionValue("Enabled", true);
			set.SetOptionValue("Name", "b");
			options.Save("UnitTests");
			set.SetOptionValue("Count", 7);
			set.SetOptionValue("Enabled", false);
			set.SetOptionValue("Name", "c");
			options.Read("UnitTests");

			Assert.Equal(42, set.GetOptionValue<int>("Count"));
			Assert.True(set.GetOptionValue<bool>("Enabled"));
			Assert.Equal("b", set.GetOptionValue<string>("Name"));
			Assert.Same(set, options.Get("UnitTests"));
		}

		[Fact]
		public void MessageServiceShowsAMessageThroughTheProvidersThatAcceptItLowestPriorityFirstAndTheJournalKeepsIt()
		{
			var shown = new List<string>();
			Root.Providers.Add<IUcMessageProvider>(new MessageProvider("late", 5, true, shown));
			Root.Providers.Add<IUcMessageProvider>(new MessageProvider("refusing", 0, false, shown));
			Root.Providers.Add<IUcMessageProvider>(new MessageProvider("first", 0, true, shown));
			string caption = "UnitTests " + Guid.NewGuid();

			// A detailed warning, which the Layout module's own provider leaves to others.
			Root.Services.Get<IUcMessageService>(true).ShowExclamation(new MessageInfoContext(caption, "Сообщение") { DisplayMode = MessageDisplayMode.Detailed });

			Assert.Equal(new[] { "first: " + caption, "late: " + caption }, shown);
			UcEventLogEntrySerializableData entry = Root.Services.Get<IUcEventLogInternalService>(true).GetEntries()
				.Single(e => e.Description.Contains(caption));
			Assert.Equal(System.Diagnostics.EventLogEntryType.Warning, entry.EntryType);
		}

		static T Find<T>(Control parent) where T : Control
		{
			foreach (Control child in parent.Controls)
			{
				T found = child as T ?? Find<T>(child);
				if (found != null)
					return found;
			}
			return null;
		}

		/// <summary>Answers every modal box of the shell as the user would, until disposed.</summary>
		static Timer Answer(DialogResult answer)
		{
			var timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					form.DialogResult = answer;
			};
			timer.Start();
			return timer;
		}

		void Execute(WorkItem workItem, string command)
		{
			Root.Services.Get<IUcCommandService>(true).ExecuteCommand(workItem, this, command, "onclick", new DataContext());
		}

		[Fact]
		public void OptionsEditorAppliesAnEditedOptionResetsItToItsDefaultAndSavesTheSet()
		{
			var options = Root.Services.Get<IUcOptionsPrivateService>(true);
			var set = new OptionsDataContextBase("UnitTests.Editor", "Набор тестов", "Настройки редактора");
			set.AddDefault(new IntDefaultOptionItem("Count", "Число", "Число тестов", 1));
			options.AddDataContext(set);

			Execute(Root, "command: UnifiedClient.CAI.Interface.ShowServiceProfile");
			WorkItem editor = Root.WorkItems[OptionsEditorLayout.OptionsEditorLayoutClassId + "[WorkItem]"];
			OptionsEditorLayout layout = editor.SmartParts.FindByType<OptionsEditorLayout>().Single();
			TreeView tree = Find<TreeView>(layout);
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Набор тестов").Nodes[0];
			TextBox value = Find<TextBox>(Find<ValueEditor>(layout));
			Assert.Equal(set.GetOptionValue<int>("Count").ToString(), value.Text);

			value.Text = "42";
			Execute(editor, "command:UnifiedClient.CAI.Layout.OptionsApply");
			Assert.Equal(42, set.GetOptionValue<int>("Count"));

			Execute(editor, "command:UnifiedClient.CAI.Layout.OptionsDefault");
			Assert.Equal(1, set.GetOptionValue<int>("Count"));
			Assert.Equal("1", value.Text);

			value.Text = "7";
			Execute(editor, "command:UnifiedClient.CAI.Layout.OptionsSaveAll");
			set.SetOptionValue("Count", 3);
			options.Read("UnitTests.Editor");
			Assert.Equal(7, set.GetOptionValue<int>("Count"));
		}

		[Fact]
		public void JournalShowsTheEntriesAndItsPresenterTruncatesOutdatedOnesAndClearsThem()
		{
			var journal = Root.Services.Get<IUcEventLogInternalService>(true);
			var log = Root.Services.Get<IUcEventLogService>(true);
			string marker = "UnitTests " + Guid.NewGuid();
			journal.Clear();
			// The oldest entry, then more than the 65% of the journal's size limit (6 MB) that truncating keeps.
			log.RegisterEntry(new UcEventLogEntry { ApplicationFunction = "Тест", Description = marker + " old", EntryType = System.Diagnostics.EventLogEntryType.Information });
			for (int i = 0; i < 45; i++)
				log.RegisterEntry(new UcEventLogEntry { ApplicationFunction = "Тест", Description = marker + " " + i + new string('x', 100000), EntryType = System.Diagnostics.EventLogEntryType.Information });
			string newest = marker + " 44" + new string('x', 100000);

			Execute(Root, "command: UnifiedClient.CAI.Interface.ShowServiceJournal");
			WorkItem window = Root.WorkItems[UcEventLogView.UcEventLogViewClassId + "[WorkItem]"];
			var grid = Find<Infragistics.Win.UltraWinGrid.UltraGrid>(window.SmartParts.FindByType<UcEventLogView>().Single());
			Func<IEnumerable<string>> shown = () => ((List<UcEventLogEntryDataView>)grid.DataSource).Select(e => e.Description);
			Assert.Contains(marker + " old", shown());

			using (Answer(DialogResult.Yes))
				Execute(window, "command:UnifiedClient.CAI.Layout.JournalTruncate");
			Assert.Contains(newest, shown());
			Assert.DoesNotContain(marker + " old", shown());

			using (Answer(DialogResult.Yes))
				Execute(window, "command:UnifiedClient.CAI.Layout.JournalClear");
			Assert.Equal(new[] { "Журнал Единого Клиентского Приложения очищен." }, shown());
			Assert.Single(journal.GetEntries());
		}

		static readonly string dir = Path.GetDirectoryName(typeof(UcShellTests).Assembly.Location);

		/// <summary>Runs in the domain of a host over the shell host's profile.</summary>
		static void ShowAWindowAndCloseTheShell()
		{
			var shellApp = new TestShellApplication(true);
			shellApp.Run();
			WorkItem root = shellApp.RootWorkItem;
			ApplicationWindowTitleInfo title = root.Services.Get<ISubsystemManagerService>(true).UnifiedClientInfo.FeatureContext.WindowTitleInfo;
			// The document area of the Layout module.
			IWorkspace workspace = root.Workspaces["TaskWindowWorkspace"];
			WorkItem screen = root.WorkItems.AddNew<WorkItem>("UnitTests.Screen");
			UserControl view = screen.SmartParts.AddNew<UserControl>();
			var context = new PresentationContext(Guid.NewGuid(), (PresentationContext)null, new FeatureContextBase(Guid.NewGuid())) { WindowTitle = "Окно тестов" };

			root.Services.Get<IWindowsManagerPrivateService>(true).Show(context, screen, view);
			IWindowsTreeService tree = root.Services.Get<IWindowsTreeService>(true);
			string shown = string.Join(",", tree.GetWindows().Select(w => w.WindowTitle)) + " " + workspace.SmartParts.Contains(view);

			// As the close box does: the shell asks the window manager to close every window first.
			shellApp.Shell.Close();

			AppDomain.CurrentDomain.SetData("result", new[]
			{
				title.ApplicationName + "|" + string.Join(",", title.Fragments.Select(f => f.Id + f.Context + f.Item + f.Format)),
				shown,
				tree.GetWindows().Count + " " + workspace.SmartParts.Contains(view) + " " + shellApp.Shell.IsDisposed
			});
		}

		[Fact]
		public void InItsHostTheShellReadsItsProfileShowsAWindowOfTheWindowManagerAndItsCloseBoxClosesIt()
		{
			var setup = new HostEngineSetup();
			setup.ConfigureHost("UcShell", typeof(ApplicationHost));
			setup.ConfigureDomain(new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = Path.Combine(dir, "Profiles", "UcShell.config") });
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.BuildUpChain, new[] { typeof(CreateServiceCollectionStrategy), typeof(CreateApplicationHostStrategy), typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy) });
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.InitializeChain, new[] { typeof(CreateConfigurationSourceServiceStrategy), typeof(ApplyServicesConfigurationStrategy) });
			IHostEngineService host = HostEngineActivator.ActivateHostEngine(setup);
			AppDomain domain = host.EngineSetup.HostDomain;
			try
			{
				domain.DoCallBack(ShowAWindowAndCloseTheShell);
				var result = (string[])domain.GetData("result");
				Assert.Equal("Единое Клиентское Приложение|0SubsystemUcTitle- {0},1WindowWindowTitle - {0}", result[0]);
				Assert.Equal("Окно тестов True", result[1]);
				Assert.Equal("0 False True", result[2]);
			}
			finally
			{
				HostEngineActivator.DeactivateHostEngine(host, false);
				AppDomain.Unload(domain);
			}
		}
	}
}
