using System;
using System.Windows.Forms;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls
{
    /// <summary>
    /// Характеризует правило сортировки.
    /// </summary>
    [Serializable]
    public class ControlSortOrder : CommonComponents.ThesAccess.SortOrder
    {
        #region конструкторы
        /// <summary>
        /// Создает новый экземпляр.
        /// </summary>
        public ControlSortOrder() : base()
        {
        }

        /// <summary>
        /// Создает новый экземпляр.
        /// </summary>
        /// <param name="propertyName">Имя свойства в запросе к служебной</param>
        public ControlSortOrder(string propertyName, SortOrderDirection direction): base(propertyName, direction)
        {
        }
        #endregion конструкторы
    }
}
