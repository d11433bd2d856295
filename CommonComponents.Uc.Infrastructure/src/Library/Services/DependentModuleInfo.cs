using System.Collections.Generic;
using System.Reflection;
using CommonComponents.Uc.Cab;
using Microsoft.Practices.CompositeUI.Configuration;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// Стабильный не меняющийся с новыми версиями ЕКП дополнительный класс описывает дополнительные секции
    /// модуля подсистемы необходимые для корректной работы приложения.
    /// </summary>
    public class DependentModuleInfo : ModuleInfo, IDependentModuleInfo
    {
        private string _name;
        private List<string> _dependencies = new List<string>();

        /// <summary>
        /// Стабильный не меняющийся с новыми версиями ЕКП дополнительный класс описывает дополнительные секции
        /// модуля подсистемы необходимые для корректной работы приложения.
        /// </summary>
        public DependentModuleInfo() { }

        /// <summary>
        /// Стабильный не меняющийся с новыми версиями ЕКП дополнительный класс описывает дополнительные секции
        /// модуля подсистемы необходимые для корректной работы приложения.
        /// </summary>
        /// <param name="assemblyFilename"></param>
        public DependentModuleInfo(string assemblyFilename)
            : base(assemblyFilename)
        { }

        /// <summary>
        /// Стабильный не меняющийся с новыми версиями ЕКП дополнительный класс описывает дополнительные секции
        /// модуля подсистемы необходимые для корректной работы приложения.
        /// </summary>
        /// <param name="assemblyName"></param>
        public DependentModuleInfo(AssemblyName assemblyName)
            : base(assemblyName)
        { }

        #region IDependentModuleInfo Members

        /// <summary>
        /// Коллекция строк - названий других секций (точек) модуля подсистемы от которых
        /// зависит исполняемость данной секции (точки)
        /// </summary>
        public new List<string> Dependencies
        {
            // Never null: the list is created with the object and only its contents change.
            get { return _dependencies; }
        }

        /// <summary>
        /// Explicit interface member so IList consumers see the same list instance as the public
        /// property; additions through either view land in one list.
        /// </summary>
        IList<string> IDependentModuleInfo.Dependencies
        {
            get { return this.Dependencies; }
        }
        
        /// <summary>
        /// Название данной секции
        /// </summary>
        public string Name
        {
            // Null until SetName is called; nothing here enforces uniqueness.
            get { return _name; }
        }

        #endregion

        /// <summary>
        /// Установка уникального имени для данного модуля
        /// </summary>
        /// <param name="name"></param>
        public void SetName(string name)
        {
            _name = name;
        }
    }
}
