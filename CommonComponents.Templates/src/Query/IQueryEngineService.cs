using System;

using CommonComponents.Shared;
using CommonComponents.Templates.Query;

namespace CommonComponents.Templates.Query
{
    /// <summary>
    /// Defines operations executing queries.
    /// </summary>
    public interface IQueryEngineService
    {
        /// <summary>
        /// Executes a query template.
        /// </summary>
        /// <param name="address">
        /// address of the query template to execute.
        /// </param>
        /// <returns>
        /// a query result object which containes generated query.
        /// </returns>
        QueryResult ExecuteTemplate(Uri address);
        /// <summary>
        /// These overloads add an explicit policy container or take RacSettings in place of a
        /// single template address.
        /// </summary>
        QueryResult ExecuteTemplate(Uri address, PolicyContainer policyContainer);
        QueryResult ExecuteTemplate(RacSettings requestAndConditionSettings);
        QueryResult ExecuteTemplate(RacSettings requestAndConditionSettings, PolicyContainer policyContainer);
    }
}
