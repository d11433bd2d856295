// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridRow, UltraGridCell and the rows collection:
// a row per item of the data source (cells read and write the item's properties, or hold the values
// of unbound columns), kept in sort order with fixed rows first and filtered-out rows marked.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridRow
    {
        private readonly CellsCollection cells;
        private readonly Appearance rowSelectorAppearance = new Appearance();
        private bool selected, isFixed;

        internal UltraGridRow(UltraGridBand band, object listObject, int listIndex)
        {
            Band = band;
            ListObject = listObject;
            ListIndex = listIndex;
            cells = new CellsCollection(this);
        }

        internal UltraGridBand Band { get; private set; }
        public object ListObject { get; private set; }
        public int ListIndex { get; private set; }
        public CellsCollection Cells { get { return cells; } }
        public Appearance RowSelectorAppearance { get { return rowSelectorAppearance; } }
        public int Index { get { return Rows.IndexOf(this); } }
        internal bool IsFilteredOut { get; set; }
        private RowsCollection Rows { get { return Band.Layout.Rows; } }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                Band.Layout.View.SelectionChanged(this, null);
            }
        }

        // A fixed row stays at the top of the rows.
        public bool Fixed
        {
            get { return isFixed; }
            set
            {
                if (isFixed == value) return;
                isFixed = value;
                if (value) Rows.FixedRows.Items.Add(this); else Rows.FixedRows.Items.Remove(this);
                Rows.Resort();
            }
        }

        public void Activate() { Band.Layout.View.Activate(this, null); }

        // The next or previous row shown (filtered-out rows are skipped), or null at the end.
        public UltraGridRow GetSibling(SiblingRow sibling)
        {
            List<UltraGridRow> shown = Rows.Where(r => !r.IsFilteredOut).ToList();
            int i = shown.IndexOf(this);
            switch (sibling)
            {
                case SiblingRow.First: return shown.FirstOrDefault();
                case SiblingRow.Last: return shown.LastOrDefault();
                case SiblingRow.Next: return i + 1 < shown.Count ? shown[i + 1] : null;
                default: return i > 0 ? shown[i - 1] : null;
            }
        }
    }

    // The row heading a group of rows with one value in a group-by column.
    public class UltraGridGroupByRow : UltraGridRow
    {
        internal UltraGridGroupByRow(UltraGridColumn column, object value, int count) : base(column.Band, value, -1)
        {
            Column = column;
            Description = column.Header.Caption + ": " + column.GetText(value) + " (" + count + ")";
        }

        public UltraGridColumn Column { get; private set; }
        internal string Description { get; private set; }
    }

    // The row of filter operands; UltraGrid draws it as a row of its own and filters through ColumnFilters.
    public class UltraGridFilterRow : UltraGridRow
    {
        private UltraGridFilterRow() : base(null, null, -1) { }
    }

    public class UltraGridCell
    {
        private readonly Appearance appearance = new Appearance();
        private object value;
        private bool hasValue, selected;
        private Activation activation;

        internal UltraGridCell(UltraGridRow row, UltraGridColumn column)
        {
            Row = row;
            Column = column;
        }

        public UltraGridRow Row { get; private set; }
        public UltraGridColumn Column { get; private set; }
        public Appearance Appearance { get { return appearance; } }
        public string ToolTipText { get; set; }
        public Control EditorControl { get; set; }
        public bool DataChanged { get; internal set; }
        public bool IsFilterRowCell { get { return Row is UltraGridFilterRow; } }
        public string Text { get { return Column.GetText(Value); } }

        public Activation Activation
        {
            get { return activation > Column.CellActivation ? activation : Column.CellActivation; }
            set { activation = value; Changed(); }
        }

        public bool Selected
        {
            get { return selected; }
            set
            {
                if (selected == value) return;
                selected = value;
                Row.Band.Layout.View.SelectionChanged(null, this);
            }
        }

        public object Value
        {
            get
            {
                PropertyDescriptor prop = Column.Descriptor;
                if (prop != null && Row.ListObject != null) return prop.GetValue(Row.ListObject);
                return hasValue ? value : Column.DefaultCellValue;
            }
            set
            {
                PropertyDescriptor prop = Column.Descriptor;
                if (prop != null && Row.ListObject != null)
                {
                    if (value != null && !prop.PropertyType.IsInstanceOfType(value) && !(value is DBNull))
                        value = prop.Converter.ConvertFrom(null, System.Globalization.CultureInfo.CurrentCulture, value);
                    prop.SetValue(Row.ListObject, value);
                }
                else
                {
                    this.value = value;
                    hasValue = true;
                }
                Changed();
            }
        }

        /// <summary>
        /// This stub ignores storeInUndoStatus, unlike Infragistics, where passing true records the
        /// change so the user can undo it.
        /// </summary>
        public void SetValue(object newValue, bool storeInUndoStatus) { Value = newValue; }

        public void Activate() { Row.Band.Layout.View.Activate(Row, this); }

        public UIElement GetUIElement() { return Row.Band.Layout.View.CellElement(this); }

        private void Changed() { Row.Band.Layout.View.CellChanged(this); }
    }

    public class CellsCollection
    {
        private readonly Dictionary<UltraGridColumn, UltraGridCell> items = new Dictionary<UltraGridColumn, UltraGridCell>();
        private readonly UltraGridRow row;

        internal CellsCollection(UltraGridRow row) { this.row = row; }

        public UltraGridCell this[string key] { get { return this[row.Band.Columns[key]]; } }
        public UltraGridCell this[int index] { get { return this[row.Band.Columns[index]]; } }

        public UltraGridCell this[UltraGridColumn column]
        {
            get
            {
                UltraGridCell cell;
                if (!items.TryGetValue(column, out cell)) items.Add(column, cell = new UltraGridCell(row, column));
                return cell;
            }
        }
    }

    public class FixedRowsCollection
    {
        internal readonly List<UltraGridRow> Items = new List<UltraGridRow>();

        public void Clear()
        {
            foreach (UltraGridRow row in Items.ToList()) row.Fixed = false;
        }
    }

    public class RowsCollection : IEnumerable<UltraGridRow>
    {
        private readonly UltraGridLayout layout;
        private List<UltraGridRow> source = new List<UltraGridRow>();
        private List<UltraGridRow> rows = new List<UltraGridRow>();
        private readonly FixedRowsCollection fixedRows = new FixedRowsCollection();

        internal RowsCollection(UltraGridLayout layout) { this.layout = layout; }

        public int Count { get { return rows.Count; } }
        public UltraGridRow this[int index] { get { return rows[index]; } }
        public UltraGridRow[] All { get { return rows.ToArray(); } }
        public int FilteredInRowCount { get { return rows.Count(r => !r.IsFilteredOut); } }
        public FixedRowsCollection FixedRows { get { return fixedRows; } }

        public UltraGridRow[] GetFilteredInNonGroupByRows() { return rows.Where(r => !r.IsFilteredOut).ToArray(); }

        public void Refresh(RefreshRow action)
        {
            if (action == RefreshRow.FireInitializeRow)
                foreach (UltraGridRow row in rows) layout.View.FireInitializeRow(row);
            layout.View.RowsChanged();
        }

        public IEnumerator<UltraGridRow> GetEnumerator() { return rows.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal int IndexOf(UltraGridRow row) { return rows.IndexOf(row); }

        internal void Reset(List<UltraGridRow> items)
        {
            source = items;
            fixedRows.Items.Clear();
            Sort();
        }

        internal void Resort()
        {
            Sort();
            layout.View.RowsChanged();
        }

        // Fixed rows first, then the others ordered by the band's sorted columns (stable, so rows
        // with equal keys keep the source order); every row is tested against the column filters.
        private void Sort()
        {
            UltraGridBand band = layout.Bands[0];
            List<UltraGridColumn> keys = band.SortedColumns.Items;
            IEnumerable<UltraGridRow> others = source.Where(r => !fixedRows.Items.Contains(r));
            IOrderedEnumerable<UltraGridRow> sorted = others.OrderBy(r => 0);
            foreach (UltraGridColumn column in keys)
            {
                UltraGridColumn c = column;
                sorted = c.SortIndicator == SortIndicator.Descending
                    ? sorted.ThenByDescending(r => r.Cells[c].Value, ValueComparer.Instance)
                    : sorted.ThenBy(r => r.Cells[c].Value, ValueComparer.Instance);
            }
            rows = fixedRows.Items.Where(source.Contains).Concat(sorted).ToList();
            foreach (UltraGridRow row in rows) row.IsFilteredOut = !band.ColumnFilters.Passes(row);
        }
    }

    // Orders cell values: empty values first, then by their own comparison, else by their text.
    internal class ValueComparer : IComparer<object>
    {
        internal static readonly ValueComparer Instance = new ValueComparer();

        public int Compare(object x, object y)
        {
            bool xEmpty = x == null || x is DBNull, yEmpty = y == null || y is DBNull;
            if (xEmpty || yEmpty) return xEmpty == yEmpty ? 0 : xEmpty ? -1 : 1;
            if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
            return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCulture);
        }
    }
}
