using System;
using System.Collections.Generic;
using CommonComponents.Shared;

namespace CommonComponents.Navigator
{
    /// <summary>Параметры навигатора.</summary>
    [Serializable]
    public sealed class NavigatorParameters : IDataContext, IEnumerable<IDataContextItem>, System.Collections.IEnumerable
    {
        /// <summary>
        /// Every IDataContext and enumeration member is an explicit interface implementation
        /// forwarding here, so the parameters are only reachable through an IDataContext or
        /// IEnumerable reference, never as public members of this class.
        /// </summary>
        private DataContextHelper internalContext;
		/// <summary>
		/// Инициализация нового экземпляра класса <see cref="NavigatorParameters"/>.
		///</summary>
		/// <param name="parentContext">Родительский контекст данных.</param>
        public NavigatorParameters(IDataContext parentContext)
        {
            // The third argument is passed as false, so this context does not hide its parent, and
            // name lookups that are not local-only can fall through to parentContext. The fixed
            // name is the same for every instance, so it cannot tell two parameter sets apart.
            internalContext = new DataContextHelper(new DataContext("Context: CommonComponents.Navigator.NavigatorParametersContractContainer", parentContext, false));
        }

        
        #region IDataContext Members
		///<summary>
        /// Имя
        ///</summary>
        string CommonComponents.Shared.IDataContext.Name
        {
            get
            {
                return internalContext.Name;
            }
        }
        /// <summary>
        /// Reports the flag fixed at construction; it stays false unless the helper changes it.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.HideParentContext
        {
            get
            {
                return internalContext.HideParentContext;
            }
        }

		/// <summary>
        /// Родительский контекст
        /// </summary>
        IDataContext CommonComponents.Shared.IDataContext.ParentContext
        {
            get
            {
                return internalContext.ParentContext;
            }
        }

		/// <summary>
        /// Создает дочерний контекст данных.
        /// </summary>
        IDataContext CommonComponents.Shared.IDataContext.CreateChildContext(string name)
        {
            // The child is created from the wrapped context, not from this wrapper, so the
            // returned object is not a NavigatorParameters and cannot be passed where one is
            // required.
            return internalContext.CreateChildContext(name);
        }

		/// <summary>
        /// Создает дочерний контекст данных
        /// </summary>
        /// <param name="name">Имя контейнера</param>
        /// <param name="hideParentContext">True - скрывать данные в родительском контексте</param>
        IDataContext CommonComponents.Shared.IDataContext.CreateChildContext(string name, bool hideParentContext)
        {
            return internalContext.CreateChildContext(name, hideParentContext);
        }

		/// <summary>
        /// Возвращает количество данный в контексте.
        /// </summary>
        int CommonComponents.Shared.IDataContext.Count
        {
            get 
            {
                return internalContext.Count;
            }
        }

		/// <summary>
        /// Удаляет все данные в контейнере
        /// </summary>
        void CommonComponents.Shared.IDataContext.Clear()
        {
            internalContext.Clear();
        }
        

		/// <summary>
        /// Определяет, является ли контейнер доступным только для чтения.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.IsReadOnly
        {
            get 
            {
                return internalContext.IsReadOnly;
            }
        }
		
		/// <summary>
        /// Добавляет данные в контейнер
        /// </summary>
        void CommonComponents.Shared.IDataContext.Add(IDataContextItem item)
        {
            // Adding goes only into the local context; the parent given to the constructor is
            // never written through this wrapper.
            internalContext.Add(item);
        }

		/// <summary>
        /// Удаляет данные из контейнера. 
        /// </summary>
        /// <param name="item">Удаляемые данные</param>
        /// <returns>true - если данные входят в контейнер,
        /// false - если данных в таком контейнере не существует</returns>
        bool CommonComponents.Shared.IDataContext.Remove(IDataContextItem item)
        {
            return internalContext.Remove(item);
        }

		/// <summary>
        /// Удаляет данные по имени
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        bool CommonComponents.Shared.IDataContext.Remove(string name)
        {
            return internalContext.Remove(name);
        }

        /// <summary>
        /// Проверяет наличие данных с заданным именем в контексте
        /// </summary>
        bool CommonComponents.Shared.IDataContext.Contains(string name)
        {
            // Without localOnly the result can come from the parent context, so true here does not
            // mean that Remove(name) will find the item locally.
            return internalContext.Contains(name);
        }

        /// <summary>
        /// Проверяет есть ли данные в контексте.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.Contains(string name, bool localOnly)
        {
            return internalContext.Contains(name, localOnly);
        }

        /// <summary>
        /// Pass localOnly as true to check only this parameter set and ignore values inherited from
        /// the parent.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.Contains(IDataContextItem item, bool localOnly)
        {
            return internalContext.Contains(item, localOnly);
        }
		/// <summary>
        /// Возвращает данные из контейнера по имени
        /// </summary>
        IDataContextItem CommonComponents.Shared.IDataContext.GetItem(string name)
        {
            return internalContext.GetItem(name);
        }

		/// <summary>
        /// Возвращает данные из контейнера по имени
        /// </summary>
        IDataContextItem CommonComponents.Shared.IDataContext.GetItem(string name, bool localOnly)
        {
            return internalContext.GetItem(name, localOnly);
        }

		/// <summary>
        /// Возвращает данные из контейнера по имени и признаку успещно ли получены данные.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.TryGetItem(string name, out IDataContextItem item)
        {
            return internalContext.TryGetItem(name, out item);
        }

        /// <summary>
        /// Prefer this overload over GetItem when a missing name is expected, since it reports
        /// absence through the return value.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.TryGetItem(string name, bool localOnly, out IDataContextItem item)
        {
            return internalContext.TryGetItem(name, localOnly, out item);
        }

		/// <summary>
        /// Возвращает коллекцию данных.
        /// </summary>
        ICollection<IDataContextItem> CommonComponents.Shared.IDataContext.Collection
        {
            get 
            {
                return internalContext.Collection;
            }
        }

        /// <summary>
        /// Индикатор удален ли контекст.
        /// </summary>
        bool CommonComponents.Shared.IDataContext.IsDisposed
        {
            get
            {
                return internalContext.IsDisposed;
            }
        }
		
		/// <summary>
        /// Возвращает перечислитель по данным в контексте.
        /// </summary>
        /// <returns></returns>
        IEnumerator<IDataContextItem> IEnumerable<IDataContextItem>.GetEnumerator()
        {
            return internalContext.GetEnumerator();
        }
        #endregion

        #region IEnumerable Members
        /// <summary>
        /// Both enumerators return the same helper enumerator, so typed and untyped iteration yield
        /// the same items in the same order.
        /// </summary>
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return internalContext.GetEnumerator();
        }
        #endregion
    }

}
