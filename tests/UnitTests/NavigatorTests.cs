/*
 * Starts three hosts in separate application domains, then runs each navigator test body inside
 * the client host's domain through DoCallBack, passing input and output through the domain data
 * slots "conditions" and "result". The client-side code builds one shared work item holding the
 * module's services. It asks the server for a template's parameters, opens the template and runs
 * its first request's query, optionally with serialized query conditions, and flattens the result
 * table to text. Other bodies run the request's operation while capturing trace output, and show
 * the navigator control on a form to inspect its conditions grid, including the pixels drawn in
 * its type column. Every body hands back a string, so the test methods in the default domain only
 * compare text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Serialization;
using CommonComponents.Communication;
using CommonComponents.Communication.Strategies;
using CommonComponents.GenericHost;
using CommonComponents.GenericHost.Strategies;
using CommonComponents.Navigator;
using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Templates.Types;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using CommonComponents.Uc.Infrastructure.Library.Services;
using Microsoft.Practices.CompositeUI;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The console host's child hosts DalService (the SQL Server stand-in) and NavigatorService (the navigator server
	/// stand-in on 127.0.0.1:42240) over their profiles, and a client host over Navigator/Client.config, each in its domain.
	/// </summary>
	public sealed class NavigatorHosts : IDisposable
	{
		/// <summary>
		/// Engines in start order: data service, navigator server, client. Dispose stops them in
		/// the reverse order.
		/// </summary>
		readonly IHostEngineService[] engines;
		/// <summary>
		/// The client host's domain; every test body runs there, since the work item and its
		/// services come from that host.
		/// </summary>
		public readonly AppDomain Client;

		public NavigatorHosts()
		{
			// Only the navigator server host gets TryToOpenChannelHostsStrategy in its activation
			// set; the other two activate with none.
			engines = new[]
			{
				Start("DalService", Path.Combine("Profiles", "DalService.config"), new[] { typeof(CreateConfigurationSourceServiceStrategy),
					typeof(ApplyServicesConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) }, new Type[0]),
				Start("NavigatorService", Path.Combine("Profiles", "NavigatorService.config"), new[] { typeof(CreateConfigurationSourceServiceStrategy),
					typeof(ApplyServicesConfigurationStrategy), typeof(RegisterAllCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy), typeof(ApplyModulesConfigurationStrategy) },
					new[] { typeof(TryToOpenChannelHostsStrategy) }),
				Start("NavigatorClient", Path.Combine("Navigator", "Client.config"), new[] { typeof(CreateConfigurationSourceServiceStrategy),
					typeof(RegisterClientCLServicesStrategy), typeof(ApplyStrategyConfigurationStrategy) }, new Type[0]),
			};
			// Index 2 is the NavigatorClient entry of the array above, so reordering the array
			// means changing this index.
			Client = engines[2].EngineSetup.HostDomain;
		}

		/// <summary>
		/// Passes the same logging strategy type as the last argument for every host started here.
		/// </summary>
		static IHostEngineService Start(string name, string config, Type[] initialize, Type[] activate)
		{
			return CommunicationHosts.Start(name, config, initialize, activate, typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
		}

		public void Dispose()
		{
			// Reversed start order: the client stops first, then the navigator server, then the
			// data service.
			CommunicationHosts.Stop(Enumerable.Reverse(engines).ToArray());
		}
	}

	/// <summary>
	/// The navigator's client services as ClientNavigatorModule registers them in a work item, reaching the server
	/// stand-in through NavigatorPublicatorFactory over the communication context "Navigator".
	/// </summary>
	[Collection("Console host ports")]
	public class NavigatorTests : IClassFixture<NavigatorHosts>
	{
		/// <summary>
		/// Every test opens this same template address, always passing it together with the
		/// publicator factory from the shared work item.
		/// </summary>
		const string Navigator = "npublicator://navigator/NavigatorTemplateContainerType/Orders/1";
		readonly AppDomain client;

		public NavigatorTests(NavigatorHosts hosts) { client = hosts.Client; }

		/// <summary>
		/// A static field lives once per application domain, so the work item is built on the first
		/// callback in the client domain and reused by the later tests that run there.
		/// </summary>
		static WorkItem workItem;

		/// <summary>
		/// Builds the work item lazily on first use. It adds the host's client context service and
		/// a publicator factory bound to the "Navigator" context, then initializes the module over
		/// the work item and has it add its services.
		/// </summary>
		static WorkItem ModuleWorkItem()
		{
			if (workItem == null)
			{
				workItem = new WorkItem();
				workItem.Services.Add(Host.Services.Resolve<IClientContextService>());
				workItem.Services.Add<INavigatorPublicatorFactory>(new NavigatorPublicatorFactory(workItem, "Navigator"));
				var module = new ClientNavigatorModule();
				module.Initialize(workItem);
				module.AddServices();
			}
			return workItem;
		}

		/// <summary>
		/// Each row's chosen columns are joined by "|" and the rows by "; ", in the order
		/// DataTable.Select returns them; rows (1, A-001) and (3, A-003) with columns Id and Number
		/// give "1|A-001; 3|A-003".
		/// </summary>
		static string Rows(DataTable table, params string[] columns)
		{
			return string.Join("; ", table.Select().Select(row => string.Join("|", columns.Select(column => row[column]))));
		}

		/// <summary>
		/// The navigator's parameters as the control takes them, the minimum amount set to 100, its first request run.
		/// </summary>
		static string Query(string conditions)
		{
			WorkItem wi = ModuleWorkItem();
			var service = wi.Services.Get<IClientNavigatorService>(true);
			var factory = wi.Services.Get<INavigatorPublicatorFactory>(true);
			NavigatorResult declarations = service.GetNavigatorParameters(factory, new Uri(Navigator));
			var parameters = new NavigatorParameters(null);
			var helper = new DataContextHelper(parameters);
			// The declarations are rendered as name:TypeName=value before any value is set, so the
			// text shows the server's defaults, such as "minAmount:Decimal=0".
			string declared = string.Join(", ", declarations.NavigatorParameters.Cast<TemplateParameterBase>().Select(p => p.Name + ":" + p.ValueType.Name + "=" + p.ParameterValue));
			// Each declared parameter gets 100m whatever its declared type; Acquire either adds an
			// item under that name and type or reuses the one already there.
			foreach (TemplateParameterBase parameter in declarations.NavigatorParameters)
				helper.Acquire(parameter.Name, parameter.ValueType).ItemValue = 100m;
			// Only the first request of the opened template is used; its query address and first
			// condition address fill the conditions text below.
			NavigatorRequest request = service.OpenNavigatorTemplate(factory, new Uri(Navigator), parameters).Requests[0];
			if (conditions != null)
			{
				// The conditions text is a format string: {0} becomes the request's query address
				// and {1} its first condition's address before deserialization, so the test XML
				// need not know either address.
				var list = (QueryConditionDescriptionListType)new XmlSerializer(typeof(QueryConditionDescriptionListType))
					.Deserialize(new StringReader(string.Format(conditions, request.QueryAddress, request.QueryConditions[0].Address)));
				// The condition items go into the same parameters context that is later passed to
				// ExecuteQueryTemplate; with null conditions, no "ConditionContext" item is set at
				// all.
				helper.Acquire<List<QueryConditionDescriptionBaseType>>("ConditionContext").ItemValue = list.Items;
			}
			// Runs the query at the request's own address with the filled parameters, then reads
			// the result named "Default" as a DataTable.
			DataTable table = service.ExecuteQueryTemplate(factory, new Uri(request.QueryAddress), parameters).GetResult<DataTable>("Default");
			return declared + " => " + Rows(table, "Id", "Number", "Customer", "Amount");
		}

		/// <summary>
		/// CrossAppDomainDelegate takes no arguments and returns nothing, so the conditions come in
		/// through the "conditions" slot and the text goes out through "result".
		/// </summary>
		static void RunQuery() { AppDomain.CurrentDomain.SetData("result", Query((string)AppDomain.CurrentDomain.GetData("conditions"))); }

		/// <summary>
		/// Puts the conditions into the client domain and runs RunQuery there; a null argument runs
		/// the query without any conditions.
		/// </summary>
		string Run(string conditions)
		{
			client.SetData("conditions", conditions);
			client.DoCallBack(RunQuery);
			return (string)client.GetData("result");
		}

		[Fact]
		public void ClientServiceGetsTemplateParametersAndResultTableFromServer()
		{
			// Expected: the declaration with its server default of 0, then the two rows returned
			// with the minimum amount set to 100.
			Assert.Equal("minAmount:Decimal=0 => 1|A-001|Northwind|120.50; 3|A-003|Fabrikam|310.25", Run(null));
		}

		[Fact]
		public void RequestWithConditionReturnsOnlyMatchingRows()
		{
			// The "ne" operation on pCustomer removes the first row of the unconditioned result,
			// so one row remains; Query fills in the {0} and {1} placeholders.
			Assert.Equal("minAmount:Decimal=0 => 3|A-003|Fabrikam|310.25", Run(
				"<QueryConditionDescriptionList xmlns='http://CommonComponents/Templates/QueryTemplate.xsd'>" +
				"<ConditionDescription queryTemplateAddress='{0}' conditionTemplateAddress='{1}'><SelectReference name='OrdersList'><Condition><Where>" +
				"<Condition pattern='pCustomer'><Operation name='ne'><Value>Northwind</Value></Operation></Condition>" +
				"</Where></Condition></SelectReference></ConditionDescription></QueryConditionDescriptionList>"));
		}

		/// <summary>
		/// The request's operation on the values of one row, run as ClientNavigatorControl.ExecuteOperation runs it:
		/// the client's operation engine reads the operation template from the server through NavigatorConnectedReader.
		/// </summary>
		static void RunOperation()
		{
			WorkItem wi = ModuleWorkItem();
			var factory = wi.Services.Get<INavigatorPublicatorFactory>(true);
			// Unlike Query, the template is opened here without a parameters argument.
			NavigatorRequest request = wi.Services.Get<IClientNavigatorService>(true).OpenNavigatorTemplate(factory, new Uri(Navigator)).Requests[0];
			// Single() fails the test unless the request declares exactly one operation.
			ClientOperationContext operation = request.Operations.Single();
			// The selected row is given as a context holding the two column values that appear in
			// the expected trace text.
			var context = new DataContextHelper(new DataContext());
			context.Add("Number", typeof(string), "A-003", true);
			context.Add("Customer", typeof(string), "Fabrikam", true);

			var uri = new Uri(operation.Address);
			// The factory and the operation's Uri are handed to the engine as singleton policies,
			// each keyed by its type.
			var policies = new PolicyContainer();
			policies.Acquire<SingletonLifetimePolicy>().Add(typeof(INavigatorPublicatorFactory), new SingletonLifetimePolicy(factory));
			policies.Acquire<SingletonLifetimePolicy>().Add(typeof(Uri), new SingletonLifetimePolicy(uri));
			// The operation's output is captured by a trace listener writing to a StringWriter.
			// The finally block removes the listener even if ExecuteOperation throws, so later
			// code in this domain does not write into it.
			var trace = new StringWriter();
			var listener = new TextWriterTraceListener(trace);
			Trace.Listeners.Add(listener);
			try
			{
				wi.Services.Get<IOperationEngineService>(true).ExecuteOperation(uri, policies, context, false);
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
			// The result joins the operation's name, its ExecuteOption, its caption and the
			// trimmed trace text.
			AppDomain.CurrentDomain.SetData("result", operation.Name + " " + operation.ExecuteOption + " (" + operation.Presentation.Caption + "): " + trace.ToString().Trim());
		}

		[Fact]
		public void OperationRunsOnSelectedRow()
		{
			client.DoCallBack(RunOperation);
			Assert.Equal("LogOrder single (Записать в журнал): Заказ A-003: Fabrikam", (string)client.GetData("result"));
		}

		/// <summary>The shell's services that the navigator control takes: no window to refresh, a message fails the test.</summary>
		sealed class Shell : IUcVisualStateService, IUcMessageService
		{
			public void DoRefreshVisualEnvironment(Guid contextId) { }
			/// <summary>
			/// Every kind of message goes through Show and becomes an exception carrying the
			/// message text, so any message from the control shows up as a failing callback.
			/// </summary>
			public void Show(MessageInfoContext message) { throw new InvalidOperationException(message.Message); }
			public void ShowInfo(MessageInfoContext message) { Show(message); }
			public void ShowExclamation(MessageInfoContext message) { Show(message); }
			public void ShowError(MessageInfoContext message) { Show(message); }
			public DialogResult ShowQuestion(MessageInfoContext message) { Show(message); return DialogResult.No; }
		}

		/// <summary>
		/// The navigator control on the template, its ribbon's "Найти" clicked: the conditions grid's columns, and the red
		/// pixels drawn in its type column, where the settings without a type image show none.
		/// </summary>
		static void ShowConditions()
		{
			// A child of the shared work item, so the shell services added here go into the
			// child's collection rather than the shared one used by the other tests.
			WorkItem wi = ModuleWorkItem().WorkItems.AddNew<WorkItem>();
			var shell = new Shell();
			wi.Services.Add<IUcVisualStateService>(shell);
			wi.Services.Add<IUcMessageService>(shell);
			wi.Services.Add<IUcCommandService>(new UcCommandService(wi));
			wi.Services.Add<IUcResourceManagersService>(new UcResourceManagersService(null));
			var feature = new FeatureContextBase(Guid.NewGuid());
			// The ribbon is the shell's; the command below is the one its button runs.
			var control = new ClientNavigatorControl { Dock = DockStyle.Fill, ShowRibbonMenu = false };
			// The form's size sets how much of the grid is laid out and can be drawn to the
			// bitmap.
			using (var form = new Form { Size = new Size(1000, 400) })
			{
				form.Controls.Add(control);
				form.Show();
				control.Initialize(wi, feature, new PresentationContext(Guid.NewGuid(), null, feature));
				control.OpenTemplate(new Uri(Navigator));
				// As the ribbon's "Найти" does: its command node names the control.
				var commands = wi.Services.Get<IUcCommandService>(true);
				new DataContextHelper(commands.GetCommandNode(wi, "ConditionsCommand").Context).Acquire<string>("controlName").ItemValue = control.Name;
				commands.ExecuteCommand(wi, control, "ConditionsCommand", "onclick", new DataContext());
				// Processes pending window messages, so the conditions grid exists and is laid out
				// before it is searched for and drawn.
				Application.DoEvents();
				// Single() requires exactly one control named "gridSettings" anywhere beneath the
				// navigator control.
				var grid = (DataGridView)control.Controls.Find("gridSettings", true).Single();
				DataGridViewColumn type = grid.Columns["DataTypeImage"];
				var bitmap = new Bitmap(grid.Width, grid.Height);
				grid.DrawToBitmap(bitmap, new Rectangle(Point.Empty, grid.Size));
				// Only the displayed part of the type column is scanned, from just below the
				// header row to the bottom of its cells.
				Rectangle cells = grid.GetColumnDisplayRectangle(type.Index, true);
				// A pixel counts as red when its red channel is above 180 and its green channel is
				// below 100; (200, 50, 0) counts, (200, 150, 0) does not.
				int red = 0;
				for (int x = cells.Left; x < cells.Right; x++)
					for (int y = grid.ColumnHeadersHeight; y < cells.Bottom; y++)
						if (bitmap.GetPixel(x, y).R > 180 && bitmap.GetPixel(x, y).G < 100) red++;
				// Produces three space-separated fields: the comma-joined column names, the red
				// pixel count, and the number of rows whose type cell holds null. The test splits
				// on spaces, so column names must contain none.
				AppDomain.CurrentDomain.SetData("result", string.Join(",", grid.Columns.Cast<DataGridViewColumn>().Select(c => c.Name)) + " " + red + " "
					+ grid.Rows.Cast<DataGridViewRow>().Count(r => r.Cells[type.Index].Value == null));
			}
		}

		[Fact]
		public void ConditionsScreenShowsNoListPropertyColumnAndNothingForAMissingTypeImage()
		{
			client.DoCallBack(ShowConditions);
			string[] result = ((string)client.GetData("result")).Split(' ');
			// In order: the column list must not include Appearance, no red pixels may be drawn,
			// and at least one row must have no type image.
			Assert.DoesNotContain("Appearance", result[0].Split(','));
			Assert.Equal("0", result[1]);
			Assert.NotEqual("0", result[2]);
		}
	}
}
