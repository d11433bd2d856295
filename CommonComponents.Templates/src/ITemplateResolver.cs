using System;

using CommonComponents.Templates.Types;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Each resolver serves exactly one host. Readers and writers are added to it and then chosen
    /// per address, using the scheme that the address carries.
    /// </summary>
    public interface ITemplateResolver
    {
        /// <summary>
        /// Gets the host of this resolver accessing templates.
        /// </summary>
        String Host { get; }

        /// <summary>
        /// Translates an externl URI to a TemplateAddress representing the template
        /// address on this host.
        /// </summary>
        TemplateAddress ParseUri(Uri address);
        /// <summary>
        /// Translates a reference in another template to a TemplateAddress.
        /// </summary>
        TemplateAddress ParseReference(TemplateReferenceType reference);
        /// <summary>
        /// Adds a reader for this resolver to resolve templates.
        /// </summary>
        void AddReader(ITemplateReader reader);
        /// <summary>
        /// Writers are matched per address through ResolveWriter, the same way readers are matched
        /// through ResolveReader.
        /// </summary>
        void AddWriter(ITemplateWriter writer);
        /// <summary>
        /// Gets the container type for the specified address
        /// </summary>
        String GetContainerTypeName(TemplateAddress address);
        /// <summary>
        /// Gets the reader supporting templates with specific environment instance and specific scheme.
        /// </summary>
        /// <param name="address">address of the template containing environment instance and schema</param>
        /// <returns>reader</returns>
        ITemplateReader ResolveReader(TemplateAddress address);
        /// <summary>
        /// Gets the writer supporting templates with specific environment and specific scheme.
        /// </summary>
        /// <param name="address">address of the template containing environment instance and schema</param>
        /// <returns>writer</returns>
        ITemplateWriter ResolveWriter(TemplateAddress address);
    }
}
