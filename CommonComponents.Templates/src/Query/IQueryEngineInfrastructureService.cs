/*
 * Declares one call that packs a query template, a result template and condition templates, each
 * given by URI, into a QueryTemplateContainerPack.
 */
using System;

using CommonComponents.Shared;
using CommonComponents.Templates;
using CommonComponents.Templates.TemplateEngine.ExecutionPlatform;
using CommonComponents.Templates.Types;

using CommonComponents.Dal.RelationalCommand;
using CommonComponents.Templates.TemplateEngine;
using CommonComponents.Templates.TemplateEngine.Policies;
using CommonComponents.Templates.Query;

namespace CommonComponents.Templates.Query
{
    public interface IQueryEngineInfrastructureService
    {
        /// <summary>
        /// Condition addresses are a params array, so callers may pass none.
        /// </summary>
        QueryTemplateContainerPack PrepareQueryTemplateContainers(PolicyContainer policyContainer, Uri queryTemplateAddress, Uri resultTemplateAddress, params Uri[] conditionTemplateAddresses);
    }
}
