/*
 * Two parsers turn solution profile XML into an array of module infos, and each validates the XML
 * against its own schema and namespace before reading it. Modules whose roles are not allowed, as
 * decided by XmlStreamDependentModuleEnumerator.IsAllowed over the roles' Allow values, are left
 * out. The second parser also orders the sections so that a section's modules come after those of
 * the sections it depends on. It also copies each module's name and dependency names into the
 * info, so a dependency-aware loader can order the modules.
 */
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.CompositeUI.Configuration;
using V1 = CommonComponents.Uc.Infrastructure.Library.SolutionProfileV1;
using V2 = CommonComponents.Uc.Infrastructure.Library.SolutionProfileV2;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// The first solution profile schema: a flat list of modules, each optionally restricted to roles.
    /// </summary>
    internal class SolutionProfileV1Parser : ISolutionProfileParser
    {
        public const string Namespace = "http://schemas.microsoft.com/pag/cab-profile";

        public IModuleInfo[] Parse(string xml)
        {
            V1.SolutionProfileElement profile = XmlValidationHelper.DeserializeXml<V1.SolutionProfileElement>(xml, "SolutionProfileV1.xsd", Namespace);
            List<IModuleInfo> modules = new List<IModuleInfo>();
            // A missing Modules or Roles array is treated as empty, so a profile with no modules
            // yields an empty array.
            foreach (V1.ModuleInfoElement module in profile.Modules ?? new V1.ModuleInfoElement[0])
                if (XmlStreamDependentModuleEnumerator.IsAllowed((module.Roles ?? new V1.RoleElement[0]).Select(r => r.Allow)))
                    modules.Add(XmlStreamDependentModuleEnumerator.CreateModuleInfo(module.AssemblyFile, module.AssemblyName));
            return modules.ToArray();
        }
    }

    /// <summary>
    /// The second schema: named sections of named modules; a section comes after the sections it depends on,
    /// and a module carries the names of the modules it depends on.
    /// </summary>
    internal class SolutionProfileV2Parser : ISolutionProfileParser
    {
        public const string Namespace = "http://schemas.microsoft.com/pag/cab-profile/2.0";

        public IModuleInfo[] Parse(string xml)
        {
            V2.SolutionProfileElement profile = XmlValidationHelper.DeserializeXml<V2.SolutionProfileElement>(xml, "SolutionProfileV2.xsd", Namespace);
            // A profile with no sections yields an empty array.
            V2.SectionElement[] sections = profile.Section ?? new V2.SectionElement[0];
            List<V2.SectionElement> ordered = new List<V2.SectionElement>();
            // Every section goes through AddSection with a fresh path; afterwards ordered lists
            // the sections dependencies-first and otherwise in file order.
            foreach (V2.SectionElement section in sections)
                AddSection(section, sections, ordered, new List<V2.SectionElement>());

            List<IModuleInfo> modules = new List<IModuleInfo>();
            foreach (V2.SectionElement section in ordered)
                foreach (V2.ModuleInfoElement module in section.Modules ?? new V2.ModuleInfoElement[0])
                {
                    // Modules left out by their roles are skipped before any info is built for
                    // them.
                    if (!XmlStreamDependentModuleEnumerator.IsAllowed((module.Roles ?? new V2.RoleElement[0]).Select(r => r.Allow)))
                        continue;
                    DependentModuleInfo info = XmlStreamDependentModuleEnumerator.CreateModuleInfo(module.AssemblyFile, module.AssemblyName);
                    info.SetName(module.Name);
                    // A missing Dependencies array gives the module an empty dependency list.
                    info.Dependencies.AddRange((module.Dependencies ?? new V2.DependencyElement[0]).Select(d => d.Name));
                    modules.Add(info);
                }
            return modules.ToArray();
        }

        private static void AddSection(V2.SectionElement section, V2.SectionElement[] sections, List<V2.SectionElement> ordered, List<V2.SectionElement> path)
        {
            // A section already placed is skipped, so a shared dependency appears once. Example:
            // with A (depending on B) before B in the file, AddSection(A) puts A on the path,
            // places B and then A, giving B, A; the outer loop then finds B already placed.
            if (ordered.Contains(section))
                return;
            // A section met again while it is still on the path means a cycle.
            if (path.Contains(section))
                throw new System.InvalidOperationException(string.Format("Circular dependency of the profile section [{0}].", section.Name));
            path.Add(section);
            foreach (V2.DependencyElement dependency in section.Dependencies ?? new V2.DependencyElement[0])
            {
                // Dependencies are matched by exact name; with duplicate section names, the first
                // section wins.
                V2.SectionElement required = sections.FirstOrDefault(s => s.Name == dependency.Name);
                if (required == null)
                    throw new System.InvalidOperationException(string.Format("The profile section [{0}] depends on the missing section [{1}].", section.Name, dependency.Name));
                AddSection(required, sections, ordered, path);
            }
            ordered.Add(section);
        }
    }
}
