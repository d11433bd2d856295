using System;
using CommonComponents.Templates.Types;
using CommonComponents.Shared;
using System.Collections.Generic;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Represents the state of a template after the template is read,
    /// aware of the partitial tags in the template, and parameter values
    /// of the tags.
    /// </summary>
    public interface ITemplateDepot
    {
        /// <summary>
        /// Gets the template name of the template.
        /// Template name of templates is unique in a template resolver.
        /// </summary>
        string TemplateName { get; }
        /// <summary>
        /// Gets if the template is the default template in its container.
        /// </summary>
        bool IsDefault { get; }
        /// <summary>
        /// Gets if this template is selected by the time its container is selected,
        /// when the engine tries to open it.
        /// </summary>
        bool IsSelected { get; }
        /// <summary>
        /// Gets the address of the template
        /// </summary>
        TemplateAddress Address { get; }
        /// <summary>
        /// Gets the template
        /// </summary>
        TemplateType Template { get; }
        /// <summary>
        /// Gets the wrapping template container
        /// </summary>
        ITemplateContainerDepot Container { get; }
        /// <summary>
        /// Gets the type utilities of the template resolver
        /// </summary>
        TemplateUtilities Utilities { get; }
        /// <summary>
        /// Gets the data context which this template is working on
        /// </summary>
        IDataContext Context { get; }
        /// <summary>
        /// Gets the type resolution cache for types in this template and parameters
        /// in this template.
        /// </summary>
        TemplateTypesResolver TypesResolver { get; }
        /// <summary>
        /// Gets the dictionary of references to other templates in this template
        /// </summary>
        Dictionary<string, TemplateAddress> References { get; }
    }

    /// <summary>
    /// Creates the per-template state object that ITemplateDepot describes. The privateId parameter
    /// has no matching member on ITemplateDepot, so it is not exposed through that interface.
    /// Context and Container are not passed here either, so an implementation must obtain them some
    /// other way.
    /// </summary>
    public interface ITemplateDepotFactory
    {
        /// <summary>
        /// Creates a template depot
        /// </summary>
        ITemplateDepot CreateTemplateDepot(
            Guid privateId, 
            TemplateAddress address,
            TemplateType template,
            TemplateUtilities utilities,
            TemplateTypesResolver typesResolver);
    }
}
