using System;
using System.Collections;
using System.Collections.Generic;

namespace CommonComponents.Templates
{
    /// <summary>
    /// Предоставляет базовый класс для описания области проверки.
    /// </summary>
    /// <remarks>
    /// Простанственно выделенная область проверки (например, связанная с конкретной сущностью, командой
    /// или выражением) соответствует экземпляру производного класса.
    /// </remarks>
    public abstract class ValidationScopeInfo
    {
        /// <summary>
        /// Children are added only through CreateChild, which also sets the parent, so the parent
        /// and child links stay consistent.
        /// </summary>
        private List<ValidationScopeInfo> childs;

        /// <summary>
        /// Конструктор.
        /// </summary>
        /// <param name="parent">Область проверки - родитель.</param>
        protected ValidationScopeInfo(ValidationScopeInfo parent)
        {
            childs = new List<ValidationScopeInfo>();

            Parent = parent;
        }

        /// <summary>
        /// Дочерние области проверки. Доступно только для чтения.
        /// </summary>
        public ICollection<ValidationScopeInfo> Childs
        {
            get
            {
                // A new read-only wrapper is returned on each call; it shows later additions but
                // cannot be changed by callers.
                return new System.Collections.ObjectModel.ReadOnlyCollection<ValidationScopeInfo>(childs);
            }
        }
        
        /// <summary>
        /// Количество ошибок, зафиксированных в области валидации.
        /// </summary>
        public int ErrorCounter { get; private set; }

        /// <summary>
        /// Признак того, что область проверки является корневой.
        /// </summary>
        public bool IsRoot
        {
            get
            {
                return Parent == null;
            }
        }

        /// <summary>
        /// Признак того, что область проверки включает дочерние области проверки.
        /// </summary>
        public bool HasChilds
        {
            get
            {
                return childs.Count > 0;
            }
        }

        /// <summary>
        /// Область проверки - родитель.
        /// </summary>
        public ValidationScopeInfo Parent { get; private set; }

        /// <summary>
        /// Фиксирует ошибку в области проверки.
        /// </summary>
        public void IncrementError()
        {
            ErrorCounter+=1;
        }

        /// <summary>
        /// Фиксирует ошибку в области проверки.
        /// </summary>
        public void IncrementError(ushort count)
        {
            // The ushort argument keeps the added count non-negative.
            ErrorCounter+=count;
        }

        /// <summary>
        /// Получает общее количество ошибок, зафиксированных в области проверки и всех дочерних областях.
        /// </summary>
        public int GetTotalErrors()
        {
            // Totals are summed recursively through the whole subtree; a scope tree deeper than
            // the stack allows would overflow.
            int total = ErrorCounter;
            childs.ForEach(delegate(ValidationScopeInfo i)
            {
                total+=i.GetTotalErrors();
            });
            return total;
        }

        /// <summary>
        /// Признак того, что в области проверки не зафиксированы ошибки.
        /// </summary>
        public bool IsValid
        {
            get
            {
                // A scope is valid only when it and every descendant have zero errors; a scope
                // with no children depends only on its own count.
                return ErrorCounter == 0 && childs.TrueForAll(delegate(ValidationScopeInfo i) {
                    return i.IsValid;
                });
            }
        }

        /// <summary>
        /// The root has no parent, so IsRoot is true for it.
        /// </summary>
        internal static ValidationScopeInfo CreateRoot<TScope>(TScope scope, string scopeDescription)
        {
            if (scope == null)
            {
                throw new ArgumentNullException("scope", "scope is null.");
            }

            if (scopeDescription == null)
            {
                throw new ArgumentNullException("scopeDescription", "scopeDescription is null.");
            }

            return new ValidationTypedScopeInfo<TScope>(null, scope, scopeDescription);
        }

        internal static ValidationScopeInfo CreateChild<TScope>(ValidationScopeInfo parent, TScope scope, string scopeDescription)
        {
            if (parent == null)
            {
                throw new ArgumentNullException("parent", "parent is null.");
            }

            if (scope == null)
            {
                throw new ArgumentNullException("scope", "scope is null.");
            }

            if (scopeDescription == null)
            {
                throw new ArgumentNullException("scopeDescription", "scopeDescription is null.");
            }

            ValidationScopeInfo result = new ValidationTypedScopeInfo<TScope>(parent, scope,scopeDescription);

            // childs is always set in the constructor; this assignment only guards against a null
            // list.
            parent.childs = parent.childs ?? new List<ValidationScopeInfo>();
            parent.childs.Add(result);

            return result;
        }
    }
}
