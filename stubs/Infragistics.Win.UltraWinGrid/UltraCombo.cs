// Stand-in for Infragistics.Win.UltraWinGrid.UltraCombo: a ComboBox listing the rows of its layout's
// band 0 by the DisplayMember column; as a grid cell's editor it drops down a list of its rows
// (with check boxes when CheckStateMember names the check column) and writes the choice to the cell.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinGrid
{
    public class CheckedListSettings
    {
        public string CheckStateMember { get; set; }
        public CheckStyle CheckStyle { get; set; }
        public EditorWithComboValueSource EditorValueSource { get; set; }
        public string ListSeparator { get; set; }
        public ValueListDisplayStyle ValueListDisplayStyle { get; set; }
    }

    public class UltraCombo : ComboBox, IGridView, System.ComponentModel.ISupportInitialize
    {
        private readonly UltraGridLayout layout;
        private readonly CheckedListSettings checkedListSettings = new CheckedListSettings();
        private object dataSource;
        private string displayMember;
        private bool filling;

        public UltraCombo()
        {
            layout = new UltraGridLayout(this);
        }

        void System.ComponentModel.ISupportInitialize.BeginInit() { }
        void System.ComponentModel.ISupportInitialize.EndInit() { }

        public UltraGridLayout DisplayLayout { get { return layout; } }
        public CheckedListSettings CheckedListSettings { get { return checkedListSettings; } }
        public RowsCollection Rows { get { return layout.Rows; } }
        public EmbeddableElementDisplayStyle DisplayStyle { get; set; }
        public bool LimitToList { get; set; }

        public new object DataSource
        {
            get { return dataSource; }
            set { dataSource = value; layout.Bind(value); Fill(); }
        }

        public new string DisplayMember
        {
            get { return displayMember; }
            set { displayMember = value; Fill(); }
        }

        public new UltraComboStyle DropDownStyle
        {
            get { return base.DropDownStyle == ComboBoxStyle.DropDownList ? UltraComboStyle.DropDownList : UltraComboStyle.DropDown; }
            set { base.DropDownStyle = value == UltraComboStyle.DropDownList ? ComboBoxStyle.DropDownList : ComboBoxStyle.DropDown; }
        }

        public new Infragistics.Win.AutoCompleteMode AutoCompleteMode
        {
            get { return (Infragistics.Win.AutoCompleteMode)Enum.Parse(typeof(Infragistics.Win.AutoCompleteMode), base.AutoCompleteMode.ToString()); }
            set
            {
                base.AutoCompleteMode = value == Infragistics.Win.AutoCompleteMode.Default ? System.Windows.Forms.AutoCompleteMode.None
                    : (System.Windows.Forms.AutoCompleteMode)Enum.Parse(typeof(System.Windows.Forms.AutoCompleteMode), value.ToString());
                AutoCompleteSource = AutoCompleteSource.ListItems;
            }
        }

        public UltraGridRow ActiveRow
        {
            get { return SelectedIndex < 0 || SelectedIndex >= layout.Rows.Count ? null : layout.Rows[SelectedIndex]; }
        }

        // The rows whose check column holds true.
        public IEnumerable<UltraGridRow> CheckedRows
        {
            get
            {
                string member = checkedListSettings.CheckStateMember;
                if (string.IsNullOrEmpty(member) || !layout.Bands[0].Columns.Exists(member)) return new UltraGridRow[0];
                return layout.Rows.Where(r => r.Cells[member].Value is bool && (bool)r.Cells[member].Value).ToList();
            }
        }

        protected virtual void OnValueChanged(EventArgs e)
        {
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!filling) OnValueChanged(e);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            if (!filling && SelectedIndex < 0) OnValueChanged(e);
        }

        private string RowText(UltraGridRow row)
        {
            ColumnsCollection columns = layout.Bands[0].Columns;
            string member = !string.IsNullOrEmpty(displayMember) && columns.Exists(displayMember) ? displayMember
                : columns.Count > 0 ? columns[0].Key : null;
            return member == null ? string.Empty : row.Cells[member].Text;
        }

        private void Fill()
        {
            int index = SelectedIndex;
            filling = true;
            try
            {
                BeginUpdate();
                Items.Clear();
                foreach (UltraGridRow row in layout.Rows) Items.Add(RowText(row));
                if (index < Items.Count) SelectedIndex = index;
                EndUpdate();
            }
            finally
            {
                filling = false;
            }
        }

        // Drops the rows down under a grid cell; when closed, the chosen rows' texts (joined by the
        // list separator) become the cell's value.
        internal void ShowFor(UltraGrid grid, UltraGridCell cell, Rectangle bounds)
        {
            string member = checkedListSettings.CheckStateMember;
            bool check = !string.IsNullOrEmpty(member) && layout.Bands[0].Columns.Exists(member);
            List<UltraGridRow> rows = layout.Rows.ToList();
            ListBox list = check ? new CheckedListBox { CheckOnClick = true } : new ListBox();
            list.IntegralHeight = false;
            list.BorderStyle = BorderStyle.None;
            list.Size = new Size(Math.Max(bounds.Width, 150), Math.Min(rows.Count, 10) * list.ItemHeight + 4);
            for (int i = 0; i < rows.Count; i++)
            {
                list.Items.Add(RowText(rows[i]));
                if (check && rows[i].Cells[member].Value is bool && (bool)rows[i].Cells[member].Value) ((CheckedListBox)list).SetItemChecked(i, true);
            }
            ToolStripDropDown drop = new ToolStripDropDown { Padding = Padding.Empty };
            drop.Items.Add(new ToolStripControlHost(list) { Margin = Padding.Empty, Padding = Padding.Empty });
            drop.Closed += delegate
            {
                List<string> texts = new List<string>();
                for (int i = 0; i < rows.Count; i++)
                {
                    bool chosen = check ? ((CheckedListBox)list).GetItemChecked(i) : list.SelectedIndex == i;
                    if (check) rows[i].Cells[member].Value = chosen;
                    if (chosen) texts.Add(RowText(rows[i]));
                }
                if (check || list.SelectedIndex >= 0)
                {
                    cell.Value = string.Join(checkedListSettings.ListSeparator ?? ", ", texts);
                    cell.DataChanged = true;
                }
                grid.EndComboEdit(cell);
                drop.Dispose();
            };
            if (!check) list.Click += delegate { drop.Close(); };
            drop.Show(grid, new Point(bounds.Left, bounds.Bottom));
            list.Focus();
        }

        void IGridView.LayoutChanged() { }
        void IGridView.RowsChanged() { Fill(); }
        void IGridView.FireInitializeRow(UltraGridRow row) { }
        void IGridView.SelectionChanged(UltraGridRow row, UltraGridCell cell) { }
        void IGridView.CellChanged(UltraGridCell cell) { }
        UIElement IGridView.BuildUIElement() { return new UIElement(null, ClientRectangle, null); }
        UIElement IGridView.CellElement(UltraGridCell cell) { return new UIElement(null, Rectangle.Empty, cell); }

        void IGridView.Activate(UltraGridRow row, UltraGridCell cell)
        {
            SelectedIndex = row == null ? -1 : layout.Rows.IndexOf(row);
        }
    }
}
