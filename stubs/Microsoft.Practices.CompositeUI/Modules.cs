// Stand-in for CAB's modules (Microsoft.Practices.CompositeUI, .Configuration, .Services): ModuleInit,
// IModuleInfo/ModuleInfo, IModuleEnumerator and IModuleLoaderService, with the default pair a root WorkItem
// starts with: the catalog ProfileCatalog.xml next to the application (its ModuleInfo elements' AssemblyFile,
// whatever the XML namespace) and a loader that builds each assembly's ModuleInit classes in the WorkItem,
// in the order of [assembly: ModuleDependency], and calls AddServices then Load.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Xml;
using Microsoft.Practices.CompositeUI.Configuration;
using Microsoft.Practices.CompositeUI.Services;

namespace Microsoft.Practices.CompositeUI
{
    public class ModuleInit
    {
        public virtual void AddServices()
        {
        }

        public virtual void Load()
        {
        }
    }

    internal sealed class FileCatalogModuleEnumerator : IModuleEnumerator
    {
        /// <summary>
        /// This stub takes every ModuleInfo element's AssemblyFile, unlike CAB's enumerator, which
        /// validates the catalog against its schema and skips modules whose roles the current
        /// principal lacks.
        /// </summary>
        public IModuleInfo[] EnumerateModules()
        {
            List<IModuleInfo> modules = new List<IModuleInfo>();
            string catalog = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProfileCatalog.xml");
            if (File.Exists(catalog))
            {
                XmlDocument document = new XmlDocument();
                document.Load(catalog);
                foreach (XmlElement element in document.GetElementsByTagName("*"))
                    if (element.LocalName == "ModuleInfo" && element.HasAttribute("AssemblyFile"))
                        modules.Add(new ModuleInfo(element.GetAttribute("AssemblyFile")));
            }
            return modules.ToArray();
        }
    }

    internal sealed class ModuleLoaderService : IModuleLoaderService
    {
        private readonly List<Assembly> loaded = new List<Assembly>();

        public void Load(WorkItem workItem, params IModuleInfo[] modules)
        {
            List<Assembly> assemblies = new List<Assembly>();
            foreach (IModuleInfo module in modules)
            {
                if (module.AssemblyName != null)
                    assemblies.Add(Assembly.Load(module.AssemblyName));
                else
                    assemblies.Add(Assembly.LoadFrom(Path.IsPathRooted(module.AssemblyFile)
                        ? module.AssemblyFile : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, module.AssemblyFile)));
            }
            Load(workItem, assemblies.ToArray());
        }

        public void Load(WorkItem workItem, params Assembly[] assemblies)
        {
            Dictionary<string, Assembly> byName = new Dictionary<string, Assembly>();
            foreach (Assembly assembly in assemblies)
                foreach (ModuleAttribute attribute in assembly.GetCustomAttributes(typeof(ModuleAttribute), false))
                    byName[attribute.Name] = assembly;
            foreach (Assembly assembly in assemblies)
                LoadWithDependencies(workItem, assembly, byName, new List<Assembly>());
        }

        private void LoadWithDependencies(WorkItem workItem, Assembly assembly, Dictionary<string, Assembly> byName, List<Assembly> path)
        {
            if (loaded.Contains(assembly))
                return;
            if (path.Contains(assembly))
                throw new InvalidOperationException("Circular module dependency at " + assembly.FullName);
            path.Add(assembly);
            foreach (ModuleDependencyAttribute dependency in assembly.GetCustomAttributes(typeof(ModuleDependencyAttribute), false))
            {
                Assembly required;
                if (!byName.TryGetValue(dependency.Name, out required))
                    throw new InvalidOperationException(string.Format("The module {0} needs the module {1}, which is not in the list.", assembly.FullName, dependency.Name));
                LoadWithDependencies(workItem, required, byName, path);
            }
            loaded.Add(assembly);
            foreach (Type type in assembly.GetTypes())
                if (typeof(ModuleInit).IsAssignableFrom(type) && !type.IsAbstract)
                {
                    ModuleInit module = (ModuleInit)workItem.Items.AddNew(type, null);
                    module.AddServices();
                    module.Load();
                }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Configuration
{
    public interface IModuleInfo
    {
        string AssemblyFile { get; }
        AssemblyName AssemblyName { get; }
    }

    public class ModuleInfo : IModuleInfo
    {
        private readonly string assemblyFile;
        private readonly AssemblyName assemblyName;

        public ModuleInfo()
        {
        }

        public ModuleInfo(string assemblyFile)
        {
            this.assemblyFile = assemblyFile;
        }

        public ModuleInfo(AssemblyName assemblyName)
        {
            this.assemblyName = assemblyName;
        }

        public string AssemblyFile
        {
            get { return assemblyFile; }
        }

        public AssemblyName AssemblyName
        {
            get { return assemblyName; }
        }
    }
}

namespace Microsoft.Practices.CompositeUI.Services
{
    public interface IModuleEnumerator
    {
        IModuleInfo[] EnumerateModules();
    }

    /// <summary>
    /// This stub's interface has only the two Load methods, unlike CAB's, which also exposes the
    /// loaded modules and a ModuleLoaded event.
    /// </summary>
    public interface IModuleLoaderService
    {
        void Load(WorkItem workItem, params IModuleInfo[] modules);
        void Load(WorkItem workItem, params Assembly[] assemblies);
    }

    /// <summary>Named by IImpersonationService only; nothing here authenticates.</summary>
    public interface IAuthenticationService
    {
    }
}
