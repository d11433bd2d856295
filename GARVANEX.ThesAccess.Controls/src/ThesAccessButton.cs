/*
 * Button control that opens the thesaurus lookup dialog when clicked and reports the rows picked
 * there. A click first raises BeforeOpenDialog. It then builds a fresh modal dialog from the
 * button's appearance and access settings and hands it the active and checked row locators. The
 * dialog's selection is re-raised as SelectedItems with the button as sender. The dialog is
 * disposed once it closes, and only then does the ordinary Click event fire.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Infragistics.Win.Misc;
using System.ComponentModel;
using CommonComponents.ThesAccess;
using GARVANEX.ThesAccess.Config;


namespace GARVANEX.ThesAccess.Controls {
    /// <summary>
    /// Кнопка обращения к кэшированной справочной информации.
    /// </summary>
    [ToolboxItem(true)]
    [Description("Кнопка \"Lookup\" для доступа к справочникам кэшированной справочной информации.")]
    public class ThesAccessButton : UltraButton {
        public delegate void BeforeOpenDialogEventHandler(object sender, EventArgs e);
        public delegate void SelectedItemEventHandler(object sender, SelectedItemEventArgs e);

        [Description("Событие генерится перед открытием окна справочника")]
        public event BeforeOpenDialogEventHandler BeforeOpenDialog;
        [Category("Action")]
        [Description("Событие выбора записи из справочника")]
        public event SelectedItemEventHandler SelectedItems;

        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Created once with the button. The ThesAccess property only returns it, so callers change
        /// settings on this instance instead of replacing it.
        /// </summary>
        private ThessAccessProperties _thesAccessProperties = new ThessAccessProperties();
        private string _pathToConfig = String.Empty;
        /// <summary>
        /// Can be replaced through ThesAccessAppearance. Whatever instance is current is read anew
        /// at each click.
        /// </summary>
        private ThesAccessDlgProps _dlgProps = new ThesAccessDlgProps();

        /// <summary>
        /// Both locators stay null until a caller sets them. Each new dialog receives them as they
        /// are at the time of the click.
        /// </summary>
        private IComparable<IDataItem> _activeRowLocator = null;
        private ICollection<IComparable<IDataItem>> _checkedRowsLocator = null;

        /// <summary>
        /// Конструктор класса <see cref="ThesAccessButton"/>.
        /// </summary>
        public ThesAccessButton() {
            InitializeComponent();
        }

        /// <summary>
        /// Настройки доступа к Сервису Тезауруса.
        /// </summary>
        public ThessAccessProperties ThesAccess {
            get {
                return _thesAccessProperties;
            }
        }

        /// <summary>
        /// Свойства внешнего вида и поведения окна справочника классификатора тезауруса.
        /// </summary>
        [Browsable(false)]
        public ThesAccessDlgProps ThesAccessAppearance {
            get {
                return _dlgProps;
            }
            set {
                _dlgProps = value;
            }
        }

        /// <summary>
        /// Определитель позиции, на которую нужно установить указатель после открытия диалога.
        /// </summary>
        [Browsable(false)]
        public IComparable<IDataItem> ActiveRowLocator {
            get {
                return _activeRowLocator;
            }
            set {
                _activeRowLocator = value;
            }
        }

        /// <summary>
        /// Коллекция определителей позиций, которые должны быть помечены как "выбранные".
        /// </summary>
        [Browsable(false)]
        public ICollection<IComparable<IDataItem>> CheckedRowsLocator {
            get {
                return _checkedRowsLocator;
            }
            set {
                _checkedRowsLocator = value;
            }
        }

        /// <summary>
        /// Only the designer container is disposed here. Each dialog is disposed by its own using
        /// block in OnClick.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
        }
        #endregion

        /// <summary>
        /// Обработчик события
        /// <see cref="E:System.Windows.Forms.Control.Click"/>
        /// </summary>
        /// <param name="e"></param>
        protected override void OnClick(EventArgs e) {
            // Raised before the dialog is built, so handlers can still change settings or locators
            // that the dialog reads next.
            RaiseEventBeforeOpenDialog();

            // A new dialog is created on every click, and the using block disposes it after
            // ShowDialog returns.
            using (ThesAccessDlg dlg = new ThesAccessDlg()) {
                dlg.InitDialogWnd(_dlgProps, ThesAccess);
                // Subscribed before ShowDialog, so any selection the dialog reports while it is
                // open reaches SelectedItems.
                dlg.AfterSelectedItems += OnSelectedItems;
                dlg.CheckedRowsLocator = _checkedRowsLocator;
                dlg.ActiveRowLocator = _activeRowLocator;

                dlg.ShowDialog();
            }
            // The base OnClick runs only after the dialog has closed, so Click handlers fire after
            // any selection has been reported.
            base.OnClick(e);
        }

        /// <summary>
        /// Forwards only the item collection. The outgoing event gets a new SelectedItemEventArgs
        /// with the button as sender.
        /// </summary>
        private void OnSelectedItems(Object sender, SelectedItemEventArgs e) {
            RaiseEventSelectedItems(e.Items);
        }

        private void RaiseEventBeforeOpenDialog() {
            if (BeforeOpenDialog != null) {
                // Handlers receive null in place of EventArgs, so they must not dereference e.
                BeforeOpenDialog(this, null);
            }
        }

        private void RaiseEventSelectedItems(ICollection<IDataItem> items) {
            if (SelectedItems != null) {
                SelectedItems(this, new SelectedItemEventArgs(items));
            }
        }
    }
}
