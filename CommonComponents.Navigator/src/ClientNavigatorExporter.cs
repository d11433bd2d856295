using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Excel;
using Infragistics.Win.UltraWinGrid.ExcelExport;


namespace CommonComponents.Navigator
{
    /// <summary>
    /// Предоставляет возможности для сохранения информации грида навигатора в форматах: Excel, Word и т.п. 
    /// </summary>
    public sealed class ClientNavigatorExporter
    {
        /// <summary>
        /// Имена столбцов, который необходимо экспортировать скрытыми
        /// </summary>
        public List<string> HiddenColumns { get; private set; }

        private UltraGridExcelExporter excelExporter;
        private UltraGrid exportGrid;
        private List<DisplaySettings> columnSettings;

        /// <summary>
        /// Column settings are indexed by grid column index while exporting, so the list has to
        /// follow the grid's column order.
        /// </summary>
        public ClientNavigatorExporter(UltraGrid grid, List<DisplaySettings> columnSettings)
        {
            exportGrid = grid;
            this.columnSettings = columnSettings;

            HiddenColumns = new List<string>();

            excelExporter = new UltraGridExcelExporter();
            excelExporter.HeaderCellExporting
                += excelExporter_HeaderCellExporting;
        }

        /// <summary>
        /// Выгружает информацию в заданном формате из текущего грида
        /// </summary>
        public void Export(ExportFormats format)
        {
            switch (format)
            {
                case ExportFormats.Excel:
                    ExportToExcel();
                    break;
            }
        }

        /// <summary>
        /// Выгрузка данных в Excel
        /// </summary>
        private void ExportToExcel()
        {
            PrepareHiddenColumns(true);

            Workbook book = new Workbook();

            excelExporter.Export(exportGrid, book);

            // The temp file created by GetTempFileName stays on disk; only the renamed .xls path
            // is written.
            string path = Path.GetTempFileName().Replace(".tmp", ".xls");
            book.Save(path);

            // /r opens the workbook read-only; Excel.exe has to be resolvable through the system
            // path.
            ProcessStartInfo info = new ProcessStartInfo("Excel.exe", string.Format("/r \"{0}\"", path));
            Process.Start(info);

            // Runs only when the export and launch succeed; an exception above leaves the listed
            // columns hidden.
            PrepareHiddenColumns(false);
        }

        private void excelExporter_HeaderCellExporting(object sender, HeaderCellExportingEventArgs e)
        {
            // Headers are taken from the captions of the settings whose name matches the column key.
            DisplaySettings settings = columnSettings.Find(s => s.Name == e.GridHeader.Column.Key);
            if (settings != null)
                e.GridHeader.Caption = settings.Caption;
        }

        /// <summary>
        /// Скрывает или снова показывает столбцы из HiddenColumns на время выгрузки
        /// </summary>
        private void PrepareHiddenColumns(bool hide)
        {
            // With no listed columns the grid layout is never touched.
            if (HiddenColumns.Count == 0)
            {
                return;
            }

            ColumnsCollection cols = exportGrid.DisplayLayout.Bands[0].Columns;

            foreach (string columnKey in HiddenColumns)
            {
                // Keys missing from band 0 are skipped instead of throwing.
                if (cols.Exists(columnKey))
                {
                    cols[columnKey].Hidden = hide;
                }
            }
        }
    }
}
