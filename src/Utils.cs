using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Microsoft.Office.Interop.Excel;

namespace Excel4Cytetia
{
    public static class Utils
    {
        /// <summary>
        /// Each query of a sheet is one custom property of the worksheet, named with this prefix,
        /// holding the JSON of its EntityQueryWrapper. The property name is the wrapper's
        /// SheetProperty.
        /// </summary>
        private const string QueryPropertyPrefix = "CytetiaQuery";

        public delegate void BackGroundWork<T>(T arg);

        public static void ReportError(Exception ex)
        {
            MessageBox.Show(GetErrorMessage(ex.Message), "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        /// <summary>
        /// Excel is not interactive while a cell is being edited or a dialog is open.
        /// </summary>
        public static bool CheckInteractive()
        {
            if (Globals.ThisAddIn.Application.Interactive)
                return true;
            MessageBox.Show("Excel is busy. Please finish editing the cell and try again.", "Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        public static bool CheckWorkbook()
        {
            if (Globals.ThisAddIn.Application.ActiveWorkbook != null)
                return true;
            MessageBox.Show("Please open a workbook first.", "Excel", MessageBoxButtons.OK, MessageBoxIcon.Information);
            return false;
        }

        /// <summary>
        /// The add-in's folder under the user's application data, with a trailing separator.
        /// </summary>
        public static string DataPath
        {
            get
            {
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Excel4Cytetia") + Path.DirectorySeparatorChar;
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// Protected for the current user, as Base64. Null and empty text pass through.
        /// </summary>
        public static string Encrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Convert.ToBase64String(ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser));
        }

        public static string Decrypt(string text)
        {
            if (string.IsNullOrEmpty(text))
                return text;
            return Encoding.UTF8.GetString(ProtectedData.Unprotect(Convert.FromBase64String(text), null, DataProtectionScope.CurrentUser));
        }

        /// <summary>
        /// The innermost message without exception type names and stack trace:
        /// "System.Web.Services.Protocols.SoapException: Server was unable to process request. --->
        /// System.Exception: Wrong password\n   at ..." gives "Wrong password".
        /// </summary>
        public static string GetErrorMessage(string msg)
        {
            if (string.IsNullOrEmpty(msg))
                return msg;
            int arrow = msg.LastIndexOf("--->", StringComparison.Ordinal);
            if (arrow >= 0)
                msg = msg.Substring(arrow + 4);
            msg = Regex.Replace(msg, @"^\s*[\w.]*Exception:\s*", "");
            Match stack = Regex.Match(msg, @"\r?\n\s*(at |--- End of)");
            if (stack.Success)
                msg = msg.Substring(0, stack.Index);
            return msg.Trim();
        }

        public static Worksheet GetActiveWorkSheet()
        {
            return Globals.ThisAddIn.Application.ActiveSheet as Worksheet;
        }

        public static Workbook GetActiveWorkBook()
        {
            return Globals.ThisAddIn.Application.ActiveWorkbook;
        }

        private static List<CustomProperty> QueryProperties(Worksheet ws)
        {
            List<CustomProperty> props = new List<CustomProperty>();
            foreach (CustomProperty p in ws.CustomProperties)
            {
                if (p.Name.StartsWith(QueryPropertyPrefix, StringComparison.Ordinal))
                    props.Add(p);
            }
            return props;
        }

        /// <summary>
        /// The sheet's queries in their stored order, or null when it has none.
        /// </summary>
        public static List<EntityQueryWrapper> ReadWorkSheetQueries(Worksheet ws)
        {
            List<EntityQueryWrapper> queries = new List<EntityQueryWrapper>();
            foreach (CustomProperty p in QueryProperties(ws))
            {
                EntityQueryWrapper q = Convert.ToString(p.Value).FromJson<EntityQueryWrapper>();
                q.SheetProperty = p.Name;
                queries.Add(q);
            }
            return queries.Count > 0 ? queries : null;
        }

        /// <summary>
        /// Stores the query under its SheetProperty, replacing that entry in place. A query with no
        /// SheetProperty is new on the sheet and is named after its account, so a sheet holds one
        /// query per account, as the query form keeps them. A query whose type was cleared in the
        /// form is removed from the sheet instead.
        /// </summary>
        public static void SetWorkSheetQuery(Worksheet ws, EntityQueryWrapper q)
        {
            if (q.SheetProperty == null)
                q.SheetProperty = QueryPropertyPrefix + q.AccountId;
            CustomProperty existing = QueryProperties(ws).FirstOrDefault(p => p.Name == q.SheetProperty);
            if (q.Query == null || string.IsNullOrEmpty(q.Query.TypeName))
            {
                if (existing != null)
                    existing.Delete();
                return;
            }
            if (existing != null)
                existing.Value = q.ToJson();
            else
                ws.CustomProperties.Add(q.SheetProperty, q.ToJson());
        }

        public static void ClearQuery(Worksheet ws, EntityQueryWrapper q)
        {
            foreach (CustomProperty p in QueryProperties(ws).Where(p => p.Name == q.SheetProperty))
            {
                p.Delete();
            }
        }

        /// <summary>
        /// Removes every query of the sheet; false when there was none.
        /// </summary>
        public static bool DeleteWorkSheetQuery(Worksheet ws)
        {
            List<CustomProperty> props = QueryProperties(ws);
            foreach (CustomProperty p in props)
            {
                p.Delete();
            }
            return props.Count > 0;
        }

        /// <summary>
        /// Only queries with a resolved account, a type and not left out of the run are active.
        /// </summary>
        public static bool IsQueryActive(EntityQueryWrapper q)
        {
            return q.Account != null && !q.NotIncluded && q.Query != null && !string.IsNullOrEmpty(q.Query.TypeName);
        }

        public static EntityQueryWrapper GetFirstActiveQuery(List<EntityQueryWrapper> queries)
        {
            return queries.FirstOrDefault(q => IsQueryActive(q));
        }

        public static void CheckResponseStatus(Result res)
        {
            if (!res.Success)
                throw new Exception(res.Error != null ? res.Error.Message : res.ToString());
        }

        public static void RefreshAllWorkSheetPivotTables()
        {
            Workbook wb = GetActiveWorkBook();
            if (wb == null)
                return;
            foreach (Worksheet ws in wb.Worksheets)
            {
                PivotTables pivotTables = (PivotTables)ws.PivotTables(Type.Missing);
                for (int i = 1; i <= pivotTables.Count; i++)
                {
                    pivotTables.Item(i).RefreshTable();
                }
            }
        }

        /// <summary>
        /// How many sheets already carry this name, plain or with a "(n)" suffix.
        /// </summary>
        public static int NameInUse(string typeName)
        {
            int count = 0;
            foreach (Worksheet ws in GetActiveWorkBook().Worksheets)
            {
                if (ws.Name == typeName || ws.Name.StartsWith(typeName + "(", StringComparison.Ordinal) || ws.Name.StartsWith(typeName + " (", StringComparison.Ordinal))
                    count++;
            }
            return count;
        }

        public static int GetColumnCount(FieldType? type)
        {
            return type == FieldType.Duration || type == FieldType.Money ? 2 : 1;
        }

        public static DateTime StartOfDay(this DateTime date)
        {
            return date.Date;
        }

        public static DateTime EndOfDay(DateTime date)
        {
            return date.Date.AddDays(1).AddTicks(-1);
        }

        public static DateTime JustDate(DateTime date)
        {
            return date.Date;
        }

        /// <summary>
        /// The reference date (today in the organization's time when a signed-in account is given,
        /// else this machine's today) moved by count units. Fixed_Date returns the fixed date.
        /// </summary>
        public static DateTime CalculateCustomDate(int count, CustomDateUnits unit, CustomDateReferences from, DateTime fixedDate, LoginComponent account)
        {
            if (from == CustomDateReferences.Fixed_Date)
                return fixedDate;

            bool orgTime = account != null && account.IsLoggedIn;
            DateTime today = orgTime ? DateTime.UtcNow.AddMinutes(account.OrgUTCOffset).Date : DateTime.Today;
            DateTime date;
            switch (from)
            {
                case CustomDateReferences.Start_Of_Week:
                    int weekStart = orgTime && account.CalendarInfo != null ? (int)account.CalendarInfo.WeekStartsOn : 0;
                    date = today.AddDays(-(((int)today.DayOfWeek - weekStart + 7) % 7));
                    break;
                case CustomDateReferences.Start_Of_Month:
                    date = new DateTime(today.Year, today.Month, 1);
                    break;
                case CustomDateReferences.Start_Of_Quarter:
                    date = new DateTime(today.Year, today.Month - (today.Month - 1) % 3, 1);
                    break;
                case CustomDateReferences.Start_Of_Year:
                    date = new DateTime(today.Year, 1, 1);
                    break;
                default:
                    date = today;
                    break;
            }

            switch (unit)
            {
                case CustomDateUnits.Weeks:
                    return date.AddDays(7 * count);
                case CustomDateUnits.Months:
                    return date.AddMonths(count);
                case CustomDateUnits.Years:
                    return date.AddYears(count);
                default:
                    return date.AddDays(count);
            }
        }

        /// <summary>
        /// Runs the work on a thread-pool thread; the caller marshals any UI update itself.
        /// </summary>
        public static void DoInBackGround(BackGroundWork<object> work, object arg)
        {
            ThreadPool.QueueUserWorkItem(delegate { work(arg); });
        }
    }
}
