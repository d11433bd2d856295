using System;
using System.Collections.Generic;
using CommonComponents.ExceptionHandling;
using CommonComponents.Uc.Infrastructure.Interface.Contexts;
using CommonComponents.Uc.Infrastructure.Interface.Providers;
using CommonComponents.Uc.Infrastructure.Interface.Services;
using Microsoft.Practices.CompositeUI;
using Microsoft.Practices.ObjectBuilder;

namespace CommonComponents.Uc.Infrastructure.Library.Services
{
    /// <summary>
    /// РЕАЛИЗАЦИЯ СЕРВИСА ФАБРИКИ ПРОВАЙДЕРОВ ПОДСИСТЕМ
    /// </summary>
    internal class SubsystemFactoryService : ISubsystemFactoryService
    {
        #region Fields
        private WorkItem rootWorkItem;

        private IUcExceptionPolicyInternalService _exceptionPolicy;
                
        /// <summary>
        /// ЭЛЕМЕНТ СЛОВАРЯ
        /// </summary>
        private struct ItemContainer
        {
            /// <summary>
            /// ИНФОРМАЦИЯ ОБ УСТАНАВЛИВАЕМОМ ЭКЗЕМПЛЯРЕ ПОДСИСТЕМЫ
            /// </summary>
            public SubsystemInstanceInfoContext instanceInfo;

            /// <summary>
            /// ТИП ФАБРИКИ ПРОВАЙДЕРОВ ПОДСИСТЕМ
            /// </summary>
            public Type factory;
        }
        
        /// <summary>
        /// Словарь фабрик провайдеров подсистем, различающихся именам
        /// </summary>
        private Dictionary<String, ItemContainer> factories = new Dictionary<string, ItemContainer>();
        #endregion Fields

        #region Constructor
        /// <summary>
        /// КОНСТРУКТОР
        /// </summary>
        /// <param name="rootWorkItem">Корневой рабочий элемент приложения</param>
        [InjectionConstructor]
        public SubsystemFactoryService(WorkItem rootWorkItem)
        {
            this.rootWorkItem = rootWorkItem;
            // Passing true makes a missing exception policy service fail here, so this service
            // cannot be built before that policy is registered.
            _exceptionPolicy = rootWorkItem.Services.Get<IUcExceptionPolicyInternalService>(true);
        }
        #endregion Constructor

        #region Methods
        /// <summary>
        /// Добавление фабрики в словарь
        /// </summary>
        /// <param name="instanceInfo">Информация об устанавливаемом экземпляре подсистемы</param>
        /// <param name="factory">Типа фабрики провайдеров подсистем</param>
        public void AddProviderFactory(SubsystemInstanceInfoContext instanceInfo, Type factory)
        {
            ItemContainer item;
            item.factory = factory;
            item.instanceInfo = instanceInfo;
            // Names must be unique. A repeated name makes Dictionary.Add throw ArgumentException,
            // and a null name throws ArgumentNullException.
            factories.Add(instanceInfo.Name, item);
        }

        /// <summary>
        /// Создание коллекции провайдеров подсистем
        /// </summary>
        /// <returns>Коллекция провайдеров подсистем</returns>
        public SubsystemProviderCollection CreateSubsystemProviderCollection()
        {
            SubsystemProviderCollection providerCollection = new SubsystemProviderCollection();

            // With no registered factories, an empty collection is returned without error. The
            // "none loaded" check applies only when at least one factory was registered.
            if(factories.Values.Count > 0)
            {
                bool mustBeInitialized = false;
                
                // Dictionary value order is unspecified, so providers may be created in any order.
                foreach(ItemContainer item in factories.Values)
                {
                    try 
                    {
                        // Проверка того, что тип известен
                        if(item.factory == null)
                            throw new InvalidOperationException(string.Format("Тип фабрики провайдера подсистемы с именем: [{0}] не определен.", item.instanceInfo.Name));

                        // The type must derive from SubsystemProviderFactoryBase and have a
                        // constructor taking the instance info. Otherwise this throws, and the
                        // policy below decides what happens.
                        SubsystemProviderFactoryBase providerFactory = 
                            (SubsystemProviderFactoryBase)Activator.CreateInstance(item.factory, item.instanceInfo);
                        providerCollection.Add(providerFactory.CreateProvider());
                        // The flag is set only after a provider was added, so failed factories do
                        // not count.
                        mustBeInitialized = true;
                    }
                    catch(Exception ex)
                    {
                        // Обработка исключенной ситуации
                        Exception ex2;
                        // When the policy returns true, its replacement exception is thrown if one
                        // is given; otherwise the original is rethrown. When it returns false, the
                        // error is swallowed and the loop moves to the next factory.
                        if(((IExceptionPolicy)_exceptionPolicy).HandleException(ex, "ExceptionPolicyName: UnifiedClient.InitializeSubsystems", out ex2))
                            if(ex2 == null)
                                throw;
                            else
                                throw ex2;
                    }
                }

                // Еcли ни одного провайдера нет, то генерируем исключенную ситуацию
                if(!mustBeInitialized)
                    throw new InvalidOperationException("Не загружено ни одного провайдера подсистемы");
            }

            return providerCollection;
        }
        #endregion Methods
    }
}
