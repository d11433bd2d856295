namespace GARVANEX.ThesAccess.Controls
{
	using CommonComponents.ThesAccess;
	using Infragistics.Win;
	using Infragistics.Win.UltraWinGrid;
	using ColumnStyle = Infragistics.Win.UltraWinGrid.ColumnStyle;
	using Resources = GARVANEX.ThesAccess.Controls.Properties.Resources;
	using System;
	using System.ComponentModel;
	using System.Collections.Generic;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing;
	using System.Windows.Forms;
	using System.Linq;

	/// <summary>
	/// Таблица, применяемая в ThesAccess.
	/// </summary>
	[ToolboxItem(false)]
	internal class ThesAccessGrid : UltraGrid
	{
		private const string checkSelectedColumnName = "check_E1DF0B68-5AAE-4efd-A66D-8BF98B4F1AF7";
		private const string checkSelectedColumnCaption = "Выбрать";
		private bool _oldEnableState;
        private bool _loading;
        private const string loadText = "Загрузка...";
        protected Bitmap _loadingAnimatedImage;        
        private bool _currentlyAnimating;
        private bool _setOptimizedDoubleBuffer;        
        private ThessAccessProperties _thesAccessProperties = new ThessAccessProperties();
        private List<string> _userDefinedColumns = new List<string>();
        private bool _multiRowSelect;
        private bool _gridPopulated;
        private IComparable<IDataItem> _activeRowLocator;
        private ICollection<IComparable<IDataItem>> _checkedRowsLocator;
		private bool _handleDestroyed;

		private object _objectLockedSetActiveRow = new object();
		private object _objectLockedSetCheckedRows = new object();

		private IContainer components;
		private BackgroundWorker populateBackgroundWorker;

		/// <summary>
		/// Создает экземпляр класса ThesAccessGrid.
		/// </summary>
		public ThesAccessGrid()
        {
			InitializeComponent();

			_loadingAnimatedImage = (Bitmap)Resources.loading5.Clone();

			this.DisplayLayout.AutoFitStyle = AutoFitStyle.ExtendLastColumn;
			this.DisplayLayout.GroupByBox.Hidden = true;
			this.DisplayLayout.ViewStyle = ViewStyle.SingleBand;
			this.DisplayLayout.Override.CellClickAction = CellClickAction.RowSelect;
			this.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
			this.DisplayLayout.Override.SelectTypeRow = SelectType.None;
		}
		#region ThesAccess

		/// <summary>
		/// Получает или задает данные для подключения к тезаурусу.
		/// </summary>
		[Browsable(false)]
		public ThessAccessProperties ThesAccess
		{
			get { return _thesAccessProperties; }
			set { _thesAccessProperties = value; }
		}
		#endregion ThesAccess

		/// <summary>
		/// Получает коллекцию, активных строк или строку ThesAccess.
		/// </summary>
		[Browsable(false)]
		public ICollection<IDataItem> SelectedRows
		{
			get
			{

				// Empty or unbound grid yields null rather than an empty collection, in both
				// modes.
				if (Rows == null || Rows.Count == 0)
				{
					return null;
				}

				if (!_multiRowSelect)
				{
					if (ActiveRow == null || ActiveRow.ListObject == null)
					{
						return null;
					}

					IDataItem row = (IDataItem)ActiveRow.ListObject;

					// Callers get a clone, so changing the returned item does not touch the bound
					// row object.
					return new IDataItem[] { (IDataItem)row.Clone() };
				}
				else
				{
					// Relies on the check column existing and holding a bool in every row, which
					// OnInitializeLayout and DefaultCellValue false provide in multi-select mode.
					IEnumerable<UltraGridRow> selectedRows = from r in Rows.AsEnumerable()
															 where (bool)r.Cells[checkSelectedColumnName].Value
															 select r;
					if (selectedRows.Count() == 0)
					{
						return null;
					}

					List<IDataItem> result = new List<IDataItem>();
					IDataItem cur;
					foreach (UltraGridRow row in selectedRows)
					{
						cur = (IDataItem)row.ListObject;
						result.Add((IDataItem)cur.Clone());
					}

					return result;
				}
			}
		}

        /// <summary>
        /// Получает или задает выбор одной или нескольких строк в управляющем элементе.
        /// </summary>
        [Browsable(false)]
        public bool MultiRowSelect
        {
            get { return _multiRowSelect; }
            set { _multiRowSelect = value; }
        }

        public delegate void AfterPopulateEventHandler(object sender, EventArgs e);

        private event AfterPopulateEventHandler _afterPopulateEvent;

        /// <summary>
        /// Событие, выбрасываемое при окончании заполнения управляющего элемента данными.
        /// </summary>
        [Description("Событие, выбрасываемое при окончании заполнения управляющего элемента данными.")]
        public event AfterPopulateEventHandler AfterPopulate
        {
            add { _afterPopulateEvent += value; }
            remove { _afterPopulateEvent -= value; }
        }

		/// <summary>
		/// Задает активную строку.
		/// </summary>
		[Browsable(false)]
		public IComparable<IDataItem> ActiveRowLocator
		{
			set
			{
				lock (_objectLockedSetActiveRow)
				{
					_activeRowLocator = value;
				}

				// Before the first successful load the locator is only stored; the completed
				// handler applies it once rows exist.
				if(_gridPopulated)
				{
					SetActiveRow();
				}
			}
		}

		/// <summary>
		/// Задает отмеченные строки фильтра в режиме выбора нескольких строк.
		/// </summary>
		[Browsable(false)]
		public ICollection<IComparable<IDataItem>> CheckedRowsLocator
		{
			set
			{
				lock (_objectLockedSetCheckedRows)
				{
					_checkedRowsLocator = value;
				}

				// Same rule as ActiveRowLocator: applied now only if rows are already loaded,
				// otherwise on completion of Populate.
				if(_gridPopulated)
				{
					SetCheckedRows();
				}
			}
		}

		#region Control

		/// <summary>
		/// Сообщает о том, что дескриптор окна уничтожен.
		/// </summary>
		/// <param name="e">Объект, хранящий данные события.</param>
		protected override void OnHandleDestroyed(EventArgs e)
		{
			_handleDestroyed = true;
			base.OnHandleDestroyed(e);
		}

		/// <summary>
		/// Сообщает о том, то требуется перерисовать элемент управления.
		/// </summary>
		/// <param name="pe">Объект, хранящий данные события.</param>
		protected override void OnPaint(PaintEventArgs pe)
		{
			// See that we're calling the base-class OnPaint method first
			// to get any standard painting done before we paint our
			// information text on top of the scrolling image
			base.OnPaint(pe);

			if (_loading)
			{
				// We're in a loading state...
				// Get the next frame of the scrolling image
				ImageAnimator.UpdateFrames(_loadingAnimatedImage);

				// Paint the current frame with our custom painting
				PaintLoadingMode(pe, _loadingAnimatedImage);
			}
		}
		#endregion Control

		#region UltraGrid
		/// <summary>
		/// Сообщает, что необходимо инициализировать предыдущий элемент <see cref="UltraGridLayout"/>.
		/// </summary>
		/// <param name="e">Объект, хранящий данные события.</param>
		protected override void OnInitializeLayout(InitializeLayoutEventArgs e)
		{
			base.OnInitializeLayout(e);

			e.Layout.Override.AllowRowFiltering = DefaultableBoolean.True;
			e.Layout.Override.RowFilterMode = RowFilterMode.AllRowsInBand;
			e.Layout.Override.RowFilterAction = RowFilterAction.HideFilteredOutRows;
			e.Layout.Override.FilterUIType = FilterUIType.FilterRow;

			// The check column is added only in multi-select mode, so MultiRowSelect must be set
			// before Populate binds data.
			if (!_multiRowSelect)
			{
				return;
			}

			if (this.DisplayLayout.Bands[0].Columns == null)
			{
				return;
			}
			// Guards against adding the unbound check column twice when the layout is initialized
			// again.
			if (this.DisplayLayout.Bands[0].Columns.Exists(checkSelectedColumnName))
			{
				return;
			}

			UltraGridColumn colCheck = this.DisplayLayout.Bands[0].Columns.Add(checkSelectedColumnName, checkSelectedColumnCaption);
			colCheck.Style = ColumnStyle.CheckBox;
			colCheck.DataType = typeof(bool);
			colCheck.DefaultCellValue = false;

			return;
		}

		/// <summary>
		/// Сообщает объекту <see cref="Infragistics.Win.UltraWinGrid.UltraGridRow"/>, если он должен инициализировать строку.
		/// </summary>
		/// <param name="e">Объект, хранящий данные события.</param>
		protected override void OnInitializeRow(InitializeRowEventArgs e)
		{
			base.OnInitializeRow(e);

			if (!_multiRowSelect)
			{
				return;
			}

			// In multi-select mode every row needs the check column; SelectedRows and
			// SetCheckedRows index it by key.
			if (!this.DisplayLayout.Bands[0].Columns.Exists(checkSelectedColumnName))
			{
				throw new InvalidOperationException(string.Format("Отсутсвует колонка «{0}» (заголовок «{1}»).", checkSelectedColumnName, checkSelectedColumnCaption));
			}

			return;
		}

		/// <summary>
		/// Выбрасывает событие ClickCell при щелчке по элементу <see cref="Infragistics.Win.UltraWinGrid.UltraGridCell"/>.
		/// </summary>
		/// <param name="e">Объект, хранящий данные события.</param>
		protected override void OnClickCell(ClickCellEventArgs e)
		{
			// The filter row also shows the check column, so its cell is left alone; toggling it
			// would not tick a data row.
			if (e.Cell.Column.Key == checkSelectedColumnName && !(e.Cell.Row is UltraGridFilterRow))
			{
				bool val = (bool)e.Cell.Value;
				// Clicking anywhere in the check cell flips the value here, since CellClickAction
				// is RowSelect.
				e.Cell.SetValue(!val, true);
			}
			base.OnClickCell(e);

			return;
		}
		#endregion UltraGrid

		#region Loading

		private void StartAnimateImage()
		{
			// ImageAnimator.Animate is called once per load; a second call would register
			// OnFrameChanged again.
			if (!_currentlyAnimating)
			{
				// Begin the animation only once
				_setOptimizedDoubleBuffer = this.GetStyle(ControlStyles.OptimizedDoubleBuffer);
				if (!_setOptimizedDoubleBuffer)
				{
					this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
				}

				ImageAnimator.Animate(_loadingAnimatedImage, new EventHandler(this.OnFrameChanged));
				_currentlyAnimating = true;
			}
		}

		private void StopAnimateImage()
		{
			ImageAnimator.StopAnimate(_loadingAnimatedImage, new EventHandler(this.OnFrameChanged));
			if (!_setOptimizedDoubleBuffer)
			{
				this.SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
			}
			_currentlyAnimating = false;
		}

		private void OnFrameChanged(object o, EventArgs e)
		{
			// Force a call to the Paint event handler.
			this.Invalidate();
		}

		/// <summary>
		/// Рисует элемент управления в состоянии загрузки.
		/// </summary>
		/// <param name="e">Объект, хранящий данные события.</param>
		/// <param name="loadingImage">Изображение загрузки.</param>
		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Исключение не перехватывается.")]
		[SuppressMessage("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode", Justification = "Генерация кода в дизайнере.")]
		[SuppressMessage("Microsoft.Globalization", "CA1303:Do not pass literals as localized parameters", MessageId = "System.Windows.Forms.PaintEventArgs.Graphics.DrawString(System.String,System.Drawing.Font,System.Drawing.Brush,System.Single,System.Single)", Justification = "Текст не подлежит локализации.")]
		protected virtual void PaintLoadingMode(PaintEventArgs e, Bitmap loadingImage)
		{
			// Centre of the clip rectangle: for a 400 x 300 clip it is (200, 150); the image sits
			// just above that point and the text just below.
			int x = e.ClipRectangle.Width/2;
			int y = e.ClipRectangle.Height/2;

			SizeF siz = e.Graphics.MeasureString(loadText, this.Font);

			// Draw the scrolling image
			e.Graphics.DrawImage(loadingImage,
				x - loadingImage.Width/2, y - loadingImage.Height - 1);

			// Draw the text underneath it...
			e.Graphics.DrawString(loadText, this.Font,
				Brushes.Green, x - siz.Width / 2, y + 1);
		}
		#endregion Loading

		/// <summary>
		/// Заполняет элемент управления.
		/// </summary>
		[SuppressMessage("Microsoft.Reliability", "CA2000:DisposeObjectsBeforeLosingScope", Justification = "Экземпляр класса BackgroundWorker уничтожается в методе Dispose.")]
		public void Populate()
		{
			// A Populate while the previous one is still loading is ignored.
			if (populateBackgroundWorker.IsBusy)
				return;

			_oldEnableState = this.Enabled;

			this.Enabled = false;
			this.DataSource = null;
			_loading = true;
			StartAnimateImage();

			populateBackgroundWorker.RunWorkerAsync();
		}

		private void populateBackgroundWorker_DoWork(object sender, DoWorkEventArgs e)
		{
			// Вычисления, которые нельзя выполнить в потоке пользовательского приложения.
			e.Result = new DataSource(_thesAccessProperties.LookUp());
		}

		[SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes", Justification = "Нужен перехват любых исключений.")]
		private void populateBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// The control was torn down while loading: touching layout, animation or Enabled here
			// would act on a destroyed window, so only a load error is rethrown and everything
			// else is dropped.
			if(_handleDestroyed)
			{
				// Ошибка – платформа Windows пытается управлять элементом управления, дескриптор больше не существует.
				if(e.Error != null)
				{
					throw e.Error;
				}

				return;
			}

			// Animation stops and the loading flag clears before the error check, so a failed load
			// still leaves the control without the overlay.
			StopAnimateImage();
			_loading = false;

			// Проверьте, не было ли исключений или отмены заполнения.
			if (e.Error != null)
			{
				_gridPopulated = false;

				this.Enabled = _oldEnableState;

				// Rethrown on the UI thread from the completed handler; Enabled has been restored
				// first so the grid is not left disabled after a failure.
				throw e.Error;
			}
			else
			{
				this.SuspendLayout();

				if(e.Result != null)
				{
					// Column hiding, ordering, ticking and activation all need the bound columns
					// and rows, so they must follow this assignment; ticks are set before the
					// active row.
					this.DataSource = e.Result as DataSource;

					HideNotVisibleColumns();

					SetOrderedColumn();

					SetCheckedRows();

					SetActiveRow();
				}
				else
				{
					this.DataSource = null;
				}

				this.ResumeLayout();
				this.Enabled = _oldEnableState;

				FireAfterPopulateEvent();

				// Set after AfterPopulate fires, so locators assigned from inside that handler are
				// only stored and are applied on the next load.
				_gridPopulated = true;
			}
		}

		private void HideNotVisibleColumns()
		{
			// Пустой заголовок.
			if (this.DisplayLayout.Bands[0].Columns == null)
			{
				return;
			}

			// Все колонки отображаются.
			if (this.ThesAccess.DisplayFields == null || this.ThesAccess.DisplayFields.Count == 0)
			{
				return;
			}

			List<string> displayFields = this.ThesAccess.DisplayFields.AsEnumerable().Select(r => r.PropertyName).ToList();
			bool visiblePropertyExists;

			foreach (UltraGridColumn col in this.DisplayLayout.Bands[0].Columns)
			{
				// Property names match column keys ignoring case.
				visiblePropertyExists = displayFields.AsEnumerable().Where(r => String.Compare(r, col.Key, true) == 0).Count() > 0;

				// В список видимых колонок не входит данная колонка.
				if (!visiblePropertyExists)
				{
					col.Hidden = true;
				}
			}
			if (this._multiRowSelect)
			{
				// The check column is not among the configured display fields, so the loop above
				// hid it; it is shown again here.
				this.DisplayLayout.Bands[0].Columns[checkSelectedColumnName].Hidden = false;
			}
		}

		private void SetOrderedColumn()
		{
			// Пустой заголовок.
			if (this.DisplayLayout.Bands[0].Columns == null)
			{
				return;
			}

			// Нет порядка вывода колонок.
			if (this.ThesAccess.DisplayFields == null || this.ThesAccess.DisplayFields.Count == 0)
			{
				return;
			}

			// Нумерация колонок для управляющего элемента начинается с нуля: VissiblePosition.
			int curPosition = -1;
			if (_multiRowSelect)
			{
				curPosition++;
				this.DisplayLayout.Bands[0].Columns[checkSelectedColumnName].Header.VisiblePosition = curPosition;
			}
			// Columns get positions in the order of DisplayFields; a field naming no column
			// consumes no position.
			foreach (ControlDisplayField el in this.ThesAccess.DisplayFields)
			{
				foreach (UltraGridColumn col in this.DisplayLayout.Bands[0].Columns)
				{
					// Упорядочивание видимых колонок.
					if (String.Compare(col.Key, el.PropertyName, true) == 0)
					{
						curPosition++;
						col.Header.VisiblePosition = curPosition;

						if (el.ColumnCaption != null)
						{
						    col.Header.Caption = el.ColumnCaption;
						}
						// Zero or negative widths keep the grid's own width.
						if (el.ColumnWidth > 0)
						{
							col.Width = el.ColumnWidth;
						}
					}
				}
			}
		}

		private void FireAfterPopulateEvent()
		{
			if(_afterPopulateEvent != null)
			{
				_afterPopulateEvent(this, EventArgs.Empty);
			}
		}

		private void SetActiveRow()
		{
			if (Rows.Count == 0)
			{
				return;
			}

			lock (_objectLockedSetActiveRow)
			{
				// With no locator the first row becomes active, so single-select mode always has a
				// selection after load when rows exist.
				if (_activeRowLocator == null)
				{
					ActiveRow = Rows[0];
				}				
				else
				{
					foreach (UltraGridRow row in this.Rows)
					{
						// The first row the locator compares equal to wins; if none matches, the
						// active row is left unchanged.
						if(_activeRowLocator.CompareTo((IDataItem)row.ListObject) == 0)
						{
							this.ActiveRow = row;
							break;
						}
					}
				}
			}
		}

		private void SetCheckedRows()
		{
			if (!MultiRowSelect)
			{
				return;
			}

			lock (_objectLockedSetCheckedRows)
			{
				// Nothing to tick; rows keep the default false.
				if (_checkedRowsLocator == null || _checkedRowsLocator.Count == 0)
				{
					return;
				}

				foreach (UltraGridRow row in this.Rows)
				{
					foreach (var id in _checkedRowsLocator)
					{
						// Every row matching any locator is ticked; a row matched by several
						// locators is simply set to true again.
						if (id.CompareTo((IDataItem)row.ListObject) == 0)
						{
							row.Cells[checkSelectedColumnName].SetValue(true, true);
						}
					}
				}
			}
		}

		/// <summary>
		/// Освобождает неуправляемые (а при необходимости, и управляемые) ресурсы, используемые деревом.
		/// </summary>
		/// <param name="disposing">Если true - освобождаются управляемые и неуправляемые ресурсы, иначе - только неуправляемые.</param>
		protected override void Dispose(bool disposing)
		{
			// The background worker is not registered in components, so this call does not dispose
			// it.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.populateBackgroundWorker = new BackgroundWorker();
			((ISupportInitialize)(this)).BeginInit();
			this.SuspendLayout();
			this.populateBackgroundWorker.DoWork += new DoWorkEventHandler(this.populateBackgroundWorker_DoWork);
			this.populateBackgroundWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(this.populateBackgroundWorker_RunWorkerCompleted);
			((ISupportInitialize)(this)).EndInit();
			this.ResumeLayout(false);
		}
	}
}
