using System;
using Microsoft.Practices.ObjectBuilder;
using CommonComponents.Shared;


namespace CommonComponents.Uc.Infrastructure.Interface.Contexts
{
    /// <summary>
    /// используется для вспомогательные методы, которые связаны с не UE контекстами.
    /// </summary>
    [Serializable]
    public class NavigationNodeCallContextHelper : DataContextHelper
    {
        /// <summary>
        /// создание экземпляра.
        /// </summary>
        /// <param name="context">контеск для создания хелпера.</param>
        public NavigationNodeCallContextHelper(IDataContext context) : base(context){}

        /// <summary>
        /// Если есть свойство IntersystemParentWindowTicketId - метод вернет его значение и true, если нет то false
        /// </summary>
        public bool TryGetIntersystemParentWindowTicketId(out Guid intersystemParentWindowTicketId)
        {
            // Looks up the item by the name "IntersystemParentWindowTicketId", which must match
            // the name the item was stored under.
            return TryGetContextItemValue<Guid>("IntersystemParentWindowTicketId", out intersystemParentWindowTicketId);
        }
    }
}
