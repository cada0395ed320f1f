// Stand-in for Excel's workbook file: the stand-in workbook saved as XML (XmlSerializer) with its sheets, cell values, comments and custom properties.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Microsoft.Office.Interop.Excel.FileFormat;

namespace Microsoft.Office.Interop.Excel
{
    /// <summary>
    /// Excel saves to its own workbook formats, but this stub writes and reads plain XmlSerializer
    /// XML that holds only the sheet names, the active sheet, cells with a value or comment, and
    /// custom properties, so a file saved by Excel cannot be opened here.
    /// </summary>
    internal static class WorkbookFile
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(WorkbookData));

        internal static void Write(Workbook wb, string path)
        {
            var data = new WorkbookData { ActiveSheet = wb.Worksheets.items.IndexOf(wb.activeSheet) + 1 };
            foreach (Worksheet ws in wb.Worksheets)
            {
                data.Sheets.Add(new SheetData
                {
                    Name = ws.Name,
                    Cells = ws.cells.Where(kv => kv.Value.Value != null || kv.Value.Comment != null)
                        .OrderBy(kv => kv.Key.Item1).ThenBy(kv => kv.Key.Item2)
                        .Select(kv => new CellData { Row = kv.Key.Item1, Column = kv.Key.Item2, Value = kv.Value.Value, Comment = kv.Value.Comment })
                        .ToList(),
                    Properties = ws.CustomProperties.items.Select(p => new PropertyData { Name = p.Name, Value = p.Value }).ToList()
                });
            }
            using (var stream = File.Create(path))
            {
                Serializer.Serialize(stream, data);
            }
        }

        internal static Workbook Read(Application application, string path)
        {
            WorkbookData data;
            using (var stream = File.OpenRead(path))
            {
                data = (WorkbookData)Serializer.Deserialize(stream);
            }
            var wb = new Workbook(application, Path.GetFileName(path));
            wb.SetFile(Path.GetFullPath(path));
            foreach (SheetData sheet in data.Sheets)
            {
                var ws = new Worksheet(wb, sheet.Name);
                wb.Worksheets.items.Add(ws);
                foreach (CellData cell in sheet.Cells)
                {
                    Cell c = ws.GetCell(cell.Row, cell.Column, true);
                    c.Value = cell.Value;
                    c.Comment = cell.Comment;
                }
                foreach (PropertyData property in sheet.Properties)
                {
                    ws.CustomProperties.Add(property.Name, property.Value);
                }
            }
            wb.Worksheets[data.ActiveSheet].Activate();
            return wb;
        }
    }
}

namespace Microsoft.Office.Interop.Excel.FileFormat
{
    [XmlRoot("Workbook")]
    public class WorkbookData
    {
        [XmlAttribute]
        public int ActiveSheet;
        [XmlElement("Sheet")]
        public List<SheetData> Sheets = new List<SheetData>();
    }

    public class SheetData
    {
        [XmlAttribute]
        public string Name;
        [XmlElement("Cell")]
        public List<CellData> Cells = new List<CellData>();
        [XmlElement("Property")]
        public List<PropertyData> Properties = new List<PropertyData>();
    }

    public class CellData
    {
        [XmlAttribute]
        public int Row;
        [XmlAttribute]
        public int Column;
        public string Comment;
        /// <summary>Written with its xsi:type (string, double, int, bool, dateTime, decimal...), so it reads back with its type.</summary>
        public object Value;
    }

    public class PropertyData
    {
        [XmlAttribute]
        public string Name;
        public object Value;
    }
}
