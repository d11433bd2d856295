using System;
using CommonComponents.GenericHost;
using CommonComponents.Shared;

namespace CommonComponents.Templates
{
    /// <summary>
    /// This is the entry point that ties resolvers, readers, writers and container activators
    /// together. Resolvers are looked up by host name, either given directly or taken from a Uri.
    /// </summary>
    public interface ITemplateEngine
    {
        /// <summary>
        /// Adds a resolver for resolving templates of a specific host.
        /// </summary>
        void AddTemplateResolver(ITemplateResolver resolver);
        /// <summary>
        /// Gets the resolver resolving templates on the specific host
        /// </summary>
        ITemplateResolver GetTemplateResolver(Uri address);
        /// <summary>
        /// This overload takes the bare host name rather than a full Uri.
        /// </summary>
        ITemplateResolver GetTemplateResolver(String hostName);
        /// <summary>
        /// Use this instead of GetTemplateResolver when a host may have no resolver. A false return
        /// replaces whatever the getter would do in that case.
        /// </summary>
        bool TryGetTemplateResolver(String hostName, out ITemplateResolver resolver);
        bool TryGetTemplateResolver(Uri address, out ITemplateResolver resolver);

        /// <summary>
        /// Both overloads return a reader for a single address. The Uri form needs translating to a
        /// TemplateAddress before a resolver can pick the reader.
        /// </summary>
        ITemplateReader GetReaderForAddress(Uri address);
        ITemplateReader GetReaderForAddress(TemplateAddress address);
        /// <summary>
        /// Gets the types resolver which works for templates of all hosts.
        /// </summary>
        TemplateTypesResolver TypeResolver { get; }

        /// <summary>
        /// Opens a specific template container state object according to the URI of the template.
        /// </summary>
        /// <param name="policyContainer">policy container, shared between the whole engine, e.g., query/command processor, data access</param>
        /// <param name="address">address of the template to open</param>
        /// <param name="throwIfErrors">whether to throw if the template has errors</param>
        ITemplateContainerDepot OpenTemplate(PolicyContainer policyContainer, Uri address, bool throwIfErrors);
        /// <summary>
        /// This overload takes a caller-supplied validation transaction in place of the
        /// throwIfErrors flag. The caller therefore receives validation results through the
        /// transaction rather than an exception choice.
        /// </summary>
        ITemplateContainerDepot OpenTemplate(PolicyContainer policyContainer, TemplateValidationTransaction validationTransaction, Uri address);

        /// <summary>
        /// Activators are later looked up by container type name through GetContainerActivator.
        /// That name is what readers and resolvers return from GetContainerTypeName.
        /// </summary>
        void RegisterTemplateActivator(ITemplateContainerActivator activator);
        ITemplateContainerActivator GetContainerActivator(String containerTypeName);

        /// <summary>
        /// Registers one reader that may serve several hosts. ITemplateReader.CanSupportHost
        /// decides which hosts that covers.
        /// </summary>
        void RegisterReaderInMultipleHost(ITemplateReader reader);
        /// <summary>
        /// Returns a resolver for the newly added host, so callers can attach readers and writers
        /// to it.
        /// </summary>
        ITemplateResolver AddHost(string hostName);
        /// <summary>
        /// This is a second types resolver, separate from TypeResolver, which serves templates of
        /// all hosts.
        /// </summary>
        TemplateTypesResolver UserRootTypesResolver { get; }

        IServiceCollection TemplateServices { get; }
    }
}
