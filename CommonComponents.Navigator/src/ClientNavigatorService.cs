/*
 * Client-side wrapper around a remote navigator contract. Each public method checks the template
 * Uri and wraps it in a NavigatorParametersContractContainer. It then resolves the contract
 * through the caller's publicator factory, calls it, and copies the reply into a NavigatorResult
 * or a QueryResult. The contract is resolved again on every call, and the class keeps no state
 * between calls. The overloads without parameters pass a NavigatorParameters built from null.
 */
using System;
using System.Collections.Generic;
using CommonComponents.Templates;
using CommonComponents.Templates.Query;
using CommonComponents.Shared;
using CommonComponents.Communication;

namespace CommonComponents.Navigator
{
  public sealed class ClientNavigatorService : IClientNavigatorService, INavigatorService
  {
    #region private methods

    /// <summary>
    /// A null factory throws ArgumentNullException, and a null publicator throws
    /// InvalidOperationException. A publicator that is not an INavigatorContract fails at the cast
    /// with InvalidCastException.
    /// </summary>
    private INavigatorContract ConstructNavigatorContract(INavigatorPublicatorFactory publicatorFactory)
    {
      if (publicatorFactory == null)
      {
        throw new ArgumentNullException("publicatorFactory");
      }

      INavigatorContract contract = (INavigatorContract)publicatorFactory.GetPublicator();

      if (contract == null)
      {
        throw new InvalidOperationException();
      }

      return contract;
    }
    #endregion
    #region IClientNavigatorService Members

    /// <summary>
    /// Asks the contract only for the template's parameter declarations; no execution context is
    /// set on the container.
    /// </summary>
    public NavigatorResult GetNavigatorParameters(INavigatorPublicatorFactory publicatorFactory, Uri navigatorTemplateAddress)
    {
      if (navigatorTemplateAddress == null)
      {
        throw new ArgumentNullException("navigatorTemplateAddress");
      }

      NavigatorParametersContractContainer parameters = new NavigatorParametersContractContainer(navigatorTemplateAddress);

      NavigatorResultContractContainer contractResult = ConstructNavigatorContract(publicatorFactory).GetNavigatorTemplateParamters(parameters);

      NavigatorResult result = new NavigatorResult();

      // A null declaration list becomes an empty list, so callers never get null here. A non-null
      // list is cast to List<object>, and the cast throws if it is any other type, then copied
      // into a new list.
      result.NavigatorParameters = new List<object>((List<object>)contractResult.NavigatorTemplateParameterDeclarationList ?? new List<object>());

      return result;
    }
    #endregion

    #region INavigatorService Members

    #region OpenNavigatorTemplate
    public NavigatorResult OpenNavigatorTemplate(INavigatorPublicatorFactory publicatorFactory, Uri navigatorTemplateAddress)
    {
      return this.OpenNavigatorTemplate(publicatorFactory, navigatorTemplateAddress, new NavigatorParameters(null));
    }

    public NavigatorResult OpenNavigatorTemplate(INavigatorPublicatorFactory publicatorFactory, Uri navigatorTemplateAddress, NavigatorParameters parameters)
    {
      if (navigatorTemplateAddress == null) {
        throw new ArgumentNullException("navigatorTemplateAddress");
      }

      NavigatorParametersContractContainer parametersContainer = new NavigatorParametersContractContainer(navigatorTemplateAddress);
      // The caller's parameters travel to the contract as the container's execution context.
      parametersContainer.ExecutionContext = parameters;

      NavigatorResultContractContainer contractResult = ConstructNavigatorContract(publicatorFactory).OpenNavigatorTemplate(parametersContainer);

      NavigatorResult result = new NavigatorResult();

      // Each part is copied only when its flag is set; otherwise it keeps the NavigatorResult
      // default. The "as" casts yield null when the object is not exactly that list type.
      if (contractResult.HasCommonOperations) {
        result.Operations = contractResult.CommonOperations as List<ClientOperationContext>;
      }

      if (contractResult.HasRequests) {
        result.Requests = contractResult.Requests as List<NavigatorRequest>;
      }

      if (contractResult.HasResultContainer) {
        // A direct cast, so a result container of another type throws InvalidCastException instead
        // of becoming null.
        result.ResultContainer = (QueryResult)contractResult.ResultContainer;
      }

      return result;
    }
    #endregion

    #region ExecuteQueryTemplate
    public QueryResult ExecuteQueryTemplate(INavigatorPublicatorFactory publicatorFactory, Uri queryTemplateAddress)
    {
      if (queryTemplateAddress == null)
      {
        throw new ArgumentNullException("queryTemplateAddress");
      }

      return this.ExecuteQueryTemplate(publicatorFactory, queryTemplateAddress, new NavigatorParameters(null));
    }


    public QueryResult ExecuteQueryTemplate(INavigatorPublicatorFactory publicatorFactory, Uri queryTemplateAddress, NavigatorParameters parameters)
    {
      if (queryTemplateAddress == null)
      {
        throw new ArgumentNullException("queryTemplateAddress");
      }

      NavigatorParametersContractContainer parametersContainer = new NavigatorParametersContractContainer(queryTemplateAddress);
      parametersContainer.ExecutionContext = parameters;

      // The address is passed both as its own argument and inside the container.
      NavigatorResultContractContainer contractResult = ConstructNavigatorContract(publicatorFactory).ExecuteQueryTemplate(queryTemplateAddress, parametersContainer);

      // Only the result container is returned, and its flags are not checked; a null container
      // comes back as null.
      return (QueryResult)contractResult.ResultContainer;
    }
    #endregion
    #endregion

  }
}
