/*
 * Manages one account's sign-in to the Cytetia service and keeps the resulting session and
 * organization details. The constructor copies the stored account's fields. The parameterless or
 * reset-flag Login decides whether a silent sign-in with the saved credentials is allowed; if not,
 * it shows LoginForm. The credential Login builds a fresh service through PrepareService and
 * obtains a session by password or by exchanging a federated token. It then loads the calendar,
 * the user's display name and the organization's offset and name in one batch, and either returns
 * an Update response or writes the details back to the account and saves it. Logout drops the
 * service and clears the credentials.
 */
using System;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.ServiceModel;
using System.Windows.Forms;
using System.Xml.Serialization;
using Excel4Cytetia.CytetiaSvc;
using Excel4Cytetia.oAuth;

namespace Excel4Cytetia.Logic
{
    public class LoginComponent
    {
        /// <summary>
        /// Outcome of a sign-in attempt; Update is returned whenever the password login yields an
        /// ExtendedLoginResult, and the caller must then handle the version message.
        /// </summary>
        public enum LoginResults
        {
            Success,
            Error,
            Update
        }

        /// <summary>
        /// Result handed back by the credential Login; on Error only ResultCode and Message are
        /// filled.
        /// </summary>
        public class LoginResponse
        {
            public string Message;
            public LoginResults ResultCode;
            public ExtendedLoginResult LoginResult;
            public string OrgId;
            public string OrgName;
            public string UserDisplayName;
        }

        /// <summary>
        /// Replaced by PrepareService on every credential login and by Logout, so references to an
        /// older instance keep the old session.
        /// </summary>
        public Cytetia Service = new MyCynetraService();
        private AccountService accountService;
        public string UserID;
        public string UserName;
        public string UserDisplayName { get; set; }
        public static string Proxy { get; set; }
        /// <summary>
        /// Depends only on whether the current Service carries a session header, not on whether the
        /// later lookups in Login succeeded.
        /// </summary>
        public bool IsLoggedIn => Service.Session != null;

        public GetCalendarInfoResult CalendarInfo { get; private set; }

        /// <summary>
        /// Filled from the organization's Timezone.Offset field by the credential Login.
        /// </summary>
        public int OrgUTCOffset { get; private set; }
        public string OrgName { get; set; }

        public string OrgId { get; private set; }
        public string OAuthToken;

        /// <summary>
        /// When set and federated auth is used, this id becomes the session directly and the OAuth
        /// token exchange is skipped.
        /// </summary>
        public string APISession;
        public ulong OrganizationNumber;
        public bool UseFederatedAuth;
        public string Password;

        public static bool IsRuntime = false;
        public static string Version = "3.1";
        public string SecuritySetOn;
        private QueryComponent queryComponent;

        /// <summary>
        /// The account object is kept so that Login can write the refreshed details back to it and
        /// AccountIndex can locate it.
        /// </summary>
        public LoginComponent(AccountService service)
        {
            accountService = service;

            OrgName = service.Name;
            OrgId = service.Id;
            UserDisplayName = service.UserDisplayName;
            UserName = service.UserName;
            Password = service.Password;
            SecuritySetOn = service.SecuritySetOn;
            UseFederatedAuth = service.UseFederatedAuth;
            OAuthToken = service.OauthToken;
            OrganizationNumber = service.OrganizationNumber;
        }

        public int AccountIndex
        {
            get
            {
                return CytetiaAccounts.accounts.IndexOf(accountService);
            }
        }


        public QueryComponent QueryObject
        {
            get
            {
                // Created lazily; the credential Login clears queryComponent so the next access
                // builds a new one bound to the new session.
                return queryComponent ?? (queryComponent = new QueryComponent(this));
            }
        }

        public void Login()
        {
            Login(false);
        }
        /// <summary>
        /// With reset false, tries a silent login from stored credentials first; showUI false
        /// suppresses the login dialog when that is not possible or fails.
        /// </summary>
        public void Login(bool reset, bool showUI = true)
        {
            Trace.TraceInformation("Login");
            // Because && binds tighter than ||, silent login needs either federated auth with a
            // token, or all three of user name, password and the SecuritySetOn stamp.
            if (!reset && ((UseFederatedAuth && !string.IsNullOrEmpty(OAuthToken)) ||
                 !string.IsNullOrEmpty(UserName) &&
                 !string.IsNullOrEmpty(Password) &&
                 !string.IsNullOrEmpty(SecuritySetOn)))
            {
                try
                {                    

                    var canLoginSilently = false;
                    if (!UseFederatedAuth)
                    {
                        // Check locally
                        var securitySetOnDate = DateTime.Parse(this.SecuritySetOn);
                        int rememberDays;
                        if (!Int32.TryParse(CytetiaAccounts.RememberPasswordFor, out rememberDays))
                        {
                            // A missing or non-numeric setting falls back to a seven-day window.
                            rememberDays = 7;
                        }

                        // Example: stamp set 3 days ago with rememberDays 7 gives 3, so silent
                        // login is allowed; 8 days fails, and a future stamp gives a negative
                        // count and fails; rememberDays 0 never expires.
                        var daysSinceSet = (DateTime.Today - securitySetOnDate.Date).Days;
                        canLoginSilently = ((rememberDays == 0) ||
                                    ((daysSinceSet >= 0)
                                    && !(daysSinceSet > rememberDays)));
                    }
                    else
                    {
                        // Federated silent login relies on a stored organization number rather
                        // than on a date window.
                        canLoginSilently = OrganizationNumber != 0;
                    }
                    
                        // The stored credentials are retried with the saved proxy settings; only
                        // Success restamps SecuritySetOn, which restarts the remember window.
                        // Error or Update falls through to the dialog.
                        if ((canLoginSilently)
                            && (Login(UserName, Password, Properties.Settings.Default.UseProxy, Properties.Settings.Default.Proxy, null, null).ResultCode == LoginResults.Success))
                        {
                            SecuritySetOn = DateTime.Now.ToString();
                            return;
                        }
                   
                }
                catch (Exception ex)
                {
                    Utils.ReportError(ex);
                }
            }

            // Without UI the method simply returns, leaving the account signed out after a failed
            // or disallowed silent attempt.
            if (!showUI) return;

            using (var loginForm = new LoginForm(accountService, false))
            {
                loginForm.ShowDialog();
            }
        }
        
        /// <summary>
        /// A new service instance on every call means no session, URL or proxy from an earlier
        /// attempt carries over; 600000 ms is a ten-minute timeout.
        /// </summary>
        private void PrepareService(bool useProxy, string proxy, string proxyUser = null, string proxyPassword = null)
        {
            Service = new MyCynetraService();
            Service.Timeout = 600000;
            Service.EnableDecompression = true;
            if (!string.IsNullOrEmpty(Properties.Settings.Default.CustomAPIURL))
            {
                Service.Url = Properties.Settings.Default.CustomAPIURL;
            }
            if (useProxy)
            {
                ICredentials credentials;
                // Explicit proxy credentials are used if either part is given, otherwise the
                // process's default credentials.
                if (!string.IsNullOrEmpty(proxyUser) || !string.IsNullOrEmpty(proxyPassword))
                {
                    credentials = new NetworkCredential(proxyUser, proxyPassword);
                }
                else
                {
                    credentials = CredentialCache.DefaultCredentials;
                }
                IWebProxy webp;
                if (!string.IsNullOrEmpty(proxy))
                {
                    // The true argument bypasses the proxy for local addresses.
                    webp = new WebProxy(proxy, true, null, credentials);
                }
                else
                {
                    webp = WebRequest.GetSystemWebProxy();
                    webp.Credentials = credentials;  //Sets default credentials.
                }

                Service.Proxy = webp;
            }
        }

        public LoginResponse Login(string userName, string pass, bool useProxy, string proxy, string proxyUser = null, string proxyPassword = null, bool? useFederatedAuth = null)
        {
            // Show can throw where no form can be displayed; the flag then stops Close in the
            // finally block, while Dispose still runs.
            var loggingInForm = new LoggingIn();
            var loggingInShown = true;
            try
            {
                loggingInForm.Show();
                Application.DoEvents();
            }
            catch
            {
                loggingInShown = false;
            }
            // Stored before the attempt, so these fields hold the new values even if the login
            // fails.
            UserName = userName;
            Password = pass;

            PrepareService(useProxy, proxy, proxyUser, proxyPassword);            

            var loginOptions = new ExtendedLoginOptions
            {
                PartnerId = "YOUR_PARTNER_ID",
                ApplicationId = "YOUR_APPLICATION_ID",
                ClientVersion = "1.0"
            };
            LoginResult loginRes = null;
            ExtendedLoginResult loginResult = null;
            try
            {                
                Cursor.Current = Cursors.WaitCursor;
                // A non-null argument overrides the instance setting for this attempt only.
                if (useFederatedAuth ?? UseFederatedAuth)
                {                    
                    if (APISession != null)
                    {
                        this.Service.Session = new SessionHeader() { ID = APISession };
                    }
                    else
                        if (!string.IsNullOrEmpty(OAuthToken))
                        {
                            // The OAuth token is sent as the provider's token cookie and exchanged
                            // for a session key for this organization's app URL.
                            var tokenCookies = new NameValueCollection { { CytetiaProvider.GetTokenCookieName(), OAuthToken } };
                            var wifApp = CytetiaProvider.GetAppUrlForOrganizationId(this.OrganizationNumber);
                            var sessionKey = CytetiaProvider.Get(tokenCookies, wifApp, OrganizationNumber).GetSessionKey();
                            this.Service.Session = new SessionHeader
                            {
                                ID = sessionKey
                            };
                        }
                }

                // Empty strings are turned into nulls before being passed to the service.
                if (string.IsNullOrEmpty(userName))
                {
                    userName = null;
                }
                if (string.IsNullOrEmpty(pass))
                {
                    pass = null;
                }

                // pre-get the server URL, avoid login redirect
                var serverInfo = Service.GetServerDefinition(userName, pass, loginOptions);
                
                if (!Properties.Settings.Default.ForceCustomApiUrl)
                {
                    Service.Url = serverInfo.ServerLocation;
                }

                if (!(useFederatedAuth ?? UseFederatedAuth))
                {
                    // loginResult stays null unless the returned object is an ExtendedLoginResult.
                    loginRes = Service.Login(userName, pass, loginOptions);
                    UserID = loginRes.UserId;
                    OrgId = loginRes.OrganizationId;
                    loginResult = loginRes as ExtendedLoginResult;
                }
                else
                {
                    // In federated mode the session is already set above, so only the user and
                    // organization ids are queried.
                    var res = Service.Execute(
                    new BaseMessage[] { new GetSessionInfoMessage() })[0] as GetSessionInfoResult;
                    UserID = res.UserId;
                    OrgId = res.OrganizationId;                    
                }

                Cursor.Current = Cursors.Default;

                // Results come back in message order, and the indexes below rely on both that
                // order and the field order in each RetrieveMessage.
                var results = Service.Execute(new BaseMessage[]
                {
                    new GetCalendarInfoMessage
                    {
                        UserId = new EntityId { TypeName = "Organization", Value = OrgId }
                    },
                    new RetrieveMessage
                    {
                        Fields = new string[] { "DisplayName" },
                        Id = new EntityId { TypeName = "User", Value = UserID }
                    },

                    new RetrieveMessage
                    {
                        Id = new EntityId { TypeName = "Organization", Value = OrgId },
                        Fields = new[] { "Timezone.Offset", "Name" }
                    }
                });

                CalendarInfo = (GetCalendarInfoResult)results[0];
                UserDisplayName = ((RetrieveResult)results[1]).Entity.Values[0].Value.ToString();
                // Values[0] is Timezone.Offset, returned as a nested entity whose first value is
                // the offset; Values[1] is Name, matching the requested field order.
                OrgUTCOffset = (int)((Entity)(((RetrieveResult)(results[2])).Entity.Values[0].Value)).Values[0].Value;
                OrgName = ((RetrieveResult)(results[2])).Entity.Values[1].Value as string;

                // Update the "Signed on" label, with the user's name
                ((Ribbon1)Globals.Ribbons.First()).SetUserName();
                loggingInForm.AccountName = OrgName + " (" + UserDisplayName + ")";
                // The old query component is discarded before loading entity details so they come
                // from the new session.
                queryComponent = null;
                // Get types. 
                QueryObject.GetEntityDetails(); 
                
            }
            catch (Exception ex)
            {
                // Any failure, including a bad cast while reading results, becomes an Error
                // response, and the account is not saved.
                Cursor.Current = Cursors.Default;
                return new LoginResponse
                {
                    ResultCode = LoginResults.Error,
                    Message = Utils.GetErrorMessage(ex.Message)
                };
            }
            finally
            {
                // Runs on success and on error, so the progress form never outlives the attempt.
                if (loggingInShown) loggingInForm.Close();
                loggingInForm.Dispose();
            }

            // Check client version.
            if (loginResult != null)
            {
                // Any ExtendedLoginResult leads to an Update response; the text asks whether to
                // upgrade, or states that the upgrade is required when MustUpgrade is true.
                var mustUpgrade = loginResult.ClientVersionInfo.MustUpgrade;

                // Placeholders are filled in order with the current version, its URL and the
                // details text.
                var message = "Version {0} is now available at {1}\nDetails:{2}\n";

                message += mustUpgrade ? "You must upgrade in order to continue working." : "Would you like to upgrade?";
                message = string.Format(message, loginResult.ClientVersionInfo.CurrentVersion, loginResult.ClientVersionInfo.Url,
                    loginResult.ClientVersionInfo.Information);

                // Returning here skips the write-back below, so the account is saved only on the
                // Success path.
                return new LoginResponse { ResultCode = LoginResults.Update, Message = message, LoginResult = loginResult, OrgName = OrgName, OrgId = OrgId, UserDisplayName = UserDisplayName }; 
            }
            
            // Update account.

            accountService.Name = OrgName;
            // The refreshed organization and user details replace what the account held before it
            // is persisted.
            accountService.Id = OrgId;
            accountService.UserDisplayName = UserDisplayName;
            accountService.UserName = UserName;
            accountService.Password = Password;
            
            // Save acc settings
            CytetiaAccounts.Save(accountService);
            
            // Success means the session is active, the details are loaded and the account is
            // saved.
            return new LoginResponse { ResultCode = LoginResults.Success, Message = "O.K.", LoginResult = loginResult, OrgName = OrgName, OrgId = OrgId, UserDisplayName = UserDisplayName };
        }

        /// <summary>
        /// Any error from the server logout is swallowed and the method always returns true; the
        /// account object and OrgId are left unchanged.
        /// </summary>
        internal bool Logout()
        {
            try
            {
                Service.Logout();
            }
            catch
            {
                
            }
            Service = new MyCynetraService();
            UserID = string.Empty;
            Password = string.Empty;
            UserName = string.Empty;
            return true;
        }
    }
}
