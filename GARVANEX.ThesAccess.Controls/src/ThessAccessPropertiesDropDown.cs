using System.ComponentModel;
using System.Windows.Forms;

using CommonComponents.ThesAccess;

namespace GARVANEX.ThesAccess.Controls {
    /// <summary>
    /// Характеристики контрола «GARVANEX.ThesAccess.Controls.ThesAccessDropDown».
    /// </summary>
    [TypeConverter(typeof(ExpandableObjectConverter))]
    public class ThessAccessPropertiesDropDown : ThesAccessControlBaseProperties {

        /// <summary>
        /// Создает новый экземпляр.
        /// </summary>
        public ThessAccessPropertiesDropDown() : base() {
        }

        /// <summary>
        /// Выбранная в контроле строка данных.
        /// </summary>
        private object _selectedRow;
        /// <summary>
        /// Получает или задает выбранную в контроле строку данных.
        /// </summary>
        [Browsable(false)]
        public object SelectedRow { 
            // Set by the drop-down on every value change; it holds null when there is no data or
            // the index is out of range.
            set {
                _selectedRow = value;
            } 
            get {
                return _selectedRow;
            }
        }
    }
}
