/*
 * Tests for login, logout, account management, remembered passwords and federated sign-in, driven
 * mostly through ribbon clicks while Dialogs answers each modal form in the order it appears. The
 * constructor and Dispose bracket every test. Each test starts with multiple accounts off and all
 * accounts cleared, and ends with the remembered password off, its period at seven days, and the
 * default account logged in again. Restart reruns the static initializer of CytetiaAccounts, so
 * the accounts file is read back as on a new start. The remaining helpers fill the login fields,
 * pick rows in the account manager and click link labels.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Windows.Forms;
using Excel4Cytetia.Logic;
using Excel4Cytetia.oAuth;
using Xunit;

namespace Excel4Cytetia.Tests
{
    /// <summary>
    /// Login, logout, accounts and federated sign-in, as the user runs them from the ribbon (data file: alice in
    /// ORG1 "Northwind Works" number 4711, bob in ORG2 "Southwind Studio").
    /// </summary>
    public class LoginTests : IDisposable
    {
        /// <summary>
        /// The login form asks this each time the remembered-password period changes. One test
        /// expects it once per change.
        /// </summary>
        private const string ReEnter = "You'll have to re-enter your password. Continue?";

        /// <summary>
        /// xUnit creates a fresh instance per test, so every test begins logged out.
        /// </summary>
        public LoginTests()
        {
            Assert.NotNull(AddIn.Runtime);
            LoggedOut();
        }

        /// <summary>Leaves the default account logged in as alice with multiple accounts off.</summary>
        public void Dispose()
        {
            // Resetting the remember settings before logging back in means the next test's stored
            // account does not keep a remembered password.
            CytetiaAccounts.RememberPassword = false;
            CytetiaAccounts.RememberPasswordFor = "7";
            LoggedOut();
            AddIn.LogIn();
        }

        private static void LoggedOut()
        {
            // Multiple accounts are turned off before ClearAll, so that later lookups go through
            // the single default account.
            CytetiaAccounts.EnableMultipleAccounts = false;
            CytetiaAccounts.ClearAll();
        }

        /// <summary>A new start of the add-in as far as the accounts go: the accounts file is read again.</summary>
        private static void Restart()
        {
            // Invoking TypeInitializer with no target runs the static constructor again. Static
            // state is rebuilt from the accounts file, and earlier in-memory accounts are
            // replaced.
            typeof(CytetiaAccounts).TypeInitializer.Invoke(null, null);
        }

        private static string Greeting
        {
            // A hidden label reads as null, which is how the tests see the logged-out state.
            get { return AddIn.Ribbon.lblUserName.Visible ? AddIn.Ribbon.lblUserName.Label : null; }
        }

        private static AccountService Account(string id, bool active)
        {
            // The service gets a LoginComponent built over it, so it behaves like a stored account
            // that is not logged in.
            var service = new AccountService { Id = id, Active = active };
            service.account = new LoginComponent(service);
            return service;
        }

        private static void ClickLink(Form form, string name)
        {
            var link = Dialogs.Find<LinkLabel>(form, name);
            // LinkLabel has no public way to click a link. Calling the protected OnLinkClicked
            // with the first link raises LinkClicked as a mouse click would.
            typeof(LinkLabel).GetMethod("OnLinkClicked", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(link, new object[] { new LinkLabelLinkClickedEventArgs(link.Links[0]) });
        }

        private static void Fill(Form login, string user, string password)
        {
            Dialogs.Find<TextBox>(login, "tbUser").Text = user;
            Dialogs.Find<TextBox>(login, "tbPassword").Text = password;
        }

        private static void Select(Form manage, string userName)
        {
            // Every row is assigned, so rows that do not match are deselected and at most the
            // matching ones stay selected.
            foreach (ListViewItem item in Dialogs.Find<ListView>(manage, "lvAccounts").Items)
            {
                item.Selected = ((AccountService)item.Tag).UserName == userName;
            }
        }

        /// <summary>Notes whether the LoggingIn splash gets any message while it is up.</summary>
        private sealed class SplashWatch : IMessageFilter
        {
            public bool Seen;

            /// <summary>
            /// The filter sees each message of the UI thread's loop. Returning false passes every
            /// message on unchanged, and Seen stays true once any message targets a control on a
            /// LoggingIn form.
            /// </summary>
            public bool PreFilterMessage(ref Message m)
            {
                Control c = Control.FromHandle(m.HWnd);
                Seen |= c != null && c.FindForm() is LoggingIn;
                return false;
            }
        }

        [Fact]
        public void CustomApiUrl_ShowsAndHidesRestoreConnection()
        {
            // The same URL is written back in the finally block, so later tests keep reaching the
            // test server even if an assertion fails.
            string url = AddIn.Server.Url + "api/soap";
            try
            {
                using (new Dialogs(f => { Dialogs.Find<TextBox>(f, "txtApiUrl").Text = ""; Dialogs.Press(f, "OK"); }))
                {
                    // An empty API URL through Restore Connection clears the custom setting and
                    // hides that button.
                    AddIn.Click("Restore Connection");
                }
                Assert.False(AddIn.Ribbon.btnRestoreConnection.Visible);
                Assert.Equal("", Properties.Settings.Default.CustomAPIURL);

                using (new Dialogs(f => { Dialogs.Find<TextBox>(f, "txtApiUrl").Text = url; Dialogs.Press(f, "OK"); }))
                {
                    // Entering a URL in Settings stores it and makes Restore Connection visible.
                    // Logging in must still work against that URL.
                    AddIn.Click("Settings");
                }
                Assert.True(AddIn.Ribbon.btnRestoreConnection.Visible);
                Assert.Equal(url, Properties.Settings.Default.CustomAPIURL);
                Assert.True(AddIn.LogIn().IsLoggedIn);
            }
            finally
            {
                Properties.Settings.Default.CustomAPIURL = url;
            }
        }

        [Fact]
        public void Login_GreetsAndIsReadBackAfterRestart()
        {
            var splash = new SplashWatch();
            // The filter is added before the click and removed after it, so it only records
            // messages sent while the login runs.
            Application.AddMessageFilter(splash);
            using (var d = new Dialogs(f =>
            {
                Fill(f, "alice", "alice123");
                Dialogs.Find<CheckBox>(f, "cbSavePass").Checked = true;
                // Picking the month period is expected to store "30" as RememberPasswordFor.
                Dialogs.Find<RadioButton>(f, "rbMonth").PerformClick();
                Dialogs.Press(f, "OK");
            }))
            {
                AddIn.Click("Login");
                // Only the login form counts as a dialog here. The splash, which is recorded
                // separately by the filter, is not one of them.
                Assert.Single(d.Seen);
            }
            Application.RemoveMessageFilter(splash);
            Assert.True(splash.Seen);
            Assert.Equal("Hi Alice Adams", Greeting);
            string file = Utils.DataPath + "accounts";
            // The accounts file holds the organization name as a quoted string after a saved
            // login.
            Assert.Contains("\"Northwind Works\"", File.ReadAllText(file));
            Assert.Equal("30", CytetiaAccounts.RememberPasswordFor);

            Restart();
            AccountService service = CytetiaAccounts.DefaultService;
            Assert.Equal("alice", service.UserName);
            Assert.Equal("alice123", service.Password);
            // After the restart the remembered password is read back, but the account starts
            // logged out. Login(false, false) then logs in from the stored values.
            Assert.False(service.account.IsLoggedIn);
            service.account.Login(false, false);
            Assert.True(service.account.IsLoggedIn);
            Assert.Equal("Alice Adams", service.account.UserDisplayName);
        }

        [Fact]
        public void LoginForm_EmptyFieldsAndWrongPassword_ShowTheirMessages()
        {
            // loggedIn starts true, so the final assertion only passes if the step really read
            // false while the form was open.
            bool loggedIn = true;
            using (var d = new Dialogs(
                f =>
                {
                    // Pressing OK with empty fields opens the first message box, answered by the
                    // second step. Pressing OK with a wrong password opens the second box,
                    // answered by the third step. Each Press returns only after its box closes.
                    Dialogs.Press(f, "OK");
                    Fill(f, "alice", "wrong");
                    Dialogs.Press(f, "OK");
                    loggedIn = CytetiaAccounts.DefaultAccount.IsLoggedIn;
                    f.Close();
                },
                box => Dialogs.Press(box, "OK"),
                box => Dialogs.Press(box, "OK")))
            {
                AddIn.Click("Login");
                // Skip(1) drops the login form's own caption, leaving the two messages in the
                // order they appeared.
                Assert.Equal(new[] { "First fill in your user name and password.", "Invalid user name or password" }, d.Seen.Skip(1));
            }
            Assert.False(loggedIn);
        }

        [Fact]
        public void Logout_AfterOk_ClearsAllAccounts()
        {
            LoginComponent alice = AddIn.LogIn();
            // Cancel on the confirmation leaves the account logged in and the greeting in place.
            using (new Dialogs(box => Dialogs.Press(box, "Cancel")))
            {
                AddIn.Click("Logout");
            }
            Assert.True(alice.IsLoggedIn);
            Assert.Equal("Hi Alice Adams", Greeting);

            using (var d = new Dialogs(box => Dialogs.Press(box, "OK")))
            {
                AddIn.Click("Logout");
                Assert.Equal(new[] { "Are you sure?" }, d.Seen);
            }
            Assert.False(alice.IsLoggedIn);
            Assert.Null(Greeting);
            // Logging out removes every account except the built-in Default entry and rewrites the
            // accounts file without the organization name.
            Assert.Equal(new[] { "Default" }, CytetiaAccounts.accounts.Select(a => a.Id));
            Assert.DoesNotContain("Northwind", File.ReadAllText(Utils.DataPath + "accounts"));
        }

        [Fact]
        public void MultipleAccounts_AddSwitchDeactivateRemove()
        {
            AddIn.LogIn();
            int listed = 0;
            // The dialogs nest: the link on the login form opens the account manager, Select
            // inside it opens a second login form, and each step waits until the dialog it opened
            // has been handled.
            using (new Dialogs(
                login => ClickLink(login, "lnkMultiAccount"),
                manage =>
                {
                    Dialogs.Press(manage, "Add...");
                    // The count is taken right after Add. Two rows means the existing account plus
                    // the new one.
                    listed = Dialogs.Find<ListView>(manage, "lvAccounts").Items.Count;
                    Select(manage, "bob");
                    Dialogs.Press(manage, "Select");
                },
                login => { Fill(login, "bob", "bob123"); Dialogs.Press(login, "OK"); }))
            {
                AddIn.Click("Login");
            }
            Assert.Equal(2, listed);
            Assert.True(CytetiaAccounts.EnableMultipleAccounts);
            // Both accounts are listed by organization name in the order they were added, and both
            // are logged in. The greeting stays with the first account.
            Assert.Equal(new[] { "Northwind Works", "Southwind Studio" }, CytetiaAccounts.accounts.Select(a => a.Name));
            Assert.True(CytetiaAccounts.accounts.All(a => a.account.IsLoggedIn));
            Assert.Equal("Hi Alice Adams", Greeting);

            string[] queryAccounts = null;
            using (new Dialogs(f =>
            {
                // The New Query form lists one row per logged-in account. The step closes it
                // without running a query.
                queryAccounts = Dialogs.Find<ListView>(f, "lvAccounts").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
                f.Close();
            }))
            {
                AddIn.Click("New Query");
            }
            Assert.Equal(new[] { "Northwind Works", "Southwind Studio" }, queryAccounts);

            string active = null;
            using (var d = new Dialogs(
                login => { ClickLink(login, "lnkMultiAccount"); login.Close(); },
                manage =>
                {
                    Select(manage, "alice");
                    Dialogs.Press(manage, "Deactivate");
                    // The default service is read right after deactivation, while the manager is
                    // still open. It has already moved to the remaining account.
                    active = CytetiaAccounts.DefaultService.UserName;
                    Select(manage, "alice");
                    Dialogs.Press(manage, "Remove");
                    Dialogs.Press(manage, "Close");
                },
                box => Dialogs.Press(box, "OK")))
            {
                AddIn.Click("Login");
                // Seen holds the login form, then the manager, then the removal confirmation.
                Assert.Equal("Remove the account Northwind Works?", d.Seen[2]);
            }
            Assert.Equal("bob", active);
            Assert.Equal(new[] { "bob" }, CytetiaAccounts.accounts.Select(a => a.UserName));
            // With one account left, the greeting switches to that account's user.
            Assert.Equal("Hi Bob Brown", Greeting);
        }

        [Fact]
        public void FederatedSignIn_TokenOpensASessionAndIsReadBack()
        {
            bool federated = true;
            using (var d = new Dialogs(
                login =>
                {
                    // The link opens the organization dialog, which is cancelled. The federated
                    // checkbox must then be left unticked.
                    ClickLink(login, "linkLabel1");
                    federated = Dialogs.Find<CheckBox>(login, "chkConnectFA").Checked;
                    login.Close();
                },
                org => Dialogs.Press(org, "Cancel")))
            {
                AddIn.Click("Login");
                Assert.Equal("Federated Authentication", d.Seen[1]);
            }
            Assert.False(federated);

            // What SSOAuth does around its browser: request token and authorization link, the callback page's
            // "name=value" lines, then the access token and the API session.
            string appUrl = CytetiaProvider.GetAppUrlForOrganizationId(4711);
            // Organization number 4711 maps to the test server's URL without its trailing slash.
            Assert.Equal(AddIn.Server.Url.TrimEnd('/'), appUrl);
            CytetiaProvider provider = CytetiaProvider.Get(null, appUrl, 4711);
            string link = provider.GetAuthorizationLink(new Uri(appUrl), string.Empty, appUrl + "/Pages/Account/Echo.aspx");
            string page;
            using (var client = new WebClient())
            {
                page = client.DownloadString(link);
            }
            // Only lines containing "=" are kept. Each is split into the name before the first "="
            // and the text up to the next one.
            Dictionary<string, string> values = page.Split('\n').Where(l => l.Contains("=")).ToDictionary(l => l.Split('=')[0], l => l.Split('=')[1]);
            // The request token and verifier from the callback page are exchanged for an access
            // token, which in turn yields an API session key.
            provider.AccessTokenGet(values["oauth_token"], values["oauth_verifier"]);
            Assert.False(string.IsNullOrEmpty(provider.Token));
            Assert.False(string.IsNullOrEmpty(provider.GetSessionKey()));

            AccountService service = CytetiaAccounts.DefaultService;
            // The token, the federated flag and the organization number are saved and read back
            // through Restart, as on a new start.
            service.UseFederatedAuth = true;
            service.OauthToken = provider.Token;
            service.OrganizationNumber = 4711;
            CytetiaAccounts.Save();
            Restart();
            LoginComponent account = CytetiaAccounts.DefaultAccount;
            using (var d = new Dialogs())
            {
                // With a stored federated token, Login opens no dialog at all and yields the first
                // organization's user.
                account.Login();
                Assert.Empty(d.Seen);
            }
            Assert.True(account.IsLoggedIn);
            Assert.Equal("Alice Adams", account.UserDisplayName);
            Assert.Equal("ORG1", account.OrgId);
        }

        [Fact]
        public void RememberPasswordPeriod_AsksBeforeDroppingTheSavedPassword()
        {
            AddIn.LogIn();
            CytetiaAccounts.RememberPassword = true;
            CytetiaAccounts.RememberPasswordFor = "7";
            // SecuritySetOn is set to now, so the remembered password is still within its
            // seven-day period when the form opens.
            CytetiaAccounts.DefaultService.SecuritySetOn = DateTime.Now.ToString();
            CytetiaAccounts.DefaultService.Password = "alice123";
            bool weekAgain = false, cleared = false;
            using (var d = new Dialogs(
                login =>
                {
                    // Clicking Month asks for confirmation. The Cancel step keeps the week option
                    // checked.
                    Dialogs.Find<RadioButton>(login, "rbMonth").PerformClick();
                    weekAgain = Dialogs.Find<RadioButton>(login, "rbWeek").Checked;
                    // Clicking Indefinitely asks again. The OK step then empties the password box
                    // and leaves it enabled for re-entry.
                    Dialogs.Find<RadioButton>(login, "rbIndefintely").PerformClick();
                    TextBox password = Dialogs.Find<TextBox>(login, "tbPassword");
                    cleared = password.Enabled && password.Text == "";
                    login.Close();
                },
                box => Dialogs.Press(box, "Cancel"),
                box => Dialogs.Press(box, "OK")))
            {
                AddIn.Click("Login");
                Assert.Equal(new[] { ReEnter, ReEnter }, d.Seen.Skip(1));
            }
            Assert.True(weekAgain);
            Assert.True(cleared);
        }

        [Theory]
        [InlineData("7", 7, true)]
        [InlineData("7", 8, false)]
        [InlineData("30", 30, true)]
        [InlineData("30", 31, false)]
        [InlineData("0", 1000, true)]
        [InlineData(null, 8, false)]
        [InlineData("7", -1, false)]
        public void RememberedPassword_IsKeptForItsPeriodOnly(string period, int daysAgo, bool kept)
        {
            // Each case stores a password set daysAgo days before today under the given period,
            // then restarts. Traced: period "7" keeps the password at 7 days and drops it at 8;
            // "30" keeps it at 30 and drops it at 31; "0" keeps it even after 1000 days; a null
            // period drops it at 8 days; a date one day in the future is dropped. The login
            // afterwards succeeds exactly when the password was kept.
            AddIn.LogIn();
            CytetiaAccounts.RememberPassword = true;
            CytetiaAccounts.RememberPasswordFor = period;
            CytetiaAccounts.DefaultService.SecuritySetOn = DateTime.Today.AddDays(-daysAgo).ToString();
            CytetiaAccounts.Save();
            Restart();
            LoginComponent account = CytetiaAccounts.DefaultAccount;
            Assert.Equal(kept ? "alice123" : null, CytetiaAccounts.DefaultService.Password);
            account.Login(false, false);
            Assert.Equal(kept, account.IsLoggedIn);
        }

        [Fact]
        public void DefaultAccountRules()
        {
            List<AccountService> accounts = CytetiaAccounts.accounts;
            // An empty list gets an active account with Id "Default", named "(Default)".
            accounts.Clear();
            CytetiaAccounts.VerifyDefaultAccount();
            Assert.Equal("(Default)", accounts.Single(a => a.Active && a.Id == "Default").Name);

            AccountService x = Account("X", true), y = Account("Y", false);
            // With y inserted in front and x appended, the list is y, Default, x. Verifying
            // removes the Default entry and leaves y, x.
            accounts.Insert(0, y);
            accounts.Add(x);
            CytetiaAccounts.VerifyDefaultAccount();
            Assert.Equal(new[] { y, x }, accounts);

            // With multiple accounts off, the first account is the default even though it is
            // inactive. Any id then resolves to it, and it counts as active.
            Assert.Same(y, CytetiaAccounts.DefaultService);
            Assert.Same(y, CytetiaAccounts.GetAccountOrDefault("X"));
            Assert.True(CytetiaAccounts.IsAccountActive("Y"));

            // With multiple accounts on, the first active account becomes the default. Lookups
            // return the account by its own id, or null for an unknown one, and y's own inactive
            // flag is reported.
            CytetiaAccounts.EnableMultipleAccounts = true;
            Assert.Same(x, CytetiaAccounts.DefaultService);
            Assert.Same(y, CytetiaAccounts.GetAccountOrDefault("Y"));
            Assert.Null(CytetiaAccounts.GetAccountOrDefault("Z"));
            Assert.False(CytetiaAccounts.IsAccountActive("Y"));

            AccountService x2 = Account("X", true);
            accounts.Add(x2);
            // Saving x2, which has the same Id as x, takes x out of the list and changes x's Id,
            // so ids stay unique.
            CytetiaAccounts.Save(x2);
            Assert.Equal(new[] { y, x2 }, accounts);
            Assert.NotEqual("X", x.Id);
        }

        [Theory]
        [InlineData("pässwörd €")]
        [InlineData("")]
        [InlineData(null)]
        public void EncryptDecrypt_RoundTrip(string text)
        {
            // Null and empty input come back unchanged from Encrypt. Any other text changes,
            // including non-ASCII, and Decrypt must give back the exact input.
            string secret = Utils.Encrypt(text);
            Assert.Equal(string.IsNullOrEmpty(text), secret == text);
            Assert.Equal(text, Utils.Decrypt(secret));
        }
    }
}
