/*
 * Both public Load overloads turn their input into Entry records and pass them to one recursive
 * walk, which loads every dependency of an entry before the entry itself. The service remembers
 * loaded assemblies and module names across calls, so a later call can depend on a module loaded
 * earlier without listing it again. A dependency is looked up first among the loaded names, then
 * among the entries of the current call; a missing name or a cycle throws
 * InvalidOperationException.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Loads module assemblies into a WorkItem after the modules they depend on: the names and dependencies
    /// come from <see cref="IDependentModuleInfo"/> and from the assemblies' Module and ModuleDependency
    /// attributes. Each ModuleInit class is built in the WorkItem, then AddServices and Load run; an assembly
    /// is loaded once per service.
    /// </summary>
    public class DependentModuleLoaderService : IModuleLoaderService
    {
        /// <summary>
        /// Assemblies already handled by this service; it is checked first, so an assembly reached
        /// again, from another entry or another call, is skipped.
        /// </summary>
        private readonly List<Assembly> loaded = new List<Assembly>();
        /// <summary>
        /// Names of loaded modules; these satisfy a dependency without any search of the current
        /// entries.
        /// </summary>
        private readonly List<string> loadedNames = new List<string>();

        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            List<Entry> entries = new List<Entry>();
            foreach (IModuleInfo module in modules)
            {
                Entry entry = new Entry(ModuleMetadataReflectionHelper.GetModuleAssembly(module));
                IDependentModuleInfo dependent = module as IDependentModuleInfo;
                if (dependent != null)
                {
                    // A name from the module info overrides the one read from the assembly
                    // attribute, while dependencies from both sources are kept together.
                    if (!string.IsNullOrEmpty(dependent.Name))
                        entry.Name = dependent.Name;
                    entry.Dependencies.AddRange(dependent.Dependencies);
                }
                entries.Add(entry);
            }
            Load(workItem, entries);
        }

        public void Load(WorkItem workItem, params Assembly[] assemblies)
        {
            // Plain assemblies bring only the names and dependencies that their attributes
            // declare.
            Load(workItem, new List<Assembly>(assemblies).ConvertAll(a => new Entry(a)));
        }

        private void Load(WorkItem workItem, List<Entry> entries)
        {
            if (workItem == null)
                throw new ArgumentNullException("workItem");
            // Each top-level entry starts with a fresh path; entries already loaded as
            // dependencies of earlier ones return at once.
            foreach (Entry entry in entries)
                Load(workItem, entry, entries, new List<Entry>());
        }

        private void Load(WorkItem workItem, Entry entry, List<Entry> entries, List<Entry> path)
        {
            if (loaded.Contains(entry.Assembly))
                return;
            // path holds the entries on the current chain of calls, so meeting one again means a
            // cycle. Example: A needs B and B needs A; loading A puts A on the path and recurses
            // to B, and B's dependency reaches A, which is still on the path, so it throws.
            if (path.Contains(entry))
                throw new InvalidOperationException(string.Format("Circular module dependency at the module [{0}].", entry.Name));
            path.Add(entry);
            foreach (string dependency in entry.Dependencies)
            {
                if (loadedNames.Contains(dependency))
                    continue;
                // Matched by exact name; if two entries share a name, the first in the list is
                // used.
                Entry required = entries.Find(e => e.Name == dependency);
                if (required == null)
                    throw new InvalidOperationException(string.Format("The module [{0}] depends on the module [{1}], which is not in the catalog.", entry.Name, dependency));
                Load(workItem, required, entries, path);
            }

            // The assembly is marked loaded before its ModuleInit types run, so a repeated request
            // for it during their Load is skipped.
            loaded.Add(entry.Assembly);
            // An entry with no name can be loaded but can never satisfy a dependency.
            if (entry.Name != null)
                loadedNames.Add(entry.Name);
            foreach (Type type in entry.Assembly.GetTypes())
            {
                if (!typeof(ModuleInit).IsAssignableFrom(type) || type.IsAbstract)
                    continue;
                // AddServices and Load run for one module before the next is created, so a
                // module's Load sees the services of earlier modules in the assembly but not those
                // of later ones.
                ModuleInit module = (ModuleInit)workItem.Items.AddNew(type, null);
                module.AddServices();
                module.Load();
            }
        }

        /// <summary>
        /// One module to load: its assembly, plus a name and dependency list read from the assembly
        /// and possibly extended or overridden by the module info.
        /// </summary>
        private sealed class Entry
        {
            public readonly Assembly Assembly;
            public string Name;
            public readonly List<string> Dependencies;

            public Entry(Assembly assembly)
            {
                Assembly = assembly;
                Name = ModuleMetadataReflectionHelper.GetModuleName(assembly);
                Dependencies = new List<string>(ModuleMetadataReflectionHelper.GetModuleDependencies(assembly));
            }
        }
    }
}
