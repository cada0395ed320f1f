/*
 * Hooks Excel events for the add-in: opening a workbook runs its queries marked to refresh on
 * open, and double-clicking a cell showing the ViewInCytetia text with a comment opens the linked
 * record. InternalStartup attaches Startup, whose handler subscribes both Excel events. The
 * double-click picks the account from the sheet's first active query, else the default account,
 * and signs it in if needed. One AddInUtilities instance is created on first request and returned
 * for COM automation.
 */
using System.Collections.Generic;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Excel = Microsoft.Office.Interop.Excel;

namespace Excel4Cytetia
{
    public partial class ThisAddIn
    {
        private AddInUtilities utilities;

        private void ThisAddIn_Startup(object sender, System.EventArgs e)
        {
            this.Application.WorkbookOpen += new Excel.AppEvents_WorkbookOpenEventHandler(Application_WorkbookOpen);
            this.Application.SheetBeforeDoubleClick += new Excel.AppEvents_SheetBeforeDoubleClickEventHandler(Application_SheetBeforeDoubleClick);
        }

        private void ThisAddIn_Shutdown(object sender, System.EventArgs e)
        {
        }

        private void Application_WorkbookOpen(Excel.Workbook Wb)
        {
            // Only the queries marked to refresh on open run.
            QueryComponent.RefreshQueries(true, Wb);
        }

        private void Application_SheetBeforeDoubleClick(object Sh, Excel.Range Target, ref bool Cancel)
        {
            // Other cells keep Excel's normal double-click, since Cancel stays false.
            if ((string)Target.Text != QueryComponent.ViewInCytetia || Target.Comment == null)
            {
                return;
            }
            // The comment holds the record's link after a leading ';'.
            string baseLink = Target.Comment.Text().Substring(1);

            List<EntityQueryWrapper> queries = Utils.ReadWorkSheetQueries((Excel.Worksheet)Sh);
            // ReadWorkSheetQueries returns null for a sheet without queries, and
            // GetFirstActiveQuery can still return null when none is active.
            EntityQueryWrapper query = queries != null ? Utils.GetFirstActiveQuery(queries) : null;
            LoginComponent account = query != null ? query.Account : CytetiaAccounts.DefaultAccount;
            if (!account.IsLoggedIn)
            {
                account.Login();
            }
            string link = account.QueryObject.GetCytetiaLink(baseLink);
            // With no link nothing opens, yet the double-click is still cancelled below.
            if (link != null)
            {
                if (CytetiaAccounts.HighSecurity)
                {
                    // Re-enter credentials: open the record on the same site without the sign-in part.
                    link = new System.Uri(new System.Uri(link), baseLink).ToString();
                }
                System.Diagnostics.Process.Start(link);
            }
            // Keeps Excel from entering edit mode on the cell.
            Cancel = true;
        }

        protected override object RequestComAddInAutomationService()
        {
            // Created lazily, so every later request returns the same instance.
            if (utilities == null)
            {
                utilities = new AddInUtilities();
            }
            return utilities;
        }

        #region VSTO generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InternalStartup()
        {
            this.Startup += new System.EventHandler(ThisAddIn_Startup);
            this.Shutdown += new System.EventHandler(ThisAddIn_Shutdown);
        }

        #endregion
    }
}
