using System;
using System.Linq;

namespace CommonComponents.Navigator
{
    /// <summary>
    /// Provides service contract for communicating with the Navigator Service
    /// </summary>
    public interface INavigatorContract
    {
        /// <summary>
        /// Executes the template and returns the result for the provided templateAddress.
        /// </summary>
        /// <param name="templateAddress">The source templateAddress</param>
        /// <returns>The string representation of the data source.</returns>
        string ReadTemplate(Uri templateAddress);

        /// <summary>
        /// Executes the template and returns the navigator parameter declaration for the provided templateAddress.
        /// </summary>
        /// <param name="parameters">The parameters required to open a navigator</param>
        /// <returns>NavigatorResultContractContainer with list of parameter declaration.</returns>
        NavigatorResultContractContainer GetNavigatorTemplateParamters(NavigatorParametersContractContainer parameters);

        /// <summary>
        /// Opens the navigator template from the provided templateAddress.
        /// </summary>
        /// <param name="parameters">The parameters required to open a navigator</param>
        /// <returns>NavigatorResultContractContainer with CommonOperations, Requests, and ResultContainer services.</returns>
        NavigatorResultContractContainer OpenNavigatorTemplate(NavigatorParametersContractContainer parameters);

        /// <summary>
        /// Executes the query template from the provided queryTemplateAddress.
        /// </summary>
        /// <param name="queryTemplateAddress">The source queryTemplateAddress</param>
        /// <returns>NavigatorResultContractContainer with NavigatorAddress, CommonOperations, Requests, and ResultContainer services.</returns>
        NavigatorResultContractContainer ExecuteQueryTemplate(Uri queryTemplateAddress);

        /// <summary>
        /// Executes the query template from the provided queryTemplateAddress with given parameters.
        /// </summary>
        /// <param name="queryTemplateAddress">The source queryTemplateAddress</param>
        /// <param name="parameters">The parameters required to execute the query</param>
        /// <returns>NavigatorResultContractContainer with NavigatorAddress, CommonOperations, Requests, and ResultContainer services.</returns>
        NavigatorResultContractContainer ExecuteQueryTemplate(Uri queryTemplateAddress, NavigatorParametersContractContainer parameters);
    }
}
