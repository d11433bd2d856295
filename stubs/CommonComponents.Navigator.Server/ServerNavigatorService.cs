// Stand-in for the navigator server's service: maps a navigator template (its parameters, requests, conditions,
// presentations and operations) to what the client navigator shows, and runs the requests' query templates
// through the project's QueryEngineService.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.Query;
using CommonComponents.Templates.Query.Compilers;
using CommonComponents.Templates.Types;

namespace CommonComponents.Navigator.Server
{
	public sealed class ServerNavigatorService : IServerNavigatorService
	{
		readonly TemplateEngineBase engine;
		readonly QueryEngineService queries;
		readonly FileTemplateReader reader;

		public ServerNavigatorService(TemplateEngineBase engine, QueryEngineService queries, FileTemplateReader reader)
		{
			this.engine = engine;
			this.queries = queries;
			this.reader = reader;
		}

		public string ReadTemplate(Uri templateAddress)
		{
			using (TextReader text = reader.CreateTextReader(new PolicyContainer(), new TemplateAddress(templateAddress)))
				return text.ReadToEnd();
		}

		ITemplateDepot Open(Uri address)
		{
			return engine.OpenTemplate(new PolicyContainer(), address, true).CurrentTemplateDepot;
		}

		public IEnumerable<TemplateParameterBase> GetNavigatorParameters(Uri navigatorTemplateAddress)
		{
			ITemplateDepot depot = Open(navigatorTemplateAddress);
			var result = new TemplateValidationResult();
			using (TemplateValidationTransaction transaction = TemplateValidationTransaction.Create(result, new TemplateValidationLog(), "Параметры шаблона навигатора", navigatorTemplateAddress, null))
			{
				TemplateParameterCollection parameters = TemplateParameterCollection.LoadParameters<TemplateParameterBase, NavigatorParameterType>(
					new PolicyContainer(), transaction, depot, ((NavigatorTemplateType)depot.Template).Parameters, "Navigator");
				if (!result.IsValid)
					throw new TemplateValidationException(navigatorTemplateAddress, result.ResultMessage);
				return parameters.Values;
			}
		}

		public NavigatorResult OpenNavigatorTemplate(Uri navigatorTemplateAddress)
		{
			return OpenNavigatorTemplate(navigatorTemplateAddress, new NavigatorParameters(null));
		}

		public NavigatorResult OpenNavigatorTemplate(Uri navigatorTemplateAddress, NavigatorParameters parameters)
		{
			ITemplateDepot depot = Open(navigatorTemplateAddress);
			var template = (NavigatorTemplateType)depot.Template;
			var result = new NavigatorResult { NavigatorTemplate = template, Operations = Operations(template.OperationReference, depot.Address) };
			foreach (RequestType request in template.Request)
			{
				var queryAddress = new TemplateAddress();
				queryAddress.Parse(request.QueryReference, depot.Address);
				var item = new NavigatorRequest
				{
					Name = request.Name, Caption = request.Caption, SelectName = request.SelectName, CanExecute = request.CanExecute,
					QueryAddress = queryAddress.ToString(), Operations = Operations(request.OperationReference, depot.Address)
				};
				foreach (TemplateRefType reference in request.ConditionReference)
					item.QueryConditions.Add(Condition(queryAddress, reference, depot.Address));
				foreach (TemplateRefType reference in request.PresentationReference)
					item.Presentations.Add((PresentationTemplateType)Open(Address(reference, depot.Address).MakeUri()).Template);
				result.Requests.Add(item);
			}
			return result;
		}

		static TemplateAddress Address(TemplateRefType reference, TemplateAddress navigatorAddress)
		{
			var address = new TemplateAddress();
			address.Parse(reference, navigatorAddress);
			return address;
		}

		/// <summary>
		/// The condition template as the query engine prepares it for the query, and the operations that each of its
		/// pattern types allows, from the engine's type catalog.
		/// </summary>
		ClientConditionContext Condition(TemplateAddress queryAddress, TemplateRefType reference, TemplateAddress navigatorAddress)
		{
			TemplateAddress address = Address(reference, navigatorAddress);
			address.TemplateName = null;
			QueryTemplateContainerPack pack = queries.PrepareQueryTemplateContainers(new PolicyContainer(), queryAddress.MakeUri(), null, address.MakeUri());
			var template = (QueryConditionTemplateType)pack.ConditionTemplateContainerDepots[address.ToString()].CurrentTemplateDepot.Template;
			var context = new ClientConditionContext { Address = address.ToString(), ConditionTemplate = template, TypesDefinitions = new List<TypeOperationInfo>() };
			foreach (string type in template.SelectReference.SelectMany(select => select.Patterns).Select(pattern => pattern.type).Distinct())
			{
				TypeInfo typeInfo;
				if (type != null && TypeInfo.TryParse(type, out typeInfo) && !context.TypesDefinitions.Exists(t => t.TypeName == typeInfo.Name))
					context.TypesDefinitions.Add(new TypeOperationInfo { TypeName = typeInfo.Name, Operations = TypeOperations(typeInfo.Name) });
			}
			return context;
		}

		Dictionary<string, string> Catalog(string tag, string name)
		{
			IParameterContainer container;
			if (engine.UserRootTypesResolver.TryResolveParameterContainer("QueryConditionTemplate", tag, name, out container) != TypeResolvingResult.Success || container == null)
				throw new InvalidOperationException(string.Format("В каталоге типов нет описания [{0}] для [{1}].", tag, name));
			return (Dictionary<string, string>)container.TypedValue;
		}

		/// <summary>
		/// Each operation the type allows, with the operands its T-SQL compiler supports; its number of arguments
		/// follows from the compiler's format.
		/// </summary>
		List<OperationInfoArgs> TypeOperations(string type)
		{
			Dictionary<string, string> compilers = Catalog("type-T-SQL:operations-binding", type);
			var result = new List<OperationInfoArgs>();
			foreach (KeyValuePair<string, string> operation in Catalog("type-operations-binding", type))
			{
				IParameterContainer container;
				engine.UserRootTypesResolver.TryResolveParameterContainer("QueryConditionTemplate", "T-SQL:operations", compilers[operation.Key], out container);
				var compiler = (ConditionOperationCompiler)container.TypedValue;
				string format = compiler.Format ?? string.Empty;
				int min = format.Contains("{argument2}") ? 2 : format.Contains("{argument") ? 1 : 0;
				result.Add(new OperationInfoArgs { Id = operation.Key, Caption = operation.Value, Support = compiler.Support, MinOccursArguments = min, MaxOccursArguments = format.Contains("{arguments}") ? -1 : min });
			}
			return result;
		}

		List<ClientOperationContext> Operations(IEnumerable<TemplateRefType> references, TemplateAddress navigatorAddress)
		{
			var result = new List<ClientOperationContext>();
			foreach (TemplateRefType reference in references)
			{
				TemplateAddress address = Address(reference, navigatorAddress);
				string name = address.TemplateName;
				address.TemplateName = null;
				foreach (ITemplateDepot depot in engine.OpenTemplate(new PolicyContainer(), address.MakeUri(), true))
				{
					if (!string.IsNullOrEmpty(name) && name != depot.TemplateName)
						continue;
					var operation = (OperationType)depot.Template;
					address.TemplateName = depot.TemplateName;
					OperationOptionType option = operation.Batch.Options.Find(o => o.name == "navigator");
					result.Add(new ClientOperationContext { Address = address.ToString(), Name = depot.TemplateName, ExecuteOption = option == null ? null : option.value, Presentation = operation.OperationPresentation.FirstOrDefault() });
				}
			}
			return result;
		}

		public QueryResult ExecuteQueryTemplate(Uri queryTemplateAddress)
		{
			return ExecuteQueryTemplate(queryTemplateAddress, new NavigatorParameters(null));
		}

		/// <summary>
		/// The navigator's parameters go into the query's execution context, its "ConditionContext" (the user's
		/// conditions) into the query's condition context.
		/// </summary>
		public QueryResult ExecuteQueryTemplate(Uri queryTemplateAddress, NavigatorParameters parameters)
		{
			var context = new DataContext();
			var conditions = new List<QueryConditionDescriptionBaseType>();
			foreach (IDataContextItem item in parameters)
			{
				if (item.Name == "ConditionContext")
					conditions.AddRange((List<QueryConditionDescriptionBaseType>)item.ItemValue);
				else
					context.Add(item);
			}
			var settings = new RacSettings(queryTemplateAddress, context);
			settings.ConditionContext.QueryConditionDiscriptionList = new QueryConditionDescriptionListType { Items = conditions };
			return queries.ExecuteTemplate(settings);
		}
	}
}
