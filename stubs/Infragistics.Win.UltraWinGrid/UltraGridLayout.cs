// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridLayout, UltraGridOverride, the group-by box,
// the band collections and the key-action mappings: the layout of a grid (bands, columns, looks),
// bound to its data source here, and read by UltraGrid and UltraCombo when they draw their rows.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridOverride
    {
        private Appearance fixedHeaderAppearance, fixedRowAppearance, fixedRowCellAppearance, fixedRowSelectorAppearance,
            specialRowSeparatorAppearance, summaryFooterAppearance;

        /// <summary>
        /// This and the other settable appearance properties of the override start as null and stay
        /// null until assigned in this stub, unlike Infragistics, where reading an override
        /// appearance creates one on demand.
        /// </summary>
        public Appearance ActiveCellAppearance { get; set; }
        public Appearance ActiveRowAppearance { get; set; }
        public Appearance CardAreaAppearance { get; set; }
        public Appearance CellAppearance { get; set; }
        public Appearance GroupByRowAppearance { get; set; }
        public Appearance HeaderAppearance { get; set; }
        public Appearance RowAppearance { get; set; }
        public Appearance RowSelectorAppearance { get; set; }
        public Appearance TemplateAddRowAppearance { get; set; }
        public Appearance FixedHeaderAppearance { get { return fixedHeaderAppearance ?? (fixedHeaderAppearance = new Appearance()); } }
        public Appearance FixedRowAppearance { get { return fixedRowAppearance ?? (fixedRowAppearance = new Appearance()); } }
        public Appearance FixedRowCellAppearance { get { return fixedRowCellAppearance ?? (fixedRowCellAppearance = new Appearance()); } }
        public Appearance FixedRowSelectorAppearance { get { return fixedRowSelectorAppearance ?? (fixedRowSelectorAppearance = new Appearance()); } }
        public Appearance SpecialRowSeparatorAppearance { get { return specialRowSeparatorAppearance ?? (specialRowSeparatorAppearance = new Appearance()); } }
        public Appearance SummaryFooterAppearance { get { return summaryFooterAppearance ?? (summaryFooterAppearance = new Appearance()); } }

        public DefaultableBoolean RowSelectors { get; set; }
        private DefaultableBoolean allowRowFiltering;
        private FilterUIType filterUIType;
        // The layout that shows its filter row when the grid's own override turns it on.
        internal UltraGridLayout Layout;
        public DefaultableBoolean AllowRowFiltering { get { return allowRowFiltering; } set { allowRowFiltering = value; if (Layout != null) Layout.Changed(); } }
        public DefaultableBoolean AllowDelete { get; set; }
        public DefaultableBoolean AllowUpdate { get; set; }
        public DefaultableBoolean AllowGroupBy { get; set; }
        public DefaultableBoolean GroupByColumnsHidden { get; set; }
        public DefaultableBoolean SummaryFooterCaptionVisible { get; set; }
        public DefaultableBoolean WrapHeaderText { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public FilterUIType FilterUIType { get { return filterUIType; } set { filterUIType = value; if (Layout != null) Layout.Changed(); } }
        public AllowAddNew AllowAddNew { get; set; }
        public AllowColMoving AllowColMoving { get; set; }
        public AllowColSizing AllowColSizing { get; set; }
        public AllowColSwapping AllowColSwapping { get; set; }
        public AllowMultiCellOperation AllowMultiCellOperations { get; set; }
        public ColumnAutoSizeMode ColumnAutoSizeMode { get; set; }
        public ColumnSizingArea ColumnSizingArea { get; set; }
        public HeaderClickAction HeaderClickAction { get; set; }
        public RowSizingArea RowSizingArea { get; set; }
        public RowSizing RowSizing { get; set; }
        public UIElementBorderStyle BorderStyleCell { get; set; }
        public UIElementBorderStyle BorderStyleFilterRow { get; set; }
        public UIElementBorderStyle BorderStyleRow { get; set; }
        public UIElementBorderStyle BorderStyleSpecialRowSeparator { get; set; }
        public UIElementBorderStyle BorderStyleSummaryValue { get; set; }
        public int CellPadding { get; set; }
        public int FilterRowSpacingAfter { get; set; }
        public int FilterRowSpacingBefore { get; set; }
        public int SpecialRowSeparatorHeight { get; set; }
        public int SummaryFooterSpacingAfter { get; set; }
        public int SummaryFooterSpacingBefore { get; set; }
        public HeaderStyle HeaderStyle { get; set; }
        public SpecialRowSeparator SpecialRowSeparator { get; set; }
        public ShowExpansionIndicator ExpansionIndicator { get; set; }
        public FilterClearButtonLocation FilterClearButtonLocation { get; set; }
        public FilterEvaluationTrigger FilterEvaluationTrigger { get; set; }
        public FilterOperandStyle FilterOperandStyle { get; set; }
        public Color FixedCellSeparatorColor { get; set; }
        public FixedRowIndicator FixedRowIndicator { get; set; }
        public FixedRowStyle FixedRowStyle { get; set; }
        public GroupByRowInitialExpansionState GroupByRowInitialExpansionState { get; set; }
        public MergedCellContentArea MergedCellContentArea { get; set; }
        public RowFilterAction RowFilterAction { get; set; }
        public RowFilterMode RowFilterMode { get; set; }
        public RowSelectorHeaderStyle RowSelectorHeaderStyle { get; set; }
        public SelectType SelectTypeRow { get; set; }
        public SummaryDisplayAreas SummaryDisplayArea { get; set; }
    }

    public class GroupByBox
    {
        public bool Hidden { get; set; }
        /// <summary>
        /// These appearances are null until assigned in this stub, unlike Infragistics, which
        /// creates an appearance object when the property is first read.
        /// </summary>
        public Appearance Appearance { get; set; }
        public Appearance BandLabelAppearance { get; set; }
        public Appearance PromptAppearance { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
    }

    public class EmptyRowSettings
    {
        public EmptyRowStyle Style { get; set; }
    }

    public class BandsCollection : IEnumerable<UltraGridBand>
    {
        internal readonly List<UltraGridBand> Items = new List<UltraGridBand>();

        public UltraGridBand this[int index] { get { return Items[index]; } }
        public int Count { get { return Items.Count; } }
        public IEnumerator<UltraGridBand> GetEnumerator() { return Items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    // The bands a designer file hands in before the data source is set; their columns are kept.
    public class BandsSerializer
    {
        private readonly UltraGridLayout layout;

        internal BandsSerializer(UltraGridLayout layout) { this.layout = layout; }

        public int Count { get { return layout.Bands.Count; } }
        public UltraGridBand this[int index] { get { return layout.Bands[index]; } }

        public void Add(UltraGridBand band)
        {
            band.Layout = layout;
            int index = Math.Max(band.Index, 0);
            if (index < layout.Bands.Count) layout.Bands.Items[index] = band;
            else layout.Bands.Items.Add(band);
            band.Index = index;
        }
    }

    public class GridKeyActionMapping
    {
        /// <summary>
        /// The two special-key arguments are dropped in this stub, unlike Infragistics, which keeps
        /// them so that a mapping applies only when the required modifier keys are down and none of
        /// the disallowed ones are.
        /// </summary>
        public GridKeyActionMapping(Keys keyCode, UltraGridAction actionCode, UltraGridState stateDisallowed, UltraGridState stateRequired, int specialKeysDisallowed, int specialKeysRequired)
        {
            KeyCode = keyCode;
            ActionCode = actionCode;
            StateDisallowed = stateDisallowed;
            StateRequired = stateRequired;
        }

        public Keys KeyCode { get; set; }
        public UltraGridAction ActionCode { get; private set; }
        internal UltraGridState StateDisallowed { get; private set; }
        internal UltraGridState StateRequired { get; private set; }
    }

    public class GridKeyActionMappings : IEnumerable<GridKeyActionMapping>
    {
        /// <summary>
        /// This stub starts with three default mappings, unlike Infragistics, whose default set
        /// covers the grid's navigation, selection and editing keys.
        /// </summary>
        private readonly List<GridKeyActionMapping> items = new List<GridKeyActionMapping>
        {
            new GridKeyActionMapping(Keys.Space, UltraGridAction.ToggleRowSel, UltraGridState.InEdit, UltraGridState.Row, 0, 0),
            new GridKeyActionMapping(Keys.Space, UltraGridAction.ToggleCellSel, UltraGridState.InEdit, UltraGridState.Cell, 0, 0),
            new GridKeyActionMapping(Keys.F2, UltraGridAction.EnterEditMode, UltraGridState.InEdit, UltraGridState.Cell, 0, 0),
        };

        public void Add(GridKeyActionMapping mapping) { items.Add(mapping); }
        public IEnumerator<GridKeyActionMapping> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class UltraGridLayout
    {
        private readonly BandsCollection bands = new BandsCollection();
        private readonly UltraGridOverride layoutOverride = new UltraGridOverride();
        private readonly GroupByBox groupByBox = new GroupByBox();
        private readonly ValueListsCollection valueLists = new ValueListsCollection();
        private readonly EmptyRowSettings emptyRowSettings = new EmptyRowSettings();
        private readonly RowsCollection rows;
        private readonly IGridView view;

        internal UltraGridLayout(IGridView view)
        {
            this.view = view;
            layoutOverride.Layout = this;
            rows = new RowsCollection(this);
            bands.Items.Add(new UltraGridBand(string.Empty, 0) { Layout = this });
            BandsSerializer = new BandsSerializer(this);
        }

        public BandsCollection Bands { get { return bands; } }
        public BandsSerializer BandsSerializer { get; private set; }
        public UltraGridOverride Override { get { return layoutOverride; } }
        public GroupByBox GroupByBox { get { return groupByBox; } }
        public ValueListsCollection ValueLists { get { return valueLists; } }
        public EmptyRowSettings EmptyRowSettings { get { return emptyRowSettings; } }
        public RowsCollection Rows { get { return rows; } }
        public Control Grid { get { return (Control)view; } }
        public UIElement UIElement { get { return view.BuildUIElement(); } }
        public Appearance Appearance { get; set; }
        public AutoFitStyle AutoFitStyle { get; set; }
        public ViewStyle ViewStyle { get; set; }
        public UIElementBorderStyle BorderStyle { get; set; }
        public UIElementBorderStyle BorderStyleCaption { get; set; }
        public DefaultableBoolean CaptionVisible { get; set; }
        public string ClipboardCellDelimiter { get; set; }
        public string ClipboardCellSeparator { get; set; }
        public string ClipboardRowSeparator { get; set; }
        public int MaxColScrollRegions { get; set; }
        public int MaxRowScrollRegions { get; set; }
        public ScrollBounds ScrollBounds { get; set; }
        public ScrollStyle ScrollStyle { get; set; }
        public bool UseFixedHeaders { get; set; }

        public ViewStyleBand ViewStyleBand { get; set; }

        internal IGridView View { get { return view; } }

        // Shows the data source's items as the rows of band 0: bound columns follow the item's
        // properties, the unbound columns the code added stay.
        internal void Bind(object dataSource)
        {
            UltraGridBand band = bands[0];
            PropertyDescriptorCollection props = dataSource == null ? PropertyDescriptorCollection.Empty
                : ListBindingHelper.GetListItemProperties(dataSource);
            band.Columns.Bind(props);
            IList list = dataSource == null ? null : ListBindingHelper.GetList(dataSource) as IList;
            List<UltraGridRow> items = new List<UltraGridRow>();
            if (list != null)
                for (int i = 0; i < list.Count; i++) items.Add(new UltraGridRow(band, list[i], i));
            rows.Reset(items);
        }

        internal void Changed() { view.LayoutChanged(); }
    }

    // What the layout model asks of the control that shows it.
    internal interface IGridView
    {
        void LayoutChanged();
        void RowsChanged();
        UIElement BuildUIElement();
        UIElement CellElement(UltraGridCell cell);
        void FireInitializeRow(UltraGridRow row);
        void SelectionChanged(UltraGridRow row, UltraGridCell cell);
        void Activate(UltraGridRow row, UltraGridCell cell);
        void CellChanged(UltraGridCell cell);
    }
}
