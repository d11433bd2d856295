using System;

using CommonComponents.Shared;
using CommonComponents.Dal.RelationalCommand;

namespace CommonComponents.Templates.Query
{
    /// <summary>
    /// The stages run in this order per query: PrepareQuery, then RefreshParameters, CompileQuery,
    /// Execute, and AfterExecutingCommands, all sharing one ExecutingState.
    /// </summary>
    public interface IQueryTemplateProcessor
    {
        /// <summary>
        /// Prepares query template container packs into the QueryTemplateContainerPack structure for later query execution.
        /// </summary>
        QueryTemplateContainerPack PrepareQueryTemplateContainers(ExternalServicesBase services, PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, Uri queryTemplateAddress, Uri resultTemplateAddress, params Uri[] conditionTemplateAddresses);

        /// <summary>
        /// The bool reports whether the condition container could be combined with the query
        /// container. A single condition depot is passed despite the plural name.
        /// </summary>
        bool MakeConditionTemplateContainerDepot(ExternalServicesBase services,
            PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, ITemplateContainerDepot queryTemplateContainerDepot,
            ITemplateContainerDepot conditionTemplateContainerDepots);
        /// <summary>
        /// parentState links a nested query to the state of its outer query.
        /// </summary>
        ExecutingState PrepareQuery(ExternalServicesBase services,
            PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction,
            RacSettings racSettings, ExecutingState parentState);

        /// <summary>
        /// 1. Checks whether the states of query and condition templates are changed, if so, regenerates the commands.
        /// 2. Initializes or refreshes the evironment variables in the query.
        /// </summary>
        void RefreshParameters(ExternalServicesBase services, ExecutingState executingState);

        /// <summary>
        /// This step must follow RefreshParameters so that commands are compiled against current
        /// parameter values.
        /// </summary>
        void CompileQuery(ExternalServicesBase services, ExecutingState executingState);

        /// <summary>
        /// Runs the compiled commands. AfterExecutingCommands is the hook for work that comes after
        /// them.
        /// </summary>
        void Execute(ExternalServicesBase services, ExecutingState executingState);

        void AfterExecutingCommands(ExternalServicesBase services, ExecutingState executingState);
    }
}
