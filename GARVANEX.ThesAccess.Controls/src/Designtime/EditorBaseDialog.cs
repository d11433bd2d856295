using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using Infragistics.Win.UltraWinGrid;
using CommonComponents.ThesAccess;

using GARVANEX.ThesAccess.Controls;

namespace GARVANEX.ThesAccess.Controls.Designtime {
    /// <summary>
    /// Базовый класс для диалогов редактирования свойств контролов доступа к служебной.
    /// </summary>
    /// <typeparam name="TDlgItem">Тип используемый диалогом.</typeparam>
    /// <typeparam name="TOuter">Тип в терминах модели.</typeparam>
    internal class EditorBaseDialog<TDlgItem, TOuter> : EditorBaseForm
        where TDlgItem : class, new()
        where TOuter : class {

        /// <summary>
        /// Создает новый экземпляр.
        /// </summary>
        /// <param name="wndCaption">Заголовок диалогового окна.</param>
        /// <param name="asyncValue">Асинхронное значение.</param>
        public EditorBaseDialog(string wndCaption, ICollection<TOuter> value)
            :base(wndCaption)
        {
            InitializeGrid(_grid, wndCaption);
            UpdateGrid(_grid, value);
        }

        /// <summary>
        /// PrepareDialog runs after the grid is filled and after the base constructor, while
        /// subclass field initialisers have already run but subclass constructor bodies have not.
        /// </summary>
        public EditorBaseDialog(string wndCaption, string pathToConfig, string namedConfig, string classifierName, ICollection<TOuter> value)
            :this(wndCaption, value)
        {
            PrepareDialog(pathToConfig, namedConfig, classifierName);
        }

        protected virtual void PrepareDialog(string pathToConfig, string namedConfig, string classifierName)
        {
        }

        #region TDlgItem <-> TOuter
        /// <summary>
        /// Конвертирует внутренние данные диалога во внешние.
        /// </summary>
        /// <param name="inner">Внутренние данные диалога.</param>
        /// <returns>Внешние данные.</returns>
        protected virtual TOuter ConvertInnerToOuter(TDlgItem inner) {
            // Subclasses must override both converters; the base versions return null, which would
            // place null items in Items.
            System.Diagnostics.Debug.Assert(false, "The Method or Operation is not implemented");
            return null;
        }

        /// <summary>
        /// Конвертирует внешние данные диалога во внутренние.
        /// </summary>
        /// <param name="outer">Внешние данные диалога.</param>
        /// <returns>Внутренние данные.</returns>
        protected virtual TDlgItem ConvertOuterToInner(TOuter outer) {
            System.Diagnostics.Debug.Assert(false, "The Method or Operation is not implemented");
            return null;
        }
        #endregion

        #region list
        /// <summary>
        /// Получает список элементов.
        /// </summary>
        protected IList<TOuter> Items {
            get {
                List<TOuter> result = new List<TOuter>();
                TDlgItem dlgItem;
                // Each row's ListObject is expected to be a TDlgItem; the cast fails for any other
                // bound type.
                foreach (var row in _grid.Rows) {
                    dlgItem = (TDlgItem)row.ListObject;
                    result.Add(ConvertInnerToOuter(dlgItem));
                }

                return result;
            }
        }
        #endregion

        #region grid
        private void InitializeGrid(UltraGrid grid, string wndCaption) {
            grid.DisplayLayout.Bands[0].Columns.Clear();
        }

        private void UpdateGrid(UltraGrid grid, ICollection<TOuter> items) {
            // A null collection leaves the grid unbound, so Items returns an empty list.
            if (items == null) {
                return;
            }

            IList<TDlgItem> innerItems = new List<TDlgItem>();
            foreach (TOuter item in items) {
                innerItems.Add(ConvertOuterToInner(item));
            }

            // Items are converted through ConvertOuterToInner, which runs before the subclass
            // constructor body.
            grid.DataSource = innerItems;
        }

        /// <summary>
        /// Создает новый элемент, который будет отображен в гриде.
        /// </summary>
        /// <returns></returns>
        protected virtual TDlgItem NewRow()
        {
            return new TDlgItem();
        }
        #endregion

    }
}
