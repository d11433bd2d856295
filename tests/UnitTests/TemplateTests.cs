/*
 * Each static Run method is sent with DoCallBack into the domain of the DAL host fixture, so that
 * Host.Services resolves that host's services there. The methods take no arguments: they read
 * their input from the domain's data slots "conditions" or "operation" and leave a string under
 * "result" for the test to assert on. CreateEngine gives every run the same engine setup, with
 * templates read from this assembly's resources. Query runs go through QueryEngineService. Traced
 * runs collect Trace output through a listener that is added before the call and removed after it.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Resources;
using System.Xml.Serialization;
using CommonComponents.Dal;
using CommonComponents.GenericHost;
using CommonComponents.Instrumentation;
using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Operation.Engine;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.TemplateEngine.Policies;
using CommonComponents.Templates.Types;
using Xunit;

namespace UnitTests
{
	/// <summary>
	/// The templates engine inside the DAL host, as the navigator server drives it: templates come from host
	/// "navigator" (here read from this assembly's resources), queries run through the DAL on the SQL Server stand-in.
	/// </summary>
	[Collection("Console host ports")]
	public class TemplateTests : IClassFixture<DalServiceHost>
	{
		/// <summary>
		/// Each callback runs in this domain, so the tests must set a data slot before DoCallBack
		/// and read "result" after it.
		/// </summary>
		readonly AppDomain domain;

		public TemplateTests(DalServiceHost host) { domain = host.Domain; }

		/// <summary>
		/// Format slots: {0} is the query address, {1} is the condition address and {2} is the
		/// Condition elements placed inside Where, all under the select OrdersList.
		/// </summary>
		const string ConditionsXml =
			"<QueryConditionDescriptionList xmlns='http://CommonComponents/Templates/QueryTemplate.xsd'>" +
			"<ConditionDescription queryTemplateAddress='{0}' conditionTemplateAddress='{1}'><SelectReference name='OrdersList'><Condition><Where>{2}" +
			"</Where></Condition></SelectReference></ConditionDescription></QueryConditionDescriptionList>";

		/// <summary>
		/// Two user conditions: Amount above 100 and Customer not equal to a literal. The first
		/// navigator test expects them compiled as "[a].[Amount] &gt; 100" and "[a].[Customer]
		/// &lt;&gt; '…'".
		/// </summary>
		const string AmountAndCustomerConditions =
			"<Condition pattern='pAmount'><Operation name='gt'><Value type='decimal'>100</Value></Operation></Condition>" +
			"<Condition pattern='pCustomer'><Operation name='ne'><Value>Contoso</Value></Operation></Condition>";

		/// <summary>The orders whose Id the query OrdersRange returns: amounts from @amount (100) up to @amountTo (300).</summary>
		const string IdInQueryCondition =
			"<Condition pattern='pId'><Operation name='in'><Query><ConditionDescription queryTemplateAddress='npublicator://navigator/QueryTemplateContainerType/OrdersRange/1/OrdersRange' " +
			"conditionTemplateAddress='npublicator://navigator/QueryConditionTemplateContainerType/OrdersCond/1'><SelectReference name='OrdersList' /></ConditionDescription></Query></Operation></Condition>";

		static TemplateEngineBase CreateEngine()
		{
			var engine = new TemplateEngineBase();
			engine.AddHost("navigator");
			engine.RegisterReaderInMultipleHost(new ResourceTemplateReader("npublicator", "navigator", new ResourceManager("UnitTests.Templates", typeof(TemplateTests).Assembly)));
			return engine;
		}

		/// <summary>
		/// It opens the navigator template Orders and takes its first request. It then resolves
		/// that request's query and first condition reference against the navigator's address,
		/// builds the condition list from ConditionsXml and the "conditions" slot, and runs the
		/// query. The result is the compiled SQL that SaveExecutionDump wrote, then "=&gt;", then
		/// the rows, with rows joined by "; " and columns by "|".
		/// </summary>
		static void RunNavigatorRequestWithConditions()
		{
			TemplateEngineBase engine = CreateEngine();
			var queries = new QueryEngineService(Host.Services.Resolve<IDalEngineQueryTmptService>(), engine, Host.Services.Resolve<ILoggerService>());

			var navigatorAddress = new TemplateAddress("npublicator://navigator/NavigatorTemplateContainerType/Orders/1");
			var navigator = (NavigatorTemplateContainerType)engine.OpenTemplate(new PolicyContainer(), navigatorAddress.MakeUri(), true).TemplateContainer;
			RequestType request = navigator.NavigatorTemplate[0].Request[0];
			TemplateAddress queryAddress = new TemplateAddress(), conditionAddress = new TemplateAddress();
			// The references in the request may be relative, so each is parsed with the
			// navigator's own address as its base.
			queryAddress.Parse(request.QueryReference, navigatorAddress);
			conditionAddress.Parse(request.ConditionReference[0], navigatorAddress);

			var settings = new RacSettings(queryAddress.MakeUri());
			// string.Format writes each TemplateAddress through its ToString, so the attributes
			// receive the resolved addresses.
			settings.ConditionContext.QueryConditionDiscriptionList = (QueryConditionDescriptionListType)new XmlSerializer(typeof(QueryConditionDescriptionListType))
				.Deserialize(new StringReader(string.Format(ConditionsXml, queryAddress, conditionAddress, AppDomain.CurrentDomain.GetData("conditions"))));
			// The "N" format gives 32 hex digits and no hyphens, so every run gets its own empty
			// folder.
			string dump = Path.Combine(Path.GetTempPath(), "templates-dump-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dump);
			var policies = new PolicyContainer();
			// With this value policy the run writes its execution state into the folder, which is
			// where the next step finds ExecutingState.xml.
			policies.Acquire<IValuePolicy<string>>().Add(typeof(SaveExecutionDump), new SaveExecutionDump(dump));

			QueryResult result = queries.ExecuteTemplate(settings, policies);

			// The dump is read before the folder is deleted. Its first entry's DynamicSqlCommand
			// is the SQL text that the test compares.
			var compiled = (CompilationDataList)new XmlSerializer(typeof(CompilationDataList)).Deserialize(new StringReader(File.ReadAllText(Path.Combine(dump, "ExecutingState.xml"))));
			Directory.Delete(dump, true);
			var table = result.GetResult<DataTable>("Default");
			// Example result: "SELECT … TOP 300 …=>1|<customer>|120.50; 3|<customer>|310.25".
			// ItemArray values are joined in column order.
			AppDomain.CurrentDomain.SetData("result", compiled.Data[0].DynamicSqlCommand + "=>" + string.Join("; ", Array.ConvertAll(table.Select(), row => string.Join("|", row.ItemArray))));
		}

		/// <summary>
		/// Runs the query Orders under the condition template OrdersInQuery, whose preset condition takes a query; the
		/// result is what was traced while it ran.
		/// </summary>
		static void RunPresetConditionWithAQuery()
		{
			// There is no navigator here: the query address is given directly, and the condition
			// template OrdersInQuery supplies the preset condition, with no user conditions under
			// SelectReference.
			var queries = new QueryEngineService(Host.Services.Resolve<IDalEngineQueryTmptService>(), CreateEngine(), Host.Services.Resolve<ILoggerService>());
			const string query = "npublicator://navigator/QueryTemplateContainerType/Orders/1/Orders";
			var settings = new RacSettings(new Uri(query));
			settings.ConditionContext.QueryConditionDiscriptionList = (QueryConditionDescriptionListType)new XmlSerializer(typeof(QueryConditionDescriptionListType)).Deserialize(new StringReader(
				"<QueryConditionDescriptionList xmlns='http://CommonComponents/Templates/QueryTemplate.xsd'><ConditionDescription queryTemplateAddress='" + query +
				"' conditionTemplateAddress='npublicator://navigator/QueryConditionTemplateContainerType/OrdersInQuery/1'><SelectReference name='OrdersList' /></ConditionDescription></QueryConditionDescriptionList>"));
			var trace = new StringWriter();
			var listener = new TextWriterTraceListener(trace);
			Trace.Listeners.Add(listener);
			try
			{
				// The validation error is expected. It is read from the trace, not from the
				// exception, so only TemplateEngineException is swallowed and any other exception
				// leaves DoCallBack.
				queries.ExecuteTemplate(settings, new PolicyContainer());
			}
			catch (TemplateEngineException)
			{
			}
			// Trace.Listeners is shared by the whole domain. Removing the listener keeps later
			// runs in the same fixture domain from writing into this writer.
			Trace.Listeners.Remove(listener);
			AppDomain.CurrentDomain.SetData("result", trace.ToString());
		}

		/// <summary>
		/// Runs an operation template of container Log; the result is what was traced while it ran and the error it ended in.
		/// </summary>
		static void RunOperation()
		{
			var trace = new StringWriter();
			var listener = new TextWriterTraceListener(trace);
			Trace.Listeners.Add(listener);
			try
			{
				// The operation name from the "operation" slot becomes the last segment of an
				// address in container Log.
				new OperationEngineService(CreateEngine()).ExecuteOperation(
					new Uri("npublicator://navigator/OperationTemplateContainerType/Log/1/" + AppDomain.CurrentDomain.GetData("operation")), new DataContext());
			}
			catch (Exception e)
			{
				// The text has the form "Outer (Inner): message". The validation test looks for
				// "TemplateEngineException (TemplateValidationException)" in it, after whatever
				// was traced before.
				trace.Write(e.GetType().Name + " (" + e.InnerException.GetType().Name + "): " + e.InnerException.Message);
			}
			Trace.Listeners.Remove(listener);
			AppDomain.CurrentDomain.SetData("result", trace.ToString());
		}

		/// <summary>
		/// It sets the slot, runs RunOperation in the fixture domain and returns its combined trace
		/// and error text.
		/// </summary>
		string Operation(string name)
		{
			domain.SetData("operation", name);
			domain.DoCallBack(RunOperation);
			return (string)domain.GetData("result");
		}

		[Fact]
		public void OperationBatchRunsItsStatementsInOrder()
		{
			// TwoLines must trace exactly two lines, in order, each ended by Environment.NewLine.
			Assert.Equal("first" + Environment.NewLine + "second after first" + Environment.NewLine, Operation("TwoLines"));
		}

		[Fact]
		public void CommandOfUnknownTypeFailsWithValidationError()
		{
			string result = Operation("UnknownCommand");
			// The trace must begin with the validation header and must report exactly one error.
			Assert.StartsWith("Error: Разбор шаблона операции", result);
			Assert.Contains("[CommonComponents.Templates.Operation.Commands.NoSuchCommand, CommonComponents.Templates]. Данный тип не определен.", result);
			Assert.Contains("TemplateEngineException (TemplateValidationException)", result);
			Assert.Contains("Всего ошибок обнаруженных при анализе шаблонов: 1.", result);
		}

		/// <summary>
		/// The request's query with the user's conditions on the amount and the customer: the compiler's T-SQL, then
		/// the rows the stand-in returns for it.
		/// </summary>
		[Fact]
		public void NavigatorRequestWithConditionsCompilesToTSqlAndReadsRowsFromStandIn()
		{
			domain.SetData("conditions", AmountAndCustomerConditions);
			domain.DoCallBack(RunNavigatorRequestWithConditions);
			// The expected SQL has TOP 300, "(1=1)" as the head of the AND chain and the Id
			// ordering. Only the rows with Id 1 and Id 3 meet both conditions.
			Assert.Equal(string.Join(Environment.NewLine, "", "SELECT ", " TOP 300 ", "[a].[Id] AS [Id], [a].[Customer] AS [Customer], [a].[Amount] AS [Amount]",
				"FROM [dbo].[Orders] AS [a]", "", " ", "WHERE", "(1=1) AND ([a].[Amount] > 100) AND ([a].[Customer] <> 'Contoso')", " ", "ORDER BY", "([a].[Id]) ASC", "")
				+ "=>1|Northwind|120.50; 3|Fabrikam|310.25", (string)domain.GetData("result"));
		}

		/// <summary>The user's condition takes a query whose parameter names begin alike; each is passed on under its own name.</summary>
		[Fact]
		public void ConditionWithAQueryPassesOnTheQuerysParameters()
		{
			domain.SetData("conditions", IdInQueryCondition);
			domain.DoCallBack(RunNavigatorRequestWithConditions);
			// Only the row part is checked: the parameters of the inner query OrdersRange must
			// reach it under their own names for Id 1 to come back.
			Assert.EndsWith("=>1|Northwind|120.50", (string)domain.GetData("result"));
		}

		[Fact]
		public void APresetConditionThatTakesAQueryIsAValidationError()
		{
			// No "conditions" slot is needed, because this callback builds its own condition list.
			domain.DoCallBack(RunPresetConditionWithAQuery);
			Assert.Contains("Операция: [in] в качестве операнда использован запрос. Запрос можно использовать только в условиях, заданных по шаблону.", (string)domain.GetData("result"));
		}
	}
}
