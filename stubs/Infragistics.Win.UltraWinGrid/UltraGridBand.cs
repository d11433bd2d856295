// Stand-in for Infragistics.Win.UltraWinGrid.UltraGridBand, UltraGridColumn, ColumnHeader and the
// band's collections: columns (bound to the item properties, a list-typed one linking to a child band, or
// unbound), sorted and group-by columns, summaries (count, sum, minimum, maximum, average of the filtered-in
// rows) and column filters.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class UltraGridBand
    {
        private readonly ColumnsCollection columns;
        private readonly SortedColumnsCollection sortedColumns;
        private readonly SummarySettingsCollection summaries;
        private readonly ColumnFiltersCollection columnFilters;
        private readonly UltraGridOverride bandOverride = new UltraGridOverride();
        private bool colHeadersVisible = true;

        public UltraGridBand(string key, int index)
        {
            Key = key;
            Index = index;
            columns = new ColumnsCollection(this);
            sortedColumns = new SortedColumnsCollection(this);
            summaries = new SummarySettingsCollection(this);
            columnFilters = new ColumnFiltersCollection(this);
        }

        internal string Key { get; private set; }
        internal int Index { get; set; }
        internal UltraGridLayout Layout { get; set; }
        public ColumnsCollection Columns { get { return columns; } }
        public SortedColumnsCollection SortedColumns { get { return sortedColumns; } }
        public SummarySettingsCollection Summaries { get { return summaries; } }
        public ColumnFiltersCollection ColumnFilters { get { return columnFilters; } }
        public UltraGridOverride Override { get { return bandOverride; } }

        public bool ColHeadersVisible
        {
            get { return colHeadersVisible; }
            set { colHeadersVisible = value; Changed(); }
        }

        internal void Changed() { if (Layout != null) Layout.Changed(); }

        internal void Resort() { if (Layout != null) Layout.Rows.Resort(); }
    }

    public class HeaderBase
    {
        private string caption;

        internal HeaderBase(UltraGridColumn column) { Column = column; }

        public UltraGridColumn Column { get; private set; }

        public string Caption
        {
            get { return caption ?? Column.Key; }
            set { caption = value; if (Column.Header == this) Column.Changed(); }
        }
    }

    public class ColumnHeader : HeaderBase
    {
        private readonly Appearance appearance = new Appearance();
        private int visiblePosition;

        internal ColumnHeader(UltraGridColumn column) : base(column) { }

        public Appearance Appearance { get { return appearance; } }
        public bool Fixed { get; set; }
        public FixedHeaderIndicator FixedHeaderIndicator { get; set; }
        public string ToolTipText { get; set; }

        public int VisiblePosition
        {
            get { return visiblePosition; }
            set { visiblePosition = value; Column.Changed(); }
        }
    }

    public class UltraGridColumn
    {
        private readonly ColumnHeader header;
        private readonly Appearance cellAppearance = new Appearance();
        private bool hidden;
        private int width = 100;
        private Type dataType = typeof(string);
        private ColumnStyle style;
        private ValueList valueList;
        private string format;

        public UltraGridColumn(string key)
        {
            Key = key;
            header = new ColumnHeader(this);
        }

        public string Key { get; private set; }
        public UltraGridBand Band { get; internal set; }
        public UltraGridLayout Layout { get { return Band == null ? null : Band.Layout; } }
        public ColumnHeader Header { get { return header; } }
        public Appearance CellAppearance { get { return cellAppearance; } }
        public int Index { get { return Band == null ? -1 : Band.Columns.IndexOf(this); } }
        public bool IsGroupByColumn { get; internal set; }
        public SortIndicator SortIndicator
        {
            get { return sortIndicator; }
            set
            {
                if (value == SortIndicator.Ascending || value == SortIndicator.Descending)
                {
                    if (Band.SortedColumns.Contains(this)) { sortIndicator = value; Band.Resort(); }
                    else Band.SortedColumns.Add(this, value == SortIndicator.Descending);
                }
                else if (Band.SortedColumns.Contains(this)) Band.SortedColumns.Remove(this);
                else sortIndicator = value;
            }
        }
        internal SortIndicator sortIndicator = SortIndicator.None;
        public Activation CellActivation { get; set; }
        public CellClickAction CellClickAction { get; set; }
        public DefaultableBoolean AllowRowFiltering { get; set; }
        public MergedCellStyle MergedCellStyle { get; set; }
        public ConditionValueAppearance ValueBasedAppearance { get; set; }
        public ButtonDisplayStyle ButtonDisplayStyle { get; set; }
        public object DefaultCellValue { get; set; }
        public FilterOperandStyle FilterOperandStyle { get; set; }
        public GroupByMode GroupByMode { get; set; }
        internal PropertyDescriptor Descriptor { get; set; }

        // A list-typed property (not the bytes of an image) links to a child band: it stays in Columns under its key,
        // but is no column of this band's cells.
        internal bool IsChaptered
        {
            get { return Descriptor != null && typeof(IList).IsAssignableFrom(Descriptor.PropertyType) && Descriptor.PropertyType != typeof(byte[]); }
        }

        public bool Hidden
        {
            get { return hidden; }
            set { hidden = value; Changed(); }
        }

        public int Width
        {
            get { return width; }
            set { width = value; Changed(); }
        }

        public Type DataType
        {
            get { return Descriptor != null ? Descriptor.PropertyType : dataType; }
            set { dataType = value; Changed(); }
        }

        public ColumnStyle Style
        {
            get { return style; }
            set { style = value; Changed(); }
        }

        public ValueList ValueList
        {
            get { return valueList; }
            set { valueList = value; Changed(); }
        }

        public string Format
        {
            get { return format; }
            set { format = value; Changed(); }
        }

        // Makes the column as wide as its caption and the texts of its cells.
        public void PerformAutoResize(PerformAutoSizeType type) { PerformAutoResize(type, true); }

        public void PerformAutoResize(PerformAutoSizeType type, bool includeHeader)
        {
            // This stub ignores the PerformAutoSizeType argument and measures the text of every
            // row in Layout.Rows, unlike Infragistics, where that argument picks the rows to
            // measure (none, the visible rows or all rows in the band). It then adds a fixed 24
            // pixels to the widest text.
            Font font = Layout != null ? Layout.Grid.Font : Control.DefaultFont;
            int w = includeHeader ? TextRenderer.MeasureText(header.Caption, font).Width : 0;
            if (Layout != null)
                foreach (UltraGridRow row in Layout.Rows)
                    w = Math.Max(w, TextRenderer.MeasureText(row.Cells[this].Text, font).Width);
            Width = w + 24;
        }

        // The text that a value shows in this column: its value-list text, else the formatted value.
        internal string GetText(object value)
        {
            if (value == null || value is DBNull) return string.Empty;
            if (valueList != null)
                foreach (ValueListItem item in valueList.ValueListItems)
                    if (object.Equals(item.DataValue, value) || item.DataValue != null && item.DataValue.ToString() == value.ToString())
                        return item.DisplayText;
            IFormattable formattable = value as IFormattable;
            return formattable != null && !string.IsNullOrEmpty(format) ? formattable.ToString(format, CultureInfo.CurrentCulture) : value.ToString();
        }

        internal void Changed() { if (Band != null) Band.Changed(); }
    }

    public class ColumnsCollection : IEnumerable<UltraGridColumn>
    {
        private readonly List<UltraGridColumn> items = new List<UltraGridColumn>();
        private readonly UltraGridBand band;

        internal ColumnsCollection(UltraGridBand band) { this.band = band; }

        public UltraGridColumn this[string key]
        {
            get
            {
                UltraGridColumn column = items.FirstOrDefault(c => c.Key == key);
                if (column == null) throw new ArgumentException("Key not found: " + key, "key");
                return column;
            }
        }

        public UltraGridColumn this[int index] { get { return items[index]; } }
        public int Count { get { return items.Count; } }

        public bool Exists(string key) { return items.Any(c => c.Key == key); }

        public UltraGridColumn Add(string key) { return Add(key, null); }

        public UltraGridColumn Add(string key, string caption)
        {
            UltraGridColumn column = new UltraGridColumn(key);
            if (caption != null) column.Header.Caption = caption;
            Insert(column);
            return column;
        }

        public void AddRange(object[] columns)
        {
            foreach (UltraGridColumn column in columns) Insert(column);
        }

        public void Clear()
        {
            items.Clear();
            band.Changed();
        }

        public IEnumerator<UltraGridColumn> GetEnumerator() { return items.ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        internal int IndexOf(UltraGridColumn column) { return items.IndexOf(column); }

        // The columns in the order they are shown; the links to child bands are not shown (only band 0 is drawn, as
        // ViewStyle.SingleBand does).
        internal List<UltraGridColumn> Ordered()
        {
            return items.Where(c => !c.IsChaptered).OrderBy(c => c.Header.VisiblePosition).ThenBy(c => items.IndexOf(c)).ToList();
        }

        // Binds the columns to the item properties: a column named like a property shows it, other
        // bound columns go, unbound ones stay, and each new property gets a column.
        internal void Bind(PropertyDescriptorCollection props)
        {
            items.RemoveAll(c => c.Descriptor != null && props.Find(c.Key, false) == null);
            foreach (PropertyDescriptor prop in props)
            {
                UltraGridColumn column = items.FirstOrDefault(c => c.Key == prop.Name);
                if (column == null) Insert(column = new UltraGridColumn(prop.Name));
                column.Descriptor = prop;
            }
        }

        private void Insert(UltraGridColumn column)
        {
            column.Band = band;
            column.Header.VisiblePosition = items.Count;
            items.Add(column);
            band.Changed();
        }
    }

    public class SortedColumnsCollection
    {
        private readonly List<UltraGridColumn> items = new List<UltraGridColumn>();
        private readonly UltraGridBand band;

        internal SortedColumnsCollection(UltraGridBand band) { this.band = band; }

        public int Count { get { return items.Count; } }
        internal List<UltraGridColumn> Items { get { return items; } }

        public int Add(UltraGridColumn column, bool descending) { return Add(column, descending, false); }

        // A group-by column goes before the plain sorted columns.
        public int Add(UltraGridColumn column, bool descending, bool groupBy)
        {
            items.Remove(column);
            column.sortIndicator = descending ? SortIndicator.Descending : SortIndicator.Ascending;
            column.IsGroupByColumn = groupBy;
            int index = groupBy ? items.Count(c => c.IsGroupByColumn) : items.Count;
            items.Insert(index, column);
            band.Resort();
            return index;
        }

        public bool Contains(UltraGridColumn column) { return items.Contains(column); }

        public void Remove(UltraGridColumn column)
        {
            if (!items.Remove(column)) return;
            column.sortIndicator = SortIndicator.None;
            column.IsGroupByColumn = false;
            band.Resort();
        }

        public void Clear()
        {
            foreach (UltraGridColumn column in items) { column.sortIndicator = SortIndicator.None; column.IsGroupByColumn = false; }
            items.Clear();
            band.Resort();
        }
    }

    public class SummarySettings
    {
        private readonly Appearance appearance = new Appearance();
        private string displayFormat = "{0}";

        internal SummarySettings(string key, SummaryType type, UltraGridColumn sourceColumn)
        {
            Key = key;
            SummaryType = type;
            SourceColumn = sourceColumn;
        }

        public string Key { get; private set; }
        public UltraGridColumn SourceColumn { get; private set; }
        public Appearance Appearance { get { return appearance; } }
        public SummaryPosition SummaryPosition { get; set; }
        internal SummaryType SummaryType { get; private set; }

        public string DisplayFormat
        {
            get { return displayFormat; }
            set { displayFormat = value; SourceColumn.Changed(); }
        }

        // The summary of the source column over the rows given, formatted with DisplayFormat.
        internal string GetText(IEnumerable<UltraGridRow> rows)
        {
            List<object> values = rows.Select(r => r.Cells[SourceColumn].Value).Where(v => v != null && !(v is DBNull)).ToList();
            object result;
            if (SummaryType == SummaryType.Count) result = values.Count;
            else if (values.Count == 0) result = null;
            else if (SummaryType == SummaryType.Maximum) result = values.Max();
            else if (SummaryType == SummaryType.Minimum) result = values.Min();
            else
            {
                decimal sum = values.Sum(v => Convert.ToDecimal(v, CultureInfo.CurrentCulture));
                result = SummaryType == SummaryType.Sum ? sum : sum / values.Count;
            }
            return string.Format(CultureInfo.CurrentCulture, displayFormat, result);
        }
    }

    public class SummarySettingsCollection : IEnumerable<SummarySettings>
    {
        private readonly List<SummarySettings> items = new List<SummarySettings>();
        private readonly UltraGridBand band;

        internal SummarySettingsCollection(UltraGridBand band) { this.band = band; }

        public SummarySettings this[string key] { get { return items.First(s => s.Key == key); } }
        internal int Count { get { return items.Count; } }

        public bool Exists(string key) { return items.Any(s => s.Key == key); }

        public SummarySettings Add(string key, SummaryType summaryType, UltraGridColumn sourceColumn)
        {
            SummarySettings settings = new SummarySettings(key, summaryType, sourceColumn);
            items.Add(settings);
            band.Changed();
            return settings;
        }

        public void Remove(SummarySettings settings)
        {
            items.Remove(settings);
            band.Changed();
        }

        public void Clear()
        {
            items.Clear();
            band.Changed();
        }

        public IEnumerator<SummarySettings> GetEnumerator() { return items.GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
    }

    public class FilterConditionsCollection
    {
        private readonly List<KeyValuePair<FilterComparisionOperator, object>> items = new List<KeyValuePair<FilterComparisionOperator, object>>();
        private readonly ColumnFilter filter;

        internal FilterConditionsCollection(ColumnFilter filter) { this.filter = filter; }

        internal int Count { get { return items.Count; } }

        public void Add(FilterComparisionOperator op, object compareValue)
        {
            items.Add(new KeyValuePair<FilterComparisionOperator, object>(op, compareValue));
            filter.Column.Band.Resort();
        }

        internal void Clear() { items.Clear(); }

        // What the filter row shows: the operand of the first condition.
        internal string Text { get { return items.Count == 0 ? string.Empty : Convert.ToString(items[0].Value); } }

        // A row passes when its cell meets any of the conditions.
        internal bool Matches(object value)
        {
            string text = value == null ? string.Empty : value.ToString();
            foreach (KeyValuePair<FilterComparisionOperator, object> item in items)
            {
                string compare = item.Value == null ? string.Empty : item.Value.ToString();
                bool equal = object.Equals(value, item.Value) || string.Equals(text, compare, StringComparison.CurrentCultureIgnoreCase);
                // Like here is a case-insensitive substring test after trimming '*' and '%' from
                // the ends of the operand, unlike Infragistics, which matches the operand as a
                // wildcard pattern. For example, the operand "*ab*" passes "xABy", and the operand
                // "a*b" only passes text that holds "a*b" literally.
                if (item.Key == FilterComparisionOperator.Equals && equal || item.Key == FilterComparisionOperator.NotEquals && !equal
                    || item.Key == FilterComparisionOperator.Like && text.IndexOf(compare.Trim('*', '%'), StringComparison.CurrentCultureIgnoreCase) >= 0)
                    return true;
            }
            return false;
        }
    }

    public class ColumnFilter
    {
        internal ColumnFilter(UltraGridColumn column)
        {
            Column = column;
            FilterConditions = new FilterConditionsCollection(this);
        }

        public UltraGridColumn Column { get; private set; }
        public FilterConditionsCollection FilterConditions { get; private set; }

        public void ClearFilterConditions()
        {
            FilterConditions.Clear();
            Column.Band.Resort();
        }
    }

    // The filters of the band's columns; Count and the enumeration take the filters that hold conditions.
    public class ColumnFiltersCollection : IEnumerable<ColumnFilter>
    {
        private readonly List<ColumnFilter> items = new List<ColumnFilter>();
        private readonly UltraGridBand band;

        internal ColumnFiltersCollection(UltraGridBand band) { this.band = band; }

        public ColumnFilter this[string key]
        {
            get
            {
                ColumnFilter filter = items.FirstOrDefault(f => f.Column.Key == key);
                if (filter == null) items.Add(filter = new ColumnFilter(band.Columns[key]));
                return filter;
            }
        }

        public int Count { get { return items.Count(f => f.FilterConditions.Count > 0); } }

        public void ClearAllFilters()
        {
            foreach (ColumnFilter filter in items) filter.FilterConditions.Clear();
            band.Resort();
        }

        public IEnumerator<ColumnFilter> GetEnumerator() { return items.Where(f => f.FilterConditions.Count > 0).ToList().GetEnumerator(); }
        IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }

        // Whether the row meets every column's conditions.
        internal bool Passes(UltraGridRow row)
        {
            foreach (ColumnFilter filter in items)
                if (filter.FilterConditions.Count > 0 && band.Columns.IndexOf(filter.Column) >= 0 && !filter.FilterConditions.Matches(row.Cells[filter.Column].Value))
                    return false;
            return true;
        }
    }
}
