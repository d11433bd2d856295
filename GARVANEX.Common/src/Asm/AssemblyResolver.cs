using System;
using System.IO;
using System.Reflection;

namespace GARVANEX.Common.Asm
{
    /// <summary>
    /// Finds assemblies the runtime cannot resolve by searching the application base directory and
    /// every subdirectory below it.
    /// </summary>
    public static class AssemblyResolver
    {
        #region Данные

        // Корневой путь поиска необходимых сборок.
        static string _root;

        #endregion Данные

        delegate Assembly LoadAssemblyMethod(string assemblyPath);

        #region Методы

        /// <summary>
        /// Инициализация резолвера.
        /// </summary>
        public static void Initialize()
        {
            // The root is fixed at initialization; calling Initialize again adds the handlers a
            // second time.
            _root = AppDomain.CurrentDomain.BaseDirectory;
            AppDomain.CurrentDomain.AssemblyResolve += CurrentDomain_AssemblyResolve;
            AppDomain.CurrentDomain.ReflectionOnlyAssemblyResolve += CurrentDomain_ReflectionOnlyAssemblyResolve;
        }

        /// <summary>
        /// Попытка получения сборки методом ReflectionOnlyLoadFrom.
        /// </summary>
        private static Assembly CurrentDomain_ReflectionOnlyAssemblyResolve(object sender, ResolveEventArgs args)
        {
            // Only the simple name is kept, so version, culture and public key token are ignored
            // and the first file with that name wins.
            string assemblyName = args.Name.Split(',')[0];
            // Appends ".dll" unless present; "Foo" becomes "Foo.dll", so assemblies stored as .exe
            // are never found.
            if (!assemblyName.ToLower().EndsWith(".dll"))
                assemblyName += ".dll";

            // Reflection-only loading, because this handler answers reflection-only resolve
            // requests.
            LoadAssemblyMethod loadMethod =
                asmPath => Assembly.ReflectionOnlyLoadFrom(asmPath);

            return TryLoad(_root, assemblyName, loadMethod);
        }

        /// <summary>
        /// Попытка получения сборки методом LoadFrom.
        /// </summary>
        private static Assembly CurrentDomain_AssemblyResolve(object sender, ResolveEventArgs args)
        {
            string assemblyName = args.Name.Split(',')[0];
            if (!assemblyName.ToLower().EndsWith(".dll"))
                assemblyName += ".dll";

            LoadAssemblyMethod loadMethod =
                asmPath => Assembly.LoadFrom(asmPath);

            return TryLoad(_root, assemblyName, loadMethod);
        }

        /// <summary>
        /// Пытается загрузить сборку из пути.
        /// </summary>
        /// <param name="path">Загружаемый путь.</param>
        /// <param name="name">Загружаемая сборка.</param>
        /// <param name="loadMethod">Метод загрузки сборки.</param>
        private static Assembly TryLoad(string path, string name, LoadAssemblyMethod loadMethod)
        {
            // The current directory is checked before any subdirectory, so a nearer copy wins over
            // a deeper one.
            string assemblyFullName = Path.Combine(path, name);
            // Попытка найти сборку в текущем каталоге.
            if (File.Exists(assemblyFullName))
                return loadMethod(assemblyFullName);

            // Попытка найти сборку в подкаталоге.
            string[] subDirectories = Directory.GetDirectories(path);
            // Subdirectories are searched depth-first in the order GetDirectories returns them; an
            // unreadable directory makes GetDirectories throw out of the resolve handler.
            foreach (string subDir in subDirectories)
            {
                Assembly assembly = TryLoad(subDir, name, loadMethod);
                if (assembly != null)
                    return assembly;
            }

            // Сборка не найдена.
            return null;
        }


        #endregion Методы
    }
}
