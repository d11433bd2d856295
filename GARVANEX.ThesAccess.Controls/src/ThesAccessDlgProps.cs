/*
 * Holds the settings of a selection dialog: caption, button texts, window size, multi-row
 * selection, start position and location. Fields start at defaults, and the copy constructor
 * copies each public setting from another instance. Every property is a plain get and set with no
 * checks.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing.Design;

namespace GARVANEX.ThesAccess.Controls
{
    /// <summary>
    /// представляет класс-контейнер свойств для диалога ThesAccessDlg
    /// </summary>
    public class ThesAccessDlgProps
    {
        #region Members

        /// <summary>
        /// Set in the parameterless constructor; the copy constructor takes it from the source
        /// instead.
        /// </summary>
        private Size _wndSize;
        private const int DefaultDlgWidth = 384;
        private const int DefaultDlgHeigth = 397;

        /// <summary>
        /// cnstOkText and cnstCancelText also feed the DefaultValue attributes below, so the
        /// designer treats those texts as unchanged.
        /// </summary>
        private const string cnstWindowText = "Справочник";
        private const string cnstOkText = "Выбрать";
        private const string cnstCancelText = "Закрыть";


        private string _wndText = cnstWindowText;
        private bool _multiRowSelect = false;
        private string _buttonOkText = cnstOkText;
        private string _buttonCancelText = cnstCancelText;
        private FormStartPosition _startPosition = FormStartPosition.CenterScreen;
        /// <summary>
        /// Starts at the origin (0, 0) until set.
        /// </summary>
        private Point _location = new Point();

        #endregion

        #region Constructors

        public ThesAccessDlgProps()
        {
            _wndSize = new Size(DefaultDlgWidth, DefaultDlgHeigth);
        }

        /// <summary>
        /// копирующий конструктор.
        /// </summary>
        /// <param name="other">Экземпляр, свойства которого будут скопированы в свойства текущего объекта?</param>
        public ThesAccessDlgProps(ThesAccessDlgProps other)
        {
            // Copies go through the properties. Size and Point are value types and strings are
            // immutable, so later changes to either object don't affect the other. A null source
            // throws NullReferenceException.
            this.WindowText = other.WindowText;
            this.WindowSize = other.WindowSize;
            this.AcceptButtonText = other.AcceptButtonText;
            this.CancelButtonText = other.CancelButtonText;
            this.MultiRowSelect = other.MultiRowSelect;
            this.StartPosition = other.StartPosition;
            this.Location = other.Location;
        }
        #endregion


        #region Thesaurus part

        /// <summary>
        /// Заголовок окна
        /// </summary>
        [Description("Заголовок окна")]
        [Browsable(true)]
        public string WindowText
        {
            get { return _wndText; }
            set { _wndText = value; }
        }

        /// <summary>
        /// Текст кнопки Выбрать
        /// </summary>
        [Description("Текст кнопки выбора.")]
        [DefaultValue(cnstOkText)]
        [Browsable(true)]
        public string AcceptButtonText
        {
            get { return _buttonOkText; }
            set { _buttonOkText = value; }
        }

        /// <summary>
        /// Текст кнопки Отменить
        /// </summary>
        [Browsable(true)]
        [Description("Текст кнопки \"Отменить\".")]
        [DefaultValue(cnstCancelText)]
        public string CancelButtonText
        {
            get { return _buttonCancelText; }
            set { _buttonCancelText = value; }
        }

        /// <summary>
        /// Размер окна
        /// </summary>
        [Browsable(true)]
        [Description("Установить\\Получить размер окна.")]
        public Size WindowSize
        {
            get { return _wndSize; }
            // Any size is accepted here, including zero or negative values; nothing limits it.
            set { _wndSize = value; }
        }

        /// <summary>
        /// Разрешено выделение нескольких строк?
        /// </summary>
        [Browsable(true)]
        [DefaultValue(false)]
        [Description("Разрешено выбирать несколько строк одновременно?")]
        public bool MultiRowSelect
        {
            get { return _multiRowSelect; }
            // The field's initial false matches the DefaultValue(false) attribute, so only true is
            // treated as changed.
            set { _multiRowSelect = value; }
        }

        #region Реализация доп.свойств {StartPosition, Location}

        /// <summary>
        /// Положение формы
        /// </summary>
        public FormStartPosition StartPosition
        {
            get { return _startPosition; }
            // Starts as CenterScreen; the location below is stored whatever this setting is.
            set { _startPosition = value; }
        }
        /// <summary>
        /// Точка левого верх. угла окна (если Location = Manual)
        /// </summary>
        public Point Location
        {
            get { return _location; }
            // Stored as given; nothing here checks it against StartPosition.
            set { _location = value; }
        }

        #endregion

        #endregion //Thesaurus part

    }
}
