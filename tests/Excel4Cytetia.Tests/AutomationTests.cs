/*
 * Tests for the add-in's automation object (IAddInUtilities), the About dialog, the Change Log
 * button and the V2 SOAP client, all run against the test server. Each test checks that
 * AddIn.Runtime is up before anything reads the accounts. Login state lives in CytetiaAccounts and
 * is shared across tests, so tests that need a clean start first log out through the ribbon.
 * NewQuerySheet builds and runs a query onto a fresh sheet in the same order as the new-query
 * form. Dialogs answers each modal box on a timer while the ribbon click that opened it blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.ServiceModel;
using System.Windows.Forms;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.Logic;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;
using V2 = Excel4Cytetia.CytetiaServiceV2;

namespace Excel4Cytetia.Tests
{
    /// <summary>Workbook automation (IAddInUtilities), About, Change Log and the V2 client.</summary>
    public class AutomationTests
    {
        /// <summary>
        /// The runtime's AutomationObject is cast to the interface, so the tests go through the
        /// same surface an outside automation client would use.
        /// </summary>
        private static IAddInUtilities Utilities { get { return (IAddInUtilities)AddIn.Runtime.AutomationObject; } }

        /// <summary>
        /// xUnit builds a new instance for each test, so this check runs before every test in the
        /// class.
        /// </summary>
        public AutomationTests()
        {
            // The add-in (and its data folder) comes first, before anything reads the accounts.
            Assert.NotNull(AddIn.Runtime);
        }

        /// <summary>A query run on a new sheet the way NewQueryForm runs a new one.</summary>
        private static Excel.Worksheet NewQuerySheet(string type, params string[] fields)
        {
            // The query takes the organization id and name of the default account, which is logged
            // in at this point. The empty And keeps the where clause non-null even though the
            // query has no conditions.
            LoginComponent account = CytetiaAccounts.DefaultAccount;
            var q = new EntityQueryWrapper
            {
                Query = new EntityQuery { TypeName = type, Fields = fields, Where = new And { Conditions = new Condition[0] } },
                FieldNames = fields.ToDictionary(f => f),
                AccountId = account.OrgId,
                AccountName = account.OrgName,
                MaximumResults = 1000
            };
            // The order matters: create the sheet, prepare its result columns, set StartRow, then
            // run onto that sheet.
            Excel.Worksheet ws = QueryComponent.getNewWorkSheet(q);
            QueryComponent.PrepareResultColumns(new List<EntityQueryWrapper> { q }, ws);
            // StartRow belongs to the account's shared QueryObject rather than to the query, so it
            // is set again before every run. Row 2 puts the results under the heading row.
            account.QueryObject.StartRow = 2;
            // The sheet is passed explicitly. RunQuery must report success, or the helper fails
            // the test before any cell is read.
            Assert.True(account.QueryObject.RunQuery(q, true, QueryScenario.Executing_Query, ws));
            return ws;
        }

        private static object Cell(Excel.Worksheet ws, string address)
        {
            // Through Excel interop, an empty cell reads back as null, which the RefreshAll check
            // relies on.
            return ws.Range[address].Value;
        }

        /// <summary>
        /// The Logout button asks for confirmation first. The step presses OK so that the click can
        /// return, and disposing Dialogs stops its timer afterwards.
        /// </summary>
        private static void LogOutByRibbon()
        {
            using (new Dialogs(f => Dialogs.Press(f, "OK")))
            {
                AddIn.Click("Logout");
            }
        }

        [Fact]
        public void Automation_LogsInAndRefreshesSheets()
        {
            // Starting logged out makes the first LoggedIn check independent of earlier tests.
            LogOutByRibbon();
            IAddInUtilities u = Utilities;
            Assert.False(u.LoggedIn());

            // A wrong password comes back as a message string, not as an exception. Success is the
            // empty string.
            Assert.Equal("Invalid user name or password", u.Login("alice", "wrong"));
            Assert.False(u.LoggedIn());
            Assert.Equal("", u.Login("alice", "alice123"));
            Assert.True(u.LoggedIn());

            // A workbook of its own, so that Refresh All meets only these sheets.
            AddIn.App.Workbooks.Add();
            // The finally block puts the first workbook back in front even when an assertion
            // fails. The added workbook stays open.
            try
            {
                // The projects sheet is created last, so it is the current sheet when
                // RefreshCurrent runs.
                Excel.Worksheet customers = NewQuerySheet("Customer", "Name", "Employees");
                Excel.Worksheet projects = NewQuerySheet("Project", "Name");
                Assert.Equal("Acme Corporation", Cell(customers, "A2"));
                Assert.Equal("Website Relaunch", Cell(projects, "A2"));

                customers.Range["A2"].Value = "x";
                projects.Range["A2"].Value = "x";
                // Both A2 cells were overwritten, but only the current (projects) sheet gets its
                // value back. The customers sheet keeps "x".
                Assert.Equal("", u.RefreshCurrent());
                Assert.Equal("Website Relaunch", Cell(projects, "A2"));
                Assert.Equal("x", Cell(customers, "A2"));

                // Passing the sheet object refreshes that sheet even though it is not the current
                // one.
                Assert.Equal("", u.RefreshSheet(customers));
                Assert.Equal("Acme Corporation", Cell(customers, "A2"));

                customers.Range["A2"].Value = "x";
                projects.Range["B3"].Value = "y";
                // The projects query has a single column, yet the stray "y" in B3 is gone
                // afterwards. The refresh therefore clears the sheet's cells, not only the result
                // cells it rewrites.
                Assert.Equal("", u.RefreshAll(false));
                Assert.Equal("Acme Corporation", Cell(customers, "A2"));
                Assert.Null(Cell(projects, "B3"));

                // An argument that is not a worksheet yields a non-empty message instead of an
                // exception.
                Assert.NotEqual("", u.RefreshSheet("not a sheet"));
            }
            finally
            {
                AddIn.App.Workbooks[1].Activate();
            }
        }

        [Fact]
        public void DefaultLogin_SilentLogsInOnlyARememberedAccount()
        {
            // With nothing remembered, the silent call must neither log in nor open any form.
            LogOutByRibbon();
            IAddInUtilities u = Utilities;
            using (var d = new Dialogs())
            {
                // Nothing remembered: silent means no login form either.
                Assert.Equal("Not logged in", u.DefaultLogin(true));
                Assert.Empty(d.Seen);
            }
            Assert.False(u.LoggedIn());

            // What the accounts file gives back on the next start when the password is remembered.
            AccountService service = CytetiaAccounts.DefaultService;
            // These four assignments reproduce what the accounts file yields when a password is
            // remembered. SecuritySetOn is set to now so that the remembered period has not run
            // out. A new LoginComponent gives a component that is not yet logged in.
            service.UserName = "alice";
            service.Password = "alice123";
            service.SecuritySetOn = DateTime.Now.ToString();
            service.account = new LoginComponent(service);

            // This time the silent default login succeeds from the stored credentials, with no
            // form.
            Assert.Equal("", u.DefaultLogin(true));
            Assert.True(u.LoggedIn());
            Assert.Equal("Alice Adams", CytetiaAccounts.DefaultAccount.UserDisplayName);
        }

        [Fact]
        public void About_ShowsNameAndVersion_ChangeLogReachesProcessStart()
        {
            Assembly addIn = typeof(ThisAddIn).Assembly;
            string[] labels = null;
            using (new Dialogs(f =>
            {
                // The labels are read while the About form is still open, and then OK closes it so
                // that the click returns.
                labels = new[] { "lblTitle", "lblVersion", "lblBuild" }.Select(n => Dialogs.Find<Label>(f, n).Text).ToArray();
                Dialogs.Press(f, "OK");
            }))
            {
                AddIn.Click("About");
            }
            // The expected text comes from the add-in assembly's title attribute, from
            // LoginComponent.Version and from the assembly's own version.
            Assert.Equal(new[]
            {
                addIn.GetCustomAttribute<AssemblyTitleAttribute>().Title,
                "Version " + LoginComponent.Version,
                "Build " + addIn.GetName().Version
            }, labels);

            // No browser here: the start of the link fails inside Process.Start, called by the button's handler.
            var ex = Assert.Throws<Win32Exception>(() => AddIn.Click("Change Log"));
            // In a StackTrace built from an exception, the first frame is the deepest one. The
            // frame after Process.Start(string) is therefore its caller.
            MethodBase[] frames = new StackTrace(ex).GetFrames().Select(f => f.GetMethod()).ToArray();
            // Searching for Process.Start by its method, instead of taking frame 0, tolerates the
            // framework frames the failure passes through inside Start.
            int start = Array.IndexOf(frames, typeof(Process).GetMethod("Start", new[] { typeof(string) }));
            Assert.True(start >= 0);
            Assert.Equal("btnChangeLog_Click", frames[start + 1].Name);
        }

        [Fact]
        public void V2Client_LogsInReadsServerAndLogsOut()
        {
            // The V2 endpoint is the test server's base URL with "api/soap" appended, reached over
            // a plain BasicHttpBinding.
            string url = AddIn.Server.Url + "api/soap";
            var options = new V2.LoginOptions { PartnerId = "YOUR_PARTNER_ID", ApplicationId = "YOUR_APPLICATION_ID", ClientVersion = "1.0" };
            var client = new V2.CytetiaClient(new BasicHttpBinding(), new EndpointAddress(url));
            try
            {
                V2.LoginResult result;
                // Login returns the session header and hands back the LoginResult through the out
                // parameter.
                V2.SessionHeader session = client.Login("bob", "bob123", options, out result);
                Assert.True(result.Success);
                Assert.Equal("U2", result.UserId);
                Assert.Equal("ORG2", result.OrganizationId);
                // The session ID from the V2 header is looked up through the server's
                // SessionHeader type, so both clients share one session store.
                Assert.Equal("Bob Brown", (string)AddIn.Server.GetSession(new SessionHeader { ID = session.ID }).User["Name"]);

                // The server definition reports back the endpoint the client called.
                Assert.Equal(url, client.GetServerDefinition(session, "bob", "bob123", options).ServerLocation);

                client.Logout(session);
                // After Logout, the server no longer knows the session ID and the lookup throws.
                Assert.ThrowsAny<Exception>(() => AddIn.Server.GetSession(new SessionHeader { ID = session.ID }));

                // A wrong password reaches the V2 client as a FaultException that carries the
                // server's message, not as a result with Success false.
                var fault = Assert.ThrowsAny<FaultException>(() => client.Login("bob", "wrong", options, out result));
                Assert.Equal("Invalid user name or password", fault.Message);
            }
            finally
            {
                // The channel is aborted, never closed, so cleanup in the finally block does not
                // throw on a faulted channel.
                client.Abort();
            }
        }
    }
}
