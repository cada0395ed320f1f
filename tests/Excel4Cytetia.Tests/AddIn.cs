using System;
using System.IO;
using System.Linq;
using CytetiaServer;
using Microsoft.Office.Tools;
using Microsoft.Office.Tools.Ribbon;
using Excel = Microsoft.Office.Interop.Excel;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace Excel4Cytetia.Tests
{
    /// <summary>
    /// The add-in loaded once per test run the way Excel loads it (it can be loaded once per process),
    /// pointed at the stand-in server on a free loopback port, with its data and settings in a fresh folder.
    /// </summary>
    public static class AddIn
    {
        public static readonly Server Server;
        public static readonly Excel.Application App;
        public static readonly AddInRuntime Runtime;

        static AddIn()
        {
            string home = Path.Combine(Path.GetTempPath(), "e4c-tests-" + Guid.NewGuid().ToString("N"));
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, "config"));
            Environment.SetEnvironmentVariable("XDG_DATA_HOME", Path.Combine(home, "data"));
            Server = Server.Start(0);
            Properties.Settings.Default.CustomAPIURL = Server.Url + "api/soap";
            App = new Excel.Application();
            Runtime = AddInRuntime.Load(typeof(ThisAddIn), App);
            App.Workbooks.Add();
        }

        public static Ribbon1 Ribbon { get { return (Ribbon1)Runtime.Ribbons[0]; } }

        public static T Control<T>(string label) where T : RibbonControl
        {
            return Ribbon.Tabs.SelectMany(t => t.Groups).SelectMany(g => g.Items).OfType<T>().First(c => c.Label == label);
        }

        /// <summary>Clicks a ribbon button as the user does.</summary>
        public static void Click(string label)
        {
            Control<RibbonButton>(label).PerformClick();
        }

        /// <summary>Logs the default account in through the add-in's own login, with the data file's first user.</summary>
        public static Logic.LoginComponent LogIn(string user = "alice", string password = "alice123")
        {
            var account = Logic.CytetiaAccounts.DefaultAccount;
            var res = account.Login(user, password, false, null);
            if (res.ResultCode != Logic.LoginComponent.LoginResults.Success)
            {
                throw new Exception(res.Message);
            }
            return account;
        }
    }
}
