// Stand-in for the navigator server's published contract ("npublicator"): INavigatorContract, published through
// the Communication layer by the host that loads this assembly's types; it hands each call on to the host's
// IServerNavigatorService.
using System;
using System.Linq;
using CommonComponents.Communication;
using CommonComponents.GenericHost;

namespace CommonComponents.Navigator.Server
{
	[CommunicationService(ServiceInstanceMode.Singleton)]
	[CommunicationContract(typeof(INavigatorContract))]
	public class NavigatorPublicator : INavigatorContract
	{
		static ServerNavigatorService Service
		{
			get { return (ServerNavigatorService)Host.Services.Resolve<IServerNavigatorService>(); }
		}

		static NavigatorParameters Parameters(NavigatorParametersContractContainer parameters)
		{
			return (NavigatorParameters)parameters.ExecutionContext ?? new NavigatorParameters(null);
		}

		public string ReadTemplate(Uri templateAddress)
		{
			return Service.ReadTemplate(templateAddress);
		}

		public NavigatorResultContractContainer GetNavigatorTemplateParamters(NavigatorParametersContractContainer parameters)
		{
			return new NavigatorResultContractContainer { NavigatorTemplateParameterDeclarationList = Service.GetNavigatorParameters(parameters.NavigatorAddress).ToList<object>() };
		}

		public NavigatorResultContractContainer OpenNavigatorTemplate(NavigatorParametersContractContainer parameters)
		{
			NavigatorResult result = Service.OpenNavigatorTemplate(parameters.NavigatorAddress, Parameters(parameters));
			return new NavigatorResultContractContainer { Requests = result.Requests, CommonOperations = result.Operations };
		}

		public NavigatorResultContractContainer ExecuteQueryTemplate(Uri queryTemplateAddress)
		{
			return new NavigatorResultContractContainer { ResultContainer = Service.ExecuteQueryTemplate(queryTemplateAddress) };
		}

		public NavigatorResultContractContainer ExecuteQueryTemplate(Uri queryTemplateAddress, NavigatorParametersContractContainer parameters)
		{
			return new NavigatorResultContractContainer { ResultContainer = Service.ExecuteQueryTemplate(queryTemplateAddress, Parameters(parameters)) };
		}
	}
}
