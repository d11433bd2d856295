// Stand-in for Infragistics.Win.UltraWinGrid.ExcelExport.UltraGridExcelExporter: writes the visible
// columns of a grid's band 0 (header captions, which a HeaderCellExporting handler may change for
// the file only), its filtered-in rows in display order and its summaries into a new worksheet.
using System;
using System.Collections.Generic;
using System.Linq;
using Infragistics.Excel;

namespace Infragistics.Win.UltraWinGrid.ExcelExport
{
    public delegate void HeaderCellExportingEventHandler(object sender, HeaderCellExportingEventArgs e);

    public class HeaderCellExportingEventArgs : EventArgs
    {
        internal HeaderCellExportingEventArgs(HeaderBase gridHeader) { GridHeader = gridHeader; }
        public HeaderBase GridHeader { get; private set; }
    }

    public class UltraGridExcelExporter
    {
        public event HeaderCellExportingEventHandler HeaderCellExporting;

        public Workbook Export(UltraGrid grid, Workbook workbook)
        {
            Workbook.Worksheet sheet = workbook.AddWorksheet("Sheet1");
            UltraGridBand band = grid.DisplayLayout.Bands[0];
            List<UltraGridColumn> columns = band.Columns.Ordered().Where(c => !c.Hidden).ToList();
            for (int i = 0; i < columns.Count; i++)
            {
                HeaderBase header = new HeaderBase(columns[i]) { Caption = columns[i].Header.Caption };
                if (HeaderCellExporting != null) HeaderCellExporting(this, new HeaderCellExportingEventArgs(header));
                sheet.SetCell(0, i, header.Caption, true);
                sheet.SetColumnWidth(i, columns[i].Width * 3 / 4);
            }
            UltraGridRow[] rows = grid.Rows.GetFilteredInNonGroupByRows();
            for (int r = 0; r < rows.Length; r++)
                for (int i = 0; i < columns.Count; i++)
                {
                    UltraGridCell cell = rows[r].Cells[columns[i]];
                    sheet.SetCell(r + 1, i, columns[i].ValueList != null ? cell.Text : cell.Value, false);
                }
            if (band.Summaries.Count > 0)
                for (int i = 0; i < columns.Count; i++)
                {
                    string text = string.Join(" ", band.Summaries.Where(s => s.SourceColumn == columns[i]).Select(s => s.GetText(rows)));
                    if (text.Length > 0) sheet.SetCell(rows.Length + 1, i, text, true);
                }
            return workbook;
        }
    }
}
