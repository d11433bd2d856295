// Stand-in for Microsoft Excel, which the navigator's export (ClientNavigatorExporter) starts as
// "Excel.exe /r <workbook>" from the client's folder: it hands the workbook on to LibreOffice
// (/r: a read-only view) when that is installed, else prints where the workbook is.
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;

static class Excel
{
    static int Main(string[] args)
    {
        string path = args.LastOrDefault(a => a != "/r");
        if (path == null)
        {
            Console.Error.WriteLine("Excel.exe [/r] <workbook>");
            return 1;
        }
        try
        {
            Process.Start(new ProcessStartInfo("soffice", (args.Contains("/r") ? "--view " : "") + "\"" + path + "\"") { UseShellExecute = false });
        }
        catch (Win32Exception)
        {
            Console.WriteLine("No spreadsheet program here; the workbook is " + path);
        }
        return 0;
    }
}
