using System;
using System.IO;
using System.Xml;

using CommonComponents.Shared;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Represents an object used to get correct reader for different template learning environments,
    /// e.g., query, operation, template query, and persistence.
    /// </summary>
    public interface ITemplateReader
    {
        /// <summary>
        /// Gets the scheme supported by this reader.
        /// </summary>
        String Scheme { get; }
        /// <summary>
        /// Determines whether the specific host is supported by this reader.
        /// </summary>
        bool CanSupportHost(string hostName);

        /// <summary>
        /// Attches this reader to the specified resolver.
        /// </summary>
        void Attach(ITemplateResolver resolver);
        /// <summary>
        /// Determines whether this reader is attahced to the specified resolver.
        /// </summary>
        bool IsAttachedTo(ITemplateResolver resolver);
        /// <summary>
        /// Creates an xml reader for the specific template
        /// </summary>
        /// <param name="policyContainer">policy container</param>
        /// <param name="address">template address</param>
        /// <returns>XmlReader</returns>
        XmlTextReader CreateReader(PolicyContainer policyContainer, TemplateAddress address);
        /// <summary>
        /// Creates a string reader for the specific template
        /// </summary>
        /// <param name="policyContainer">policy container</param>
        /// <param name="address">template address</param>
        /// <returns>TextReader</returns>
        TextReader CreateTextReader(PolicyContainer policyContainer, TemplateAddress address);

        /// <summary>
        /// This name is the key passed to ITemplateEngine.GetContainerActivator. The reader must
        /// therefore return a name that some registered activator knows.
        /// </summary>
        string GetContainerTypeName(PolicyContainer policyContainer, TemplateAddress address);
        /// <summary>
        /// Reads the whole container at the address. Problems are reported into
        /// validationTransaction. The engine is passed so the reader can reach activators and
        /// resolvers.
        /// </summary>
        ITemplateContainerDepot ReadContainer(PolicyContainer policyContainer,
            TemplateValidationTransaction validationTransaction, ITemplateEngine engine, TemplateAddress address);
    }
}
