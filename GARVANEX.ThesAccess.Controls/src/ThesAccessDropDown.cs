/*
 * A combo box whose rows come from a settings object's LookUp call, run on a background worker
 * while an animation and loading text are painted over the control. Populate disables the control,
 * clears the data, starts the animation and runs the worker. The completion handler stops the
 * animation, binds the result through the inherited DataSource, hides and orders columns by the
 * settings' DisplayFields, raises AfterPopulate and restores Enabled. On a value change, the
 * active row's index picks the matching fetched item into the settings' SelectedRow. Public
 * DataSource, DisplayMember, DataMember and DataFilter refuse use outside the designer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Drawing.Design;

using CommonComponents.ThesAccess;

using Infragistics.Win;
using Infragistics.Win.Design;
using Infragistics.Win.UltraWinGrid;


using GARVANEX.ThesAccess.Controls.Designtime.DropDown;
using GARVANEX.ThesAccess.Controls.Properties;

namespace GARVANEX.ThesAccess.Controls
{
    [Description("Выпадающий список, содержащий данные из классификатора кэшированной справочной информации.")]
    [Designer(typeof(ThesAccessDropDownDesigner))]
	public class ThesAccessDropDown : Infragistics.Win.UltraWinGrid.UltraCombo
	{
        /// <summary>
        /// Settings object created once in the constructor. It supplies LookUp, DisplayMember and
        /// DisplayFields and receives SelectedRow; it is exposed through ThesAccess.
        /// </summary>
        private ThessAccessPropertiesDropDown _thesAccessProperties;
        /// <summary>
        /// Enabled state saved by Populate and restored when loading completes, on success or on
        /// error.
        /// </summary>
        private bool _oldEnableState;
        /// <summary>
        /// True from Populate until completion; OnPaint draws the loading overlay only while it is
        /// set.
        /// </summary>
        private bool _loading;
        
        /// <summary>
        /// Holds a clone, so the control owns the bitmap it animates; LoadingAnimatedImage replaces
        /// it with a clone of the given image.
        /// </summary>
        protected Bitmap _loadingAnimatedImage;
        /// <summary>
        /// Keeps StartAnimateImage from registering the animation a second time while it is already
        /// running.
        /// </summary>
        private bool _currentlyAnimating;
        /// <summary>
        /// Whether OptimizedDoubleBuffer was already on before the animation started, so
        /// StopAnimateImage turns it off only if StartAnimateImage turned it on.
        /// </summary>
        private bool _setOptimizedDoubleBuffer;

        /// <summary>
        /// Result of the last LookUp. It is assigned on the worker thread and is null before the
        /// first load and during a load. OnValueChanged indexes into it.
        /// </summary>
        private IFetch<IDataItem> _data;
        /// <summary>
        /// Set once the handle is destroyed; the completion handler then skips every change to the
        /// control.
        /// </summary>
        private bool _handleDestroyed;

        #region конструктор
        /// <summary>
        /// Конструктор.
        /// </summary>
		public ThesAccessDropDown()
		{
            // Creates the background worker and wires its DoWork and RunWorkerCompleted handlers,
            // which Populate needs.
            InitializeComponent();
			
            DropDownStyle = Infragistics.Win.UltraWinGrid.UltraComboStyle.DropDown;
            Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
            appearance1.BackColor = SystemColors.Window;
            appearance1.BorderColor = Color.Silver;
            DisplayLayout.Override.RowAppearance = appearance1;
            DisplayLayout.Override.BorderStyleCell = UIElementBorderStyle.Solid;
            DisplayLayout.Override.BorderStyleRow = UIElementBorderStyle.Solid;
            
            _thesAccessProperties = new ThessAccessPropertiesDropDown();
            _loadingAnimatedImage = (Bitmap)Properties.Resources.loading5.Clone();

            this.DisplayLayout.Override.RowSelectors = DefaultableBoolean.False;
            this.DisplayLayout.AutoFitStyle = Infragistics.Win.UltraWinGrid.AutoFitStyle.ExtendLastColumn;

            // Suggest mode offers matching entries as the user types.
            this.AutoCompleteMode = Infragistics.Win.AutoCompleteMode.Suggest;
        }
        #endregion

        #region методы, ивенты
        #region делегаты
        #region AfterPopulate
        /// <summary>
        /// Делегат на событие загрузки данных.
        /// </summary>
        /// <param name="sender">источник события.</param>
        /// <param name="e">данные события.</param>
        public delegate void AfterPopulateEventHandler(object sender, System.EventArgs e);
        #endregion
        #endregion делегаты

        #region EventAfterPopulate
        /// <summary>
        /// Single delegate field behind both the public AfterPopulate and the private
        /// _afterPopulateEvent; FireAfterPopulateEvent invokes it.
        /// </summary>
        private AfterPopulateEventHandler _afterPopulate;

        /// <summary>
        /// Событие, выбрасываемое при окончании заполнения управляющего элемента данными.
        /// </summary>
        [Description("Событие, выбрасываемое при окончании заполнения управляющего элемента данными.")]
        public new event AfterPopulateEventHandler AfterPopulate
        {
            // Declared with new, so subscribers through this type get this event, raised only
            // after an asynchronous load has bound its data.
            add
            {
                _afterPopulate += value;
            }
            remove
            {
                _afterPopulate -= value;
            }
        }

        private event AfterPopulateEventHandler _afterPopulateEvent
        {
            // These accessors lock on the instance through MethodImplOptions.Synchronized; the
            // public accessors above do not.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                _afterPopulate += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                _afterPopulate -= value;
            }
        } 
        #endregion EventAfterPopulate

        #region OnHandleDestroyed
        /// <summary>
        /// Выбрасывается при исключении хэндла контрола.
        /// </summary>
        /// <param name="e">данные события.</param>
        protected override void OnHandleDestroyed(EventArgs e)
        {
            // The completion handler can arrive after the control is gone and reads this flag
            // before touching it.
            _handleDestroyed = true;
            base.OnHandleDestroyed(e);
        } 
        #endregion OnHandleDestroyed

        #region overrideOnPaint
        /// <summary>
        /// Всплывает в момент окраски контрола.
        /// </summary>
        /// <param name="e">данные.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // The base paints first, so the loading image and text are drawn on top.
            base.OnPaint(e);

            if (_loading)
            {
                // Switches the bitmap to the frame ImageAnimator has reached before it is drawn.
                ImageAnimator.UpdateFrames(_loadingAnimatedImage);
                PaintLoadingMode(e, _loadingAnimatedImage);
            }
        }
        #endregion overrideOnPaint

        #region overrideOnValueChanged
        /// <summary>
        /// Всплывает, когда изменилось значение в контроле.
        /// </summary>
        /// <param name="e">данные.</param>
        protected override void OnValueChanged(EventArgs e)
        {
            // Without fetched data, either before the first load or while loading, no item can be
            // selected.
            if (_data == null)
            {
                this._thesAccessProperties.SelectedRow = null;
            }
            else
            {
                if (ActiveRow != null)
                {
                    // The grid row index is taken as the position in _data.Items. Example: index 2
                    // gives Skip(2).Take(1), the third item. With 3 items, index 3 passes the
                    // check, the Skip result is empty and SingleOrDefault yields null.
                    int index = ActiveRow.Index;
                    IEnumerable<IDataItem> enumerator = _data.Items.AsEnumerable<IDataItem>();
                    if(index > enumerator.Count<IDataItem>())
                    {
                        throw new ArgumentOutOfRangeException();
                    }
                    this._thesAccessProperties.SelectedRow = enumerator.Skip<IDataItem>(index).Take<IDataItem>(1).SingleOrDefault<IDataItem>();
                }
            }

            // Runs after SelectedRow is updated, so anything the base call triggers already sees
            // the new row.
            base.OnValueChanged(e);
        }
        #endregion overrideOnValueChanged

        #region PaintLoadingMode
        private void PaintLoadingMode(PaintEventArgs e, Bitmap loadingImage)
        {
            Rectangle imageRectangle;

            Rectangle r = e.ClipRectangle;
            // A square icon inset 3 pixels, its side the clip height minus 6. Example: a clip 21
            // pixels high at X 0 gives an image at (3,3), 15 by 15, and the text at x 18, y 3.
            imageRectangle = new Rectangle(r.X + 3, e.ClipRectangle.Y + 3, e.ClipRectangle.Height - 6, e.ClipRectangle.Height - 6);

            e.Graphics.DrawImage(loadingImage, imageRectangle);
            e.Graphics.DrawString("Загрузка...", this.Font, Brushes.Green, imageRectangle.Width + 3, 3);
        }
        #endregion PaintLoadingMode

        #region FireAfterPopulateEvent
        /// <summary>
        /// Выбрасывает событие « Событие, выбрасываемое при окончании заполнения управляющего элемента данными».
        /// </summary>
        private void FireAfterPopulateEvent()
        {
            // With no subscribers nothing is raised.
            if (_afterPopulate != null)
            {
                _afterPopulate(this, EventArgs.Empty);
            }
        }
        #endregion FireAfterPopulateEvent

        #region GetUserDefinedColumns
        /// <summary>
        /// Collects the column keys of the first band in BandsSerializer; the list is empty when
        /// there is no band.
        /// </summary>
        private List<string> GetUserDefinedColumns()
        {
            List<string> ret = new List<string>();

            if(DisplayLayout.BandsSerializer.Count > 0)
            {
                UltraGridBand currentBand = DisplayLayout.BandsSerializer[0];

                foreach(UltraGridColumn column in currentBand.Columns)
                {
                    ret.Add(column.Key);
                }
            }

            return ret;
        }
        #endregion

        #region StartAnimateImage
        private void StartAnimateImage()
        {
            if (!_currentlyAnimating)
            {
                // Remembers the current style so StopAnimateImage can restore it.
                _setOptimizedDoubleBuffer = GetStyle(ControlStyles.OptimizedDoubleBuffer);
                if (!_setOptimizedDoubleBuffer)
                {
                    SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
                }
                // ImageAnimator calls OnFrameChanged on each frame change, which invalidates the
                // control so OnPaint draws the next frame.
                ImageAnimator.Animate(_loadingAnimatedImage, new EventHandler(this.OnFrameChanged));
                _currentlyAnimating = true;
            }
        }
        #endregion

        #region StopAnimateImage
        private void StopAnimateImage()
        {
            // Stops with a new delegate instance; delegates compare equal by target and method, so
            // it matches the one registered.
            ImageAnimator.StopAnimate(_loadingAnimatedImage, new System.EventHandler(this.OnFrameChanged));
            if (!_setOptimizedDoubleBuffer)
            {
                SetStyle(ControlStyles.OptimizedDoubleBuffer, false);
            }
            _currentlyAnimating = false;
        }
        #endregion

        #region OnFrameChanged
        private void OnFrameChanged(object o, EventArgs e)
        {
            Invalidate();
        }
        #endregion
        #endregion

        #region Fetch()
        /// <summary>
        /// Заполняет данные в контроле.
        /// </summary>
        public void Populate()
        {
            // A call while a load is running is ignored; the running load is not restarted.
            if (backgroundWorkerPopulate.IsBusy)
            {
                return;
            }
            // The control stays disabled for the whole load and regains this value in the
            // completion handler.
            _oldEnableState = Enabled;
            Enabled = false;

            // Goes through base.DataSource because the public DataSource of this class throws.
            base.DataSource = null;
            this._data = null;

            // Clears the text so the loading overlay is drawn over an empty box.
            this.Text = null;
            _loading = true;
            StartAnimateImage();

            // The settings' DisplayMember is applied to the inherited member before the new data
            // is bound.
            base.DisplayMember = _thesAccessProperties.DisplayMember;
            backgroundWorkerPopulate.RunWorkerAsync();
            
        }
        #endregion Fetch()

        #region backgroundWorkerPopulate_DoWork
        private void backgroundWorkerPopulate_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on the worker thread, so LookUp happens off the UI thread.
            this._data = this._thesAccessProperties.LookUp();
            // Wraps the fetched data in a DataSource, which the completion handler binds to the
            // grid.
            e.Result = new DataSource(_data);
        }
        #endregion backgroundWorkerPopulate_DoWork

        #region backgroundWorkerPopulate_RunWorkerCompleted
        private void backgroundWorkerPopulate_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // After the handle is gone, no animation, binding or Enabled change happens; an error
            // is still rethrown.
            if (_handleDestroyed)
            {
                if (e.Error != null)
                {
                    throw e.Error;
                }

                return;
            }
            // Cleared before the error check, so the animation stops even when the load failed.
            _loading = false;
            StopAnimateImage();

            if (e.Error != null)
            {
                // Если возникла ошибка получения данных т.е. падение 
                // сервиса - вернуть состояние как было
                this.Enabled = _oldEnableState;
                // Rethrown after Enabled is restored; the data stays unbound and AfterPopulate is
                // not raised.
                throw e.Error;
            }
            
            // Layout is suspended while the data is bound and the columns are hidden and
            // reordered.
            this.SuspendLayout();

            if (e.Result != null)
            {
                base.DataSource = e.Result as DataSource;
                // Hides the columns first, then orders and captions the listed ones.
                HideNotVisibleColumns();
                SetOrderedColumn();
            }
            else
            {
                base.DataSource = null;
            }

            this.ResumeLayout();
            // Raised before Enabled is restored, so handlers still see the control disabled.
            FireAfterPopulateEvent();
            this.Enabled = _oldEnableState;
        }
        #endregion backgroundWorkerPopulate_RunWorkerCompleted

        #region HideNotVisibleColumns
        private void HideNotVisibleColumns()
        {
            if(this.DisplayLayout.Bands[0].Columns == null) return;
            // With no DisplayFields, every column stays visible.
            if(this.ThesAccess.DisplayFields == null || this.ThesAccess.DisplayFields.Count == 0)
            {
                return;
            }

            // Column keys are compared case-insensitively with these names. Example: with fields
            // Name and Code, columns Id, NAME and Code leave only Id hidden.
            List<string> names = this.ThesAccess.DisplayFields.AsEnumerable<ControlDisplayField>().Select<ControlDisplayField, string>(r => { return r.PropertyName; }).ToList<string>();
            bool exists;
            foreach(UltraGridColumn col in this.DisplayLayout.Bands[0].Columns)
            {
                exists = names.Where<string>(r => String.Compare(r, col.Key, true) == 0).AsEnumerable<string>().Count<string>() > 0;
                if (!exists)
                {
                    col.Hidden = true;
                }
            }
        }
        #endregion HideNotVisibleColumns

        #region SetUserColumn
        private void SetOrderedColumn()
        {
            if(this.DisplayLayout.Bands[0].Columns == null) return;
            if(this.ThesAccess.DisplayFields == null || this.ThesAccess.DisplayFields.Count == 0)
            {
                return;
            }

            // Starts at -1 and is raised on each match, so the first listed field found gets
            // position 0. Example: fields Code then Name put Code at 0 and Name at 1. The caption
            // is set only when not null, and the width only when above 0.
            int position = -1;
            foreach(ControlDisplayField field in this.ThesAccess.DisplayFields)
            {
                foreach(UltraGridColumn col in this.DisplayLayout.Bands[0].Columns)
                {
                    if(String.Compare(col.Key, field.PropertyName, true) == 0)
                    {
                        position++;
                        col.Header.VisiblePosition = position;
                        if(field.ColumnCaption != null)
                        {
                            col.Header.Caption = field.ColumnCaption;
                        }
                        if(field.ColumnWidth > 0)
                        {
                            col.Width = field.ColumnWidth;
                        }
                    }
                }
            }
        }
        #endregion SetUserColumn

        #region incopatible properties
        /// <summary>
        /// Replaces the inherited DataSource. The getter returns null in the designer and throws
        /// otherwise, and the setter always throws; the control binds its data through
        /// base.DataSource itself.
        /// </summary>
        public object DataSource
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }

                throw new NotSupportedException("Свойство «DataSource» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации».");
            }
            set
            {
                throw new NotSupportedException("Свойство «DataSource» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации».");
            }
        }

        /// <summary>
        /// Same pattern as DataSource; Populate sets the inherited DisplayMember from the settings.
        /// </summary>
        public string DisplayMember
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                throw new NotSupportedException("Свойство «DisplayMember» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации».");
            }
            set
            {
                throw new NotSupportedException("Свойство «DisplayMember» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации».");
            }
        }

        public string DataMember
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }

                throw new NotSupportedException("Свойство «DataMember» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации».");
            }
            set
            {
                throw new NotSupportedException("Свойство «DataMember» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации».");
            }
        }

        public IEditorDataFilter DataFilter
        {
            get
            {
                if (DesignMode)
                {
                    return null;
                }
                throw new NotSupportedException("Свойство «DataFilter» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации.».");
            }
            set
            {
                throw new NotSupportedException("Свойство «DataFilter» не поддерживается. Воспользуйтесь свойством «Настройки для работы с кэшированной справочной информации.».");
            }
        }
        #endregion

        /// <summary>
        /// Настройки выпадающего списка.
        /// </summary>
        [Browsable(false)]
        public ThessAccessPropertiesDropDown ThesAccess
        {
            // Returns the settings instance created in the constructor, the same object for the
            // control's lifetime.
            get
            {
                return _thesAccessProperties;
            }
        }

        /// <summary>
        /// Свойство используемое для установки анимированного изображения, отображаемого для контрола пока загружаются данные.
        /// </summary>
        public Bitmap LoadingAnimatedImage
        {
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException("LoadingAnimatedImage");
                }

                // Null is rejected above; storing a clone keeps the caller's bitmap separate from
                // the one animated here.
                _loadingAnimatedImage = (Bitmap)value.Clone();
            }
        }

        #region Dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only the designer container is disposed here.
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }
        #endregion Dispose

        #region Код, автоматически сгенерированный конструктором
        #region InitializeComponent
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.backgroundWorkerPopulate = new System.ComponentModel.BackgroundWorker();
            ((System.ComponentModel.ISupportInitialize)(this)).BeginInit();
            this.SuspendLayout();
            this.backgroundWorkerPopulate.DoWork += new System.ComponentModel.DoWorkEventHandler(this.backgroundWorkerPopulate_DoWork);
            this.backgroundWorkerPopulate.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.backgroundWorkerPopulate_RunWorkerCompleted);
            // 
            // CheckedListSettings
            // 
            this.CheckedListSettings.CheckStateMember = "";
            ((System.ComponentModel.ISupportInitialize)(this)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Created in InitializeComponent; Populate starts it, and its handlers fetch the data and
        /// apply the result.
        /// </summary>
        private System.ComponentModel.BackgroundWorker backgroundWorkerPopulate;
        private System.ComponentModel.IContainer components;
        #endregion InitializeComponent
        #endregion Код, автоматически сгенерированный конструктором

    }
}
