/*
 * Declares a template writer that reports its scheme and supported hosts, attaches to an engine, a
 * resolver or both, and writes a container depot.
 */
using System;

using CommonComponents.Shared;

namespace CommonComponents.Templates
{
    public interface ITemplateWriter
    {
        String Scheme { get; }
        bool CanSupportHost(string hostName);

        void Attach(ITemplateEngine engine);
        void Attach(ITemplateResolver resolver);
        void Attach(ITemplateResolver resolver, ITemplateEngine engine);
        void Write(ITemplateContainerDepot templateState);
    }
}
