using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Xml;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Lists the modules of the solution profile that the WorkItem's <see cref="IModuleInfoStore"/> holds, in
    /// either schema version; modules restricted to roles the current principal lacks are left out.
    /// </summary>
    public class XmlStreamDependentModuleEnumerator : IModuleEnumerator
    {
        private readonly IModuleInfoStore store;

        [InjectionConstructor]
        public XmlStreamDependentModuleEnumerator([ServiceDependency] IModuleInfoStore store)
        {
            this.store = store;
        }

        public IModuleInfo[] EnumerateModules()
        {
            // The store answers null when there is no catalog: then there is nothing to load.
            string xml = store.GetModuleListXml();
            if (string.IsNullOrEmpty(xml))
                return new IModuleInfo[0];

            string schema;
            using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
            {
                reader.MoveToContent();
                schema = reader.NamespaceURI;
            }
            ISolutionProfileParser parser = schema == SolutionProfileV2Parser.Namespace
                ? (ISolutionProfileParser)new SolutionProfileV2Parser()
                : new SolutionProfileV1Parser();
            return parser.Parse(xml);
        }

        internal static bool IsAllowed(IEnumerable<string> roles)
        {
            bool restricted = false;
            foreach (string role in roles)
            {
                if (Thread.CurrentPrincipal.IsInRole(role))
                    return true;
                restricted = true;
            }
            return !restricted;
        }

        internal static DependentModuleInfo CreateModuleInfo(string assemblyFile, string assemblyName)
        {
            return string.IsNullOrEmpty(assemblyName)
                ? new DependentModuleInfo(assemblyFile)
                : new DependentModuleInfo(new AssemblyName(assemblyName));
        }
    }
}
