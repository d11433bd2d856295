// Stand-in for Infragistics.Excel.Workbook: worksheets of typed cells, saved as an Excel 2003 XML
// spreadsheet (SpreadsheetML), which Excel and LibreOffice open and which needs no Office to write;
// a bool is written as 1 or 0 shown as TRUE or FALSE, since LibreOffice drops the Boolean cell type.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace Infragistics.Excel
{
    public class Workbook
    {
        private const string Ns = "urn:schemas-microsoft-com:office:spreadsheet";
        private readonly List<Worksheet> worksheets = new List<Worksheet>();

        internal Worksheet AddWorksheet(string name)
        {
            Worksheet sheet = new Worksheet(name);
            worksheets.Add(sheet);
            return sheet;
        }

        /// <summary>
        /// Unlike Infragistics, whose Save writes a binary Excel workbook, this writes XML text
        /// whatever extension the file name has, and Excel warns on opening a name ending in .xls
        /// that holds such text.
        /// </summary>
        public void Save(string fileName)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true };
            using (XmlWriter w = XmlWriter.Create(fileName, settings))
            {
                w.WriteStartDocument();
                w.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                w.WriteStartElement("Workbook", Ns);
                w.WriteAttributeString("xmlns", "ss", null, Ns);
                w.WriteStartElement("Styles", Ns);
                WriteStyle(w, "bold", true, null);
                WriteStyle(w, "date", false, "General Date");
                WriteStyle(w, "bool", false, "\"TRUE\";\"TRUE\";\"FALSE\"");
                w.WriteEndElement();
                List<Worksheet> sheets = worksheets.Count > 0 ? worksheets : new List<Worksheet> { new Worksheet("Sheet1") };
                foreach (Worksheet sheet in sheets) sheet.Write(w);
                w.WriteEndElement();
            }
        }

        private static void WriteStyle(XmlWriter w, string id, bool bold, string numberFormat)
        {
            w.WriteStartElement("Style", Ns);
            w.WriteAttributeString("ID", Ns, id);
            if (bold)
            {
                w.WriteStartElement("Font", Ns);
                w.WriteAttributeString("Bold", Ns, "1");
                w.WriteEndElement();
            }
            if (numberFormat != null)
            {
                w.WriteStartElement("NumberFormat", Ns);
                w.WriteAttributeString("Format", Ns, numberFormat);
                w.WriteEndElement();
            }
            w.WriteEndElement();
        }

        internal class Worksheet
        {
            private readonly string name;
            private readonly List<int> widths = new List<int>();
            private readonly SortedDictionary<int, SortedDictionary<int, KeyValuePair<object, bool>>> rows = new SortedDictionary<int, SortedDictionary<int, KeyValuePair<object, bool>>>();

            internal Worksheet(string name) { this.name = name; }

            /// <summary>
            /// The width is taken in points and written unchanged as the SpreadsheetML Column
            /// Width, while Infragistics' WorksheetColumn.Width counts 256ths of a character's
            /// width, so values on that scale come out far too wide here; columns skipped when the
            /// list grows stay 0 and are written with no Width.
            /// </summary>
            internal void SetColumnWidth(int column, int points)
            {
                while (widths.Count <= column) widths.Add(0);
                widths[column] = points;
            }

            internal void SetCell(int row, int column, object value, bool bold)
            {
                SortedDictionary<int, KeyValuePair<object, bool>> cells;
                if (!rows.TryGetValue(row, out cells)) rows.Add(row, cells = new SortedDictionary<int, KeyValuePair<object, bool>>());
                cells[column] = new KeyValuePair<object, bool>(value, bold);
            }

            internal void Write(XmlWriter w)
            {
                w.WriteStartElement("Worksheet", Ns);
                w.WriteAttributeString("Name", Ns, name);
                w.WriteStartElement("Table", Ns);
                foreach (int width in widths)
                {
                    w.WriteStartElement("Column", Ns);
                    if (width > 0) w.WriteAttributeString("Width", Ns, width.ToString(CultureInfo.InvariantCulture));
                    w.WriteEndElement();
                }
                foreach (KeyValuePair<int, SortedDictionary<int, KeyValuePair<object, bool>>> row in rows)
                {
                    w.WriteStartElement("Row", Ns);
                    w.WriteAttributeString("Index", Ns, (row.Key + 1).ToString(CultureInfo.InvariantCulture));
                    foreach (KeyValuePair<int, KeyValuePair<object, bool>> cell in row.Value)
                        WriteCell(w, cell.Key, cell.Value.Key, cell.Value.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
                w.WriteEndElement();
            }

            private static void WriteCell(XmlWriter w, int column, object value, bool bold)
            {
                w.WriteStartElement("Cell", Ns);
                w.WriteAttributeString("Index", Ns, (column + 1).ToString(CultureInfo.InvariantCulture));
                if (bold) w.WriteAttributeString("StyleID", Ns, "bold");
                else if (value is DateTime) w.WriteAttributeString("StyleID", Ns, "date");
                else if (value is bool) w.WriteAttributeString("StyleID", Ns, "bool");
                if (value != null && !(value is DBNull))
                {
                    string type, text;
                    if (value is DateTime) { type = "DateTime"; text = ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss.fff", CultureInfo.InvariantCulture); }
                    else if (value is bool) { type = "Number"; text = (bool)value ? "1" : "0"; }
                    else if (value is byte || value is short || value is int || value is long || value is float || value is double || value is decimal
                        || value is sbyte || value is ushort || value is uint || value is ulong)
                    { type = "Number"; text = Convert.ToString(value, CultureInfo.InvariantCulture); }
                    else { type = "String"; text = value.ToString(); }
                    w.WriteStartElement("Data", Ns);
                    w.WriteAttributeString("Type", Ns, type);
                    w.WriteString(text);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }
    }
}
