using System;
using System.Reflection;
using System.Collections.ObjectModel;

namespace CommonComponents.GenericHost.ModuleInfrastructure
{
    /// <summary>
    /// Names a module assembly either by AssemblyName or by file. Each constructor sets only one of
    /// the two, and the parameterless one sets neither.
    /// </summary>
    public class ServerModuleInfo : IServerModuleInfo
    {
        private AssemblyName assemblyName;
        private string assemblyFile;

        #region IServerModuleInfo Members

        /// <summary>
        /// Инициализирует экземпляр класса
        /// </summary>
        public ServerModuleInfo()
        { }

        /// <summary>
        /// Инициализирует новый экземпляр с полем <see cref="AssemblyFile"/> со значением <paramref name="assemblyFile"/>.
        /// </summary>
        /// <param name="assemblyFile">Значение для поля <see cref="AssemblyFile"/>.</param>
        public ServerModuleInfo(string assemblyFile)
        {
            // An empty path also throws ArgumentNullException, not ArgumentException.
            if (String.IsNullOrEmpty(assemblyFile)) { throw new ArgumentNullException("assemblyFile"); }

            this.assemblyFile = assemblyFile;
        }

        /// <summary>
        /// Инициализирует новый экземпляр с полем <see cref="AssemblyFile"/> со значением сборки <paramref name="assembly"/>.
        /// </summary>
        /// <param name="assembly">Сборка, для которой происходит построение <see cref="ServerModuleInfo"/>.</param>
        public ServerModuleInfo(Assembly assembly)
        {
            if (assembly == null) { throw new ArgumentNullException("assembly"); }

            assemblyFile = assembly.CodeBase.Replace("file:///", "").Replace('/', '\\');
        }

        /// <summary>
        /// Инициализирует новый экземпляр с полем <see cref="AssemblyName"/> со значением <paramref name="assemblyName"/>.
        /// </summary>
        /// <param name="assemblyName">Значение для поля <see cref="AssemblyName"/>.</param>
        public ServerModuleInfo(AssemblyName assemblyName)
        {
            if (assemblyName == null) { throw new ArgumentNullException("assemblyName"); }

            this.assemblyName = assemblyName;
        }

        /// <summary>
        /// Задает имя сборки модуля логического хоста.
        /// </summary>
        public AssemblyName AssemblyName
        {
            get { return this.assemblyName; }
            // The setters allow both AssemblyName and AssemblyFile to be set, or both to be null.
            set { this.assemblyName = value; }
        }

        /// <summary>
        /// Задает полное имя файла модуля логического хоста.
        /// </summary>
        public string AssemblyFile
        {
            get { return this.assemblyFile; }
            set { this.assemblyFile = value; }
        }

        /// <summary>
        /// Задает список типов из сборки <see cref="AssemblyName"/>, реализующих <see cref="IServerModule"/>
        /// </summary>
        public ReadOnlyCollection<string> ModuleTypes
        {
            // Null makes the loader search the assembly for modules. An empty collection means the
            // assembly has no modules.
            get;
            set;
        }

        /// <summary>
        /// Задает, если true - то для каждого экспортируемого типа сборки
        /// вызывается событие стратегии ApplicationHost.ModuleTypeLoaded.
        /// </summary>
        /// <remarks>
        /// Модули ищутся в сборке, если свойство <see cref="ModuleTypes"/> не задано.
        /// Значение по умолчанию <value>false</value>
        /// </remarks>
        public bool DiscoverTypes
        {
            // This never turns on the search for modules; only a null ModuleTypes does.
            get;
            set;
        }
        #endregion
    }
}
