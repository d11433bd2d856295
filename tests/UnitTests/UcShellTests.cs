/*
 * These tests drive the unified client shell in two ways. The instance tests get a new
 * TestShellApplication per test, because xUnit builds the class anew for each one; it runs outside
 * any host, the shell is never shown, and the tests call root services, commands and views on its
 * root WorkItem directly. The static callbacks run inside a host domain that RunInShellHost builds
 * over a profile config, which is UcShell.config itself or a copy rewritten by SubsystemProfile or
 * NavigatorProfile. There they show the shell, pump messages with Application.DoEvents and return
 * strings through the domain's "result" slot. Find, Press, Answer and TaskNodes locate controls,
 * send keys, answer modal boxes and wait for tree fills.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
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
using CommonComponents.Uc.Infrastructure.Layout.Providers;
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
		/// <summary>
		/// The show flag chooses the mode. When true, the root WorkItem is connected to the host's
		/// services and Start shows the shell. When false, neither happens, as the instance tests
		/// need.
		/// </summary>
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
				// The internal logger and exception policy services are registered again under the
				// public interfaces that the views ask for. Get with true throws if the internal
				// service is missing, instead of returning null.
				RootWorkItem.Services.Add<CommonComponents.ExceptionHandling.IExceptionPolicy>(RootWorkItem.Services.Get<IUcExceptionPolicyInternalService>(true));
				RootWorkItem.Services.Add<CommonComponents.Instrumentation.ILoggerService>(RootWorkItem.Services.Get<IUcLoggerInternalService>(true));
			}

			/// <summary>In a host, as ShellApplication does: the root falls back to the host's services (its policies).</summary>
			protected override void BeforeInitializeRootWorkItem(WorkItem rootWorkItem)
			{
				base.BeforeInitializeRootWorkItem(rootWorkItem);
				// Only the shown, hosted case connects to the host, because HostConnector looks
				// services up in Host.Services of the current domain.
				if (show)
					CommonComponents.Uc.Cab.Extension.WorkItemExtensions.InitializeRootWorkItem(rootWorkItem, new HostConnector());
			}

			protected override void Start()
			{
				// This replaces the base Start, so Run returns without entering a message loop.
				// Tests pump messages themselves with Application.DoEvents.
				if (show)
					Shell.Show();
			}
		}

		sealed class HostConnector : CommonComponents.Uc.Cab.Extension.IParentServiceCollectionConnector
		{
			public bool TryGet(Type serviceType, out object instance)
			{
				// The root WorkItem's fallback look-ups are answered from the host's service
				// collection; whatever Host.Services.TryGet reports is passed on unchanged.
				return Host.Services.TryGet(serviceType, out instance);
			}
		}

		/// <summary>
		/// Each sender delivered to its UnitTests.Save handler is recorded. Tests build it with
		/// Items.AddNew so that the WorkItem wires its CommandHandler attribute.
		/// </summary>
		public class SaveHandler
		{
			public readonly List<object> Senders = new List<object>();

			[CommandHandler("UnitTests.Save")]
			public void OnSave(object sender, EventArgs e)
			{
				Senders.Add(sender);
			}
		}

		/// <summary>
		/// CheckSupportMessage answers with the fixed Supports flag. Show appends "name: caption"
		/// to a shared list, so a test can read both which providers showed a message and in what
		/// order.
		/// </summary>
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

		/// <summary>A subsystem entry of the shell host's profile: a root task node with the nodes of <see cref="Tasks"/>, each published under its name.</summary>
		public sealed class TestSubsystem : SubsystemProviderFactoryBase, ISubsystemInstanceProvider, ISubsystemNavigationNodesProvider
		{
			/// <summary>
			/// The list is static, so each domain has one copy shared by all instances.
			/// FillTheTasksPane and FindTasksWithTheRibbonsFindBox add "Задача 2" to it, and each
			/// runs in a fresh host domain that starts from the one initial task.
			/// </summary>
			public static readonly List<string> Tasks = new List<string> { "Задача 1" };
			/// <summary>
			/// The constructor sets this to the last instance built, so FillTheTasksPane can ask
			/// the subsystem manager for that instance's published nodes.
			/// </summary>
			public static TestSubsystem Current;

			sealed class Node : NavigationNodeContext
			{
				public Node(string name, bool folder)
				{
					// Leaf nodes get PublishInfo named after the task, which is why the published
					// names come back as "Задача 1,Задача 2".
					Name = UfName = name;
					IsVisible = true;
					CanExpand = folder;
					if (!folder)
						PublishInfo = new NavigationNodePublishInfo(name);
				}
			}

			public TestSubsystem(SubsystemInstanceInfoContext instanceInfo) : base(instanceInfo) { Current = this; }
			public override ISubsystemInstanceProvider CreateProvider() { return this; }
			public Type RootWorkItemType { get { return null; } }
			public void Initialize(WorkItem subsystemWorkItem) { }
			public bool TryConnect(IDataContext loginContext, out IDataContext connectionContext)
			{
				connectionContext = new DataContext();
				// The assignment's value is returned, so connecting always succeeds and marks the
				// subsystem connected.
				return IsConnected = true;
			}
			public void Disconnect(IDataContext connectionContext) { }
			public bool IsConnected { get; private set; }
			public SubsystemUserInfoContext GetUserInfo(IDataContext connectionContext) { return null; }
			public ISubsystemNavigationNodesProvider TaskTreeProvider { get { return this; } }
			public ISubsystemFavoriteTreeProvider FavoriteTreeProvider { get { return null; } }
			public bool TryGetSubsystemProvider<TProvider>(out TProvider provider) where TProvider : class
			{
				provider = null;
				return false;
			}
			public string[] GetSupportedNavigationNodeSources() { return new[] { NavigationNodeSourceNames.TaskSource }; }
			/// <summary>
			/// The root is a single expandable folder. GetNavigationNodes ignores parentNode and
			/// builds one leaf per Tasks entry each time it is called, so entries added later
			/// appear on the next refresh.
			/// </summary>
			public NavigationNodeContext GetRootNavigationNode(IDataContext connectionContext, string source) { return new Node("Тестовая подсистема", true); }
			public IList<NavigationNodeContext> GetNavigationNodes(IDataContext connectionContext, NavigationNodeContext parentNode)
			{
				return Tasks.Select(t => (NavigationNodeContext)new Node(t, false)).ToList();
			}
			public void VisualizationEventHandler(object sender, NavigationNodeEventArgs e) { }
			public IDataContext NavigateEventHandler(IDataContext connectionContext, NavigationNodeContext context, IDataContext callContext) { return null; }
		}

		/// <summary>
		/// The instance tests use the unhosted mode and run it in the constructor, so each test
		/// starts with root services, the shell form and the root modules already built.
		/// </summary>
		readonly TestShellApplication app = new TestShellApplication(false);

		public UcShellTests()
		{
			app.Run();
		}

		public void Dispose()
		{
			// The guard is needed because a test may already have closed the shell, which disposes
			// the form.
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
			// Exactly one publisher is expected for the command on the root.
			Assert.Single(commands.RegisterPublishers(Root, "UnitTests.Save", CommandNodeHandlerPublisherType.Publisher));
			commands.ExecuteCommand(Root, this, "UnitTests.Save", "onclick", new DataContext());
			Assert.Equal(new object[] { this }, handler.Senders);

			// A disabled command must not reach its handler, so Senders stays at the single entry
			// from the first execution.
			commands.SetCommandEnabled(Root, "UnitTests.Save", false);
			commands.ExecuteCommand(Root, this, "UnitTests.Save", "onclick", new DataContext());
			Assert.Single(handler.Senders);
		}

		[Fact]
		public void PublishersUnregisteredFromAChildWorkItemNoLongerFire()
		{
			WorkItem child = Root.WorkItems.AddNew<WorkItem>();
			SaveHandler handler = child.Items.AddNew<SaveHandler>();
			IUcCommandService commands = Root.Services.Get<IUcCommandService>(true);
			var publishers = new List<CommandNodeEventPublisherBase>(commands.RegisterPublishers(child, "UnitTests.Save", CommandNodeHandlerPublisherType.Publisher));
			// The list returned by RegisterPublishers is handed straight back to
			// UnregisterPublishers, so nothing on the child WorkItem should still deliver the
			// command.
			commands.UnregisterPublishers(child, "UnitTests.Save", publishers);
			commands.ExecuteCommand(child, this, "UnitTests.Save", "onclick", new DataContext());
			Assert.Empty(handler.Senders);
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
			// The saved values are 42, true and "b". The values set after saving are overwritten
			// by Read, and Get must still return the same set instance, which shows that Read
			// fills it in place.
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
		public void AValueThatAnOptionRefusesLeavesTheOptionAtItsDefault()
		{
			var set = new OptionsDataContextBase("UnitTests.Refused", "Тесты", "Настройки тестов");
			// This option has a text parser, a formatter, a text validator that accepts
			// everything, and a value validator that refuses any value below zero with its
			// message.
			set.AddDefault(new DefaultOptionItem<int>("Count", new PolicyContainer(), "Число", "Число тестов", 1,
				text => new TypedDataContextItem<int>("Count", int.Parse(text)), item => item.ItemValue.ToString(),
				delegate(IDefaultOptionItem item, string text, out string message) { message = ""; return true; },
				delegate(IDefaultOptionItem item, int value, out string message) { message = "меньше нуля"; return value >= 0; }));
			string refused;

			// Both the object overload and the typed overload throw FormatException when the value
			// validator refuses -1; the Try forms return false instead.
			Assert.Throws<FormatException>(() => set.SetOptionValue("Count", (object)-1));
			Assert.Throws<FormatException>(() => set.SetOptionValue("Count", -1));
			Assert.False(set.TrySetOptionValue("Count", (object)-1, out refused));
			Assert.False(set.TrySetOptionValue("Count", -1, out refused));
			// A Changing handler that throws stops the change too. In every case the option keeps
			// its default 1, and Count stays 0.
			set.Changing += delegate { throw new InvalidOperationException("отказ"); };
			Assert.Throws<InvalidOperationException>(() => set.SetOptionValue("Count", 5));

			Assert.Equal(1, set.GetOptionValue<int>("Count"));
			Assert.Equal(0, set.Count);
		}

		[Fact]
		public void MessageServiceShowsAMessageThroughTheProvidersThatAcceptItLowestPriorityFirstAndTheJournalKeepsIt()
		{
			var shown = new List<string>();
			Root.Providers.Add<IUcMessageProvider>(new MessageProvider("late", 5, true, shown));
			Root.Providers.Add<IUcMessageProvider>(new MessageProvider("refusing", 0, false, shown));
			// The providers are added with "late" (priority 5) first. The expected order "first"
			// then "late" therefore comes from priority, not from the order of adding, and
			// "refusing" is skipped because CheckSupportMessage returns false.
			Root.Providers.Add<IUcMessageProvider>(new MessageProvider("first", 0, true, shown));
			// The Guid makes the caption unique, so Single finds only this test's entry in the
			// journal, even if entries from earlier runs are still there.
			string caption = "UnitTests " + Guid.NewGuid();

			// A detailed warning, which the Layout module's own provider leaves to others.
			Root.Services.Get<IUcMessageService>(true).ShowExclamation(new MessageInfoContext(caption, "Сообщение") { DisplayMode = MessageDisplayMode.Detailed });

			Assert.Equal(new[] { "first: " + caption, "late: " + caption }, shown);
			UcEventLogEntrySerializableData entry = Root.Services.Get<IUcEventLogInternalService>(true).GetEntries()
				.Single(e => e.Description.Contains(caption));
			// ShowExclamation must be journaled with the entry type Warning.
			Assert.Equal(System.Diagnostics.EventLogEntryType.Warning, entry.EntryType);
		}

		/// <summary>
		/// The search is depth-first: each child is checked before its own descendants, in Controls
		/// order. It returns the first match, or null when none is found.
		/// </summary>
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
				// ToList takes a copy first, because closing a form changes Application.OpenForms
				// during the loop.
				foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal).ToList())
					form.DialogResult = answer;
			};
			timer.Start();
			return timer;
		}

		/// <summary>A key, as the user presses it in the control.</summary>
		static void Press(Control control, Keys keys)
		{
			// OnKeyDown is protected, so it is invoked through reflection. MethodInfo.Invoke
			// dispatches to the control's override, which runs its key handling without focus or a
			// window message.
			typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(control, new object[] { new KeyEventArgs(keys) });
		}

		void Execute(WorkItem workItem, string command)
		{
			// The command is executed as a button click on the given WorkItem, with the test as
			// the sender.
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
			// The editor's WorkItem is stored under its layout class id followed by "[WorkItem]".
			WorkItem editor = Root.WorkItems[OptionsEditorLayout.OptionsEditorLayoutClassId + "[WorkItem]"];
			OptionsEditorLayout layout = editor.SmartParts.FindByType<OptionsEditorLayout>().Single();
			TreeView tree = Find<TreeView>(layout);
			// The set appears under a top-level node by its caption. Its first child is the Count
			// option, and selecting it loads the value into the ValueEditor's text box.
			tree.SelectedNode = tree.Nodes.Cast<TreeNode>().SelectMany(n => n.Nodes.Cast<TreeNode>()).Single(n => n.Text == "Набор тестов").Nodes[0];
			TextBox value = Find<TextBox>(Find<ValueEditor>(layout));
			Assert.Equal(set.GetOptionValue<int>("Count").ToString(), value.Text);

			value.Text = "42";
			// Apply copies the text box into the set, so Count becomes 42.
			Execute(editor, "command:UnifiedClient.CAI.Layout.OptionsApply");
			Assert.Equal(42, set.GetOptionValue<int>("Count"));

			// Default resets both the option and the text box to 1.
			Execute(editor, "command:UnifiedClient.CAI.Layout.OptionsDefault");
			Assert.Equal(1, set.GetOptionValue<int>("Count"));
			Assert.Equal("1", value.Text);

			value.Text = "7";
			Execute(editor, "command:UnifiedClient.CAI.Layout.OptionsSaveAll");
			set.SetOptionValue("Count", 3);
			options.Read("UnitTests.Editor");
			// SaveAll saved the pending 7 from the text box. Count is then set to 3 and Read
			// brings back 7, so the text box value was applied and written.
			Assert.Equal(7, set.GetOptionValue<int>("Count"));
		}

		[Fact]
		public void JournalShowsTheEntriesAndItsPresenterTruncatesOutdatedOnesAndClearsThem()
		{
			var journal = Root.Services.Get<IUcEventLogInternalService>(true);
			var log = Root.Services.Get<IUcEventLogService>(true);
			string marker = "UnitTests " + Guid.NewGuid();
			// Clearing needs the journal's file, which the first entry creates.
			log.RegisterEntry(new UcEventLogEntry { ApplicationFunction = "Тест", Description = marker, EntryType = System.Diagnostics.EventLogEntryType.Information });
			journal.Clear();
			// The oldest entry, then more than the 65% of the journal's size limit (6 MB) that truncating keeps.
			log.RegisterEntry(new UcEventLogEntry { ApplicationFunction = "Тест", Description = marker + " old", EntryType = System.Diagnostics.EventLogEntryType.Information });
			// 45 entries of 100000 padding characters come to 4.5 million characters. That is
			// above 65% of 6 MB, about 3.9 million bytes, even at one byte per character, so
			// truncating must drop the oldest entry.
			for (int i = 0; i < 45; i++)
				log.RegisterEntry(new UcEventLogEntry { ApplicationFunction = "Тест", Description = marker + " " + i + new string('x', 100000), EntryType = System.Diagnostics.EventLogEntryType.Information });
			// This is the description of the last entry written, i = 44, which truncation must
			// keep.
			string newest = marker + " 44" + new string('x', 100000);

			Execute(Root, "command: UnifiedClient.CAI.Interface.ShowServiceJournal");
			WorkItem window = Root.WorkItems[UcEventLogView.UcEventLogViewClassId + "[WorkItem]"];
			var grid = Find<Infragistics.Win.UltraWinGrid.UltraGrid>(window.SmartParts.FindByType<UcEventLogView>().Single());
			// The grid's DataSource is read again on each call, so later checks see the list as
			// the presenter reloaded it after each command.
			Func<IEnumerable<string>> shown = () => ((List<UcEventLogEntryDataView>)grid.DataSource).Select(e => e.Description);
			Assert.Contains(marker + " old", shown());

			using (Answer(DialogResult.Yes))
				Execute(window, "command:UnifiedClient.CAI.Layout.JournalTruncate");
			Assert.Contains(newest, shown());
			Assert.DoesNotContain(marker + " old", shown());

			using (Answer(DialogResult.Yes))
				Execute(window, "command:UnifiedClient.CAI.Layout.JournalClear");
			// After clearing, the grid and the journal hold only the journal's own notice that it
			// was cleared.
			Assert.Equal(new[] { "Журнал Единого Клиентского Приложения очищен." }, shown());
			Assert.Single(journal.GetEntries());
		}

		[Fact]
		public void JournalsLoadQuestionBoxShowsItsWholeMessageAndIconAboveItsButtons()
		{
			Execute(Root, "command: UnifiedClient.CAI.Interface.ShowServiceJournal");
			WorkItem window = Root.WorkItems[UcEventLogView.UcEventLogViewClassId + "[WorkItem]"];
			var shown = new List<string>();
			var timer = new Timer { Interval = 50 };
			timer.Tick += delegate
			{
				// The first visible modal form is the load question. The tick does nothing until
				// that form appears.
				Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal && f.Visible);
				if (box == null)
					return;
				// In the message area (the label's parent, docked above the buttons): the label less its padding, the centred icon.
				Label text = Find<Label>(box);
				PictureBox icon = Find<PictureBox>(box);
				System.Drawing.Rectangle area = text.Parent.ClientRectangle;
				// Example: a label at (0, 0), 300 wide and 100 high, with a padding of 5 on each
				// side, gives a text area from (5, 5) that is 290 wide and 90 high.
				System.Drawing.Rectangle textArea = new System.Drawing.Rectangle(text.Left + text.Padding.Left, text.Top + text.Padding.Top, text.Width - text.Padding.Horizontal, text.Height - text.Padding.Vertical);
				System.Drawing.Size image = icon.Image.Size;
				// The image is drawn centred: a 48-wide PictureBox at Left 10 holding a 32-wide
				// image draws it from x = 10 + (48 − 32) / 2 = 18 to 50.
				System.Drawing.Rectangle iconArea = new System.Drawing.Rectangle(icon.Left + (icon.Width - image.Width) / 2, icon.Top + (icon.Height - image.Height) / 2, image.Width, image.Height);
				shown.Add(text.Text + ": " + area.Contains(textArea) + " " + area.Contains(iconArea));
				// Answering No closes the box without loading, so the tick records only one line.
				box.DialogResult = DialogResult.No;
			};
			using (timer)
			{
				timer.Start();
				Execute(window, "command:UnifiedClient.CAI.Layout.JournalReadAll");
			}
			Assert.Equal(new[] { "Форма просмотра журнала содержит данные." + Environment.NewLine + "Нажав <Да> текущие данные будут выгруженны и " + Environment.NewLine + "загружены данные из выбранного файла.: True True" }, shown);
		}

		[Fact]
		public void WindowsListDroppedDownFromTheRibbonShowsTheOpenWindowsAndEnterActivatesOne()
		{
			Execute(Root, "command: UnifiedClient.CAI.Interface.ShowServiceJournal");
			Execute(Root, "command: UnifiedClient.CAI.Interface.ShowServiceProfile");

			// The event name is the ribbon's BeforeToolDropdown, which fills the windows list
			// before the list drops down.
			Root.Services.Get<IUcCommandService>(true).ExecuteCommand(Root, this, "command: UnifiedClient.CAI.Interface.UcShowWindowsListWindow", "UcRibbonToolEvent: CommonComponents.UnifiedClient.BeforeToolDropdown", new DataContext());
			TreeView tree = Find<TreeView>(Find<WindowTreeView>(Application.OpenForms.Cast<Form>().Single(f => f.Visible && Find<WindowTreeView>(f) != null)));
			Func<TreeNodeCollection, IEnumerable<TreeNode>> all = null;
			// The lambda calls itself recursively, so it is declared as null first. It yields each
			// node followed by all of its descendants.
			all = nodes => nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(all(n.Nodes)));
			// Subset lets the list hold other nodes too, as long as both opened windows are among
			// them.
			Assert.Subset(new HashSet<string>(all(tree.Nodes).Select(n => n.Text)), new HashSet<string> { "Журнал сообщений", "Редактор настроек" });
			tree.SelectedNode = all(tree.Nodes).Single(n => n.Text == "Журнал сообщений");
			Press(tree, Keys.Return);

			// The list empties and hides itself only on its way to activating the chosen window.
			Assert.Empty(tree.Nodes);
			Assert.False(tree.FindForm().Visible);
		}

		[Fact]
		public void FavouritesNoteEditorShowsOnlyInTheDropDownOfAddNoteAndItsOkClosesTheMenu()
		{
			// Without a host the Favorites view is already one of the root's smart parts, and its
			// note editor lives inside it.
			FavoriteView view = Root.SmartParts.FindByType<FavoriteView>().Single();
			NoteEditorPanel editor = Find<NoteEditorPanel>(view);
			ContextMenuStrip menu = Find<Infragistics.Win.UltraWinTree.UltraTree>(view).ContextMenuStrip;

			menu.Show(System.Drawing.Point.Empty);
			var addNote = menu.Items.OfType<ToolStripMenuItem>().Single(i => i.Text == "Добавить примечание");
			addNote.ShowDropDown();
			Assert.True(editor.Visible);
			// The editor is hosted in the drop-down of "Добавить примечание", and it is visible
			// only while that drop-down is open.
			Assert.Same(addNote.DropDown, editor.Parent);

			editor.Controls.OfType<Button>().Single(b => b.Text == "ОК").PerformClick();
			Assert.False(menu.Visible);
		}

		/// <summary>
		/// This folder is the host domain's ApplicationBase and holds the Profiles folder.
		/// </summary>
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
			// Without a parent presentation context, the window's title is the one given here.
			var context = new PresentationContext(Guid.NewGuid(), (PresentationContext)null, new FeatureContextBase(Guid.NewGuid())) { WindowTitle = "Окно тестов" };

			root.Services.Get<IWindowsManagerPrivateService>(true).Show(context, screen, view);
			IWindowsTreeService tree = root.Services.Get<IWindowsTreeService>(true);
			// Expected: "Окно тестов True", meaning the window is listed and its view sits in the
			// workspace.
			string shown = string.Join(",", tree.GetWindows().Select(w => w.WindowTitle)) + " " + workspace.SmartParts.Contains(view);

			// As the close box does: the shell asks the window manager to close every window first.
			shellApp.Shell.Close();

			// The three lines are: the window title's application name and fragments; what was
			// shown; and, after Close, the window count, whether the view is still in the
			// workspace, and whether the shell is disposed, expected "0 False True".
			AppDomain.CurrentDomain.SetData("result", new[]
			{
				title.ApplicationName + "|" + string.Join(",", title.Fragments.Select(f => f.Id + f.Context + f.Item + f.Format)),
				shown,
				tree.GetWindows().Count + " " + workspace.SmartParts.Contains(view) + " " + shellApp.Shell.IsDisposed
			});
		}

		/// <summary>The task tree's node texts, once the shell's message loop has had them added (or after 10 s).</summary>
		static string TaskNodes(Infragistics.Win.UltraWinTree.UltraTree tree, int count)
		{
			// It polls up to 200 times at 50 ms, which is 10 s. Each top node counts 1 plus its
			// direct children, so a root with one task counts 2. With count 0 the loop never runs
			// and the current texts come back at once.
			for (int i = 0; i < 200 && tree.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Sum(n => 1 + n.Nodes.Count) < count; i++)
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			// The texts are joined with commas, each top node followed by its children. Only two
			// levels are read.
			return string.Join(",", tree.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().SelectMany(n => new[] { n.Text }.Concat(n.Nodes.Cast<Infragistics.Win.UltraWinTree.UltraTreeNode>().Select(c => c.Text))));
		}

		/// <summary>Runs in the domain of a host over the shell host's profile with <see cref="TestSubsystem"/> in it.</summary>
		static void FillTheTasksPane()
		{
			var shellApp = new TestShellApplication(true);
			shellApp.Run();
			WorkItem root = shellApp.RootWorkItem;
			var tree = Find<Infragistics.Win.UltraWinTree.UltraTree>(root.SmartParts.FindByType<ScenarioView>().Single());
			string first = TaskNodes(tree, 2);

			TestSubsystem.Tasks.Add("Задача 2");
			var provider = (NavigationTreeProvider)root.Providers.GetProviders<INavigationTreeProvider>(Microsoft.Practices.ObjectBuilder.SearchMode.Local).Single();
			// The refresh starts from the root node's context, so "Задача 2" is read from Tasks
			// and the tree should grow to 3.
			provider.RefreshTree(((INavigationNode)tree.Nodes[0]).NodeContext);
			string refreshed = TaskNodes(tree, 3);
			// Its worker ends once the refresh has handed the favourites to the shell's message loop too.
			var worker = (System.Threading.Thread)typeof(NavigationTreeProvider).GetField("_workerThread", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(provider);
			// The worker thread is read before UnRegister. Joining it in 50 ms steps while pumping
			// lets the calls it hands to this thread run; a bare Join would leave them waiting.
			provider.UnRegister();
			while (!worker.Join(50))
				Application.DoEvents();
			// These are the subsystem's published nodes, one for each leaf with PublishInfo.
			var published = root.Services.Get<ISubsystemManagerService>(true).GetInfo(TestSubsystem.Current).PublishedNodes;
			shellApp.Shell.Close();
			AppDomain.CurrentDomain.SetData("result", new[] { first, refreshed, string.Join(",", published.Select(n => n.Name)) });
		}

		/// <summary>Runs in the domain of a host over the shell host's profile with <see cref="TestSubsystem"/> in it.</summary>
		static void FindTasksWithTheRibbonsFindBox()
		{
			// The task is added before Run, so the first fill already has root plus two tasks.
			TestSubsystem.Tasks.Add("Задача 2");
			var shellApp = new TestShellApplication(true);
			shellApp.Run();
			WorkItem root = shellApp.RootWorkItem;
			var tree = Find<Infragistics.Win.UltraWinTree.UltraTree>(root.SmartParts.FindByType<ScenarioView>().Single());
			TaskNodes(tree, 3);
			// Wide enough for the ribbon's row to hold the box.
			shellApp.Shell.Width = 1920;
			Application.DoEvents();
			FindReplaceControl find = root.Items.FindByType<FindReplaceControl>().Single();
			TextBox box = Find<TextBox>(find);
			// Shown whole, down to its check box.
			var results = new List<string> { find.Visible + " " + (Find<CheckBox>(find).Bottom <= find.ClientSize.Height) };
			// The text is lower case while the names begin with "З", and both tasks are expected
			// to match. Each Enter moves the selection to the next match, and Focused shows the
			// caret stayed in the box.
			box.Text = "задача";
			for (int i = 0; i < 2; i++)
			{
				Press(box, Keys.Return);
				Application.DoEvents();
				results.Add(tree.SelectedNodes[0].Text + " " + box.Focused);
			}
			shellApp.Shell.Close();
			AppDomain.CurrentDomain.SetData("result", results.ToArray());
		}

		/// <summary>The shell host's profile with <see cref="TestSubsystem"/> as its one subsystem.</summary>
		static string SubsystemProfile()
		{
			// UcShell.config is copied with all of its subsystem providers replaced by one entry
			// whose factoryType is TestSubsystem. The copy goes to a new file, so the shared
			// profile is not changed.
			XDocument profile = XDocument.Load(Path.Combine(dir, "Profiles", "UcShell.config"));
			profile.Root.Element("subsystemProviders").RemoveNodes();
			profile.Root.Element("subsystemProviders").Add(new XElement("add", new XAttribute("name", "UnitTests"), new XAttribute("ufName", "Тесты"),
				new XAttribute("description", "Тестовая подсистема"), new XAttribute("factoryType", typeof(TestSubsystem).AssemblyQualifiedName)));
			string file = Path.Combine(dir, "Profiles", "UcShell.Subsystem.config");
			profile.Save(file);
			return file;
		}

		[Fact]
		public void NavigationTreeProviderFillsTheTasksPaneFromASubsystemsNavigationNodes()
		{
			string[] result = RunInShellHost(SubsystemProfile(), FillTheTasksPane);
			Assert.Equal("Тестовая подсистема,Задача 1", result[0]);
			Assert.Equal("Тестовая подсистема,Задача 1,Задача 2", result[1]);
			Assert.Equal("Задача 1,Задача 2", result[2]);
		}

		/// <summary>Shows the shell in its host and waits until the navigator's task is in Задачи and Избранное is loaded.</summary>
		static TestShellApplication ShowWithTrees(out ScenarioView scenarioView, out Infragistics.Win.UltraWinTree.UltraTree tasks, out Infragistics.Win.UltraWinTree.UltraTree favourites)
		{
			var shellApp = new TestShellApplication(true);
			shellApp.Run();
			scenarioView = shellApp.RootWorkItem.SmartParts.FindByType<ScenarioView>().Single();
			tasks = Find<Infragistics.Win.UltraWinTree.UltraTree>(scenarioView);
			favourites = Find<Infragistics.Win.UltraWinTree.UltraTree>(shellApp.RootWorkItem.SmartParts.FindByType<FavoriteView>().Single());
			TaskNodes(tasks, 2);
			// IsRefreshing is non-public, so it is read through reflection. The loop pumps until
			// the presenter's refresh of both trees ends.
			var refreshing = typeof(ScenarioViewPresenter).GetProperty("IsRefreshing", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
			while ((bool)refreshing.GetValue(scenarioView.Presenter, null))
			{
				Application.DoEvents();
				System.Threading.Thread.Sleep(50);
			}
			return shellApp;
		}

		/// <summary>
		/// Runs in the domain of a host over the shell host's profile with the navigator subsystem in it: once the trees
		/// are loaded, the user selects the navigator's task in Задачи (or in Избранное) and picks the item
		/// <paramref name="command"/> of its context menu; the result is Избранное before and after.
		/// </summary>
		static void PickFromContextMenu(bool inTasks, string command)
		{
			// Favourites are read with count 0, so TaskNodes returns at once with whatever the
			// tree holds.
			var shellApp = ShowWithTrees(out ScenarioView scenarioView, out var tasks, out var favourites);
			string before = TaskNodes(favourites, 0);
			Infragistics.Win.UltraWinTree.UltraTree tree = inTasks ? tasks : favourites;
			(inTasks ? tasks.Nodes[0].Nodes[0] : favourites.Nodes[0]).Selected = true;
			tree.ContextMenuStrip.Show(tree, System.Drawing.Point.Empty);
			// The item is found by its text and clicked, as the user would pick it.
			tree.ContextMenuStrip.Items.Cast<ToolStripItem>().Single(i => i.Text == command).PerformClick();
			string after = TaskNodes(favourites, 0);
			shellApp.Shell.Close();
			AppDomain.CurrentDomain.SetData("result", new[] { before, after });
		}

		static void AddToFavourites() { PickFromContextMenu(true, "Добавить в избранное"); }

		static void RemoveFromFavourites() { PickFromContextMenu(false, "Удалить из избранного"); }

		/// <summary>The shell host's profile with the navigator subsystem as its one subsystem.</summary>
		static string NavigatorProfile()
		{
			XDocument profile = XDocument.Load(Path.Combine(dir, "Profiles", "UcShell.config"));
			// Every provider except the one named CommonComponents.Navigator is removed, and the
			// result goes to its own file.
			profile.Root.Element("subsystemProviders").Elements().Where(e => (string)e.Attribute("name") != "CommonComponents.Navigator").Remove();
			string file = Path.Combine(dir, "Profiles", "UcShell.Navigator.config");
			profile.Save(file);
			return file;
		}

		[Fact]
		public void TheNavigatorsTaskAddedToFavouritesIsThereAfterARestartAndCanBeRemoved()
		{
			string file = NavigatorProfile();
			Assert.Equal(new[] { "", "Заказы" }, RunInShellHost(file, AddToFavourites));
			// Both runs use the same profile in separate host domains. The second starts with the
			// task the first one added, so Избранное is kept outside the domain.
			Assert.Equal(new[] { "Заказы", "" }, RunInShellHost(file, RemoveFromFavourites));
		}

		/// <summary>
		/// Runs in the domain of a host over the shell host's profile with the navigator subsystem in it: the result is,
		/// for each task pane, whether its container holds its toolbar row and its first tool, then Избранное after
		/// a click on Задачи's "Добавить в избранное".
		/// </summary>
		static void UseThePanesToolbars()
		{
			var shellApp = ShowWithTrees(out ScenarioView scenarioView, out var tasks, out var favourites);
			var results = new List<string>();
			// The four panes are Задачи, Избранное, help and the notifications list. Each must
			// have a non-empty toolbar inside a panel tall enough for it.
			foreach (Control pane in new Control[] { scenarioView, Find<FavoriteView>(shellApp.Shell), Find<HelpView>(shellApp.Shell), Find<GARVANEX.EventNotifications.CM.Views.NotificationsListView>(shellApp.Shell) })
			{
				ToolStrip strip = Find<ToolStrip>(pane);
				// Each line reads "True <first tool's text> True" when the panel holds the strip
				// and its first tool is visible.
				results.Add((strip.Height > 0 && Find<Infragistics.Win.Misc.UltraPanel>(pane).Height >= strip.Height) + " " + strip.Items[0].Text + " " + strip.Items[0].Visible);
			}
			tasks.Nodes[0].Nodes[0].Selected = true;
			Find<ToolStrip>(scenarioView).Items.Cast<ToolStripItem>().Single(i => i.Text == "Добавить в избранное").PerformClick();
			results.Add(TaskNodes(favourites, 1));
			shellApp.Shell.Close();
			AppDomain.CurrentDomain.SetData("result", results.ToArray());
		}

		[Fact]
		public void EachTaskPaneShowsItsToolbarAndTheTasksToolbarAddsTheSelectedTaskToFavourites()
		{
			Assert.Equal(new[] { "True Открыть True", "True Открыть True", "True Открыть True", "True Открыть True", "Заказы" }, RunInShellHost(NavigatorProfile(), UseThePanesToolbars));
		}

		/// <summary>
		/// Runs in the domain of a host over the shell host's profile with the navigator subsystem in it: the chords
		/// Alt+L, M in Задачи, then Alt+L, H and Alt+L, E in Избранное; the result is Избранное after each, and where the
		/// note editor showed.
		/// </summary>
		static void UseTheFavouritesChords()
		{
			var shellApp = ShowWithTrees(out ScenarioView scenarioView, out var tasks, out var favourites);
			NoteEditorPanel editor = Find<NoteEditorPanel>(shellApp.Shell);
			tasks.Nodes[0].Nodes[0].Selected = true;
			// A chord is Alt+L followed by a letter, both sent to the tree: M adds the selected
			// task, H opens the note editor and E removes the selected favourite.
			Press(tasks, Keys.Alt | Keys.L);
			Press(tasks, Keys.M);
			var results = new List<string> { TaskNodes(favourites, 1) };
			favourites.Nodes[0].Selected = true;
			Press(favourites, Keys.Alt | Keys.L);
			Press(favourites, Keys.H);
			results.Add(editor.Visible + " " + (editor.Parent is ToolStripDropDown));
			Find<TextBox>(editor).Text = "Срочно";
			editor.Controls.OfType<Button>().Single(b => b.Text == "ОК").PerformClick();
			// After OK the note shows in parentheses after the task's name.
			results.Add(TaskNodes(favourites, 1));
			favourites.Nodes[0].Selected = true;
			Press(favourites, Keys.Alt | Keys.L);
			Press(favourites, Keys.E);
			results.Add(TaskNodes(favourites, 0));
			shellApp.Shell.Close();
			AppDomain.CurrentDomain.SetData("result", results.ToArray());
		}

		[Fact]
		public void TheFavouritesChordsAddTheNavigatorsTaskOpenTheNoteEditorAndRemoveIt()
		{
			Assert.Equal(new[] { "Заказы", "True True", "Заказы (Срочно)", "" }, RunInShellHost(NavigatorProfile(), UseTheFavouritesChords));
		}

		[Fact]
		public void TheRibbonsFindBoxSelectsEachTaskWhoseNameHoldsItsTextAndKeepsTheCaret()
		{
			string[] result = RunInShellHost(SubsystemProfile(), FindTasksWithTheRibbonsFindBox);
			Assert.Equal(new[] { "True True", "Задача 1 True", "Задача 2 True" }, result);
		}

		/// <summary>The strips that the top dock area of the shown ribbon draws, the tabs' row first.</summary>
		static ToolStrip[] RibbonStrips(Control parent)
		{
			foreach (Control child in parent.Controls)
			{
				var area = child as Infragistics.Win.UltraWinToolbars.UltraToolbarsDockArea;
				// At the top dock area of a visible ribbon, that area's ToolStrips are returned in
				// reverse order, tabs' row first. Otherwise the search descends into the child,
				// and a null result moves on to the next child.
				ToolStrip[] strips = area != null && area.Dock == DockStyle.Top && area.ToolbarsManager.Ribbon.Visible ? area.Controls.OfType<ToolStrip>().Reverse().ToArray() : RibbonStrips(child);
				if (strips != null)
					return strips;
			}
			return null;
		}

		/// <summary>The ribbon's checked tab and the first tool of the groups that it shows, as the shell's top dock area draws them.</summary>
		static string RibbonShows(Form shell)
		{
			Application.DoEvents();
			ToolStrip[] strips = RibbonStrips(shell);
			string tab = string.Join(",", strips[0].Items.OfType<ToolStripButton>().Where(b => b.Checked).Select(b => b.Text));
			// The result is the checked tab's text, then the first named non-label tool of the
			// next strip. It is "" when only the tabs' row is drawn.
			return tab + " " + (strips.Length > 1 ? strips[1].Items.Cast<ToolStripItem>().Where(i => !(i is ToolStripLabel) && i.Text != "").Select(i => i.Text).FirstOrDefault() : "");
		}

		/// <summary>
		/// Runs in the domain of a host over the shell host's profile with <see cref="TestSubsystem"/> in it: the user opens
		/// Настройки, then Журнал, which hides the tab of Настройки; the result is what the ribbon shows before and after each.
		/// </summary>
		static void OpenWindowsFromTheRibbon()
		{
			var shellApp = new TestShellApplication(true);
			shellApp.Run();
			var results = new List<string> { RibbonShows(shellApp.Shell) };
			foreach (string command in new[] { "ShowServiceProfile", "ShowServiceJournal" })
			{
				// The shell application is the sender. After each command the ribbon is read
				// again, which gives three results in all.
				shellApp.RootWorkItem.Services.Get<IUcCommandService>(true).ExecuteCommand(shellApp.RootWorkItem, shellApp, "command: UnifiedClient.CAI.Interface." + command, "onclick", new DataContext());
				results.Add(RibbonShows(shellApp.Shell));
			}
			shellApp.Shell.Close();
			AppDomain.CurrentDomain.SetData("result", results.ToArray());
		}

		[Fact]
		public void TheRibbonSelectsAShownTabWithItsGroupsForEachWindowThatTheUserOpens()
		{
			Assert.Equal(new[] { "Сервис Назад", "Настройка Сохранить", "Журнал ЕКП Обновить" }, RunInShellHost(SubsystemProfile(), OpenWindowsFromTheRibbon));
		}

		static string[] RunInShellHost(string profile, CrossAppDomainDelegate run)
		{
			var setup = new HostEngineSetup();
			setup.ConfigureHost("UcShell", typeof(ApplicationHost));
			setup.ConfigureDomain(new AppDomainSetup { ApplicationBase = dir, ConfigurationFile = profile });
			// The build-up chain creates the service collection, the application host and the
			// logging service. The initialize chain then creates the configuration source and
			// applies the services' configuration from the profile.
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.BuildUpChain, new[] { typeof(CreateServiceCollectionStrategy), typeof(CreateApplicationHostStrategy), typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy) });
			setup.ConfigureEngineChains(HostEngineSetup.BuildInChains.InitializeChain, new[] { typeof(CreateConfigurationSourceServiceStrategy), typeof(ApplyServicesConfigurationStrategy) });
			IHostEngineService host = HostEngineActivator.ActivateHostEngine(setup);
			AppDomain domain = host.EngineSetup.HostDomain;
			try
			{
				domain.DoCallBack(run);
				return (string[])domain.GetData("result");
			}
			finally
			{
				// Deactivating and unloading in finally, even after a failed callback, means each
				// call starts from a new domain, with statics such as TestSubsystem.Tasks back at
				// their initial values.
				HostEngineActivator.DeactivateHostEngine(host, false);
				AppDomain.Unload(domain);
			}
		}

		[Fact]
		public void InItsHostTheShellReadsItsProfileShowsAWindowOfTheWindowManagerAndItsCloseBoxClosesIt()
		{
			string[] result = RunInShellHost(Path.Combine(dir, "Profiles", "UcShell.config"), ShowAWindowAndCloseTheShell);
			// The window title fragments print as id, context, item and format joined, with one
			// fragment per subsystem title and one per window title.
			Assert.Equal("Единое Клиентское Приложение|0SubsystemUcTitle- {0},1WindowWindowTitle - {0}", result[0]);
			Assert.Equal("Окно тестов True", result[1]);
			Assert.Equal("0 False True", result[2]);
		}
	}
}
