/*
 * Locates and loads the assembly behind a CompositeUI module description, then reads module
 * metadata from attributes declared on that assembly. GetModuleAssembly picks how to load it: by
 * assembly name when one is given, otherwise by file path, with relative paths resolved against
 * the application base directory. The two attribute readers load nothing themselves, so they need
 * an assembly that has already been loaded, and they ignore inherited attributes.
 */
namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    using System;
    using System.Collections.Generic;
    using System.Reflection;
    using Microsoft.Practices.CompositeUI;
    using Microsoft.Practices.CompositeUI.Configuration;
    using System.IO;
    public static class ModuleMetadataReflectionHelper
    {
        /// <summary>
        /// A rooted path passes through unchanged, while a relative one such as "Modules\A.dll" is
        /// joined to BaseDirectory, so the result does not depend on the current working directory.
        /// </summary>
        static string GetModulePath(string assemblyFile)
        {
            if (!Path.IsPathRooted(assemblyFile))
            {
                assemblyFile = Path.Combine(
                    AppDomain.CurrentDomain.BaseDirectory,
                    assemblyFile);
            }
            return assemblyFile;
        }

        static Assembly LoadAssembly(string assemblyFile)
        {
            if (string.IsNullOrEmpty(assemblyFile))
                throw new ArgumentNullException("assemblyFile");

            // Going through FileInfo.FullName gives Assembly.LoadFrom an absolute, normalized
            // path.
            assemblyFile = GetModulePath(assemblyFile);
            FileInfo info = new FileInfo(assemblyFile);
            Assembly assembly = Assembly.LoadFrom(info.FullName);
            return assembly;
        }

        static Assembly LoadAssembly(AssemblyName assemblyName)
        {
            if (assemblyName == null)
                throw new ArgumentNullException("assemblyName");

            Assembly assembly = Assembly.Load(assemblyName);
            return assembly;
        }

        public static Assembly GetModuleAssembly(IModuleInfo module)
        {
            if (module == null)
                throw new ArgumentNullException("module");

            // AssemblyName wins when both are set. AssemblyFile is used only when AssemblyName is
            // null, and a null or empty file then throws ArgumentNullException.
            Assembly assembly = (module.AssemblyName != null) ? LoadAssembly(module.AssemblyName) : LoadAssembly(module.AssemblyFile);
            return assembly;
        }

        public static string GetModuleName(Assembly assembly)
        {
            // Returns the Name of the first ModuleAttribute found, or null when the assembly has
            // none.
            foreach (ModuleAttribute attribute in assembly.GetCustomAttributes(typeof(ModuleAttribute), false))
            {
                return attribute.Name;
            }
            return null;
        }

        public static IList<string> GetModuleDependencies(Assembly assembly)
        {
            var list = new List<string>();
            // Collects the name of every ModuleDependencyAttribute. An assembly without any gives
            // an empty list, never null.
            foreach (ModuleDependencyAttribute attribute in assembly.GetCustomAttributes(typeof(ModuleDependencyAttribute), false))
                list.Add(attribute.Name);
            return list;
        }
    }
}
