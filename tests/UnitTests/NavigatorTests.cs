using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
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
		readonly IHostEngineService[] engines;
		public readonly AppDomain Client;

		public NavigatorHosts()
		{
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
			Client = engines[2].EngineSetup.HostDomain;
		}

		static IHostEngineService Start(string name, string config, Type[] initialize, Type[] activate)
		{
			return CommunicationHosts.Start(name, config, initialize, activate, typeof(GARVANEX.Instrumentation.Service.CreateLoggingServiceStrategy));
		}

		public void Dispose()
		{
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
		const string Navigator = "npublicator://navigator/NavigatorTemplateContainerType/Orders/1";
		readonly AppDomain client;

		public NavigatorTests(NavigatorHosts hosts) { client = hosts.Client; }

		static WorkItem workItem;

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
			string declared = string.Join(", ", declarations.NavigatorParameters.Cast<TemplateParameterBase>().Select(p => p.Name + ":" + p.ValueType.Name + "=" + p.ParameterValue));
			foreach (TemplateParameterBase parameter in declarations.NavigatorParameters)
				helper.Acquire(parameter.Name, parameter.ValueType).ItemValue = 100m;
			NavigatorRequest request = service.OpenNavigatorTemplate(factory, new Uri(Navigator), parameters).Requests[0];
			if (conditions != null)
			{
				var list = (QueryConditionDescriptionListType)new XmlSerializer(typeof(QueryConditionDescriptionListType))
					.Deserialize(new StringReader(string.Format(conditions, request.QueryAddress, request.QueryConditions[0].Address)));
				helper.Acquire<List<QueryConditionDescriptionBaseType>>("ConditionContext").ItemValue = list.Items;
			}
			DataTable table = service.ExecuteQueryTemplate(factory, new Uri(request.QueryAddress), parameters).GetResult<DataTable>("Default");
			return declared + " => " + Rows(table, "Id", "Number", "Customer", "Amount");
		}

		static void RunQuery() { AppDomain.CurrentDomain.SetData("result", Query((string)AppDomain.CurrentDomain.GetData("conditions"))); }

		string Run(string conditions)
		{
			client.SetData("conditions", conditions);
			client.DoCallBack(RunQuery);
			return (string)client.GetData("result");
		}

		[Fact]
		public void ClientServiceGetsTemplateParametersAndResultTableFromServer()
		{
			Assert.Equal("minAmount:Decimal=0 => 1|A-001|Northwind|120.50; 3|A-003|Fabrikam|310.25", Run(null));
		}

		[Fact]
		public void RequestWithConditionReturnsOnlyMatchingRows()
		{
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
			NavigatorRequest request = wi.Services.Get<IClientNavigatorService>(true).OpenNavigatorTemplate(factory, new Uri(Navigator)).Requests[0];
			ClientOperationContext operation = request.Operations.Single();
			var context = new DataContextHelper(new DataContext());
			context.Add("Number", typeof(string), "A-003", true);
			context.Add("Customer", typeof(string), "Fabrikam", true);

			var uri = new Uri(operation.Address);
			var policies = new PolicyContainer();
			policies.Acquire<SingletonLifetimePolicy>().Add(typeof(INavigatorPublicatorFactory), new SingletonLifetimePolicy(factory));
			policies.Acquire<SingletonLifetimePolicy>().Add(typeof(Uri), new SingletonLifetimePolicy(uri));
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
			AppDomain.CurrentDomain.SetData("result", operation.Name + " " + operation.ExecuteOption + " (" + operation.Presentation.Caption + "): " + trace.ToString().Trim());
		}

		[Fact]
		public void OperationRunsOnSelectedRow()
		{
			client.DoCallBack(RunOperation);
			Assert.Equal("LogOrder single (Записать в журнал): Заказ A-003: Fabrikam", (string)client.GetData("result"));
		}
	}
}
