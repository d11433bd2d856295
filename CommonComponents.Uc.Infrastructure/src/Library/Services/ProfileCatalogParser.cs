/*
 * Declares the profile contracts: a service returns catalog text for a set of roles from a
 * settable Url, and a parser turns XML into CAB module infos.
 */
using System.Configuration;
using System.Xml.Schema;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    public interface IDependentModuleInfo : Microsoft.Practices.CompositeUI.Configuration.IModuleInfo
    {
        System.Collections.Generic.IList<string> Dependencies { get; }
        string Name { get; }
    }

    public interface IProfileCatalogService
    {
        string GetProfileCatalog(string[] roles);

        string Url { get; set; }
    }

    public interface ISolutionProfileParser
    {
        Microsoft.Practices.CompositeUI.Configuration.IModuleInfo[] Parse(string xml);
    }
}
