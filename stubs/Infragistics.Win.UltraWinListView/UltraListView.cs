// Stand-in for Infragistics.Win.UltraWinListView.UltraListView and its items, sub-items, columns
// and view settings: a ListView (tiles by default) that draws each item as its text followed by its
// sub-items, one per line, with the appearances of the list, the main column, the sub-item columns
// and the item (read when drawn, so an item's appearance may change after it is added).
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinListView
{
    public enum UltraListViewStyle { List, Details, Tiles }

    public class UltraListViewSubItem
    {
        public UltraListViewSubItem(object value, object displayText)
        {
            Value = value;
            Text = displayText == null ? string.Empty : displayText.ToString();
        }

        internal object Value { get; private set; }
        internal string Text { get; private set; }
    }

    public class UltraListViewItem : ListViewItem
    {
        private readonly Appearance appearance = new Appearance();

        public UltraListViewItem(string text, UltraListViewSubItem[] subItems) : base(text)
        {
            foreach (UltraListViewSubItem subItem in subItems ?? new UltraListViewSubItem[0]) SubItems.Add(subItem.Text);
        }

        public Appearance Appearance { get { return appearance; } }
    }

    public class UltraListViewSubItemColumn
    {
        public UltraListViewSubItemColumn(string key) { Key = key; }

        public string Key { get; set; }
        public int VisiblePositionInTilesView { get; set; }
        /// <summary>
        /// Null until assigned in this stub, unlike the library, whose appearance properties create
        /// an appearance object when first read; OnDrawItem treats null here as no column
        /// appearance.
        /// </summary>
        public Appearance SubItemAppearance { get; set; }
    }

    public class UltraListViewSubItemColumnsCollection
    {
        internal readonly List<UltraListViewSubItemColumn> Items = new List<UltraListViewSubItemColumn>();

        public void AddRange(UltraListViewSubItemColumn[] columns) { Items.AddRange(columns); }
    }

    public class UltraListViewMainColumn
    {
        /// <summary>
        /// Null until assigned in this stub, unlike the library, which creates the appearance when
        /// it is first read.
        /// </summary>
        public Appearance ItemAppearance { get; set; }
    }

    public class UltraListViewItemSettings
    {
        public DefaultableBoolean AllowEdit { get; set; }
        /// <summary>
        /// Null until assigned in this stub, unlike the library, which creates the appearance when
        /// it is first read.
        /// </summary>
        public Appearance Appearance { get; set; }
    }

    public class ViewSettingsList
    {
        public Size ImageSize { get; set; }
        public bool MultiColumn { get; set; }
    }

    public class ViewSettingsTiles
    {
        private readonly ListView owner;

        internal ViewSettingsTiles(ListView owner) { this.owner = owner; }

        public Size ImageSize { get; set; }
        public int MaxLines { get; set; }
        public bool SubItemsVisibleByDefault { get; set; }

        public Size ItemSize
        {
            get { return owner.TileSize; }
            set { owner.TileSize = value; }
        }
    }

    public class UltraListView : ListView, ISupportInitialize
    {
        private readonly UltraListViewItemSettings itemSettings = new UltraListViewItemSettings();
        private readonly UltraListViewMainColumn mainColumn = new UltraListViewMainColumn();
        private readonly UltraListViewSubItemColumnsCollection subItemColumns = new UltraListViewSubItemColumnsCollection();
        private readonly ViewSettingsList viewSettingsList = new ViewSettingsList();
        private readonly ViewSettingsTiles viewSettingsTiles;

        public UltraListView()
        {
            viewSettingsTiles = new ViewSettingsTiles(this);
            View = UltraListViewStyle.Tiles;
            OwnerDraw = true;
            FullRowSelect = true;
            HideSelection = false;
        }

        public UltraListViewItemSettings ItemSettings { get { return itemSettings; } }
        public UltraListViewMainColumn MainColumn { get { return mainColumn; } }
        public UltraListViewSubItemColumnsCollection SubItemColumns { get { return subItemColumns; } }
        public ViewSettingsList ViewSettingsList { get { return viewSettingsList; } }
        public ViewSettingsTiles ViewSettingsTiles { get { return viewSettingsTiles; } }

        public Appearance Appearance
        {
            // Set-only in this stub, unlike the library, where the control's appearance can also
            // be read.
            set { value.ApplyTo(this); }
        }

        public new UIElementBorderStyle BorderStyle
        {
            get { return base.BorderStyle == System.Windows.Forms.BorderStyle.None ? UIElementBorderStyle.None : UIElementBorderStyle.Solid; }
            set { base.BorderStyle = value == UIElementBorderStyle.None ? System.Windows.Forms.BorderStyle.None : System.Windows.Forms.BorderStyle.FixedSingle; }
        }

        public new UltraListViewStyle View
        {
            get { return base.View == System.Windows.Forms.View.Tile ? UltraListViewStyle.Tiles : base.View == System.Windows.Forms.View.Details ? UltraListViewStyle.Details : UltraListViewStyle.List; }
            set { base.View = value == UltraListViewStyle.Tiles ? System.Windows.Forms.View.Tile : value == UltraListViewStyle.Details ? System.Windows.Forms.View.Details : System.Windows.Forms.View.List; }
        }

        void ISupportInitialize.BeginInit() { }
        void ISupportInitialize.EndInit() { }

        // The item's text, then its sub-items in the order of their columns' tile positions.
        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            base.OnDrawItem(e);
            UltraListViewItem item = e.Item as UltraListViewItem;
            bool selected = e.Item.Selected;
            Rectangle bounds = base.View != System.Windows.Forms.View.Tile ? e.Bounds
                : new Rectangle(e.Bounds.Location, new Size(Math.Max(e.Bounds.Width, TileSize.Width), Math.Max(e.Bounds.Height, TileSize.Height)));
            using (Brush back = new SolidBrush(selected ? SystemColors.Highlight : BackColor)) e.Graphics.FillRectangle(back, bounds);
            Rectangle line = new Rectangle(bounds.X + 4, bounds.Y + 2, bounds.Width - 8, Font.Height);
            Appearance itemLook = item != null ? item.Appearance : null;
            DrawLine(e.Graphics, e.Item.Text, line, selected, itemLook, mainColumn.ItemAppearance);
            List<UltraListViewSubItemColumn> columns = subItemColumns.Items.OrderBy(c => c.VisiblePositionInTilesView).ToList();
            int lines = viewSettingsTiles.MaxLines > 0 ? viewSettingsTiles.MaxLines : int.MaxValue;
            for (int i = 1; i < e.Item.SubItems.Count && i < lines; i++)
            {
                line.Offset(0, Font.Height);
                Appearance columnLook = i - 1 < columns.Count ? columns[i - 1].SubItemAppearance : null;
                DrawLine(e.Graphics, e.Item.SubItems[i].Text, line, selected, null, columnLook);
            }
            if (e.Item.Focused) ControlPaint.DrawFocusRectangle(e.Graphics, bounds);
        }

        private void DrawLine(Graphics g, string text, Rectangle bounds, bool selected, Appearance own, Appearance column)
        {
            Color fore = selected ? SystemColors.HighlightText
                : own != null && !own.ForeColor.IsEmpty ? own.ForeColor : column != null && !column.ForeColor.IsEmpty ? column.ForeColor : ForeColor;
            Font font = own != null && own.FontData.Bold == DefaultableBoolean.True ? new Font(Font, FontStyle.Bold) : Font;
            TextRenderer.DrawText(g, text, font, bounds, fore, TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            if (font != Font) font.Dispose();
        }
    }
}
